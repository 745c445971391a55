/*
 * Shared enums for controls display, facing, item placement, stacking and room adjacency, a
 * high-score record and two small interfaces used by the adventure library. A screen-size enum for
 * the game's namespace also lives in this file.
 */
namespace AdventureLib
{
  public enum EActionContextDisplayType
  {
    Keyboard,
    GamePad,
    Touch
  }

  public enum EObjectFacingDirection
  {
    Left,
    Right,
    Front,
    Back
  }

  public enum EItemPlacement
  {
    Anywhere,
    FloorMid,
    FloorBack,
    FloorFront,
    Wall,
    Ceiling
  }

  public enum EItemStackable
  {
    None,
    Top,
    Bottom,
    Both
  }

  /// <summary>
  /// Description of relationship between 2 rooms
  /// </summary>
  public enum ERoomPosition
  {
    Above,
    Below,
    ToRight,
    ToLeft
  }

  /// <summary>
  /// A mutable value type: a copy read out of an array or list is independent, so changing its
  /// fields leaves the stored entry unchanged.
  /// </summary>
  public struct HiScore
  {
    public int Score;
    public string Name;
    public bool IsPlayerScore;
  }

  public interface IArcadePlayer
  {
    string Initials { get; set; }
    System.Type FavoriteCabinetType { get; set; }

    void Exclaim();
  }

  public interface IFlexibleLineEndpoint
  {
    Microsoft.Xna.Framework.Vector2 LineOffset { get; }
  }
}

namespace AloneXmas
{
  public enum EScreenSize
  {
    Small,
    Medium,
    Large,
    XLarge
  }
}
