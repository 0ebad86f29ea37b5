/*
 * Checks NotificationCenter delivery: observers are keyed by object and name, a post calls those
 * registered under its name, and RemoveObserver with that object and name stops later calls.
 */
using System.Collections.Generic;
using Xunit;

public class NotificationTests : GameRun
{
    [Fact]
    public void APostReachesItsObserversAndNotRemovedOnes()
    {
        var seen = new List<string>();
        object first = new object(), second = new object();
        NotificationCenter.Instance.AddObserver(first, p => seen.Add("first " + p), "MSG_A");
        NotificationCenter.Instance.AddObserver(first, p => seen.Add("again " + p), "MSG_A");
        NotificationCenter.Instance.AddObserver(second, p => seen.Add("second " + p), "MSG_A");
        NotificationCenter.Instance.AddObserver(second, p => seen.Add("other " + p), "MSG_B");

        NotificationCenter.Instance.PostNotification("MSG_A", 1);
        NotificationCenter.Instance.RemoveObserver(first, "MSG_A");
        NotificationCenter.Instance.PostNotification("MSG_A", 2);

        // "again 1" never appears, so a second AddObserver for the same object and name does not
        // add a call; MSG_B's handler is not reached by MSG_A posts.
        Assert.Equal(new[] { "first 1", "second 1", "second 2" }, seen);
    }
}
