// Stand-in for 2D Toolkit (tk2d): sprites, sliced sprites, text meshes and scroll areas as plain data holders (nothing is drawn).
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public abstract class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    private tk2dSpriteDefinition current = new tk2dSpriteDefinition();

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return current; }
    }

    public BoxCollider2D boxCollider2D
    {
        get { return GetComponent<BoxCollider2D>(); }
    }

    public void SetSprite(string spriteName)
    {
        current = new tk2dSpriteDefinition { name = spriteName };
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new Vector2(50f, 50f);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public TextAnchor anchor = TextAnchor.UpperLeft;
    public Vector3 scale = Vector3.one;

    // Each character taken as a cell of 20 by 20 units, lines under each other.
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        string[] lines = (str ?? "").Split('\n');
        int longest = 0;
        foreach (string line in lines)
            longest = Mathf.Max(longest, line.Length);
        return new Bounds(Vector3.zero, new Vector3(longest * 20f * scale.x, lines.Length * 20f * scale.y, 0f));
    }

    public void Commit()
    {
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
}
