/*
 * Pairs a level string with a date in a small value type whose constructor sets both fields.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;

namespace BelreRo.Networking
{
    public struct SyncDateType
    {
        public string level;
        public DateTime Date;

        public SyncDateType(string inlevel, DateTime indate)
        {
            level = inlevel;
            Date = indate;
        }
    }
}
