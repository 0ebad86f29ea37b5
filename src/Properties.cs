/*
 * The app's fixed properties: the bundle identifier its web requests name it by.
 */
public static class Properties
{
    public const string BundleID = "com.example.school";
}
