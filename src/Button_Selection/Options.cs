/*
 * Moves controller focus to the first button of the Options canvas and hides the cursor when a
 * D-Pad axis moves while the cursor is visible. initializeObjects must run first to look that
 * button up through ObjectsManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Options : MonoBehaviour
{
    private GameObject OptionFirstObject;

    public void initializeObjects()
    {
        GameObject OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        OptionFirstObject = OM.GetComponent<ObjectsManager>().optionsFirstButton; //find first button in Option canvas for joystick default
    }
    void Update()
    {
        disappearCursor();
    }

    //mouse disappears when input from joystick detected
    private void disappearCursor()
    {
        EventSystem eventSystem = EventSystem.current;

        // Checking Cursor.visible makes this fire once per switch from mouse to pad, so holding
        // the D-Pad does not keep snapping focus back.
        if ((Input.GetAxis("D-Pad Horizontal") != 0 || Input.GetAxis("D-Pad Vertical") != 0) && Cursor.visible)
        {
            eventSystem.SetSelectedGameObject(OptionFirstObject, new BaseEventData(eventSystem));
            Cursor.visible = false;
        }
    }
}
