using System;

namespace PixelEngine
{
    /// <summary>
    /// One dialog button: its text, the input action it presses, and what it does.
    /// </summary>
    public class DialogInput
    {
        public DialogInput()
        {
            CloseOnInput = true;
        }

        public string Text { get; set; }
        public string ButtonName { get; set; }
        public bool WaitForRelease { get; set; }
        public bool CloseOnInput { get; set; }
        public Action Action { get; set; }
    }
}
