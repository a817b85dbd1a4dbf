/*
 * Switches between two pointer and showcase pairs, starting on the first. Each call to
 * activateControlSlide shows one pair and hides the other, then flips pointer1On so the next call
 * shows the other pair.
 */
using UnityEngine;

public class Controls : MonoBehaviour {
    public GameObject Pointer1;
    public GameObject Pointer2;
    public GameObject Showcase1;
    public GameObject Showcase2;
    bool pointer1On, pointer2On;

    // Use this for initialization
    void Start() {
        pointer1On = true;
        pointer2On = false;
    }

    public void activateControlSlide() {
        if (pointer1On) {
            pointerActivator(true, false);
        } else {
            pointerActivator(false, true);
        }
        pointer1On = !pointer1On;
    }

    /// <summary>
    /// The parameters have the same names as the fields, so these lines use only the arguments
    /// passed in.
    /// </summary>
    void pointerActivator(bool pointer1On, bool pointer2On) {
        Pointer1.SetActive(pointer1On);
        Showcase1.SetActive(pointer1On);
        Pointer2.SetActive(pointer2On);
        Showcase2.SetActive(pointer2On);
    }
}
