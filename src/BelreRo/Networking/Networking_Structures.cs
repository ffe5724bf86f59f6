/*
 * Enumerations for networking: connection states from None through hosting, finding, joining,
 * session and lobby; Date_Type categories ending in EndOfDate; and four name or score sort orders.
 */
using System;
using Microsoft.Xna.Framework;

namespace BelreRo.Networking
{
    public enum Network_Status
    {
        None,
        Start_Hosting,
        Hosting,
        Finding,
        Joining,
        InSession,
        InLobby
    }

    public enum Date_Type
    {
        Score,
        Admin_Score,
        Object,
        EndOfDate
    }

    public enum Sort_By_Category
    {
        Name_Ascending, Name_Descending, Score_Ascending, Score_Descending
    }
}
