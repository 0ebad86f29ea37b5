// Stand-in for the platform share sheet and store review prompt: prints what it is asked; the review completes nothing.
using System;

public class ShareService
{
    public static ShareService Instance { get; } = new ShareService();

    public void ShowShareView(string message)
    {
        ShowShareView(message, null);
    }

    public void ShowShareView(string message, string imageBase64)
    {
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
