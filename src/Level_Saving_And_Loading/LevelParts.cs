using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;
using Level_Saving_And_Loading;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    // An area of the level that does something to the bike inside it (Type: 0 checkpoint, 1 damage).
    public class RegionClass
    {
        public Rectangle Rect;
        public byte Type;
        public byte idnumber;
        public float LenghtOfActivation;
        private Game1 Parent;

        public RegionClass(byte type, Vector2 center, Game1 theparent)
        {
            Parent = theparent;
            Type = type;
            // The corner is scaled but the size stays 100 by 100 until LevelData.LoadLevel
            // overwrites it. A centre of (250, 250) gives a corner of (125, 125).
            Rect = new Rectangle((int)((center.X - 50) * 0.625f), (int)((center.Y - 50) * 0.625f), 100, 100);
        }

        public void Update(Vector2 bikepos)
        {
            if (!Rect.Contains(bikepos))
                return;
            // Runs on every update while the bike is inside. A damage region deals 100 damage each
            // update, and a checkpoint keeps resetting to the centre.
            if (Type == 0)
                Parent.CheckPointStartLoc = Rect.Center.ToVector2();
            else if (Type == 1)
                Parent.Player1.Give_Damage(100, false);
        }
    }

    // An area that sends the bike to the teleporter it links to.
    public class TeliporterClass
    {
        public Rectangle Rect;
        public int LinkToTeliporter = -1;
        public bool BikeInside;
        private Game1 Parent;

        public TeliporterClass(Rectangle rect, Game1 theparent)
        {
            Parent = theparent;
            Rect = new Rectangle((int)(rect.X * 0.625f), (int)(rect.Y * 0.625f), (int)(rect.Width * 0.625f), (int)(rect.Height * 0.625f));
        }

        // On entering, the bike goes to the same place in the linked teleporter (and is inside it, so not sent back).
        public void Update(Vector2 bikepos)
        {
            bool inside = Rect.Contains(bikepos);
            // BikeInside stops a second jump while the bike stays in the area. The link is checked
            // against TeleporterPointer and for null before it is used.
            if (inside && !BikeInside && LinkToTeliporter >= 0 && LinkToTeliporter < Parent.TeleporterPointer && Parent.GameTeleporters[LinkToTeliporter] != null)
            {
                TeliporterClass to = Parent.GameTeleporters[LinkToTeliporter];
                // Every bike body is shifted by the difference of the centres, which keeps the
                // bike's offset within the area: centre (100, 100) to (400, 250) moves it by (300,
                // 150).
                foreach (Body b in Parent.BikeBodies())
                    b.Position += (to.Rect.Center - Rect.Center).ToVector2();
                to.BikeInside = true;
                // The source is marked empty, so the bike can use it again after coming back.
                inside = false;
            }
            BikeInside = inside;
        }
    }

    // Joins the bodies of two level objects with a revolute joint at the anchor.
    public class JointClass
    {
        public int body1;
        public int body2;
        public RevoluteJoint Joint;

        public JointClass(Game1 parent, int thebody1, int thebody2, Vector2 anchor)
        {
            body1 = thebody1;
            body2 = thebody2;
            // Both indices must point to created objects in GameObjects. The joint is added to the
            // simulator here.
            Joint = JointFactory.Instance.CreateRevoluteJoint(parent.physicsSimulator, parent.GameObjects[body1].body, parent.GameObjects[body2].body, anchor);
        }
    }
}

namespace Level_Saving_And_Loading
{
    // A level object's outline and its 10x8 tile grids, flattened row by row as LevelData.LoadLevel reads them.
    public struct pointd
    {
        public Vector2[] pointdata;
        public byte[] ImgTiles;
        public byte[] ImgLayer;
        public byte[] ImgType;

        public pointd(Vector2[] points, int numberofpoints, byte[,] tiles, byte[,] layer, byte[,] set)
        {
            pointdata = new Vector2[numberofpoints];
            // Only the first numberofpoints entries are kept, so points may be longer than the
            // outline.
            System.Array.Copy(points, pointdata, numberofpoints);
            ImgTiles = Flatten(tiles);
            ImgLayer = Flatten(layer);
            ImgType = Flatten(set);
        }

        /// <summary>
        /// Always gives 80 entries, row by row, at index y * 8 + x, so (2, 3) is 19. The grid must
        /// be at least 10 by 8.
        /// </summary>
        private static byte[] Flatten(byte[,] grid)
        {
            byte[] flat = new byte[80];
            int v = 0;
            for (int y = 0; y < 10; y++)
                for (int x = 0; x < 8; x++)
                    flat[v++] = grid[y, x];
            return flat;
        }
    }

    public struct jointdata
    {
        public int body1;
        public int body2;
        public Vector2 Pos;

        public jointdata(int thebody1, int thebody2, Vector2 pos)
        {
            body1 = thebody1;
            body2 = thebody2;
            Pos = pos;
        }
    }
}
