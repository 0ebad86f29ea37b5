// Stand-in for the platform share sheet and store review prompt: prints what it is asked; the review completes nothing.
using System;

public class ShareService
{
    public static ShareService Instance { get; } = new ShareService();

    public string LastMessage { get; private set; }
    public string LastImage { get; private set; }

    public void ShowShareView(string message)
    {
        ShowShareView(message, null);
    }

    public void ShowShareView(string message, string imageBase64)
    {
        LastMessage = message;
        LastImage = imageBase64;
        Console.WriteLine("[Share] " + message + (imageBase64 == null ? "" : " (image, " + imageBase64.Length + " base64 characters)"));
    }

    public void ShareToStore()
    {
        Console.WriteLine("[Share] store review page");
    }

    public void ShareToStore(string title, string content)
    {
        Console.WriteLine("[Share] store review prompt: " + title + " / " + content);
    }
}
