/*
 * Merges touch gestures and the mouse into one pointer state that the game reads after each update
 * call. Each update first saves the previous button states. It then clears the tap, flick and drag
 * results and rebuilds them from the gestures queued since the last call and from the current
 * mouse. Every position is multiplied by the parent's XScaleMouse, and RealGamePos further divides
 * pos by the parent's LevelEditorZoom. Clicked_Left and Click_Right compare fresh states with
 * those saved by GetLastState, so they only mean something after update has run.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class GameMouse
    {
        public Texture2D cursoricon;
        public Vector2 pos;
        public Vector2 LastPos;
        public ButtonState Lbutton;
        public ButtonState Rbutton;
        public ButtonState MButton;
        public ButtonState lastLbutton;
        public ButtonState lastRbutton;
        public ButtonState lastMButton;
        public bool SWheelUp;
        public bool SWheelDown;
        public Vector2 RealGamePos;
        /// <summary>
        /// Raw cumulative wheel values from this and the previous update; only their comparison is
        /// exposed, through SWheelUp and SWheelDown.
        /// </summary>
        int SWheelState;
        int LastSWheelState;
        /// <summary>
        /// Track the physical left button and position apart from lastLbutton, so a held button is
        /// told apart from a new press and movement becomes a drag.
        /// </summary>
        ButtonState lastMouseLbutton;
        Vector2 lastMousePos;
        Game1 Parent;

        public TouchCollection _points;

        public bool FlickLeft;
        public bool FlickRight;
        public bool FlickDown;
        public bool FlickUp;

        public Vector2 Dragamount = Vector2.Zero;
        /// <summary>
        /// Unlike Dragamount this persists between updates, shrinking toward zero, and while
        /// non-zero it blocks flick detection.
        /// </summary>
        public float VerticalDrag;

        public List<MyTouchCollection> Points = new List<MyTouchCollection>();

        public GameMouse(Game1 theparent)
        {
            Parent = theparent;

            pos = new Vector2(Parent.ViewPort.Width / 2, Parent.ViewPort.Height / 2);

            // ReadGesture in update only returns these gesture types.
            TouchPanel.EnabledGestures = GestureType.Tap | GestureType.VerticalDrag | GestureType.Flick | GestureType.FreeDrag;
        }


        public void update(ref CameraClass Cam)
        {
            Dragamount = Vector2.Zero;

            // LastPos is taken from the previous update's pos only when that update registered a
            // press; zero marks it to be filled in at the end.
            if (Lbutton == ButtonState.Pressed)
            {
                LastPos = pos * Parent.XScaleMouse;
            }
            else
            {
                LastPos = Vector2.Zero;
            }


            // pos stays zero unless a tap or a fresh mouse press in this update sets it.
            pos = Vector2.Zero;

            _points = TouchPanel.GetState();

            Points.Clear();
            for (int i=0; i< _points.Count; i++)
            {
                Points.Add(new MyTouchCollection( _points[i].Position * Parent.XScaleMouse));
            }
            
            // Must run before Lbutton is reset below, so lastLbutton keeps the previous update's
            // result for Clicked_Left.
            GetLastState();

            Lbutton = ButtonState.Released;
            FlickLeft = false;
            FlickRight = false;
            FlickDown = false;
            FlickUp = false;

            // Decays by one per update: 2.5 becomes 1.5, then 0.5, then snaps to 0, as values
            // between -1 and 1 do.
            if (VerticalDrag > 1)
                VerticalDrag = VerticalDrag - 1;
            else
                if (VerticalDrag < -1)
                    VerticalDrag = VerticalDrag + 1;
                else
                    VerticalDrag = 0;

            while (TouchPanel.IsGestureAvailable)
            {
                GestureSample sample = TouchPanel.ReadGesture();


                if (sample.GestureType == GestureType.Tap)
                {
                    pos = new Vector2(sample.Position.X, sample.Position.Y) * Parent.XScaleMouse;
                    Lbutton = ButtonState.Pressed;
                }
                
                // A flick goes along its dominant axis: a delta of (-300, 100) sets only
                // FlickLeft, and equal components fall to the vertical branch.
                if (sample.GestureType == GestureType.Flick && VerticalDrag==0)
                {
                    if ((Math.Abs(sample.Delta.X) > Math.Abs(sample.Delta.Y)))
                    {
                        if (sample.Delta.X < 0) 
                            FlickLeft = true;
                        if (sample.Delta.X > 0) 
                            FlickRight = true;
                    }
                    else
                    {
                        if (sample.Delta.Y < 0)
                            FlickUp = true;
                        if (sample.Delta.Y > 0)
                            FlickDown = true;
                    }
                }

                // Ignored if a vertical flick was already read in this update.
                if (sample.GestureType == GestureType.VerticalDrag & (FlickUp==false & FlickDown==false))
                {
                    VerticalDrag = sample.Delta.Y;
                }

                if (sample.GestureType == GestureType.FreeDrag)
                {
                    // When several free drags are queued, only the last delta is kept.
                    Dragamount = sample.Delta;
                }
                
            }



            // The mouse stands in for the touch screen: a left click is a tap, the held button a touch point and a drag.
            MouseState mouse = Mouse.GetState();
            Vector2 mousepos = new Vector2(mouse.X, mouse.Y) * Parent.XScaleMouse;
            Rbutton = mouse.RightButton;
            MButton = mouse.MiddleButton;
            SWheelState = mouse.ScrollWheelValue;
            if (mouse.LeftButton == ButtonState.Pressed)
            {
                Points.Add(new MyTouchCollection(mousepos));
                // Only the first update of a press counts as a tap; while held, movement becomes a
                // drag, so scaled positions (100,50) then (110,40) give Dragamount (10,-10) and
                // VerticalDrag -10.
                if (lastMouseLbutton == ButtonState.Released)
                {
                    pos = mousepos;
                    Lbutton = ButtonState.Pressed;
                }
                else if (mousepos != lastMousePos)
                {
                    Dragamount = mousepos - lastMousePos;
                    VerticalDrag = Dragamount.Y;
                }
            }
            lastMouseLbutton = mouse.LeftButton;
            lastMousePos = mousepos;

            SWheelUp = false;
            SWheelDown = false;

            // An unchanged wheel value leaves both flags false.
            if (SWheelState > LastSWheelState)
            {
                SWheelUp = true;
                SWheelDown = false;
            }
            else if (SWheelState < LastSWheelState)
            {
                SWheelDown = true;
                SWheelUp = false;
            }

            LastSWheelState = SWheelState;

            RealGamePos = pos / Parent.LevelEditorZoom;

            // Without a press in the previous update, LastPos falls back to this update's pos.
            if (LastPos == Vector2.Zero)
            {
                LastPos = pos;
            }

        }

        public void GetLastState()
        {
            LastSWheelState = SWheelState;
            lastLbutton = Lbutton;
            lastRbutton = Rbutton;
            lastMButton = MButton;
        }

        public void Draw(ref SpriteBatch sb)
        {
            // Centres the cursor texture on pos; cursoricon must be assigned before the first
            // call.
            sb.Draw(cursoricon, pos - new Vector2(cursoricon.Width / 2, cursoricon.Height / 2), Color.White);
        }

        /// <summary>
        /// Since update resets Lbutton each time, taps in two consecutive updates report only the
        /// first.
        /// </summary>
        public bool Clicked_Left()
        {
            if (Lbutton == ButtonState.Pressed && lastLbutton == ButtonState.Released)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Detects a new press of the physical right button; touch never sets Rbutton.
        /// </summary>
        public bool Click_Right()
        {
            if (Rbutton == ButtonState.Pressed && lastRbutton == ButtonState.Released)
            {
                return true;
            }
            return false;
        }

        public class MyTouchCollection
        {
            public Vector2 Position;

            public MyTouchCollection(Vector2 inp)
            {
                Position = inp;
            }
        }


    }
}
