/*
 * Builds texture lists for five background layers: sky, far-away, far, mid and close.
 * BuildAtmosphereLists adds a Style1 path to each layer's path list, and a Style3 path to every
 * layer but the sky when atmospherechoice is 3. It then loads every path through the given
 * ContentManager into the matching texture list, keeping list order.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Old_School_Racer_Demo
{
  public static class GraphicStyling
    {
        private static int atmospherechoice;
        private static List<string> SkyPaths = new List<string>();
        private static List<string> FarAwayPaths = new List<string>();
        private static List<string> FarPaths = new List<string>();
        private static List<string> MidPaths = new List<string>();
        private static List<string> ClosePaths = new List<string>();
        private static List<Texture2D> SkyTextures = new List<Texture2D>();
        private static List<Texture2D> FarAwayTextures = new List<Texture2D>();
        private static List<Texture2D> FarTextures = new List<Texture2D>();
        private static List<Texture2D> MidTextures = new List<Texture2D>();
        private static List<Texture2D> CloseTextures = new List<Texture2D>();


        /// <summary>
        /// Loads each name in order and appends it to bin, so texture index i matches path index i.
        /// </summary>
        private static void BuildTextures(ContentManager content, List<string> names, List<Texture2D> bin)
        {
            foreach (string s in names)
            {
                bin.Add(content.Load<Texture2D>(s));
            }
        }

        /// <summary>
        /// Neither the path lists nor the texture lists are cleared, so each call appends to what
        /// earlier calls added.
        /// </summary>
        public static void BuildAtmosphereLists(ContentManager C)
        {
            //Sky
            SkyPaths.Add("imgs//Style1//foresky");
            //FarAway
            FarAwayPaths.Add("imgs//Style1//Far");
            // With choice 3 each non-sky layer holds two entries: index 0 from Style1, index 1
            // from Style3; the sky always has one.
            if (atmospherechoice == 3)
            {
                FarAwayPaths.Add("imgs//Style3//FarAway");
            }
            //Far
            FarPaths.Add("imgs//Style1//back");
            if (atmospherechoice == 3)
            {
                FarPaths.Add("imgs//Style3//Far");
            }
            //Mid
                MidPaths.Add("imgs//Style1//Tower");
            if(atmospherechoice == 3)
            {
                MidPaths.Add("imgs//Style3//Tower");
            }
            //Close
            ClosePaths.Add("imgs//Style1//Building");
            if (atmospherechoice == 3)
            {
                ClosePaths.Add("imgs//Style3//Close");
            }
            //Load And Build
            BuildTextures(C, SkyPaths, SkyTextures);
            BuildTextures(C, FarAwayPaths, FarAwayTextures);
            BuildTextures(C, FarPaths, FarTextures);
            BuildTextures(C, MidPaths, MidTextures);
            BuildTextures(C, ClosePaths, CloseTextures);

        }
        
    }
}
