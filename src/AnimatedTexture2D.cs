using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class AnimatedTexture2D
    {
        // Maximum number of frames (arbitrary: change as desired)
        private const int maxframes = 30;

        public int FrameWidth
        {
            get { return width; }
        }
        public int Width
        {
            get { return sprite.Width; }
        }
        public int Height
        {
            get { return sprite.Height; }
        }
        public int getframe
        {
            get { return curframe; }
        }
        public float getdelay
        {
            get { return delay; }
        }

        public bool animate = true;

        // Local variables
        private int numberofframes;
        /// <summary>
        /// This is shared by every Draw overload. Any of them advances the same animation state.
        /// </summary>
        private Texture2D sprite;
        private int width;		  // Width of each frame
        private int curframe;	  // Current frame
        private double lasttime;	  // Last time the frames were changed
        private float delay;	  // Delay in changing frames 

        // Constructor
        public AnimatedTexture2D(Texture2D loadtexture, int numofframes, float framedelay)
        {
            sprite = loadtexture;
            // Integer division: a 302 px strip with 6 frames gives 50 px frames, and the last 2 px
            // columns are never drawn. A zero frame count throws DivideByZeroException. Frames are
            // read left to right from one row.
            width = loadtexture.Width / numofframes;
            numberofframes = numofframes;

            //Set number of frames
            if (numberofframes > maxframes)
                numberofframes = maxframes;

            //set Frame delay
            delay = framedelay;
        }

        public void Pause()
        {
            // This toggles, so two calls resume animation. The current frame is kept while paused.
            animate = !animate;
        }

        public void ChangeDelay(float newdelay)
        {
            delay = newdelay;

            // Only this method enforces the 80 ms floor. The constructor stores framedelay as
            // given.
            if (delay < 80)
                delay = 80;
        }


        // Set the frame of animation
        public void SetFrame(int theframenum)
        {
            // The value is clamped into 0 to numberofframes - 1. It only changes where the cycle
            // continues, since lasttime is untouched.
            curframe = theframenum;

            if (curframe >= numberofframes)
                curframe = numberofframes - 1;

            if (curframe < 0)
                curframe = 0;
        }


        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col)
        {

            // Check if we need to animate frames
            if (animate == true)
            {

                // Change frames based on last update time
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {

                    // Resetting to the current time, not lasttime + delay, means lateness is not
                    // made up. With delay 100 and a draw at 130, the next step comes at 230 or
                    // later. At most one frame is advanced per call.
                    lasttime = time.TotalGameTime.TotalMilliseconds;

                    // Set next frame
                    curframe++;

                    // If we are at the end, reset the frame
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Draw Texture2D
            spritebatch.Draw(sprite,
                new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), width, sprite.Height),
                new Rectangle(curframe * width, 0, width, sprite.Height),
               col);
        }

        /// <summary>
        /// Draws the given frame without advancing or changing curframe or the timer. renderframe
        /// is not clamped to the frame count.
        /// </summary>
        public void DrawFrame(byte renderframe, ref SpriteBatch spritebatch, Vector2 pos, Color col)
        {
            // Draw Texture2D
            spritebatch.Draw(sprite,
                new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), width, sprite.Height),
                new Rectangle(renderframe * width, 0, width, sprite.Height),
               col);
        }
        /// <summary>
        /// center is the rotation origin in source-frame pixels, applied within the destination
        /// rectangle.
        /// </summary>
        public void DrawFrame(byte renderframe, ref SpriteBatch spritebatch, Vector2 pos, Color col, Vector2 center, float rotation)
        {
            // Draw Texture2D
            spritebatch.Draw(sprite,
                new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y), width, sprite.Height),
                new Rectangle(renderframe * width, 0, width, sprite.Height),
               col, rotation, center, SpriteEffects.None, 0);
        }
        public void DrawFrame(byte renderframe, ref SpriteBatch spritebatch, Vector2 pos, Color col, float scale)
        {
            // Draw Texture2D
            spritebatch.Draw(sprite,
                pos,
                new Rectangle(renderframe * width, 0, width, sprite.Height),
               col, 0.0f,Vector2.Zero, scale,SpriteEffects.None,0.0f);
        }


        /// <summary>
        /// X and Y scale the destination size separately. The position itself is not scaled.
        /// </summary>
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, Vector2 Scale)
        {

            // Check if we need to animate frames
            if (animate == true)
            {

                // Change frames based on last update time
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {

                    lasttime = time.TotalGameTime.TotalMilliseconds;

                    // Set next frame
                    curframe++;

                    // If we are at the end, reset the frame
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Draw Texture2D
            spritebatch.Draw(sprite,
                new Rectangle(Convert.ToInt32( pos.X), Convert.ToInt32(pos.Y), Convert.ToInt32(width * Scale.X), Convert.ToInt32(sprite.Height * Scale.Y)),
                new Rectangle(curframe * width, 0, width, sprite.Height),
               col);
        }





        /// <summary>
        /// The frame is stretched to fill the given rectangle.
        /// </summary>
        public void Draw(GameTime time, SpriteBatch spritebatch, Rectangle pos, Color col)
        {

            // Check if we need to animate frames
            if (animate == true)
            {

                // Change frames based on last update time
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {

                    lasttime = time.TotalGameTime.TotalMilliseconds;

                    // Set next frame
                    curframe++;

                    // If we are at the end, reset the frame
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Draw Texture2D
            spritebatch.Draw(sprite,
                pos,
                new Rectangle(curframe * width, 0, width, sprite.Height),
               col);
        }



        /// <summary>
        /// The origin is half a frame: 300 px and 6 frames give 300 / 12 = 25, and a 64 px height
        /// gives 32. Only Scale.X is used, as a uniform scale.
        /// </summary>
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, Vector2 Scale, float rotation, SpriteEffects se)
        {

            // Check if we need to animate frames
            if (animate == true)
            {

                // Change frames based on last update time
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {

                    lasttime = time.TotalGameTime.TotalMilliseconds;

                    // Set next frame
                    curframe++;

                    // If we are at the end, reset the frame
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Draw Texture2D
            spritebatch.Draw(sprite,
                pos,
                new Rectangle(curframe * width, 0, width, sprite.Height),
               col, rotation, new Vector2(sprite.Width / (numberofframes * 2), sprite.Height / 2),
                Scale.X, se, 0.0f);
        }
        /// <summary>
        /// The position is multiplied by Scale too, so pos is in unscaled coordinates. The rotation
        /// origin stays in source-frame pixels.
        /// </summary>
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, float Scale, float rotation, SpriteEffects se)
        {
            // Check if we need to animate frames
            if (animate == true)
            {

                // Change frames based on last update time
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {

                    lasttime = time.TotalGameTime.TotalMilliseconds;

                    // Set next frame
                    curframe++;

                    // If we are at the end, reset the frame
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Draw Texture2D
            spritebatch.Draw(sprite,
                new Rectangle(Convert.ToInt32(pos.X*Scale), Convert.ToInt32(pos.Y * Scale), Convert.ToInt32(FrameWidth*Scale), Convert.ToInt32(sprite.Height*Scale)),
                new Rectangle(curframe * width, 0, width, sprite.Height),
               col, rotation, new Vector2(sprite.Width / (numberofframes * 2), sprite.Height / 2),
                se, 0.0f);
        }

        /// <summary>
        /// The caller supplies the rotation origin. Height is sprite.Height, so this matches the
        /// other overloads.
        /// </summary>
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, float Scale,Vector2 Pivot, float rotation, SpriteEffects se)
        {
            // Check if we need to animate frames
            if (animate == true)
            {

                // Change frames based on last update time
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {

                    lasttime = time.TotalGameTime.TotalMilliseconds;

                    // Set next frame
                    curframe++;

                    // If we are at the end, reset the frame
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Draw Texture2D
            spritebatch.Draw(sprite,
                new Rectangle(Convert.ToInt32(pos.X * Scale), Convert.ToInt32(pos.Y * Scale), Convert.ToInt32(width * Scale), Convert.ToInt32(Height * Scale)),
                new Rectangle(curframe * width, 0, width, sprite.Height),
               col, rotation, Pivot,
                se, 0.0f);
        }
    }
}
