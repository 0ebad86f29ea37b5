// Stand-in for the platform sign-in and achievements service: prints what it is asked.
using System;

public class PlayerServices
{
    public static PlayerServices Instance { get; } = new PlayerServices();

    public void ShowAchievements()
    {
        Console.WriteLine("[PlayerServices] ShowAchievements");
    }
}
