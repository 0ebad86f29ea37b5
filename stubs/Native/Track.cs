// Stand-in for the analytics plugin: prints what it is told.
using System;

public static class Track
{
    public static void OnPurchase(string item, int count, int price)
    {
        Console.WriteLine("[Track] OnPurchase " + item + " x" + count + " for " + price);
    }
}
