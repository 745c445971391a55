using PixelEngine;

namespace ColorPickerExample
{
    /// <summary>
    /// Opens a window with a ColorPicker; Select prints the chosen colour, and closing the picker
    /// ends the program.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            PixGameHost.Run(new ColorPickerGame());
        }
    }
}
