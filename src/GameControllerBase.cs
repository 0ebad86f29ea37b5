/*
 * Base of the game controller: the game's status and a Start its subclass extends.
 */
using UnityEngine;

public class GameControllerBase : MonoBehaviour
{
    public GameStatus Status;

    public virtual void Start()
    {
    }
}
