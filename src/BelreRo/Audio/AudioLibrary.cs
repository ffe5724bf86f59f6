/*
 * Enumeration choosing between sequential and shuffled play order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BelreRo.Audio
{
    public enum PlayOrder
    {
        Sequential, Shuffle
    };
}
