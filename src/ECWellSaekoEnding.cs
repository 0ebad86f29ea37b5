/*
 * The well's part in Saeko's ending: once her close-up has played out, StartEnding brings up the
 * ending this well leads to.
 */
using UnityEngine;

public class ECWellSaekoEnding : MonoBehaviour
{
    public int Ending;

    public void StartEnding()
    {
        GameController.Instance.ShowEnding(Ending);
    }
}
