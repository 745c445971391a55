/*
 * Shows a colour picker popup as soon as content loads and quits once it is gone. LoadContent
 * loads the shared art, font and sounds, makes the popup state current, then opens a picker preset
 * to red whose finish action prints the chosen RGB. Update ends the game whenever no popup
 * remains.
 */
using System;
using PixelEngine;

namespace ColorPickerExample
{
    public class ColorPickerGame : PixGame
    {
        private PopupGameState state = new PopupGameState();

        public ColorPickerGame()
            : base(1280, 720)
        {
        }

        public override void LoadContent()
        {
            LoadImageManifest((ImageManifest)DeserializeXml("Textures/ImageManifest.xml", typeof(ImageManifest)));
            SingleWhitePixelImage = GetImage("SingleWhitePixel");
            DefaultFont = GetFont("04b25-3");
            AddSound("MenuSelect");
            AddSound("MenuBack");
            AddGameState("Picker", state);
            SetGameState("Picker");
            ColorPicker picker = new ColorPicker(400);
            picker.SetColor(new PixColor(255, 0, 0));
            picker.FinishAction = color => Console.WriteLine("Chosen colour: {0},{1},{2}", color.R, color.G, color.B);
            state.ShowPopup(picker);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            // Checked after base.Update, so the popup state has already processed the input that
            // closed the picker.
            if (!state.PopupShowing)
            {
                Exit();
            }
        }
    }
}
