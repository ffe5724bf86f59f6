/*
 * Plays a one-row sprite-sheet strip. The sheet is cut into equal-width frames across its width,
 * and a source rectangle slides along X to the current frame. Update adds elapsed time and moves
 * one frame forward or backward each time the total passes the frame duration, then wraps or stops
 * depending on Looped. Some Draw overloads only render the current rectangle, while the dt
 * overloads call Update first. DrawFrame renders any chosen frame without changing state.
 * SetRenderProcedure, SetFrame, Reset and NextFrame change the shared frame, timer and flags that
 * Update reads.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BelreRo
{
	public class TextureAnimation
	{
		/// <summary>
		/// Source rectangle into the sheet. Its X must equal CurrentFrame times the frame width,
		/// and SetFrame, SetRenderProcedure and Update each keep it in step.
		/// </summary>
		private Rectangle _Render_Rectangle;

        private int _Frame_Width;
        private int _Frame_Height;

        /// <summary>
        /// How long one frame stays on screen, in the same units as the dt passed to Update. Every
        /// constructor overwrites the default of 100.
        /// </summary>
        private float _Frame_Duration = 100.0f;

        /// <summary>
        /// Time gathered since the last frame change. It goes back to 0 on each advance.
        /// </summary>
        private float _Current_Frame_Druation;

        /// <summary>
        /// Writing this field directly does not move the source rectangle. Use SetFrame so the
        /// drawn frame follows.
        /// </summary>
        public int CurrentFrame;
        private int _NumberOfFrames = 1;

        public Vector2 _Position;

		/// <summary>
		/// When false, every Draw overload draws nothing while Animate is false, whether paused or
		/// ended. DrawFrame ignores this flag.
		/// </summary>
		public bool Render_If_Paused = true;

		public bool Calculate_Frame_In_Draw;

		/// <summary>
		/// When false, passing the end of the strip stops the animation and sets Ended. The frame
		/// still wraps first.
		/// </summary>
		public bool Looped;

		public int Frame_Width { get { return (_Frame_Width); } }
        public int Frame_Height { get { return (_Frame_Height); } }

		private AnimationOrder _RenderOrder;

        public bool Animate;
        private bool _Ended;

		private Texture2D _SpriteSheet;

        public Vector2 Position{get{ return (_Position); }}
		public AnimationOrder RenderOrder { get { return (_RenderOrder); } }
		public bool Ended { get { return (_Ended); } }

        /// <summary>
        /// Set by NextFrame so that one Update call runs even while paused. Update clears it on
        /// entry.
        /// </summary>
        private bool AnimateOnce;

        /// <summary>
        /// Frame width uses integer division: a 512-wide sheet with 4 frames gives 128. A 500-wide
        /// sheet with 3 frames gives 166, and the 2 leftover pixels are never shown. Zero frames
        /// throws DivideByZeroException. The frame height is the whole sheet height.
        /// </summary>
        public TextureAnimation(Texture2D Sheet, int NumberOfFrames, int Duration)
        {
            _SpriteSheet = Sheet;
            _NumberOfFrames = NumberOfFrames;
            _Frame_Duration = Duration;
            
            _Frame_Width = Sheet.Width / NumberOfFrames;
            _Frame_Height = Sheet.Height;

            _Render_Rectangle = new Rectangle(0, 0, _Frame_Width, _Frame_Height);

            Animate = true;
        }

        /// <summary>
        /// Same setup as the first constructor, but the caller decides whether playback starts at
        /// once.
        /// </summary>
        public TextureAnimation(Texture2D Sheet, int NumberOfFrames, int Duration, bool StartAnimation)
        {
            _SpriteSheet = Sheet;
            _NumberOfFrames = NumberOfFrames;
            _Frame_Duration = Duration;

            _Frame_Width = Sheet.Width / NumberOfFrames;
            _Frame_Height = Sheet.Height;

            _Render_Rectangle = new Rectangle(0, 0, _Frame_Width, _Frame_Height);

            Animate = StartAnimation;
        }

        /// <summary>
        /// Same setup, with a stored position that the overloads without a position argument use.
        /// </summary>
        public TextureAnimation(Texture2D Sheet, int NumberOfFrames, int Duration, Vector2 FixedPosition)
        {
            _SpriteSheet = Sheet;
            _NumberOfFrames = NumberOfFrames;
            _Frame_Duration = Duration;

            _Frame_Width = Sheet.Width / NumberOfFrames;
            _Frame_Height = Sheet.Height;

            _Render_Rectangle = new Rectangle(0, 0, _Frame_Width, _Frame_Height);

            Animate = true;
            _Position = FixedPosition;
        }

        public TextureAnimation(Texture2D Sheet, int NumberOfFrames, int Duration, Vector2 FixedPosition, bool StartAnimation)
        {
            _SpriteSheet = Sheet;
            _NumberOfFrames = NumberOfFrames;
            _Frame_Duration = Duration;

            _Frame_Width = Sheet.Width / NumberOfFrames;
            _Frame_Height = Sheet.Height;

            _Render_Rectangle = new Rectangle(0, 0, _Frame_Width, _Frame_Height);

            Animate = StartAnimation;
            _Position = FixedPosition;
        }

        /// <summary>
        /// Without Reset, only the direction changes and playback goes on from the current frame.
        /// With Reset, it jumps to the direction's first frame (the last frame for Reverse, 0 for
        /// Normal), clears Ended and restarts. The time total is kept, so leftover time counts
        /// toward the first frame. Any other order value leaves CurrentFrame unchanged.
        /// </summary>
        public void SetRenderProcedure(AnimationOrder Procedure, bool Reset)
        {
            _RenderOrder = Procedure;

            if (Reset)
            {
                if (Procedure == AnimationOrder.Reverse)
                    CurrentFrame = _NumberOfFrames - 1;
                if (Procedure == AnimationOrder.Normal)
                    CurrentFrame = 0;
                _Ended = false;
                Animate = true;
                _Render_Rectangle.X = CurrentFrame * _Frame_Width;
            }
        }

        /// <summary>
        /// Unlike the two-argument overload, a reset here also zeroes the time total and can leave
        /// the animation paused when Start is false.
        /// </summary>
        public void SetRenderProcedure(AnimationOrder Procedure, bool Reset, bool Start)
        {
            _RenderOrder = Procedure;

            if (Reset)
            {
                _Current_Frame_Druation = 0;

                if (Procedure == AnimationOrder.Reverse)
                    CurrentFrame = _NumberOfFrames - 1;
                if (Procedure == AnimationOrder.Normal)
                    CurrentFrame = 0;
                _Ended = false;
                Animate = Start;

                _Render_Rectangle.X = CurrentFrame * _Frame_Width;
            }
        }

        /// <summary>
        /// The frame is not range-checked. Callers must pass 0 to NumberOfFrames-1. The timer
        /// restarts, so the new frame gets a full duration.
        /// </summary>
        public void SetFrame(int TheFrame)
        {
            CurrentFrame = TheFrame;
            _Current_Frame_Druation = 0;
            _Render_Rectangle.X = CurrentFrame * _Frame_Width;
        }

        /// <summary>
        /// Restarts from the first frame of the current direction with the full three-argument
        /// reset.
        /// </summary>
        public void Reset(bool StartAnimaiton)
        {
            SetRenderProcedure(_RenderOrder, true, StartAnimaiton);
        }

        public void Pause()
        {
            Animate = false;
        }

        public void Resume()
        {
            Animate = true;
        }

        /// <summary>
        /// Pushes the time total past the frame duration, so the next Update advances exactly one
        /// frame, even when paused.
        /// </summary>
        public void NextFrame()
        {
            AnimateOnce = true;
            _Current_Frame_Druation = _Frame_Duration + 1;
        }

        /// <summary>
        /// Only one frame can advance per call. With duration 100 and dt 16, the total goes 16, 32,
        /// …, 96, 112. The seventh call passes 100 and advances. The comparison is strict, so a
        /// total of exactly 100 waits one more call.
        /// </summary>
        public void Update(float dt)
        {
            if(!Animate && !AnimateOnce)
                return;

            AnimateOnce = false;

            _Current_Frame_Druation += dt;
            if (_Current_Frame_Druation > _Frame_Duration)
            {
                // The excess over the duration (12 in the example) is dropped, not carried over.
                _Current_Frame_Druation = 0;

                if (RenderOrder == AnimationOrder.Reverse)
                {
                    CurrentFrame -= 1;
                    // Reverse wraps from before frame 0 to the last frame. A non-looping reverse
                    // run therefore ends showing the last frame, the one it started on.
                    if (CurrentFrame < 0)
                    {
                        CurrentFrame = _NumberOfFrames - 1;
                        if (!Looped)
                        {
                            Animate = false;
                            _Ended = true;
                        }
                    }

                    _Render_Rectangle.X = _Frame_Width * CurrentFrame;
                }

                if (RenderOrder == AnimationOrder.Normal)
                {
                    CurrentFrame += 1;
                    // With 4 frames, frame 3 steps to 4, which wraps to 0. A non-looping forward
                    // run ends showing frame 0.
                    if (CurrentFrame >= _NumberOfFrames)
                    {
                        CurrentFrame = 0;
                        if (!Looped)
                        {
                            Animate = false;
                            _Ended = true;
                        }
                    }

                    _Render_Rectangle.X = _Frame_Width * CurrentFrame;
                }
            }
        }
		#region Render
		/// <summary>
		/// Draws the current frame at the stored position. It draws nothing when
		/// hidden-while-paused applies.
		/// </summary>
		public void Draw(ref SpriteBatch sb)
		{
			if (!Render_If_Paused && !Animate)
				return;
			sb.Draw(_SpriteSheet, _Position, _Render_Rectangle, Color.White);
		}

		public void Draw(ref SpriteBatch sb, Color RenderCol, float rotation, Vector2 center, float scale, SpriteEffects effect, float Depth)
		{
			if (!Render_If_Paused && !Animate)
				return;
			sb.Draw(_SpriteSheet, _Position, _Render_Rectangle, RenderCol, rotation, center, scale, effect, 0);
		}

        /// <summary>
        /// Advances time before drawing, so the frame shown matches this tick. Calling Update
        /// separately in the same tick as well would add dt twice. When hidden while paused, it
        /// returns before Update, so a NextFrame request waits.
        /// </summary>
        public void Draw(float dt, ref SpriteBatch sb)
        {
			if (!Render_If_Paused && !Animate)
				return;
			Update(dt);
            sb.Draw(_SpriteSheet, _Position, _Render_Rectangle, Color.White);
        }

		public void Draw(float dt, ref SpriteBatch sb, Color RenderCol, float rotation, Vector2 center, float scale, SpriteEffects effect, float Depth)
		{
			if (!Render_If_Paused && !Animate)
				return;
			Update(dt);
			sb.Draw(_SpriteSheet, _Position, _Render_Rectangle, RenderCol, rotation, center, scale, effect, 0);
		}

        /// <summary>
        /// The Pos argument is used instead of the stored position for this draw only.
        /// </summary>
        public void Draw(float dt, ref SpriteBatch sb, Vector2 Pos)
        {
			if (!Render_If_Paused && !Animate)
				return;
			Update(dt);
			sb.Draw(_SpriteSheet, Pos, _Render_Rectangle, Color.White);
        }

        public void Draw(float dt, ref SpriteBatch sb, Vector2 Pos, Color RenderCol, float rotation, Vector2 center, float scale, SpriteEffects effect, float Depth)
        {
			if (!Render_If_Paused && !Animate)
				return;
			Update(dt);
			sb.Draw(_SpriteSheet, Pos, _Render_Rectangle, RenderCol, rotation, center, scale, effect, 0);
        }

        public void Draw(ref SpriteBatch sb, Vector2 Pos, Color RenderCol)
        {
			if (!Render_If_Paused && !Animate)
				return;
			sb.Draw(_SpriteSheet, Pos, _Render_Rectangle, RenderCol);
        }

        public void Draw(ref SpriteBatch sb, Vector2 Pos, Color RenderCol, float rotation, Vector2 center, float scale, SpriteEffects effect, float Depth)
        {
			if (!Render_If_Paused && !Animate)
				return;
			sb.Draw(_SpriteSheet, Pos, _Render_Rectangle, RenderCol, rotation, center, scale, effect, 0);
        }

        /// <summary>
        /// The camera offset is subtracted from the stored position. A position of (500,200) and a
        /// camera of (300,0) draw at (200,200).
        /// </summary>
        public void Draw(ref SpriteBatch sb, Color RenderCol, Vector2 Camera)
        {
			if (!Render_If_Paused && !Animate)
				return;
			sb.Draw(_SpriteSheet, _Position - Camera, _Render_Rectangle, RenderCol);
        }

		public void Draw(ref SpriteBatch sb, Color RenderCol, float rotation, Vector2 center, float scale, SpriteEffects effect, float Depth, Vector2 Camera)
		{
			if (!Render_If_Paused && !Animate)
				return;
			sb.Draw(_SpriteSheet, _Position - Camera, _Render_Rectangle, RenderCol, rotation, center, scale, effect, 0);
		}

		#region Render Frame
        /// <summary>
        /// Builds a source rectangle for the given frame: frame 2 with 128-wide frames starts at X
        /// 256. CurrentFrame, the timer and the pause flags are neither read nor changed.
        /// </summary>
        public void DrawFrame(ref SpriteBatch sb, int frame)
        {
            sb.Draw(_SpriteSheet, _Position, new Rectangle(frame * _Render_Rectangle.Width, _Render_Rectangle.Y, _Render_Rectangle.Width, _Render_Rectangle.Height), Color.White);
        }

        public void DrawFrame(ref SpriteBatch sb, int frame, Vector2 Camera)
        {
            sb.Draw(_SpriteSheet, _Position - Camera, new Rectangle(frame * _Render_Rectangle.Width, _Render_Rectangle.Y, _Render_Rectangle.Width, _Render_Rectangle.Height), Color.White);
        }

        public void DrawFrame(ref SpriteBatch sb, Vector2 Pos, int frame)
        {
            sb.Draw(_SpriteSheet, Pos, new Rectangle(frame * _Render_Rectangle.Width, _Render_Rectangle.Y, _Render_Rectangle.Width, _Render_Rectangle.Height), Color.White);
        }

        public void DrawFrame(ref SpriteBatch sb, int frame, Color RenderCol, float rotation, Vector2 center, float scale, SpriteEffects effect, float Depth)
        {
			sb.Draw(_SpriteSheet, _Position, new Rectangle(frame * _Render_Rectangle.Width, _Render_Rectangle.Y, _Render_Rectangle.Width, _Render_Rectangle.Height),RenderCol, rotation, center, scale, effect, Depth);
        }

		public void DrawFrame(ref SpriteBatch sb, int frame, Vector2 Camera, Color RenderCol, float rotation, Vector2 center, float scale, SpriteEffects effect, float Depth)
		{
			sb.Draw(_SpriteSheet, _Position - Camera, new Rectangle(frame * _Render_Rectangle.Width, _Render_Rectangle.Y, _Render_Rectangle.Width, _Render_Rectangle.Height),RenderCol, rotation, center, scale, effect, Depth);
		}

		public void DrawFrame(ref SpriteBatch sb, Vector2 Pos, int frame, Color RenderCol, float rotation, Vector2 center, float scale, SpriteEffects effect, float Depth)
		{
			sb.Draw(_SpriteSheet, Pos, new Rectangle(frame * _Render_Rectangle.Width, _Render_Rectangle.Y, _Render_Rectangle.Width, _Render_Rectangle.Height), RenderCol, rotation, center, scale, effect, Depth);
		}
        #endregion
		#endregion
    }
}
