/*
 * Builds a touch color picker: a saturation/brightness square and a hue strip, red/green/blue
 * editors with a manual-entry button, and a preview swatch with Select and Cancel buttons. The
 * color lives in three fields: hue in degrees up to 359.9, and saturation and brightness from 0 to
 * 1. The setters called by the two picker elements move the cursors and refresh the swatch and
 * editors through UpdateRGB. SetColor goes from RGB to those fields with UpdateRGB suppressed, so
 * exact RGB values survive. HandleInput polls the buttons and editors each frame, and closing goes
 * through the current PopupGameState.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PixelEngine
{
    public class ColorPicker : VerticalStack
    {
        /// <summary>
        /// Square of size by size pixels drawn from a white-to-transparent fade tinted with the
        /// pure hue, so its top shows full saturation and its lower part lets the white square
        /// beneath show through.
        /// </summary>
        private ColorRamp colorRamp;
        /// <summary>
        /// Degrees; the setters map 359.9 to the top of the hue strip and 0 to its bottom.
        /// </summary>
        private float hue;
        /// <summary>
        /// Saturation runs from 0 at the bottom of the square to 1 at the top, and brightness runs
        /// from 0 at the left edge to 1 at the right.
        /// </summary>
        private float saturation;
        private float brightness;
        /// <summary>
        /// Preview swatch whose BackgroundColor is the color handed to FinishAction on Select.
        /// </summary>
        private UIElement currentColorDisplay;
        /// <summary>
        /// Absolute-aligned wrappers whose padding serves as the cursor's pixel offset inside their
        /// dock.
        /// </summary>
        private UIElementWrapper svCursorWrapper;
        /// <summary>
        /// Kept so SetSaturation and SetBrightness can centre the cursor on its point using the
        /// image's width and height times DefaultScale.
        /// </summary>
        private PixImage svCursorImage;
        private UIElementWrapper hueCursorWrapper;
        private int size; // Size of the ColorRamps
        private LeftRightValueEditor redValue;
        private LeftRightValueEditor greenValue;
        private LeftRightValueEditor blueValue;

        /// <summary>
        /// Must be set before Select is clicked, since HandleInput calls it directly with the
        /// swatch color.
        /// </summary>
        public Action<PixColor> FinishAction { get; set; }

        /// <summary>
        /// size sets the pixel side of the saturation/brightness square and the height of the hue
        /// strip; the strip's width is a tenth of it, e.g. size 100 gives 10.
        /// </summary>
        public ColorPicker(int size)
        {
            this.size = size;

            HorizontalStack horizStack = new HorizontalStack();
            horizStack.ChildSpacing = PixUI.DefaultScale * 4.0f;
            Children.Add(horizStack);

            // Add the background of the Hue and Saturation UIElements to the HorizontalStack
            Border background = new Border(PixColor.White, PixUI.DefaultScale * 1.0f);
            background.HorizontalAlignment = EHorizontalAlignment.Stretch;
            background.VerticalAlignment = EVerticalAlignment.Stretch;
            horizStack.Children.Add(background);

            Dock svDock = new Dock();
            svDock.HorizontalPadding = PixUI.DefaultScale * 1.0f;
            svDock.VerticalPadding = PixUI.DefaultScale * 1.0f;
            background.Child = svDock;

            // Add Saturation/Brightness picker to the Hue Dock
            SaturationValuePicker svPicker = new SaturationValuePicker(this);
            svDock.Children.Add(svPicker);

            Dock svContentDock = new Dock();
            svPicker.Child = svContentDock;

            // Gradient images are 16 pixels across the fade and size pixels along it, then
            // stretched when drawn, so one buffer of size * 16 pixels is refilled for all three
            // gradients.
            int height = 16;
            PixColor[] svData = new PixColor[size * height];

            // Draw the SV squares
            UIElement wshadeWhite = new UIElement();
            // Opaque white square that the fading hue ramp lets show through toward the bottom,
            // where saturation is 0.
            wshadeWhite.Width = wshadeWhite.Height = size;
            wshadeWhite.BackgroundColor = PixColor.White;
            svContentDock.Children.Add(wshadeWhite);

            for(int i = 0; i < size; i++)
            {
                float v = ((float)i) / size;
                for(int j = 0; j < height; j++)
                {
                    // Layout is 16 wide by size tall, with column j and row i; alpha falls from 1
                    // on the top row to 1/size on the bottom row, e.g. 0.01 on row 99 when size is
                    // 100.
                    PixImageGen.SetTexturePixel(svData, height, j, i, new PixColor(1.0f, 1.0f, 1.0f, 1.0f - v));
                }
            }
            // Start at hue 359 with full saturation and brightness, which the swatch below also
            // shows.
            hue = 359f;
            saturation = 1;
            brightness = 1;

            PixImage svImage = PixImage.FromColorData(svData, height, size);

            colorRamp = new ColorRamp(svImage, size, size);
            // White pixels times this tint give the pure hue at the top of the square; SetHue
            // replaces the tint.
            colorRamp.Color = PixColor.FromHSV(hue, 1, 1);
            svContentDock.Children.Add(colorRamp);

            for (int i = 0; i < size; i++)
            {
                float v = ((float)i) / size;
                for (int j = 0; j < height; j++)
                {
                    // The same buffer is reused with the transposed layout, size wide by 16 tall:
                    // black whose alpha falls from 1 in the left column toward 0 at the right,
                    // darkening the side where brightness is 0.
                    PixImageGen.SetTexturePixel(svData, size, i, j, new PixColor(0f, 0f, 0f, 1.0f - v));
                }
            }

            ColorRamp bshadeBlack = new ColorRamp(PixImage.FromColorData(svData, size, height), size, size);
            svContentDock.Children.Add(bshadeBlack);

            svCursorWrapper = new UIElementWrapper();
            svCursorWrapper.HorizontalAlignment = EHorizontalAlignment.Absolute;
            svCursorWrapper.VerticalAlignment = EVerticalAlignment.Absolute;
            svContentDock.Children.Add(svCursorWrapper);

            svCursorImage = PixGame.Instance.GetImage("ColorPickerCursor");
            ImageElement ie = new ImageElement(svCursorImage);
            ie.Scale = PixUI.DefaultScale;
            svCursorWrapper.Child = ie;

            // Hue Picker
            Border hueBackground = new Border(PixColor.White, PixUI.DefaultScale * 1.0f);
            hueBackground.HorizontalAlignment = EHorizontalAlignment.Stretch;
            hueBackground.VerticalAlignment = EVerticalAlignment.Stretch;
            horizStack.Children.Add(hueBackground);

            // Draw the Hue picker
            for (int i = 0; i < size; i++)
            {
                float v = ((float)i) / size;
                for (int j = 0; j < height; j++)
                {
                    // Row i holds hue (1 - i/size) * 359, so the top row is 359 and, e.g., row 50
                    // of 100 is 179.5; this matches HuePicker, which maps the top of the strip to
                    // 359.9.
                    PixImageGen.SetTexturePixel(svData, height, j, i, PixColor.FromHSV((1.0f - v) * 359, 1, 1));
                }
            }

            Dock hueDock = new Dock();
            hueDock.HorizontalPadding = PixUI.DefaultScale * 1.0f;
            hueDock.VerticalPadding = PixUI.DefaultScale * 1.0f;
            hueBackground.Child = hueDock;

            // Strip width is (int)(size * 0.1), truncated, e.g. size 75 gives 7.
            HuePicker huePicker = new HuePicker(this, PixImage.FromColorData(svData, height, size), (int)(size * 0.1f));
            hueDock.Children.Add(huePicker);

            hueCursorWrapper = new UIElementWrapper();
            hueCursorWrapper.HorizontalAlignment = EHorizontalAlignment.Absolute;
            hueCursorWrapper.VerticalAlignment = EVerticalAlignment.Absolute;
            hueDock.Children.Add(hueCursorWrapper);

            Border hueBox = new Border(PixColor.White, PixUI.DefaultScale * 1.0f);
            // A white bar 3 scaled pixels tall, stretched across the strip, marks the selected
            // hue.
            hueBox.Height = PixUI.DefaultScale * 3.0f;
            hueBox.HorizontalAlignment = EHorizontalAlignment.Stretch;
            hueCursorWrapper.Child = hueBox;

            // Right Section
            VerticalStack rightSection = new VerticalStack();
            horizStack.Children.Add(rightSection);

            redValue = new LeftRightValueEditor(TR.T("Red"));
            // IntAlign and the 0 to 255 range keep the editors on byte values; HandleInput still
            // rounds before casting to byte.
            redValue.IntAlign = true;
            redValue.MinValue = 0;
            redValue.MaxValue = 255;
            redValue.HorizontalAlignment = EHorizontalAlignment.Stretch;
            rightSection.Children.Add(redValue);

            greenValue = new LeftRightValueEditor(TR.T("Green"));
            greenValue.IntAlign = true;
            greenValue.MinValue = 0;
            greenValue.MaxValue = 255;
            greenValue.HorizontalAlignment = EHorizontalAlignment.Stretch;
            rightSection.Children.Add(greenValue);

            blueValue = new LeftRightValueEditor(TR.T("Blue"));
            blueValue.IntAlign = true;
            blueValue.MinValue = 0;
            blueValue.MaxValue = 255;
            blueValue.HorizontalAlignment = EHorizontalAlignment.Stretch;
            rightSection.Children.Add(blueValue);

            // Touch button to enter RGB values by hand
            rightSection.Children.Add(new TextTouchButton("EnterRGB", TR.T("Enter RGB Values"))
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalPadding = PixUI.DefaultScale * 5,
            });

            // Add a spacer
            UIElement spacer = new UIElement();
            spacer.Height = PixUI.DefaultScale * 10.0f;
            Children.Add(spacer);

            // Add the Current Color Display Stack, which will contain the Current Color Display and the Continue and Cancel Buttons
            HorizontalStack currentColorDisplayStack = new HorizontalStack();
            currentColorDisplayStack.HorizontalAlignment = EHorizontalAlignment.Stretch;
            currentColorDisplayStack.ChildSpacing = PixUI.DefaultScale * 2;
            Children.Add(currentColorDisplayStack);

            // Add a border around the Current Color Display
            Border colorDisplayBorder = new Border(PixColor.White, PixUI.DefaultScale * 1.0f);
            currentColorDisplayStack.Children.Add(colorDisplayBorder);

            UIElementWrapper colorDisplayWrapper = new UIElementWrapper();
            colorDisplayBorder.Child = colorDisplayWrapper;
            colorDisplayWrapper.HorizontalPadding = PixUI.DefaultScale * 2.0f;
            colorDisplayWrapper.VerticalPadding = PixUI.DefaultScale * 2.0f;

            // Add Current Color Display to the Current Color Display Stack
            currentColorDisplay = new UIElement();
            currentColorDisplay.Width = PixUI.DefaultScale * 25.0f;
            currentColorDisplay.Height = PixUI.DefaultScale * 25.0f;
            // Swatch starts at the initial HSV color.
            currentColorDisplay.BackgroundColor = PixColor.FromHSV(hue, saturation, brightness);
            colorDisplayWrapper.Child = currentColorDisplay;

            // Add a HorizontalStack to house the Continue and Cancel Buttons
            HorizontalStack continueCancelButtonsStack = new HorizontalStack();
            continueCancelButtonsStack.HorizontalAlignment = EHorizontalAlignment.Stretch;
            continueCancelButtonsStack.VerticalAlignment = EVerticalAlignment.Stretch;
            continueCancelButtonsStack.ChildSpacing = PixUI.DefaultScale * 2.0f;
            currentColorDisplayStack.Children.Add(continueCancelButtonsStack);

            // The button names "Continue" and "MenuBack" are the ones HandleInput checks with
            // WasClicked.
            continueCancelButtonsStack.Children.Add(new DialogButton("Continue", TR.T("Select"))
            {
                VerticalAlignment = EVerticalAlignment.Stretch,
                HorizontalAlignment = EHorizontalAlignment.Stretch
            });

            continueCancelButtonsStack.Children.Add(new DialogButton("MenuBack", TR.T("Cancel"))
            {
                VerticalAlignment = EVerticalAlignment.Stretch,
                HorizontalAlignment = EHorizontalAlignment.Stretch
            });
        }

        // Set the current color
        public void SetColor(PixColor color)
        {
            float h, s, v;
            // The hue from GetHSV is treated as a fraction and scaled by 359.9 into degrees, e.g.
            // 0.5 becomes 179.95.
            color.GetHSV(out h, out s, out v);

            // With suppressUpdate set, the three setters only move the cursors and tint the ramp;
            // the exact RGB color is then written to the editors and swatch rather than a color
            // rebuilt from HSV.
            suppressUpdate = true;
            SetHue(h * 359.9f);
            SetSaturation(s);
            SetBrightness(v);
            suppressUpdate = false;

            redValue.Value = color.R;
            greenValue.Value = color.G;
            blueValue.Value = color.B;
            currentColorDisplay.BackgroundColor = color;
        }

        public void SetHue(float hue)
        {
            this.hue = hue;

            // Places the hue bar so 359.9 sits at the top and 0 at the bottom, raised by 2 scaled
            // pixels, e.g. size 100 and hue 179.95 give 50 minus 2 * DefaultScale.
            hueCursorWrapper.VerticalPadding = ((1.0f - hue / 359.9f) * size) - (PixUI.DefaultScale * 2.0f);

            // Update the Saturation/Value colorRamp
            colorRamp.Color = PixColor.FromHSV(hue, 1, 1);

            UpdateRGB();
            // Padding changes affect layout, so a layout pass is requested after each cursor move.
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }

        public void SetSaturation(float saturation)
        {
            this.saturation = saturation;

            // Saturation 1 puts the cursor's centre at the top of the square and 0 at the bottom;
            // half the scaled cursor height is subtracted so the image centres on that point.
            svCursorWrapper.VerticalPadding = ((1.0f - saturation) * size) - ((svCursorImage.Height * PixUI.DefaultScale) / 2.0f);

            UpdateRGB();
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }

        public void SetBrightness(float brightness)
        {
            this.brightness = brightness;

            // Brightness 0 is the left edge and 1 the right, again offset by half the scaled
            // cursor width, e.g. size 100, brightness 0.25 and an 8-pixel-wide cursor at scale 2
            // give 25 - 8 = 17.
            svCursorWrapper.HorizontalPadding = (brightness * size) - ((svCursorImage.Width * PixUI.DefaultScale) / 2.0f);

            UpdateRGB();
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }

        /// <summary>
        /// True while SetColor drives the HSV setters, so UpdateRGB leaves the swatch and editors
        /// alone.
        /// </summary>
        private bool suppressUpdate;

        /// <summary>
        /// Rebuilds the swatch from the three HSV fields and copies its byte channels into the
        /// editors, so swatch and editors always show the same color.
        /// </summary>
        private void UpdateRGB()
        {
            if (!suppressUpdate)
            {
                currentColorDisplay.BackgroundColor = PixColor.FromHSV(hue, saturation, brightness);

                redValue.Value = currentColorDisplay.BackgroundColor.R;
                greenValue.Value = currentColorDisplay.BackgroundColor.G;
                blueValue.Value = currentColorDisplay.BackgroundColor.B;
            }
        }

        // When the Continue button or Cancel buttons are clicked, set the color or cancel
        public override void HandleInput(PixInputManager inputManager)
        {
            base.HandleInput(inputManager);

            if (inputManager.WasClicked("Continue"))
            {
                PixGame.Instance.PlaySound("MenuSelect");

                // Call the Finish Action with the new Color value
                FinishAction(currentColorDisplay.BackgroundColor);

                // Closing after FinishAction means the callback runs while the popup is still
                // open.
                Close();
            }
            else if (inputManager.WasClicked("MenuBack")) // If Cancel was clicked
            {
                PixGame.Instance.PlaySound("MenuBack");
                Close();
            }

            if (inputManager.WasClicked("EnterRGB"))
            {
                PixGame.Instance.PlaySound("MenuSelect");

                // The help popup appears until the user picks "Don't show this again", which
                // stores a saved flag; either button then opens keyboard entry.
                if (!PixSaveState.HasKey("DontShowEnterRGBPopupAgain"))
                {
                    // Popup buttons go to the current game state, which must be a PopupGameState
                    // or the cast yields null.
                    PopupGameState popupGameState = PixGame.Instance.CurrentGameState as PopupGameState;
                    popupGameState.ShowPopup(TR.T("RGB values should be entered separated by\n" +
                                                  "  dashes, like this: RRR-GGG-BBB\n" +
                                                  "\n" +
                                                  "You can also use hex values\n" +
                                                  "  like this: RRGGBB"), new DialogInput[]
                    {
                        new DialogInput()
                        {
                            Text = TR.T("Continue"),
                            ButtonName="Continue",
                            WaitForRelease=true,
                            Action=EnterRGB
                        },
                        new DialogInput()
                        {
                            Text = TR.T("Don't show this again"),
                            ButtonName = "DontShowPopupAgain",
                            WaitForRelease = true,
                            Action=() =>
                            {
                                PixSaveState.SetBool("DontShowEnterRGBPopupAgain", true);
                                PixSaveState.Save();
                                EnterRGB();
                            }
                        }
                    });
                }
                else
                {
                    EnterRGB();
                }
            }

            // An editor change is turned back into a color rounded to bytes, and SetColor moves
            // the HSV cursors to match while writing the rounded values back to the editors.
            if(redValue.WasChanged || greenValue.WasChanged || blueValue.WasChanged)
            {
                suppressUpdate = true;
                SetColor(new PixColor((byte)Math.Round(redValue.Value), (byte)Math.Round(greenValue.Value), (byte)Math.Round(blueValue.Value)));
                suppressUpdate = false;
            }
        }

        /// <summary>
        /// Opens the platform keyboard and passes the current color as text in R-G-B form, e.g.
        /// "255-128-0", or null for the N3DS store type; the result goes to SetColor(string,
        /// object).
        /// </summary>
        private void EnterRGB()
        {
            PixGame.Instance.GetKeyboardInput(TR.T("Enter RGB values separated by dashes"),
                "",
                AppStore.StoreType == EAppStore.N3DS ? null : currentColorDisplay.BackgroundColor.R.ToString() + "-" + currentColorDisplay.BackgroundColor.G.ToString() + "-" + currentColorDisplay.BackgroundColor.B.ToString(),
                SetColor,
                null);
        }

        // Set the Color to the string that was passed to this method
        private void SetColor(string colorString, object userData)
        {
            // Null input changes nothing.
            if (colorString != null)
            {

                // Starts from the current swatch color, so input that matches neither format
                // re-applies it unchanged.
                PixColor newColor = currentColorDisplay.BackgroundColor;

                // Every non-digit becomes a dash, so "12,34 56" and "12-34-56" both split into
                // three values. Text with a hex letter, like "1a2b3c", is read as hex below.
                string[] vals = Regex.Replace(colorString, @"[^\d-]", "-").Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

                // The decimal path needs three or more parts and no hex letter; "12-34" has only
                // two parts and falls through to the hex path.
                if (vals.Length > 2 && !Regex.IsMatch(colorString, "[A-Fa-f]"))
                {
                    // Values above 255 give 255. Extra parts beyond three are ignored.
                    newColor.R = (byte)PixUtil.Clamp(float.Parse(vals[0]), 0, 255);
                    newColor.G = (byte)PixUtil.Clamp(float.Parse(vals[1]), 0, 255);
                    newColor.B = (byte)PixUtil.Clamp(float.Parse(vals[2]), 0, 255);
                }
                else
                {
                    // Keeps only hex digits and needs exactly six, e.g. "#FF8000" gives 255-128-0
                    // and "123456" (one decimal part) gives 0x12-0x34-0x56, while "12-34" leaves
                    // "1234" and changes nothing.
                    colorString = Regex.Replace(colorString, @"[^A-Fa-f0-9]", "");
                    if (colorString.Length == 6)
                    {
                        newColor.R = this.GetByteFromHex(colorString, 0);
                        newColor.G = this.GetByteFromHex(colorString, 2);
                        newColor.B = this.GetByteFromHex(colorString, 4);
                    }
                }


                // Applied through SetColor(PixColor), which also moves the HSV cursors.
                SetColor(newColor);
            }
        }

        /// <summary>
        /// Reads the two hex digits at offset as a byte; callers pass a six-digit hex string, and a
        /// failed parse leaves 0.
        /// </summary>
        private byte GetByteFromHex(string str, int offset)
        {
            byte retVal = 0;
            byte.TryParse(str.Substring(offset, 2), System.Globalization.NumberStyles.HexNumber, null, out retVal);
            return retVal;
        }

        public void Close()
        {
            PopupGameState popupGameState = PixGame.Instance.CurrentGameState as PopupGameState;
            popupGameState.ClosePopup();
        }
    }
}
