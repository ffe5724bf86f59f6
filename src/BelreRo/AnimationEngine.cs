using System;
using System.Collections.Generic;
using System.Linq;
using BelreRo.Modifyers;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
namespace BelreRo
{
    /// <summary>
    /// Holds the texts and the modifiers that animate them; a modifier belongs to a text only
    /// through its Parent, not by being stored with it.
    /// </summary>
    public class AnimationEngine
    {
        private List<TextAnimation> Text_Animations = new List<TextAnimation>();
        private List<BaseModifyer> Modifyers = new List<BaseModifyer>();
        private bool Shadow = true;
        public AnimationEngine() { }
        /// <summary>
        /// Add's a TextAnimation to the Animation etangle, all Modifiers that are added use this as a base
        /// </summary>
        /// <param name="ani">A TestAnimation you wish to add</param>
        public void Add(TextAnimation ani)
        {
            Text_Animations.Add(ani);
        }
        /// <summary>
        /// Add's a BaseModifyer (Any modifier may be added, well, they are all children of this class)
        /// </summary>
        /// <param name="Mod">Any Modifier Object that does not yet have a parent (Modifier Class sets parent)</param>
        public void Add(BaseModifyer Mod)
        {
            Modifyers.Add(Mod);
        }
        /// <summary>
        /// Alters the text's position
        /// </summary>
        /// <param name="ani">TextAnimation you wish to modify</param>
        /// <param name="Pos">The new Pos</param>
        public void SetPos(TextAnimation ani, Vector2 Pos)
        {
            // Only the first matching entry is moved; an animation the engine does not hold is
            // left unchanged.
            for (int i = 0; i < Text_Animations.Count; i++)
            {
                if (Text_Animations[i] == ani)
                {
                    Text_Animations[i]._Pos = Pos;
                    break;
                }
            }
        }
        //Various ways to clear TextAnimations and Modifyers 
        #region clear text and mods
        /// <summary>
        /// Removes a textanimation from the engine, along with the Modifiers attached to it
        /// </summary>
        /// <param name="ani">The animation you wish to remove</param>
        public void Remove(TextAnimation ani)
        {
            // Removing inside a forward loop skips the element that slides into the freed slot, so
            // passes repeat until one removes nothing.
            bool hasloop = true;
            while (hasloop)
            {
                hasloop = false;
                for (int j = 0; j < Modifyers.Count; j++)
                {
                    if (Modifyers[j].Parent == ani)
                    {
                        Modifyers.Remove(Modifyers[j]);
                        hasloop = true;
                    }
                }
            }
            // Modifiers go first so none is left pointing at a text the engine no longer draws.
            Text_Animations.Remove(ani);
        }

        /// <summary>
        /// Remove's all Modifiers that belong to a TextAnimation
        /// </summary>
        /// <param name="ani">TexrAnimation you wish to clear the Modifiers from</param>
        public void RemoveMods(TextAnimation ani)
        {
            // Same repeated passes as Remove, but the text itself stays in the engine.
            bool hasloop = true;
            while (hasloop)
            {
                hasloop = false;
                for (int j = 0; j < Modifyers.Count; j++)
                {
                    if (Modifyers[j].Parent == ani)
                    {
                        Modifyers.Remove(Modifyers[j]);
                        hasloop = true;
                    }
                }
            }
        }
        /// <summary>
        /// Remove's All Effects from the Engine
        /// </summary>
        public void ClearAllMods()
        {
            Modifyers.Clear();
        }

        /// <summary>
        /// Removes all TextAnimations
        /// </summary>
        public void ClearAllAni()
        {
            Text_Animations.Clear();
        }
        #endregion
        /// <summary>
        /// Updates all Modifiers
        /// </summary>
        /// <param name="dt">You delta time, you should pass in gameTime.Elapsedtime.TotalSeconds</param>
        public void Update(float dt)
        {
            for (int i = 0; i < Modifyers.Count; i++)
            {
                Modifyers[i].Update(dt);
                // Only modifiers whose Effect is None are completed and dropped once LifeTime
                // reaches Duration; any other effect stays in the list after that point.
                if (Modifyers[i].LifeTime >= Modifyers[i].Duration && Modifyers[i].Effect == ModifyerEffects.None)
                {
                    // Compleate runs before the modifier leaves the list.
                    Modifyers[i].Compleate();
                    Modifyers.Remove(Modifyers[i]);
                }
            }
        }
        /// <summary>
        /// Draws all TextAnimations, one character at a time, with a shadow when enabled.
        /// </summary>
        /// <param name="sb">A SpriteBatch</param>
        public void Render(ref SpriteBatch sb)
        {
            foreach (TextAnimation ani in Text_Animations)
            {
                // Each character is drawn on its own so the offset, rotation, scale and colour
                // from its matching unit apply; there is one unit per character.
                for (int i = 0; i < ani._Text.Length; i++)
                {
                    // The black copy is shifted by (3, 3) and drawn first so the coloured glyph
                    // lands on top of it.
                    if (Shadow) { sb.DrawString(ani.Font, ani._Text[i].ToString(), ani._Pos + ani._Text_Animation[i]._Pos_Off_Set + new Vector2(3, 3), Color.Black, ani._Text_Animation[i]._Rot, ani._Text_Animation[i].center, ani._Text_Animation[i].Scale, SpriteEffects.None, 0); }
                    sb.DrawString(ani.Font, ani._Text[i].ToString(), ani._Pos + ani._Text_Animation[i]._Pos_Off_Set, ani._Text_Animation[i].Colour, ani._Text_Animation[i]._Rot, ani._Text_Animation[i].center, ani._Text_Animation[i].Scale, SpriteEffects.None, 0);
                }
            }
        }
    }
}
