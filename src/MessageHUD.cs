/*
 * Drives two independent message slots that pop in and fade away. Reset shows the view and hides
 * both slots, leaving them fully transparent. SetInfo1 and SetInfo2 each restart their own slot
 * with new text, colour and starting scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageHUD : MonoBehaviour
{
	public GameObject view;
	
	public GameObject info1Group;
	public Text info1Text;
	public Image info1Image;
	
	public GameObject info2Group;
	public Text info2Text;
	public Image info2Image;

	public void Reset ()
	{
		view.SetActive(true);
		
		info1Text.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		info1Image.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		info1Image.transform.localScale = Vector3.one;
		info1Group.gameObject.SetActive(false);
		
		info2Text.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		info2Image.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		info2Image.transform.localScale = Vector3.one;
		info2Group.gameObject.SetActive(false);
	}
    
	public void SetInfo1 (string msg, Color color, float size = 1)
    {
        // Cancelling the tweens on all three objects lets a new message replace one that is still
        // fading, without the old tweens overwriting it.
        LeanTween.cancel(info1Text.gameObject);
        LeanTween.cancel(info1Image.gameObject);
        LeanTween.cancel(info1Group.gameObject);
        info1Group.gameObject.SetActive(true);
        info1Text.text = msg;
		info1Text.color = color;
		info1Image.color = new Color(0.0f, 0.0f, 0.0f, 0.5f);
		// The group starts at size and eases to 1 over 0.25 seconds, while the text and the
		// half-alpha backdrop fade to nothing over 2 seconds; the group stays active afterwards.
		info1Group.transform.localScale = new Vector3(size, size, 1.0f);
		LeanTween.textAlpha(info1Text.rectTransform, 0.0f, 2.0f);
		LeanTween.alpha(info1Image.rectTransform, 0.0f, 2.0f);
		LeanTween.scale(info1Group.gameObject, Vector3.one, 0.25f);
	}

	public void SetInfo2 (string msg, Color color, float size = 1)
    {
        LeanTween.cancel(info2Text.gameObject);
        LeanTween.cancel(info2Image.gameObject);
        LeanTween.cancel(info2Group.gameObject);
        info2Group.gameObject.SetActive(true);
        info2Text.text = msg;
		info2Text.color = color;
		info2Image.color = new Color(0.0f, 0.0f, 0.0f, 0.5f);
		info2Group.transform.localScale = new Vector3(size, size, 1.0f);
		LeanTween.textAlpha(info2Text.rectTransform, 0.0f, 2.0f);
		LeanTween.alpha(info2Image.rectTransform, 0.0f, 2.0f);
		LeanTween.scale(info2Group.gameObject, Vector3.one, 0.25f);
	}
}
