using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// The adventure: rooms in zones, doors between them, the player, the camera over the room the
    /// focus entity is in, fades, popups and shared particles. Every added room's objects stay in
    /// the scene, so sounds and timers run in all rooms; CurrentRoom is the player's room.
    /// </summary>
    public class AdventureGameState : PopupGameState
    {
        private Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        private Dictionary<string, float> groundLevels = new Dictionary<string, float>();
        private List<SideDoor> sideDoors = new List<SideDoor>();
        private ScreenFade fade = new ScreenFade(PixColor.Black, 0.001f);
        private Room roomToStart;
        private bool sayRoomText;

        protected UIElement inputButtonDock;
        protected UIElement menuButton;

        public static AdventureGameState Instance { get; private set; }
        public static bool DoSkyGradient { get; set; }

        public AdventurePlayer Player { get; protected set; }
        public PixScene Scene { get { return PixGame.Instance.Scene; } }
        public PixelParticleSystem PixelParticleSystem { get; private set; }
        public Room CurrentRoom { get; private set; }
        public PixEntity CameraFocusEntity { get; set; }
        public bool FreeCameraY { get; set; }
        public bool FixCameraToGround { get; set; }
        public bool CenterCameraOnEntity { get; set; }
        public bool MoveCameraInstantly { get; set; }
        public float BottomLetterbox { get { return 16 * PixGame.PixelScale; } }

        public AdventureGameState()
        {
            Instance = this;
            PixelParticleSystem = new PixelParticleSystem(PixGame.PixelScale, 512);
        }

        /// <summary>
        /// Clears any previous world; the subclass builds a new one.
        /// </summary>
        public override void Start()
        {
            base.Start();
            while (PopupShowing)
            {
                ClosePopup();
            }
            PixGame.Instance.RemoveAllObjectsExcept(null);
            rooms.Clear();
            groundLevels.Clear();
            sideDoors.Clear();
            CurrentRoom = null;
            roomToStart = null;
            CameraFocusEntity = null;
            PixelParticleSystem.Clear();
            PixelParticleSystem.SetScene(Scene);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            fade.Update(secondsElapsed);
            // The key or click that closed a popup must not also act in the game (Space is Interact).
            if (PixGame.Instance.IsPaused || PopupShowing || PopupJustClosed)
            {
                return;
            }
            if (PixGame.InputManager.WasPressed("Menu"))
            {
                AdventureGame.Instance.ShowPauseMenu();
                if (PixGame.Instance.CurrentGameState != this)
                {
                    return;
                }
            }
            Scene.Update(secondsElapsed);
            PixelParticleSystem.Update(secondsElapsed);
            foreach (Room room in rooms.Values)
            {
                room.SecondsSinceLastSpeech += secondsElapsed;
            }
            if (Player != null && Player.Room != null && Player.Room != CurrentRoom && Scene.Contains(Player))
            {
                SetRoom(Player.Room);
            }
            // A room starts on the update after SetRoom, once whoever entered it stands in place.
            if (roomToStart != null)
            {
                Room room = roomToStart;
                roomToStart = null;
                room.StartRoom(sayRoomText);
            }
            if (CameraFocusEntity != null)
            {
                UpdateCamera();
            }
        }

        public override void Draw()
        {
            DrawImages();
            fade.Draw();
        }

        /// <summary>
        /// Draws the visible room backdrops, the scene, the particles and the bottom letterbox
        /// with what the player can do.
        /// </summary>
        public virtual void DrawImages()
        {
            foreach (Room room in rooms.Values)
            {
                room.DrawBackdrop();
            }
            Scene.Draw();
            PixelParticleSystem.Draw();
            PixGame game = PixGame.Instance;
            PixGraphicsContext ui = game.UIGraphicsContext;
            int letterbox = (int)BottomLetterbox;
            ui.DrawRectangle(new Rectangle(0, game.ScreenHeight - letterbox, game.ScreenWidth, letterbox), PixColor.Black, 0.03f);
            if (Player != null && Scene.Contains(Player) && CameraFocusEntity == Player && game.DefaultFont != null)
            {
                int ps = PixGame.PixelScale;
                ui.DrawText(game.DefaultFont, Player.GetActionText(), 4 * ps, game.ScreenHeight - letterbox + 3 * ps, 0.02f,
                    PixColor.White, ps * 3 / 8f);
            }
        }

        /// <summary>
        /// Zones are known by name alone (Room's zone, SetZoneGroundLevel): nothing to keep.
        /// </summary>
        public void AddZone(Zone zone)
        {
        }

        public void SetZoneGroundLevel(string zoneName, float groundLevel)
        {
            groundLevels[zoneName] = groundLevel;
        }

        internal float GetGroundLevel(string zoneName)
        {
            float level;
            return groundLevels.TryGetValue(zoneName, out level) ? level : 48 * PixGame.PixelScale;
        }

        /// <summary>
        /// Puts the room's objects into the scene and pairs its unpaired windows with the windows
        /// at the mirrored spot of the other zone (see PairWindows).
        /// </summary>
        public void AddRoom(string name, Room room)
        {
            rooms[name] = room;
            room.InGame = true;
            foreach (RoomObject obj in room.Objects.ToArray())
            {
                room.AddObject(obj);
            }
            PairWindows(room);
        }

        public Room GetRoom(string name)
        {
            Room room;
            rooms.TryGetValue(name, out room);
            return room;
        }

        public Room GetContainingRoom(RoomObject entity)
        {
            return GetRoomAt(entity.MidX, entity.BoundingBox.Bottom - 1);
        }

        internal Room GetRoomAt(float x, float y)
        {
            return rooms.Values.FirstOrDefault(r => r.Contains(x, y));
        }

        public void SetRoom(Room room)
        {
            SetRoom(room, true);
        }

        /// <summary>
        /// Makes room current; it is started on the next update, where sayText lets the player say
        /// its PlayerSayText.
        /// </summary>
        public void SetRoom(Room room, bool sayText)
        {
            if (CurrentRoom != null && CurrentRoom != room)
            {
                CurrentRoom.Stop();
            }
            CurrentRoom = room;
            roomToStart = room;
            sayRoomText = sayText;
            PixGame.Instance.BackgroundColor = room.BackgroundColor;
        }

        public void AddSideDoor(SideDoor door, Room leftRoom, Room rightRoom)
        {
            AddSideDoor(door, leftRoom, rightRoom, 0, 0);
        }

        public void AddSideDoor(SideDoor door, Room leftRoom, Room rightRoom, float xOffset, float yOffset)
        {
            door.LeftRoom = leftRoom;
            door.RightRoom = rightRoom;
            door.Room = rightRoom;
            door.X = rightRoom.StartX + xOffset;
            door.Y = rightRoom.FloorBack + yOffset - door.BoundingBox.Height;
            sideDoors.Add(door);
        }

        /// <summary>
        /// The room an actor walking off the left (or right) edge of room enters, or null when the
        /// way is shut. A side door's OpenAction runs only for the player; others cannot open it.
        /// </summary>
        internal Room GetPassage(Room room, bool left, MovingActor actor)
        {
            SideDoor door = sideDoors.FirstOrDefault(d => (left ? d.RightRoom : d.LeftRoom) == room);
            if (door != null)
            {
                if (door.OpenAction != null && (actor != Player || door.OpenAction(actor)))
                {
                    return null;
                }
                return left ? door.LeftRoom : door.RightRoom;
            }
            if (!(left ? room.HasLeftExit : room.HasRightExit))
            {
                return null;
            }
            return GetRoomAt(left ? room.StartX - 1 : room.EndX + 1, room.StartY + Room.RoomHeight / 2);
        }

        public void AddDoor(Room roomA, Door doorA, float xA, float yA, Room roomB, Door doorB, float xB, float yB,
            string soundA, string soundB)
        {
            PlaceDoor(roomA, doorA, roomA.StartX + xA, yA, soundA);
            PlaceDoor(roomB, doorB, roomB.StartX + xB, yB, soundB);
            doorA.OtherDoor = doorB;
            doorB.OtherDoor = doorA;
        }

        /// <summary>
        /// Like AddDoor, with doorB at the mirrored spot of the room behind (see PairWindows).
        /// </summary>
        public void AddDoorToFlipside(Room roomA, Door doorA, float x, float y, Room roomB, Door doorB, string sound)
        {
            AddDoor(roomA, doorA, x, y, roomB, doorB, Room.RoomWidth - x - doorA.BoundingBox.Width, y, sound, sound);
        }

        private static void PlaceDoor(Room room, Door door, float x, float yOffset, string sound)
        {
            door.X = x;
            door.Y = room.FloorBack + yOffset - door.BoundingBox.Height;
            door.DoorSound = sound;
            room.AddObject(door);
        }

        /// <summary>
        /// The zone "HouseBack" is the house seen from behind, 10000 up: a front object at world x
        /// of width w shows there at RoomWidth - x - w. Doors still unpaired when their room is
        /// added (the windows) pair with the unpaired door of the same size at that spot.
        /// </summary>
        private void PairWindows(Room room)
        {
            foreach (Door door in room.Objects.OfType<Door>().Where(d => d.OtherDoor == null && !(d is SideDoor)))
            {
                float mirrorX = Room.RoomWidth - door.X - door.Width;
                Door other = rooms.Values.Where(r => r.Zone != room.Zone).SelectMany(r => r.Objects.OfType<Door>())
                    .FirstOrDefault(d => d.OtherDoor == null && d.Width == door.Width
                        && Math.Abs(d.X - mirrorX) < PixGame.PixelScale
                        && Math.Abs(Math.Abs(d.Y - door.Y) - 10000) < PixGame.PixelScale);
                if (other != null)
                {
                    door.OtherDoor = other;
                    other.OtherDoor = door;
                }
            }
        }

        public void FadeIn(float seconds)
        {
            fade.FadeIn(seconds);
        }

        public void FadeOut(float seconds)
        {
            fade.FadeOut(seconds);
        }

        /// <summary>
        /// Moves the camera toward the room of the focus entity (or CurrentRoom), centred across
        /// and with the room's bottom on the letterbox; MoveCameraInstantly snaps it once.
        /// </summary>
        public void UpdateCamera()
        {
            RoomObject focusObject = CameraFocusEntity as RoomObject;
            Room room = focusObject != null && focusObject.Room != null ? focusObject.Room : CurrentRoom;
            if (room == null)
            {
                return;
            }
            PixGame game = PixGame.Instance;
            float targetX = CenterCameraOnEntity && CameraFocusEntity != null
                ? CameraFocusEntity.MidX - game.ScreenWidth / 2f
                : room.StartX - (game.ScreenWidth - Room.RoomWidth) / 2;
            float targetY = room.EndY - game.ScreenHeight + BottomLetterbox;
            float amount = MoveCameraInstantly ? 1f : 0.15f;
            Scene.CameraX += (targetX - Scene.CameraX) * amount;
            Scene.CameraY += (targetY - Scene.CameraY) * amount;
            MoveCameraInstantly = false;
        }

        public bool ShowUpsell(PixEntity entity, string message)
        {
            ShowPopup(message, new DialogInput[]
            {
                new DialogInput() { Text = "OK", ButtonName = "ContinueOrBack", CloseOnInput = true }
            });
            return true;
        }
    }
}
