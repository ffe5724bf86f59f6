// The host's part on this machine: what Android does when the launcher starts the game's activity.
using The_Gravity_Effect_2_The_Rise_Of_The;

public static class Program
{
    public static void Main()
    {
        new Activity1().PerformCreate(null);
    }
}
