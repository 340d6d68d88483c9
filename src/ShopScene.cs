using UnityEngine;
using UnityEngine.UI;
using static CH;

/// <summary>
/// Script for Shop Scene
/// </summary>
public class ShopScene : BaseScene {

    /// <summary>
    /// Character select button group
    /// </summary>
    public GameObject selectButtonGroup;

    /// <summary>
    /// Select button
    /// </summary>
    public Button selectButton;

    /// <summary>
    /// Text on select button
    /// </summary>
    public Text selectText;

    /// <summary>
    /// Group that contains character price displays.
    /// The Quantity text on price group.
    /// </summary>
    public GameObject priceGroup;

    /// <summary>
    /// Previews of all characters
    /// </summary>
    public GameObject[] heroPreviews;

    /// <summary>
    /// The buttons. Individual character icon buttons are subscribed to OnHeroClicked(int idx).
    /// idx is the index of the button in this array.
    /// </summary>
    public Button[] buttons;

    public ShopScene()
        : base() { }

    public override void Open() {
        base.Open();
        // set the preview correctly
        OnHeroClicked(OG.Datastore.GameDb.lastCharacterIdSelected);

    }

    public override void Close() {
        base.Close();
    }

    // select something if user stops pressing
    public void OnEndDrag() {
        buttons[OG.Datastore.GameDb.lastCharacterIdSelected].Select();
    }

    public void OnBackClicked() {
        Singleton<OGAudioMgr>.Instance.PlaySfx(Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        Close();
    }


    public void OnSelectClicked() {
        // The selected id indexes charactersForCoin, heroPrice, heroName, buttons, heroPreviews
        // and GM.characterObjList, so all of them must share one order and length.
        if(!OG.Datastore.GameDb.charactersForCoin[OG.Datastore.GameDb.lastCharacterIdSelected].isLocked) {
            Singleton<OGAudioMgr>.Instance.PlaySfx(Game.clickSFXAudio, "pitch", 1f, "volume", 0.8f);

            // reset hero
            Game.hero.Reset();
            // erase the old hero
            Destroy(Game.hero.gameObject);
            
            // instantiate the new hero
            Game.hero = Instantiate(GM.characterObjList[OG.Datastore.GameDb.lastCharacterIdSelected]).GetComponent<Hero>();
            // call a public reset that happen after the new hero is instantiate( to get the player data )
            Game.hero.Reset();
            // Reset runs once on the old hero before it is destroyed, and once on the new one so
            // it picks up player data.
            GM.EnterHome();
        }
        else if (GM.coinCounter.SubCoin(OGKey.heroPrice[OG.Datastore.GameDb.lastCharacterIdSelected])) {
            // buy this guy
            Singleton<OGAudioMgr>.Instance.PlaySfx(Game.subCoinSFXAudio, "pitch", 1f, "volume", 1f);
            // Unlocking happens only in this branch, when SubCoin returns true for the price.
            OG.Datastore.GameDb.charactersForCoin [OG.Datastore.GameDb.lastCharacterIdSelected].isLocked = false;
            // select this guy
            OG.Datastore.GameDb.lastCharacterIdSelected = OG.Datastore.GameDb.charactersForCoin[OG.Datastore.GameDb.lastCharacterIdSelected].id;
            // The selection becomes the entry's id and is then used as an index again, so each
            // entry's id must equal its position.
            OG.Datastore.GameDb.lastCharacterIdBought = OG.Datastore.GameDb.charactersForCoin [OG.Datastore.GameDb.lastCharacterIdSelected].id;

            OG.Datastore.GameDb.totalCharactersBuy++;
            OG.Datastore.GameDb.lastCoinsSpent = OGKey.heroPrice [OG.Datastore.GameDb.lastCharacterIdSelected];

            // Redraw as owned, so the button now reads Select with the price hidden; this also
            // plays the click sound.
            OnHeroClicked(OG.Datastore.GameDb.lastCharacterIdSelected);

            OG.EngineDmz.OGAnalytics_CharShop_AfterBuyingCharacter(
                OGKey.heroPrice [OG.Datastore.GameDb.lastCharacterIdSelected],
                OGKey.heroName [OG.Datastore.GameDb.lastCharacterIdSelected]);

            // The unlock, coin spend and counters are written to disk only here, after the
            // analytics call.
            OG.Datastore.SaveGameDbToDisk();

        }
        else {
            // you need more money
            Singleton<OGAudioMgr>.Instance.PlaySfx(Game.clickSFXAudio, "pitch", 0.5f, "volume", 1f);
        }

        // Give focus back to the hero's icon, which pressing this button took away.
        buttons[OG.Datastore.GameDb.lastCharacterIdSelected].Select();
    }


    /// <summary>
    /// When button of hero A is clicked.
    /// Character preview/display changed to A.
    /// if the hero A is unlocked, a "Select" button show up.
    /// else, a "buy" button apears, and shows off how much the character costs.
    /// </summary>
    /// <param name="idx">Index.</param>
    public void OnHeroClicked(int idx) {
        Singleton<OGAudioMgr>.Instance.PlaySfx(Game.clickSFXAudio, "pitch", 1f, "volume", 1f);

        OG.Datastore.GameDb.lastCharacterIdSelected = idx;
        OG.Datastore.GameDb.lastCharacterIdSelected = idx;

        // unlocked, show the Select button for it
        if (!OG.Datastore.GameDb.charactersForCoin[OG.Datastore.GameDb.lastCharacterIdSelected].isLocked) {
            selectText.gameObject.SetActive(true);
            priceGroup.SetActive(false);
            selectButton.image.sprite = Game.shopBtnSelect;
        }
        // locked, show the price for it
        else {
            selectText.gameObject.SetActive(false);
            priceGroup.SetActive(true);
            selectButton.image.sprite = Game.shopBtnBuy;

            // The price goes into the first Text found under priceGroup.
            priceGroup.GetComponentInChildren<Text>().text = OGKey.heroPrice[OG.Datastore.GameDb.lastCharacterIdSelected].ToString();
        }

        // activate the preview of that hero

        for (int i = 0; i < heroPreviews.Length; i++) {
            // Hide every preview first so that exactly one stays visible.
            heroPreviews[i].SetActive(false);
        }
        heroPreviews[OG.Datastore.GameDb.lastCharacterIdSelected].SetActive(true);
        // make that button being selected, in case changed by other character button
        buttons[OG.Datastore.GameDb.lastCharacterIdSelected].Select();

    }
}
