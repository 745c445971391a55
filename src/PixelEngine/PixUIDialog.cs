/*
 * Declares the engine's shared enums, interfaces and one delegate: input, touch and gesture
 * states, layout alignments, store and ad settings, easing choices, and contracts for drawing,
 * collision, initialization and input mapping. They hold no behavior; the game code switches on
 * EPixTouchState and EPixGestureType and compares EAppStore to pick its prompt text.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
  public enum EGamePad
  {
    Left,
    Right
  }

  public enum EGamePadAxis
  {
    LeftRight,
    UpDown,
    Trigger
  }

  /// <summary>
  /// GameTouchArea switches over Pressed, Moved, Held and Released; Invalid has no case there, so
  /// such a touch falls through the switch and is still consumed.
  /// </summary>
  public enum EPixTouchState
  {
    Pressed,
    Moved,
    Held,
    Released,
    Invalid
  }

  public enum EJoyToucpadAxisType
  {
    Horizontal,
    Vertical
  }

  public enum EPixGestureType
  {
    Tap,        // Quick Move release
    DoubleTap,
    Hold,       // Press and press release
    Drag,       // Press, moved, release
    Flick,      // High Velocity, point to point flinging
    Pinch,      // Two finger zoom in / out
    TwoFingerDrag,    // Two finger drag
  }

  public enum EVerticalAlignment
  {
    Top,
    Bottom,
    Center,
    Stretch,
    Absolute
  }

  public enum EHorizontalAlignment
  {
    Left,
    Right,
    Center,
    Stretch,
    Absolute
  }

  public enum EAppStore
  {
    None,
    GooglePlay,
    Amazon,
    AmazonDownloads,
    AmazonBox,
    IOS,
    Vita,
    Xbox,
    WP7,
    WP8,
    Nabi,
    Mac,
    Ouya,
    WindowsStore,
    Website,
    WiiU,
    N3DS,
    Itch,
    Steam
  }

  public interface IAdInterface
  {
    void CreateBanner(string localName, string adID, EAdPosition adPosition);
    void ShowBanner(string localName);
    void HideBanner(string localName);
  }

  public enum EAdPosition
  {
    Top,
    Bottom
  }

  public enum EMultiScreenMode
  {
    PrimaryOnly,
    SecondaryMirrorsPrimary,
    SecondaryIndependent,
    SecondaryOnly
  }

  /// <summary>
  /// Declared internal, so it is visible only inside the engine's own assembly.
  /// </summary>
  internal enum ECreditFadeState
  {
    In,
    Show,
    Out,
    Between
  }

  public enum ETileLayerType
  {
    Decoration,
    Collision,
    Trigger,
    Gradient
  }

  public enum EasingFunction
  {
    Step,
    Linear,
    Sine,
    Quadratic,
    Cubic,
    Quartic,
    Quintic
  }

  public enum EasingType
  {
    None,
    EaseInOut,
    EaseIn,
    EaseOut
  }

  /// <summary>
  /// The intro's zoom step sets one with no StepLengthSeconds; it returns true once the camera has
  /// scrolled past its resting Y.
  /// </summary>
  public delegate bool FinishCheck(ScriptedSequence sequence);

  public interface ICollisionReceiver
  {
    void Collide(Pix2DCollidableObject otherObject);
  }

  public interface IDrawable
  {
    void Draw();
  }

  public interface IFlipListItem
  {
    bool IsSelected { get; set; }
  }

  public interface IInitializable
  {
    void Initialize();
  }

  public interface IInputAxis
  {
    float GetValue(PixInputManager inputManager);
  }

  public interface IInputMapping
  {
    bool DoRepeat { get; set; }
    float RepeatDelay { get; set; }

    bool CheckRepeat(PixInputManager inputManager, float secondsElapsed);
    bool IsDown(PixInputManager inputManager);
    bool WasPressed(PixInputManager inputManager);
    bool WasReleased(PixInputManager inputManager);
  }
}
