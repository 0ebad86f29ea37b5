/*
 * A button of the user interface: pressed and released over its collider, as the UI camera sees
 * it, it sends Method to Receiver with itself as the argument. Tag is what the button stands for.
 * While the game locks its interface (GameController.IsLock or IsLockUI) a button answers no tap.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public GameObject Receiver;
    public string Method;
    public Object Tag;

    private bool pressed;

    void Update()
    {
        if (GameController.Instance.IsLock || GameController.Instance.IsLockUI)
        {
            pressed = false;
        }
        else if (Input.GetMouseButtonDown(0))
        {
            pressed = IsUnderMouse();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (pressed && IsUnderMouse() && Receiver != null)
            {
                Receiver.SendMessage(Method, this);
            }
            pressed = false;
        }
    }

    private bool IsUnderMouse()
    {
        Vector2 point = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(point, Vector2.zero);
        return hit.collider != null && hit.collider.gameObject == gameObject;
    }
}
