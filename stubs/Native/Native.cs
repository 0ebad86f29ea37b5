// Stand-in for the platform plugins (device, store, mail, notifications, interstitial ads): prints what it is asked; the store never completes a purchase.
using System;
using UnityEngine;

public static class Native
{
    public static string GetUniqueID()
    {
        return "device-" + Environment.MachineName.ToLowerInvariant();
    }

    public static string GetModel()
    {
        return "stand-in";
    }

    public static string GetManufacturer()
    {
        return "stand-in";
    }

    public static void MailTo(string address, string cc, string bcc, string subject, string body)
    {
        Console.WriteLine("[Native] MailTo " + address + " cc " + cc + " bcc " + bcc + ": " + subject + " / " + body);
    }

    public static void RegistNotification(int seconds, string title, string content)
    {
        Console.WriteLine("[Native] RegistNotification in " + seconds + "s: " + title + " / " + content);
    }

    public static void RequestPurchase(string productId)
    {
        Console.WriteLine("[Native] RequestPurchase " + productId + ": not paid");
    }

    public static void DisplayInterstitial()
    {
        Console.WriteLine("[Native] DisplayInterstitial");
    }

    public static void ApplicationQuit()
    {
        Console.WriteLine("[Native] ApplicationQuit");
        Application.Quit();
    }
}
