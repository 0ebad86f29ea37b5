/*
 * The close-up of the screwed box in class 3f22. Each ECBoxNejiEvent hands its Index to
 * OnTouchNeji when tapped with the screwdriver: that screw comes out and is saved
 * (class2f22_box_neji0..3); with the last one out the box is saved open (class2f22_box_clear) and
 * its Cover comes off. Initialize brings back the screws saved out.
 */
using UnityEngine;

public class Class3f22PictureDetailEventData : ECDetailEventData
{
    public ECBoxNejiEvent[] Nejis;
    public GameObject Cover;

    private static readonly SaveKeys[] NejiKeys =
    {
        SaveKeys.class2f22_box_neji0,
        SaveKeys.class2f22_box_neji1,
        SaveKeys.class2f22_box_neji2,
        SaveKeys.class2f22_box_neji3
    };

    public override void Initialize()
    {
        base.Initialize();
        for (int i = 0; i < Nejis.Length; i++)
        {
            Nejis[i].gameObject.SetActive(!Persistence.GetValue(NejiKeys[i], false));
        }
        Check();
    }

    public void OnTouchNeji(int index)
    {
        GameManager.Sound.PlaySE(Sounds.se_neji);
        Persistence.SetValue(NejiKeys[index], true);
        Nejis[index].gameObject.SetActive(false);
        Check();
    }

    private void Check()
    {
        for (int i = 0; i < NejiKeys.Length; i++)
        {
            if (!Persistence.GetValue(NejiKeys[i], false))
            {
                Persistence.Save();
                return;
            }
        }

        Persistence.SetValue(SaveKeys.class2f22_box_clear, true);
        Persistence.Save();
        if (Cover.activeSelf)
        {
            GameManager.Sound.PlaySE(Sounds.se_box_open);
            Cover.SetActive(false);
        }
    }
}
