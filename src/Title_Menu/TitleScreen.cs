/*
 * Shows a logo until any key is pressed, then reveals the title menu by making its CanvasGroup
 * visible, interactive and click-blocking, and hides the cursor when a joystick is present.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour {

    public GameObject NortaVanLogo;
    public GameObject TitleMenu;

    private bool titleScreenOn;

	// Use this for initialization
	void Start ()
    {
        titleScreenOn = false;
        NortaVanLogo.SetActive(true);
        TitleMenu.GetComponent<CanvasGroup>().alpha = 0;
        TitleMenu.GetComponent<CanvasGroup>().interactable = false;
        TitleMenu.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

   // Update is called once per frame
    void Update()
    {
        TitleMenuOn();
        disappearCursor();
    }

    void TitleMenuOn()
    {

        if (Input.anyKeyDown)
        {
            titleScreenOn = true;
            NortaVanLogo.SetActive(false);
            TitleMenu.GetComponent<CanvasGroup>().alpha = 1;
            TitleMenu.GetComponent<CanvasGroup>().interactable = true;
            TitleMenu.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    void disappearCursor()
    {
        // titleScreenOn is set by each key press and cleared here, so the cursor is hidden at most
        // once per press and only while a joystick name is reported.
        if (Input.GetJoystickNames().Length != 0 && titleScreenOn)
        {
            Cursor.visible = false;
            titleScreenOn = false;
        }
    }
}
