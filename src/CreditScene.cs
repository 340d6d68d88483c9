/*
 * Shows its view and calls OG.EngineDmz.SettingScene_OnShow; Close hides it and calls
 * SettingScene_OnClose, and the back handler clicks, then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditScene : BaseScene {
    public override void Open() {
        base.Open();
        OG.EngineDmz.SettingScene_OnShow();
    }

    public override void Close() {
        base.Close();
        OG.EngineDmz.SettingScene_OnClose();
    }

    public void OnBackClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        Close();
    }
}
