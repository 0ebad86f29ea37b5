// The host: builds the first scene, runs its frames and feeds it the input read from standard input, one command a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        FirstScene.Build();
        Host.Run(1f);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Command(line.Trim()))
                break;
        }
        Host.Quit();
    }

    // Carries out one command; false for quit.
    public static bool Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        switch (words[0])
        {
            case "tap":
                Tap(line.Substring(4).Trim());
                break;
            case "down":
                Input.SetMouse(Point(words), true);
                Host.Frame();
                break;
            case "move":
                Input.SetMouse(Point(words), Input.GetMouseButton(0));
                Host.Frame();
                break;
            case "up":
                Input.SetMouse(Input.mousePosition, false);
                Host.Frame();
                break;
            case "scroll":
                Input.Scroll(float.Parse(words[1], CultureInfo.InvariantCulture));
                Host.Frame();
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Host.Frame();
                break;
            case "wait":
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "pause":
                Host.Pause();
                break;
            case "look":
                Look();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    private static Vector3 Point(string[] words)
    {
        return new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
    }

    // Presses and releases the mouse over the collider of the active object of that name, through the camera that shows it.
    public static bool Tap(string name)
    {
        foreach (BoxCollider2D box in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>())
        {
            if (box.name == name && box.enabled)
                return Tap(box.gameObject);
        }
        foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType<BoxCollider>())
        {
            if (box.name == name && box.enabled)
                return Tap(box.gameObject);
        }
        Console.WriteLine("nothing to tap named " + name);
        return false;
    }

    public static bool Tap(GameObject target)
    {
        var box2D = target.GetComponent<BoxCollider2D>();
        var box = target.GetComponent<BoxCollider>();
        Vector3? screen = ScreenPoint(target, box2D != null ? target.transform.TransformPoint(box2D.offset) : target.transform.TransformPoint(box.center));
        if (screen == null)
            return false;
        Input.SetMouse(screen.Value, true);
        Host.Frame();
        Input.SetMouse(screen.Value, false);
        Host.Frame();
        return true;
    }

    // The point on the screen of the camera that shows the object: the deepest enabled camera that renders its layer.
    private static Vector3? ScreenPoint(GameObject target, Vector3 world)
    {
        Camera best = null;
        foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>())
        {
            if (camera.enabled && (camera.cullingMask & (1 << target.layer)) != 0 && (best == null || camera.depth >= best.depth))
                best = camera;
        }
        return best == null ? (Vector3?)null : best.WorldToScreenPoint(world);
    }

    // The renderer's stand-in: what is on the screen, as the active panels and text meshes.
    public static void Look()
    {
        foreach (Panel panel in UnityEngine.Object.FindObjectsOfType<Panel>())
            Console.WriteLine("  panel " + panel.name);
        foreach (tk2dTextMesh text in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
        {
            if (text.enabled && !string.IsNullOrEmpty(text.text))
                Console.WriteLine("  text " + text.name + ": " + text.text.Replace("\n", " / "));
        }
    }
}
