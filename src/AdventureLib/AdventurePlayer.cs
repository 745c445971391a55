/*
 * Turns input into the player's movement and actions. Left/Right sets ForceMove. A press of
 * Interact or Drop rebuilds the two current actions with GetActions and runs one of them.
 * GetActionText calls the same GetActions to get the letterbox text, so the text on screen names
 * the same actions the keys will run. FindTargets collects the nearby interactables, and
 * GetPrimaryAction turns one target and the held item into a label and a delegate. While frozen,
 * input is ignored and no actions are shown.
 */
using System;
using System.Linq;
using System.Text;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// The player: walks on "Left"/"Right", does the offered action on "Interact" and the held
    /// item's (or the default) action on "Drop". The target is the interactable the player
    /// overlaps with the highest CollisionPriority, the nearest on a tie.
    /// </summary>
    public class AdventurePlayer : MovingActor
    {
        /// <summary>
        /// While set, Update zeroes ForceMove and stops walking every frame, and GetActionText
        /// returns an empty string.
        /// </summary>
        private bool frozen;

        public InventoryItem Item { get; set; }

        public AdventurePlayer()
        {
            // The player is no target, for herself or for thrown snowballs.
            CollisionGroups.Remove("Interactable");
        }

        public void Freeze()
        {
            frozen = true;
        }

        public void Unfreeze()
        {
            frozen = false;
        }

        protected void Step()
        {
            PixGame.Instance.PlaySound("Step", 0.3f);
        }

        public virtual void DropItem()
        {
            DropItem(true);
        }

        public void DropItem(bool useMomentum)
        {
            // Item is cleared before the item's Drop runs. If Drop returns false, the player holds
            // it again. A null Item does nothing.
            InventoryItem item = Item;
            Item = null;
            if (item != null && !item.Drop(this, useMomentum))
            {
                Item = item;
            }
        }

        protected virtual string GetDefaultItemActionString()
        {
            return null;
        }

        protected virtual void DoDefaultItemAction()
        {
        }

        /// <summary>
        /// The letterbox text: the Interact action on the first line, the Drop action on the second.
        /// </summary>
        internal string GetActionText()
        {
            if (frozen)
            {
                return "";
            }
            string primary, secondary;
            Action primaryAction, secondaryAction;
            GetActions(out primary, out primaryAction, out secondary, out secondaryAction);
            // The result always has two lines, with an empty string for a missing action. For
            // example, a target with ActionString "Open" and nothing to drop gives "Open\n".
            return (primary ?? "") + "\n" + (secondary ?? "");
        }

        public override void Update(float secondsElapsed)
        {
            if (frozen)
            {
                ForceMove = 0;
                StopWalking();
            }
            else
            {
                PixInputManager input = PixGame.InputManager;
                // When both keys or neither key is down, ForceMove is left unchanged here.
                if (input.IsDown("Left") != input.IsDown("Right"))
                {
                    ForceMove = input.IsDown("Left") ? -1 : 1;
                }
                // Actions are rebuilt at the moment of the press. If both keys are pressed in the
                // same frame, Interact wins.
                bool interact = input.WasPressed("Interact");
                if (interact || input.WasPressed("Drop"))
                {
                    string primary, secondary;
                    Action primaryAction, secondaryAction;
                    GetActions(out primary, out primaryAction, out secondary, out secondaryAction);
                    Action act = interact ? primaryAction : secondaryAction;
                    if (act != null)
                    {
                        act();
                    }
                }
            }
            base.Update(secondsElapsed);
        }

        protected override void Stand()
        {
            Animation.PlaySequence(FacingLeft ? "StandLeft" : "StandRight");
        }

        public override void Draw()
        {
            base.Draw();
            if (Item != null && Visible)
            {
                // The item is centred on the edge she faces. For X 100, Width 16 and an item 8
                // wide facing right, that gives 100 + 16 - 4 = 112. Its Depth is 0.01 lower, which
                // puts it in front of her, as ItemContainer does for its item.
                Item.X = FacingLeft ? X - Item.Width / 2 : X + Width - Item.Width / 2;
                Item.Y = MidY - Item.Height / 2;
                Item.Depth = Depth - 0.01f;
                Item.Draw();
            }
        }

        /// <summary>
        /// The Interact action goes to the first target (by priority) with an action, else to the
        /// first one to look at. The Drop action is the held item's, else taking an item that has an
        /// action of its own (a ladder), else the default item action.
        /// </summary>
        private void GetActions(out string primary, out Action primaryAction, out string secondary, out Action secondaryAction)
        {
            primary = secondary = null;
            primaryAction = secondaryAction = null;
            InteractableEntity[] targets = FindTargets();
            // Looking is the fallback: any target with an action wins over one to look at.
            for (int i = 0; i < targets.Length * 2; i++)
            {
                // Indices 0 to n-1 try every target for a real action. Indices n to 2n-1 try them
                // again with look allowed. With no targets the loop never runs, so the modulo
                // never divides by zero.
                if (GetPrimaryAction(targets[i % targets.Length], i >= targets.Length, out primary, out primaryAction))
                {
                    break;
                }
            }
            StringBuilder sb = new StringBuilder();
            // FindTargets already excludes items inside containers, so this is a loose item that
            // has its own verb.
            InventoryItem floorItem = targets.OfType<InventoryItem>().FirstOrDefault(i => i.ActionString != null);
            if (Item != null)
            {
                Item.AppendDropActionString(sb);
                secondaryAction = DropItem;
            }
            else if (floorItem != null)
            {
                floorItem.AppendTakeActionString(sb);
                secondaryAction = () => Take(floorItem);
            }
            else if (GetDefaultItemActionString() != null)
            {
                sb.Append(GetDefaultItemActionString());
                secondaryAction = DoDefaultItemAction;
            }
            // Stays null when no branch appended text, so the second letterbox line is empty.
            secondary = sb.Length > 0 ? sb.ToString() : null;
        }

        private bool GetPrimaryAction(InteractableEntity target, bool look, out string text, out Action action)
        {
            InventoryItem held = Item;
            string name = target.Name != null ? target.Name + ": " : "";
            ItemContainer container = target as ItemContainer;
            InventoryItem inside = container != null && container.Open ? container.Item : null;
            text = null;
            action = null;
            // Using the held item on the item inside an open container comes before using it on
            // the container itself.
            if (held != null && inside != null && inside.IsItemInteractable && inside.CanItemInteract(held))
            {
                text = inside.GetItemInteractText(held);
                action = () => inside.ItemInteract(held);
            }
            else if (held != null && target.CanItemInteract(held))
            {
                // Falls back to "Use " plus the held item's name when the target gives no text.
                text = target.GetItemInteractText(held) ?? "Use " + held.Name;
                action = () => target.ItemInteract(held);
            }
            else if (target.ActionString != null)
            {
                text = name + target.ActionString;
                action = () => target.Interact(this);
            }
            else if (held == null && (inside != null || target is InventoryItem))
            {
                // Taking needs empty hands. The container's name prefixes the text only when the
                // item comes out of a container.
                InventoryItem item = inside ?? (InventoryItem)target;
                StringBuilder sb = new StringBuilder(inside != null ? name : "");
                item.AppendTakeActionString(sb);
                text = sb.ToString();
                action = () => Take(item);
            }
            else if (look && target.LookAtString != null)
            {
                text = name + "Look";
                action = () => SayText(target.LookAtString, 3f);
            }
            // True only when some branch set an action. A target with nothing to offer gives
            // false, and its null text is not used.
            return action != null;
        }

        private InteractableEntity[] FindTargets()
        {
            if (Scene == null)
            {
                // With no scene there are no targets, so both actions fall back to the held item
                // or the default action.
                return new InteractableEntity[0];
            }
            // She reaches 10 art pixels above her head: stockings and the recipe, not the shelf jars.
            Microsoft.Xna.Framework.Rectangle box = BoundingBox;
            // Y goes up and Height grows by the same amount, so the box gets taller upward and its
            // bottom stays put. At PixelScale 4 that adds 40 screen pixels.
            box.Y -= 10 * PixGame.PixelScale;
            box.Height += 10 * PixGame.PixelScale;
            // Only visible, collidable targets in her own room count. They are sorted by priority,
            // and ties go to the one whose centre is nearest hers.
            return Scene.Objects.OfType<InteractableEntity>()
                .Where(o => o != this && o.Room == Room && o.Visible && o.CollisionEnabled
                    && !(o is InventoryItem && ((InventoryItem)o).Container != null) && o.BoundingBox.Intersects(box))
                .OrderByDescending(o => o.CollisionPriority)
                .ThenBy(o => Math.Abs(o.BoundingBox.Center.X - box.Center.X))
                .ToArray();
        }

        private void Take(InventoryItem item)
        {
            // A contained item is taken only if its container agrees to let it go. Otherwise
            // nothing changes.
            if (item.Container != null && !item.Container.RemoveItem(item, false))
            {
                return;
            }
            // Pickup may refuse and return null, in which case she keeps what she had. The item it
            // returns becomes the held item.
            InventoryItem taken = item.Pickup(this, true);
            if (taken != null)
            {
                Item = taken;
            }
        }
    }
}
