/*
 * Shows a one-line hint whose text is picked at random from tiers based on the stored best score.
 * ShowTips and ShowWords fill howText first, then Show sizes the backdrop image to that text and
 * starts the fades, so the text must be set before Show runs. Dismiss stops the running tweens and
 * fades both parts out.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowInfoHUD : MonoBehaviour
{
	public GameObject view;
    public Text howText;
    public Image howImage;

    float spd = 0.5f;
    
    public void Reset ()
    {
        view.SetActive(true);
    }

    void Show ()
    {
        view.SetActive(true);
        // The width is 12.5 per character of the first line, and the height is 40, or 80 if the
        // text has a newline; "tips: kill enemies to get coins!" has 32 characters, giving 400 by
        // 40.
        howImage.rectTransform.sizeDelta = new Vector2(12.5f * howText.text.Split('\n')[0].Length, 40 * (howText.text.Contains("\n") ? 2 : 1));
        LeanTween.alpha(howImage.rectTransform, 0.2f, spd);
        howText.color = new Color(howText.color.r, howText.color.g, howText.color.b, 1.0f);
        // The text pulses between opaque and half alpha until Dismiss cancels it.
        LeanTween.textAlpha(howText.rectTransform, 0.5f, 0.5f).setLoopPingPong();
    }

    public void ShowTips ()
    {
        UpdateTips();
        Show();
    }

    public void ShowWords ()
    {
        UpdateWords();
        Show();
    }
	
	public void Dismiss ()
    {
        // Cancelling first keeps the looping pulse from overwriting the fade-out, which takes half
        // of spd, 0.25 seconds.
        LeanTween.cancel(howText.gameObject);
        LeanTween.cancel(howImage.gameObject);
        LeanTween.textAlpha(howText.rectTransform, 0.0f, spd/2);
        LeanTween.alpha(howImage.rectTransform, 0.0f, spd/2);
    }

    void UpdateTips ()
    {
        // Players with a best score from 5 to 49 get gameplay tips, those under 5 the two basic
        // ones; everyone else gets an empty string.
        if (OG.Datastore.GameDb.bestScore >= 5 && OG.Datastore.GameDb.bestScore < 50)
        {
            // Integer Random.Range gives 0 to 99, so each of the five cases gets exactly 20 of
            // those values.
            switch (Random.Range(0, 100) % 5)
            {
                case 0: howText.text = "tips: shoot the head to score more!"; break;
                case 1: howText.text = "tips: 3 headshots in a row\n gives fever power"; break;
                case 2: howText.text = "tips: fever power gives\n an ultra shot!"; break;
                case 3: howText.text = "tips: kill enemies to get coins!"; break;
                case 4: howText.text = "tips: hire more heros!"; break;
            }
        }
        else if (OG.Datastore.GameDb.bestScore < 5)
        {
            switch (Random.Range(0, 100) % 2)
            {
                case 0: howText.text = "tips: shoot the head to score more!"; break;
                case 1: howText.text = "tips: kill enemies to get coins!"; break;
            }
        }
        else
        {
            howText.text = string.Empty;
        }
    }

    void UpdateWords ()
    {
        // The tiers use strict comparisons, so a best score of exactly 100, 50, 10 or 5 falls into
        // the next lower tier.
        if (OG.Datastore.GameDb.bestScore > 100)
        {
            switch (Random.Range(0, 100) % 2)
            {
                case 0: howText.text = "show us some love! rate us 5 stars!"; break;
                case 1: howText.text = "no one can stop you now."; break;
                default: howText.text = "BUG! FIX ME!"; break;
            }
        }
        else if(OG.Datastore.GameDb.bestScore > 50)
        {
            // With 100 values split three ways, case 0 gets 34 of them and cases 1 and 2 get 33
            // each.
            switch (Random.Range(0, 100) % 3)
            {
                case 0:	howText.text = "show us some love! rate us 5 stars!"; break;
                case 1: howText.text = "no one can stop you now."; break;
                // The integer range excludes its upper bound, so the number shown runs from 100 to
                // 149.
                case 2: howText.text = "my grandma just scored " + Random.Range(100, 150) + "! beat that!"; break;
                default: howText.text = "BUG! FIX ME!"; break;
            }
        }
        else if (OG.Datastore.GameDb.bestScore > 10)
        {
            switch (Random.Range(0, 100) % 3)
            {
                case 0: howText.text = "brilliant headshots!"; break;
                case 1: howText.text = "seriously? you can do better than that!"; break;
                case 2: howText.text = "my grandma just scored " + Random.Range(50, 100) + "! beat that!"; break;
                default: howText.text = "BUG! FIX ME!"; break;
            }
        }
        else if (OG.Datastore.GameDb.bestScore > 5)
        {
            switch (Random.Range(0, 100) % 3)
            {
                case 0: howText.text = "tap & hold anywhere to aim, \nthen release to fire.\u0003"; break;
                case 1: howText.text = "seriously? you can do better than that!"; break;
                case 2: howText.text = "my grandma just scored " + Random.Range(10, 30) + "! beat that!"; break;
                default: howText.text = "BUG! FIX ME!"; break;
            }
        }
        else
        {
            howText.text = "tap & hold anywhere to aim, \nthen release to fire.\u0003";
        }
    }
}
