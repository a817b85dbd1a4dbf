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
        EventSystem currentSelectedUiElement = EventSystem.current;

        if ((Input.GetAxis("D-Pad Horizontal") != 0 || Input.GetAxis("D-Pad Vertical") != 0) && Cursor.visible)
        {
            currentSelectedUiElement.SetSelectedGameObject(OptionFirstObject, new BaseEventData(currentSelectedUiElement));
            Cursor.visible = false;
        }
    }
}
