/*
 * Wrapper panel that absorbs all input over a black background at the editor's alpha.
 */
namespace PixelEngine
{
    public class EditorPanel : UIElementWrapper
    {
        public EditorPanel() : base()
        {
            AbsorbAllInput = true;
            BackgroundColor = new PixColor(0f, 0f, 0f, EditorGameState.UIBackgroundAlpha);
        }
    }
}
