/*
 * Models one room placed in the world by its top-left corner, 128 by 64 art pixels scaled by
 * PixelScale. Its floor lines come from the zone's ground level, and StartMoveX..EndMoveX is the
 * range that bound-obeying actors stay within. The room owns its object list and adds objects to
 * the running scene only while InGame. Adding a container also adds its item. Exit flags, which
 * subclasses may override, say whether actors and thrown objects pass each edge. The backdrop is
 * loaded on the first draw that falls within the camera view.
 */
using System.Collections.Generic;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// One screen-sized room. StartX/StartY is its top-left corner; objects stand on the three
    /// floor lines FloorBack, FloorMid and FloorFront.
    /// </summary>
    public class Room
    {
        private string backdropName;
        private PixImage backdrop;
        private bool leftExit;
        private bool rightExit;

        /// <summary>
        /// True until StartRoom has run Start once, so a subclass's Start can tell a first visit.
        /// </summary>
        protected bool firstStart = true;

        internal List<RoomObject> Objects { get; } = new List<RoomObject>();
        internal string Zone { get; private set; }
        /// <summary>
        /// While true, AddObject also puts objects into the live scene.
        /// </summary>
        internal bool InGame { get; set; }

        /// <summary>
        /// The sizes are in screen pixels; for example, with PixelScale 4 a room is 512 by 256.
        /// </summary>
        public static float RoomWidth { get { return 128 * PixGame.PixelScale; } }
        public static float RoomHeight { get { return 64 * PixGame.PixelScale; } }

        public float StartX { get; private set; }
        public float StartY { get; private set; }
        public float EndX { get { return StartX + RoomWidth; } }
        public float EndY { get { return StartY + RoomHeight; } }
        public float FloorMid { get; private set; }
        /// <summary>
        /// The back and front floor lines lie 4 art pixels above and below FloorMid.
        /// </summary>
        public float FloorBack { get { return FloorMid - 4 * PixGame.PixelScale; } }
        public float FloorFront { get { return FloorMid + 4 * PixGame.PixelScale; } }
        /// <summary>
        /// These default to the full room width. MovingActor.KeepInRoom uses them for actors that
        /// obey object bounds, and only lets such actors leave when the range reaches the room
        /// edge.
        /// </summary>
        public float StartMoveX { get; set; }
        public float EndMoveX { get; set; }
        public string PlayerSayText { get; set; }
        public float SecondsSinceLastSpeech { get; internal set; }

        public virtual PixColor BackgroundColor { get { return PixColor.Black; } }
        public virtual bool HasLeftExit { get { return leftExit; } }
        public virtual bool HasRightExit { get { return rightExit; } }

        public Room(string zone, float startX, float startY, string backdropName)
        {
            Zone = zone;
            StartX = startX;
            StartY = startY;
            StartMoveX = startX;
            EndMoveX = EndX;
            this.backdropName = backdropName;
            // The ground level is an offset from the room top. Without a game state it is 48 art
            // pixels, leaving 16 below it in a 64-pixel room.
            FloorMid = startY + (AdventureGameState.Instance != null
                ? AdventureGameState.Instance.GetGroundLevel(zone) : 48 * PixGame.PixelScale);
            // Starts at 100 seconds, as though nobody has spoken for a long while; SayText resets
            // it to 0.
            SecondsSinceLastSpeech = 100;
        }

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        /// <summary>
        /// Whether moving objects (thrown items) pass the left edge at height y.
        /// </summary>
        public virtual bool HasObjectLeft(float y)
        {
            // By default, thrown objects may pass wherever the exit is open, at any height.
            return HasLeftExit;
        }

        public virtual bool HasObjectRight(float y)
        {
            return HasRightExit;
        }

        public void AddLeftExit()
        {
            leftExit = true;
        }

        public void AddRightExit()
        {
            rightExit = true;
        }

        public void AddObject(RoomObject obj)
        {
            obj.Room = this;
            // Room is set every time, but the Contains check keeps the object from being listed
            // twice.
            if (!Objects.Contains(obj))
            {
                Objects.Add(obj);
            }
            MovingRoomObject moving = obj as MovingRoomObject;
            // A FloorLevel of 0 is treated as unset and gets the middle floor line, while a level
            // set earlier, as by the overload below, is kept.
            if (moving != null && moving.FloorLevel == 0)
            {
                moving.FloorLevel = FloorMid;
            }
            if (InGame)
            {
                PixGame.Instance.Scene.AddObject(obj);
            }
            ItemContainer container = obj as ItemContainer;
            if (container != null && container.Item != null)
            {
                // The contained item is added through the same method, so a nested container adds
                // its own item as well.
                AddObject(container.Item);
            }
        }

        public void AddObject(RoomObject obj, float floorLevel)
        {
            // This puts the object's bottom on the line and sets its FloorLevel before the main
            // overload, which then sees a non-zero level and leaves it alone.
            obj.Y = floorLevel - obj.Height;
            MovingRoomObject moving = obj as MovingRoomObject;
            if (moving != null)
            {
                moving.FloorLevel = floorLevel;
            }
            AddObject(obj);
        }

        public void AddObject(RoomObject obj, float xOffset, float floorY)
        {
            // xOffset is measured from the room's left edge. A MovingRoomObject whose FloorLevel
            // is still 0 gets FloorMid and may then fall to it.
            obj.X = StartX + xOffset;
            obj.Y = floorY - obj.Height;
            AddObject(obj);
        }

        public void RemoveObject(RoomObject obj)
        {
            Objects.Remove(obj);
            // The object is removed from the scene whether or not the room is InGame.
            PixGame.Instance.Scene.RemoveObject(obj);
        }

        /// <summary>
        /// Runs Start for a room the player has entered; firstStart holds only through the first.
        /// </summary>
        internal void StartRoom(bool sayText)
        {
            Start();
            // The flag is cleared after Start, so Start sees true only on its first call.
            firstStart = false;
            AdventurePlayer player = AdventureGameState.Instance.Player;
            // The room's line is said only when asked for, and only while the player is in this
            // room and in the scene.
            if (sayText && PlayerSayText != null && player != null && player.Room == this
                && PixGame.Instance.Scene.Contains(player))
            {
                player.SayText(PlayerSayText, 3f);
            }
        }

        internal bool Contains(float x, float y)
        {
            // The bounds are half-open, so a point on an edge shared by two rooms belongs to
            // exactly one of them.
            return x >= StartX && x < EndX && y >= StartY && y < EndY;
        }

        internal void DrawBackdrop()
        {
            PixScene scene = PixGame.Instance.Scene;
            // Rooms lying wholly outside the camera view are skipped, and their backdrop is not
            // loaded.
            if (EndX < scene.CameraX || StartX > scene.CameraX + PixGame.Instance.ScreenWidth
                || EndY < scene.CameraY || StartY > scene.CameraY + PixGame.Instance.ScreenHeight)
            {
                return;
            }
            if (backdrop == null)
            {
                backdrop = PixGame.Instance.GetImage(backdropName);
            }
            // The whole backdrop image is drawn with its top-left corner at the room's corner.
            PixGame.Instance.GraphicsContext.DrawImage(backdrop, StartX, StartY, 0.999f,
                new Microsoft.Xna.Framework.Rectangle(0, 0, backdrop.Width, backdrop.Height), PixColor.White, 1f, false);
        }
    }
}
