/*
 * Shows on-screen text messages that expire after a set time. WriteMsg overloads only add to a
 * pending queue, stamping each message with the current game time. Update moves at most one
 * pending message per call into the displayed queue, so a burst of writes appears one per update.
 * It also drops at most one message per call once a time limit has passed, and carries out any
 * Clear requested since the last call. Draw stacks unpositioned messages in lines below the
 * constructor's location and places positioned ones where they ask, optionally with a black drop
 * shadow.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class OutputMSGClass
    {
        /* Initial capacity of the displayed message queue */
        const int MaxMsgs = 15;

        /* Initial capacity of the queue of messages waiting to be displayed */
        const int MaxMsgsToQueue = 5;

        /// <summary>
        /// Top-left of the first stacked line; each further unpositioned message goes 25 pixels
        /// lower.
        /// </summary>
        private Vector2 drawPos;
        private Queue<MsgClass> Msgs;
        private Queue<MsgClass> Msgs_To_Write;

        /* Font used to render the text */
        private SpriteFont Font;
        /// <summary>
        /// Set by Clear and acted on at the start of the next Update; pending messages are not
        /// affected and still appear afterwards.
        /// </summary>
        private bool ClearMsgs;
        /// <summary>
        /// Base lifetime in milliseconds, to which each message's TimerOffset is added.
        /// </summary>
        private float MessageDisplay = 15000;

        /// <summary>
        /// Message struct used internally for convenience.
        /// </summary>
        private struct MsgClass
        {
            public string Msg;
            /// <summary>
            /// TotalGameTime in milliseconds when the message was written, not when first shown, so
            /// time spent pending counts against its lifetime.
            /// </summary>
            public double Timer;
            public Color Col;
            /// <summary>
            /// Extra lifetime in milliseconds; positive infinity exempts the message from expiry,
            /// and a negative value shortens it.
            /// </summary>
            public float TimerOffset;
            /// <summary>
            /// Zero means stacked at drawPos; any other value is an absolute screen position, so a
            /// message cannot be pinned at exactly (0, 0).
            /// </summary>
            public Vector2 PosOffset;
            public bool HasShadow;

            /// <summary>
            /// Each constructor defaults the fields it is not given to zero offset, zero position
            /// and no shadow.
            /// </summary>
            public MsgClass(ref string text, ref GameTime time, ref Color incolor)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0;
                PosOffset = Vector2.Zero;
                HasShadow = false;
            }

            public MsgClass(ref string text, ref GameTime time, ref Color incolor, ref float timeroffset, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = timeroffset;
                PosOffset = Vector2.Zero;
                HasShadow = shadow;
            }

            public MsgClass(ref string text, ref GameTime time, ref Color incolor, ref float timeroffset, ref Vector2 inpos, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = timeroffset;
                PosOffset = inpos;
                HasShadow = shadow;
            }

            public MsgClass(ref string text, ref GameTime time, ref Color incolor, ref Vector2 inpos, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0;
                PosOffset = inpos;
                HasShadow = shadow;
            }

            public MsgClass(ref string text, ref GameTime time, ref Color incolor, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0;
                PosOffset = Vector2.Zero;
                HasShadow = shadow;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputMSGClass"/> class.
        /// </summary>
        /// <param name="inFont">Font.</param>
        /// <param name="Location">Location.</param>
        public OutputMSGClass(SpriteFont inFont, Vector2 Location)
        {
            Font = inFont;
            drawPos = Location;
            // These capacities only presize the queues; neither queue is limited in length.
            Msgs = new Queue<MsgClass>(MaxMsgs);
            Msgs_To_Write = new Queue<MsgClass>(MaxMsgsToQueue);
        }

        /// <summary>
        /// Queues a message for display.
        /// </summary>
        /// <param name='text'>
        /// Text.
        /// </param>
        /// <param name='time'>
        /// Time.
        /// </param>
        /// <param name='color'>
        /// Color.
        /// </param>
        public void WriteMsg(string text, ref GameTime time, Color color)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color));
        }

        /// <summary>
        /// Overloads without a Shadow argument always pass false.
        /// </summary>
        public void WriteMsg(string text, ref GameTime time, Color color, float timeroffset)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref timeroffset,false));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, float timeroffset, Vector2 Pos)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref timeroffset, ref Pos, false));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, Vector2 Pos)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref Pos, false));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, float timeroffset, Vector2 Pos, bool Shadow)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref timeroffset, ref Pos, Shadow));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, Vector2 Pos, bool Shadow)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref Pos, Shadow));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, bool Shadow)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, Shadow));
        }


        /// <summary>
        /// Draw the specified DrawBatch and time.
        /// </summary>
        /// <param name='DrawBatch'>
        /// Draw batch.
        /// </param>
        /// <param name='time'>
        /// Time.
        /// </param>
        public void Draw(ref SpriteBatch DrawBatch, ref GameTime time)
        {
            int i = 0;

            // i grows only for stacked messages, so positioned ones leave no gap: with the middle
            // of three positioned, the other two land at drawPos and 25 pixels below it.
            foreach (MsgClass Message in Msgs)
            {
                if (Message.PosOffset == Vector2.Zero)
                {
                    // The shadow is drawn first, 2 pixels right and down, so the coloured text
                    // lands on top of it.
                    if (Message.HasShadow)
                    {
                        DrawBatch.DrawString(Font, Message.Msg, (drawPos + new Vector2(0, i) + new Vector2(2, 2)), Color.Black);                        
                    }
                    DrawBatch.DrawString(Font, Message.Msg, (drawPos + new Vector2(0, i)), Message.Col);
                    i += 25; // line spacing of 25
                }
                else
                {
                    if (Message.HasShadow)
                    {
                        DrawBatch.DrawString(Font, Message.Msg, (Message.PosOffset + new Vector2(2, 2)), Color.Black);                        
                    }
                    DrawBatch.DrawString(Font, Message.Msg, Message.PosOffset, Message.Col);
                }
            }
        }

        public void Update(ref GameTime time)
        {
            if (ClearMsgs)
            {
                Msgs.Clear();
                ClearMsgs = false;
            }

            // Five writes in one frame take five updates to all appear.
            if (Msgs_To_Write.Count > 0)
            {
                Msgs.Enqueue(Msgs_To_Write.Dequeue());
            }

            foreach (MsgClass Message in Msgs)
            {
                // Messages with an infinite offset are skipped, but the scan continues to later
                // ones.
                if (Message.TimerOffset != float.PositiveInfinity)
                {
                    // A message written at 2000 ms with TimerOffset 5000 is due once total game
                    // time passes 22000 ms.
                    if ((Message.Timer + MessageDisplay + Message.TimerOffset) < time.TotalGameTime.TotalMilliseconds)
                    {
                        if (Msgs.Count <= 0) break;
                        // Dequeue removes the front message whichever one met the test; with equal
                        // offsets the front one is also the oldest.
                        Msgs.Dequeue();
                        // Leaving right after Dequeue is needed, since enumerating a modified
                        // Queue further throws InvalidOperationException; it also limits removal
                        // to one message per update.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only requests clearing; displayed messages stay until the next Update.
        /// </summary>
        public void Clear()
        {
            ClearMsgs = true;
        }
    }
}
