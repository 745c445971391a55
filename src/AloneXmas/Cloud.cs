/*
 * A background cloud that picks its image at random from a bucket weighting Cloud1 by 1 and Cloud2
 * by 2. It wraps back to MinX after passing MaxX, and draws only when its box overlaps the camera
 * view.
 */
using System;
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class Cloud : PixEntity
	{
		private RandomBucket<string> cloudBucket = new RandomBucket<string>(PixGame.Random).Add("Cloud1", 1).Add("Cloud2", 2);

		public float MinX { get; set; }
		public float MaxX { get; set; }

		public Cloud()
		{
			PixImage cloudImage = PixGame.Instance.GetImage(cloudBucket.Choose());
			Animation = new PixAnimation(cloudImage, cloudImage.Width, cloudImage.Height);
			Animation.AddSequence("Default", new int[] { 0 }, 0.0f, false);
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			// Movement comes from the base update; this only wraps. With MinX and MaxX left at
			// zero, any positive X snaps back to zero.
			if (X > MaxX)
				X = MinX;
		}

		public override void Draw()
		{
			// The cloud is skipped when its left edge is past the screen's right edge, its right
			// edge is before CameraX, or it lies fully above or below the view.
			if (X > Scene.CameraX + AdventureGame.Instance.ScreenWidth ||
				BoundingBox.Right < Scene.CameraX ||
				Y > Scene.CameraY + AdventureGame.Instance.ScreenHeight ||
				BoundingBox.Bottom < Scene.CameraY)
				return;
			base.Draw();
		}
	}
}
