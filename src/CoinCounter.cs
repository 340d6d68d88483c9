/*
 * Shows the coin balance and animates it toward the stored balance after each gain or spend.
 * AddCoin and SubCoin change the GameDb totals at once and set targetCoin. Update then steps the
 * displayed curCoin toward that target, fades and lifts the "+N" tag, and shrinks the enlarged
 * count text back to normal size.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCounter : MonoBehaviour
{
	public GameObject view;
	public GameObject coinGroup;
	public Text plusTagText;
	public Text coinText;
	public Image coinImage;
	
	int curCoin;
	int targetCoin;
	
	bool isAdd;
	bool isSub;
	
	Vector3 ori_info_pos;

    void Start ()
    {
		ori_info_pos = plusTagText.transform.localPosition;
		targetCoin = curCoin = OG.Datastore.GameDb.curCoin;
		coinText.text = curCoin.ToString();
		isAdd = false;
		isSub = false;
	}
	
	void Update ()
    {
        // The count rises by 2 per frame and falls by 50 per frame, clamped at the target, so
        // going from 10 to 15 shows 12, 14, 15.
        if (isAdd == true && curCoin < targetCoin)
        {
            curCoin += 2;
            if(curCoin > targetCoin)
            {
                curCoin = targetCoin;
            }
            coinText.text = curCoin.ToString();
        }
        else if (isSub == true && curCoin > targetCoin)
        {
			curCoin -= 50;
			if(curCoin < targetCoin)
			{
				curCoin = targetCoin;
			}
			coinText.text = curCoin.ToString();
		}
		else
		{
			isAdd = false;
			isSub = false;
		}

		// Starting from AddCoin's alpha of 0.5, a drop of 0.025 per frame hides the tag in 20
		// frames while it rises 40 units.
		if(plusTagText.color.a > 0.0f)
		{
			plusTagText.color -= new Color(0.0f, 0.0f, 0.0f, 0.025f);
			plusTagText.transform.localPosition += new Vector3(0.0f, 2.0f, 0.0f);
		}
		
		// A scale of 1.25 returns to 1 in five steps of 0.05.
		if(coinText.transform.localScale.x > 1.0f)
		{
			coinText.transform.localScale -= new Vector3(0.05f, 0.05f, 0.05f);
			if(coinText.transform.localScale.x < 1.0f)
            {
                coinText.transform.localScale = Vector3.one;
            }
		}
	}
	
	public void AddCoin (int val)
	{
		coinText.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
		plusTagText.transform.localPosition = ori_info_pos;
		plusTagText.color = new Color(plusTagText.color.r, plusTagText.color.g, plusTagText.color.b, 0.5f);
		plusTagText.text = "+" + val;
		OG.Datastore.GameDb.curCoin += val;
		OG.Datastore.GameDb.totalCoinsEarned += val;
		OG.Datastore.GameDb.lastCoinsEarned += val;
		targetCoin = OG.Datastore.GameDb.curCoin;
		isAdd = true;
	}
	
	public bool SubCoin (int val)
    {
        // A spend succeeds only when the amount is positive and the balance covers it; otherwise
        // coinGroup pulses and the method returns false.
        if (OG.Datastore.GameDb.curCoin >= val && val > 0)
        {
            OG.Datastore.GameDb.curCoin -= val;
			OG.Datastore.GameDb.totalCoinsSpent += val;
			targetCoin = OG.Datastore.GameDb.curCoin;
			isSub = true;
		}
        else
        {
            coinGroup.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            LeanTween.scale(coinGroup.gameObject, Vector3.one, 0.1f);
			isSub = false;
		}

		return isSub;
	}
}
