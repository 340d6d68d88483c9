/*
 * Base for screens: Open activates the view object, Close deactivates it, and Init is an empty
 * hook subclasses may override.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseScene : MonoBehaviour {
    public GameObject view;

    public void HideView() {
        view.gameObject.SetActive(false);
    }
    public void ShowView() {
        view.gameObject.SetActive(true);
    }

    public virtual void Init() {}

    public virtual void Open() {
        ShowView();
    }

    public virtual void Close() {
        HideView();
    }
}
