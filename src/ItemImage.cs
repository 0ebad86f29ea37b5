/*
 * Fills an item card from its name: localized keys LK_<NAME>_NAME and LK_<NAME>_DESC, and a
 * texture loaded from Resources at items/<name>.
 */
using UnityEngine;

public class ItemImage : MonoBehaviour
{
    public MeshRenderer Image;
    public tk2dTextMesh Text;
    public tk2dTextMesh Desc;
    public bool IsBack;

    public string Name;

    public void Initialize(string name)
    {
        Name = name;
        Text.text = Localize.Format("LK_" + name.ToUpper() + "_NAME");
        Desc.text = Localize.Format("LK_" + name.ToUpper() + "_DESC");
        Image.material.mainTexture = Resources.Load<Texture>("items/" + name);
    }
}
