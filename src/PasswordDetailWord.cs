/*
 * Builds a wheel's scrolling strip: a child "Sprite" object holding the sprite set laid out twice
 * in a vertical column at 66-unit spacing, moved onto the button's layer. PasswordDetailEventData
 * then shifts this strip down one row per tap.
 */
using UnityEngine;

public class PasswordDetailWord : Button
{
    public int Index;
    public int Value;
    public GameObject Sprite;

    public void Format(SpriteList words)
    {
        int itemheight = 0;
        Sprite = new GameObject();
        Sprite.name = "Sprite";
        Sprite.transform.SetParent(this.transform);
        Sprite.transform.localPosition = Vector3.zero;

        // The second copy lets the strip show sprite 0 again after the last one; with N = 3 the
        // rows sit at y 0, 66, 132, 198, 264 and 330.
        for(int j = 0; j < 2; j++)
        {
            for(int i = 0; i < words.SpriteData.Length; i++)
            {
                SpriteRenderer item = new GameObject().AddComponent<SpriteRenderer>();
                item.sprite = words.SpriteData[i];
                item.transform.SetParent(Sprite.transform);
                item.transform.localPosition = new Vector3(0, itemheight * 66f, 0);
                itemheight++;
            }
        }
        Sprite.gameObject.SetLayer(this.gameObject.layer,true);
    }
}
