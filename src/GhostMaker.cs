/*
 * Records a ghost run as a list of timed position and rotation samples for one level and bike.
 * GhostData gathers samples through AddSegment and closes the run with End, which adds a final
 * sample only on its first call. GhostDataStru holds the same data as a struct without the ended
 * flag.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public struct GhostSegmentData
    {
        public float timestep;
        public Vector2 Pos;
        public float Rotation;

        /// <summary>
        /// The ref parameters are only read, and their values are copied into the fields.
        /// </summary>
        public GhostSegmentData(ref float time,ref Vector2 thepos,ref float rot)
        {
            timestep = time;
            Pos = thepos;
            Rotation = rot;
        }

        public GhostSegmentData(float time, Vector2 thepos, float rot)
        {
            timestep = time;
            Pos = thepos;
            Rotation = rot;
        }

        
    }

    public struct GhostDataStru
    {
        public List<GhostSegmentData> Segments;
        public string LevelName;
        public byte Bike;

        public GhostDataStru(string lvlname,byte thebike)
        {
            Segments = new List<GhostSegmentData>();
            LevelName = lvlname;
            Bike = thebike;
        }
    }

    public class GhostData
    {
        public List<GhostSegmentData> Segments = new List<GhostSegmentData>();
        public string LevelName;
        public byte Bike;
        public bool Ended;

        public GhostData(string lvlname,byte thebike)
        {
            LevelName = lvlname;
            Bike = thebike;
            Ended = false;
        }

        public void AddSegment(float time, Vector2 thepos, float rot)
        {
            Segments.Add(new GhostSegmentData(ref time, ref thepos, ref rot));
        }

        public void AddSegment(GhostSegmentData G)
        {
            // The sample's fields are copied into a new struct before it is stored.
            Segments.Add(new GhostSegmentData(ref G.timestep, ref G.Pos, ref G.Rotation));
        }

        /// <summary>
        /// Later calls are ignored once Ended is set. A negative rotation is raised by whole turns
        /// until it is at least zero; for example, -1.0 becomes about 5.283. Values above two pi
        /// are kept as they are.
        /// </summary>
        public void End(float time, Vector2 thepos, float rot)
        {
            if (Ended == false)
            {
                Ended = true;
                while (rot < 0.0f)
                {
                    rot += MathHelper.TwoPi;
                }

                Segments.Add(new GhostSegmentData(ref time, ref thepos, ref rot));
            }
        }
    }
}
