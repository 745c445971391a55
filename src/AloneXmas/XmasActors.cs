/*
 * Defines the household and neighborhood characters. Mom and Peabody speak through Speaker: they
 * chatter on timers and react to a tape item or to repeated pelting. Brother is a behavior-driven
 * actor: he wanders, follows the player once activated, and walks to his bed when three
 * living-room conditions all hold. Kitten and MrPickles are animated props; the kitten's meows run
 * on a timer, and the dog's howls and exit are driven by Peabody. Brother and Peabody keep a
 * static Instance set in their constructors, and the actors read shared state through
 * AdventureGameState.Instance and its rooms.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    public class Mom : Speaker
    {
        /// <summary>
        /// Counts down to Mom's next random line. It starts at zero, so she speaks as soon as the
        /// room has been quiet for three seconds.
        /// </summary>
        private float talkSeconds;
        private BrotherPresent present;
        /// <summary>
        /// Cleared once she gets the tape, which stops the random chatter in Update.
        /// </summary>
        private bool wrapping = true;
        private RandomBucket<string> sayTextBucket = new RandomBucket<string>();

        /// <summary>
        /// Must be assigned before the tape is given, because the final speech callback plays an
        /// animation on it.
        /// </summary>
        public BedParents Bed { get; set; }

        public Mom()
        {
            Animation = new PixAnimation("Mom");
            Animation.AddSequence("Wrap", new int[] { 0, 1, 1, 2, 2, 1, 1, 0, 0, 0 },
                1f, true);
            Animation.AddSequence("FinishWrapping",
                new int[] { 1, 1, 2, 2, 1, 2, 1, 3 }, 2f, false);
            Animation.AddSequence("WalkLeft", new int[] { 3 });
            Depth -= 0.1f;

            sayTextBucket.Add("I need to finish\nwrapping this present!");
            sayTextBucket.Add("Where did I put\nthat tape?");
            sayTextBucket.Add("I'm sure I got\ntape when I drove\nto the store.");

            Name = "Mom";
            LookAtString =
                "She's having trouble\nwrapping that present.";

            present = new BrotherPresent();
        }

        public override bool CanSpeak()
        {
            // Mom only speaks while the player is in her room.
            return Room == AdventureGameState.Instance.CurrentRoom;
        }

        public override void AddedToGame()
        {
            base.AddedToGame();

            Animation.PlaySequence("Wrap");
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            if (wrapping)
            {
                talkSeconds -= secondsElapsed;
                // Both the countdown and three quiet seconds in the room are required, so her
                // lines don't overlap other speech.
                if (talkSeconds < 0f && Room.SecondsSinceLastSpeech > 3f)
                {
                    SayText(sayTextBucket.Choose(), 2f);
                    // The next line is scheduled 3 seconds ahead plus a random amount from
                    // Next(10).
                    talkSeconds = 3f + PixGame.Random.Next(10);
                }
            }
        }

        public override bool CanItemInteract(InventoryItem item)
        {
            return item is Tape;
        }

        public override string GetItemInteractText(InventoryItem item)
        {
            if (item is Tape)
                return "Give Tape to Mom";
            return null;
        }

        public override bool ItemInteract(InventoryItem item)
        {
            if (item is Tape)
            {
                // Takes the tape out of the player's hand.
                AdventureGameState.Instance.Player.Item = null;

                PixGame.Instance.PlaySound("Click", Volume);

                Animation.PlaySequence("FinishWrapping");

                // The steps are chained through speech callbacks: after the 4-second thanks she
                // turns, drops the present and announces bed, and after that 3-second line she
                // leaves the room and the parents' bed shows her in it.
                this.SayText("Thanks, Dear.\nNow I can finish wrapping!", 4f,
                    () => {
                    Animation.PlaySequence("WalkLeft");

                    present.Drop(this, true);

                    SayText("Time for bed!", 3f, 
                        () => {
                        this.Room.RemoveObject(this);
                        Bed.Animation.PlaySequence("MomInBed");
                    });
                });

                // Set right away rather than in the callbacks, so no random line interrupts the
                // sequence.
                wrapping = false;

                return true;
            }
            return false;
        }
    }

    public class Brother : BehavingActor
    {
        public static Brother Instance { get; private set; }

        public bool InBed { get; private set; }

        public bool ReadyForBed { get; private set; }

        public Brother()
        {
            // The last Brother constructed becomes Instance.
            Instance = this;
            Animation = new PixAnimation("BrotherPyjamas");
            Animation.AddSequence("Stand",
                new int[] { 0, 1 },
                0f, false);
            Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0f, true, Step);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            // Scales the walk animation speed by horizontal speed.
            Animation.CurrentSequence.AnimationSpeed = Math.Abs(DX) * 0.02f;

            Depth = 0.19f;

            RunSpeed = 600f * PixGame.PixelScale;
            ObeyObjectBounds = true;

            SayTextBucket = new RandomBucket<string>();
            SayTextBucket.Add("I love Xmas!");
            SayTextBucket.Add("What did you buy me\nfor Xmas?");
            SayTextBucket.Add("When is Santa coming?");
            SayTextBucket.Add("I was a good boy\nthis year!");
            SayTextBucket.Add("Ho ho ho!");
            SayTextBucket.Add("Merry Xmas, Sis!");
            SayTextBucket.Add("\nmy Xmas present?");

            ActionString = "Tickle Brother";
            CollisionPriority = 0.5f;

            AddBehavior("FindObject", new FindObjectBehavior());
            AddBehavior("FollowAndTalk", new FollowAndTalkBehavior()
            { FollowOffset = PixGame.PixelScale * 15 });
            AddBehavior("Wander", 
                wanderBehavior = new WanderBehavior() 
                { MessWithStuff = true, PickStuffUp = true });

            // At first, idling only restarts wandering; Activate adds a follow action.
            IdleBehavior = new IdleBehavior()
            {
                IdleActions = new List<IdleAction>() {
                    new IdleAction() {
                        IdleChanceWeight = 1.0f, SecondsBetween = 1.0f,
                        Action = () => {
                            (GetBehavior("Wander") as WanderBehavior).StartWander();
                        } },
                }
            };
            // He stays out of other rooms until Activate enables doors.
            CanOpenDoors = false;
        }

        WanderBehavior wanderBehavior;

        public void Activate()
        {
            CanOpenDoors = true;
            // Adds a second idle choice with the same weight, so once active he may either follow
            // or wander when idle.
            IdleBehavior.IdleActions.Add(new IdleAction() 
            {
                IdleChanceWeight= 1f, SecondsBetween = 1f,
                Action = () => {
                    (GetBehavior("FollowAndTalk") as FollowAndTalkBehavior).StartFollow(InGame.Instance.Player);
                } });
            // Existing behaviors are cleared before following, so the new follow is not mixed with
            // a running wander.
            ClearBehaviors();
            (GetBehavior("FollowAndTalk") as FollowAndTalkBehavior).StartFollow(InGame.Instance.Player);
        }

        public void StartWander()
        {
            Animation.PlaySequence("Stand");
            ClearBehaviors();

            // Bed is chosen only when the stocking, the tree presents and the end table all report
            // ready; otherwise he wanders. Interact calls this, so tickling him is what triggers
            // the check.
            if ((AdventureGameState.Instance.GetRoom("LivingRoom") as LivingRoom).Stockings.HasBrother
                && (AdventureGameState.Instance.GetRoom("LivingRoom") as LivingRoom).XmasTree.XmasPresents.HasBrother
                && (AdventureGameState.Instance.GetRoom("LivingRoom") as LivingRoom).EndTable.ReadyForSanta)
            {
                GoToBed();
            }
            else
            {
                (GetBehavior("Wander") as WanderBehavior).StartWander();
            }
        }

        private void Step()
        {
        }

        public override bool Interact(RoomObject entity)
        {
            SayText("Hee hee!", 2f);
            StartWander();
            return true;
        }

        private void GoToBed()
        {
            // Set before he walks off, so other code can tell he is heading to bed before InBed is
            // true.
            ReadyForBed = true;
            SayText("I'm going to bed!", 2f);

            (GetBehavior("FindObject") as FindObjectBehavior).StartFindObject(
               (AdventureGameState.Instance.GetRoom("BedroomBrother") as BedroomBrother).BrotherBed,
               () =>
               {
                   // The room is looked up again inside the callback, which runs on arrival, after
                   // the walk.
                   BrotherBed brotherBed = (AdventureGameState.Instance.GetRoom("BedroomBrother") as BedroomBrother).BrotherBed;
                   brotherBed.Animation.PlaySequence("BrotherInBed");
                   brotherBed.LookAtString = "He's finally in bed!";

                   //I don't go in the bed
                   PixGame.Instance.RemoveObject(this);
                   // Marked only after he is removed, once the bed shows him sleeping.
                   InBed = true;
               }, false, false);
        }

        protected override string GetSomethingToSay()
        {
            string sayText = null;
            // Hints are tried in order: stocking, presents, then milk and cookies. Each hint needs
            // its condition unmet and its random check to pass; if none is picked, the random
            // bucket is used.
            if (!(AdventureGameState.Instance.GetRoom("LivingRoom") as LivingRoom).Stockings.HasBrother
                && PixGame.Random.Next() < 0.25)
            {
                if (PixGame.Random.Next() < 0.5)
                    sayText = "Where is my\nXmas Stocking?";
                else
                    sayText = "Have you seen\nmy Xmas Stocking?";
            }
            else if (!(AdventureGameState.Instance.GetRoom("LivingRoom") as LivingRoom).XmasTree.XmasPresents.HasBrother
                && PixGame.Random.Next() < 0.25)
            {
                sayText = "I don't think all\nof my presents are\nunder the tree!";
            }
            else if (!(AdventureGameState.Instance.GetRoom("LivingRoom") as LivingRoom).EndTable.ReadyForSanta
                && PixGame.Random.Next() < 0.25)
            {
                sayText = "Are we going to\nleave milk and\ncookies for Santa?";
            }

            if (sayText == null)
            {
                sayText = SayTextBucket.Choose();

                // Only the bucket entry starting with a newline ends this way. It is completed
                // with the held item's name.
                if (sayText.EndsWith("present?"))
                {
                    // With nothing held, null is returned and nothing is said.
                    if (AdventureGameState.Instance.Player.Item == null)
                        return null;

                    // Plural and divisible items get "Are those ", others "Is that ". For example,
                    // an item named "Cookies" that is both gives "Are those Cookies" plus the
                    // newline and "my Xmas present?".
                    sayText = (AdventureGameState.Instance.Player.Item.IsNamePlural
                            && AdventureGameState.Instance.Player.Item.IsDivisible ?
                            "Are those " : "Is that ")
                            + AdventureGameState.Instance.Player.Item.Name
                            + sayText;
                }
            }

            return sayText;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
        }
    }

    public class Kitten : MovingRoomObject
    {
        /// <summary>
        /// Static, so every kitten draws from one shared meow bucket.
        /// </summary>
        static RandomBucket<string> meowBucket = new RandomBucket<string>(PixGame.Random).Add("Meow1").Add("Meow2");
        /// <summary>
        /// The kitten is silent until Activate sets this.
        /// </summary>
        bool active;
        float meowSeconds;

        public Kitten()
        {
            Animation = new PixAnimation("Kitten");
            Animation.AddSequence("StandLeft", new int[] { 2 });
            Animation.AddSequence("JumpUpLeft", new int[] { 1 });
            Animation.AddSequence("JumpDownLeft", new int[] { 0 });
            Animation.AddSequenceMirrorX("StandRight", "StandLeft");
            Animation.AddSequenceMirrorX("JumpUpRight", "JumpUpLeft");
            Animation.AddSequenceMirrorX("JumpDownRight", "JumpDownLeft");
            Animation.AddSequence("DanceLeft", new int[] { 2, 2, 1, 2, 2, 2, 1 }, 2f);
            Animation.AddSequenceMirrorX("DanceRight", "DanceLeft");

            Depth = 0.3f;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            //Hard to get the sound to loop seamlessly, so just play a meow every now and then
            if (active)
            {
                meowSeconds -= secondsElapsed;
                if (meowSeconds < 0f)
                {
                    PixGame.Instance.PlaySound(meowBucket.Choose(), Volume);
                    // The next meow comes after a 2-second base plus a random amount scaled by 3.
                    meowSeconds = 2f + PixGame.Random.Next() * 3f;
                }
            }
        }

        public void Activate()
        {
            active = true;
            // The first meow comes within a random delay scaled by 3, so it plays soon after
            // activation.
            meowSeconds = PixGame.Random.Next() * 3f;
        }
    }

    public class Peabody : Speaker
    {
        /// <summary>
        /// Speed for walking off, scaled by pixel scale. At scale 8 that is 120 units per second.
        /// </summary>
        private float WalkSpeed = PixGame.PixelScale * 15f;
        /// <summary>
        /// The looping carol is non-null only while he is singing. Update, RemovedFromGame and Pelt
        /// all check or clear it.
        /// </summary>
        private PixSoundInstance xmasCarol;
        /// <summary>
        /// Starts at 2 seconds, so the first howl comes shortly after the carol begins.
        /// </summary>
        private float howlSeconds = 2f;
        private int peltTimes;

        /// <summary>
        /// Set to the last Peabody constructed.
        /// </summary>
        public static Peabody Instance { get; set; }

        /// <summary>
        /// Once true, being added to the game again does not restart the carol.
        /// </summary>
        public bool RunOff { get; set; }
        public bool Activated { get; set; }
        /// <summary>
        /// Must be set before the carol plays, because Update animates the dog on each howl.
        /// </summary>
        public MrPickles Dog { get; set; }

        public Peabody()
        {
            Instance = this;

            Animation = new PixAnimation("Neighbor");
            Animation.AddSequence("SingLeft", new int[] { 0, 1, 1, 0, 0, 1 }, 1f);
            Animation.AddSequenceMirrorX("SingRight", "SingLeft");
            Animation.AddSequence("WalkLeft", new int[] { 2, 3 }, 6f);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");

            Name = "Mr. Peabody";
            LookAtString =
                "Mr. Peabody sure\ngets into the\nholiday spirit.";

            Animation.PlaySequence("SingRight");
        }

        public override void AddedToGame()
        {
            base.AddedToGame();

            // After he has been driven off, re-entering the scene starts no music.
            if (!RunOff)
            {
                xmasCarol = PixGame.Instance.StartSound("XmasCarol", true);
                xmasCarol.SetVolume(Volume);
            }
        }

        public override void RemovedFromGame()
        {
            base.RemovedFromGame();

            // Stopping the loop here keeps the carol from playing after he leaves the room.
            if (xmasCarol != null)
            {
                xmasCarol.Stop();
                xmasCarol = null;
            }
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            if (xmasCarol != null)
            {
                // The loop's volume tracks this object's Volume on every frame.
                xmasCarol.SetVolume(Volume);

                howlSeconds -= secondsElapsed;
                if (howlSeconds < 0f)
                {
                    PixGame.Instance.PlaySound("DogHowl", Volume);
                    Dog.Animation.PlaySequence("HowlRight", 0f, true);
                    // Howls repeat every 6 seconds plus a random amount from Next(5), and only
                    // while the carol plays.
                    howlSeconds = 6f + PixGame.Random.Next(5);
                }
            }

            // He is removed once he passes 50 scaled pixels left of the front street's StartX. At
            // scale 8 that is 400 units.
            if (X < AdventureGameState.Instance.GetRoom("FrontStreet").StartX -
                    PixGame.PixelScale * 50f)
            {
                Room.RemoveObject(this);
            }
        }

        public void Pelt()
        {
            // Pelts are counted, but only the first, third and fifth get a response. Later pelts
            // do nothing.
            peltTimes++;

            if (peltTimes == 1)
            {
                SayText("Well, I never!\nKeep that up and\nwe'll have to leave!", 3f);
            }
            else if (peltTimes == 3)
            {
                SayText("My oh my!\nWhat bad behavior!", 3f);
            }
            else if (peltTimes == 5)
            {
                if (AppStore.AchievementInterface != null)
                {
                    // The achievement is awarded only when the store provides an achievement
                    // interface.
                    AppStore.AchievementInterface.AwardAchievement("Neighbor");
                }
                SayText("I warned you!!\nCome on, Mr. Pickles!", 3f);
                Animation.PlaySequence("WalkLeft");
                // Both walk left at the same speed, so the dog leaves with him. Update then
                // removes him once he is off the street.
                DX = -WalkSpeed;
                Dog.Animation.PlaySequence("WalkLeft");
                Dog.DX = -WalkSpeed;
                xmasCarol.Stop();
                xmasCarol = null;
                // This is what stops AddedToGame from restarting the carol later.
                RunOff = true;
            }
        }
    }

    public class MrPickles : InteractableEntity
    {
        /// <summary>
        /// The dog holds no logic of its own. Peabody starts its howl and walking animations and
        /// sets its DX.
        /// </summary>
        public MrPickles()
        {
            Animation = new PixAnimation("Dog");
            Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 6f);
            Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");
            Animation.AddSequence("SitLeft", new int[] { 0 });
            Animation.AddSequenceMirrorX("SitRight", "SitLeft");
            Animation.AddSequence("HowlLeft", new int[] { 2 }, 1f);
            Animation.AddSequenceMirrorX("HowlRight", "HowlLeft");

            Name = "Dog";
            LookAtString =
                "He looks not completely\nunlike a reindeer...";

            Animation.PlaySequence("SitRight");
        }
    }
}
