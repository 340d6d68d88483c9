// Stand-in for the OG framework's developer backdoor: AddButton keeps an entry; ShowKnob shows a
// panel with one UI Button per entry (its click runs the entry's action), HideKnob hides it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OGBackdoorPanelScript {
    public delegate void OnClickEvent();
}

public class OGBackdoor : Singleton<OGBackdoor> {
    readonly List<string> labels = new List<string>();
    readonly List<OGBackdoorPanelScript.OnClickEvent> actions = new List<OGBackdoorPanelScript.OnClickEvent>();
    GameObject panel;

    public void AddButton(string label, OGBackdoorPanelScript.OnClickEvent action) {
        labels.Add(label);
        actions.Add(action);
    }

    public void ShowKnob() {
        if (panel == null) {
            panel = new GameObject("OGBackdoorPanel", typeof(RectTransform));
            panel.transform.SetParent(transform, false);
            for (int i = 0; i < labels.Count; i++) {
                GameObject buttonObj = new GameObject(labels[i], typeof(RectTransform));
                buttonObj.transform.SetParent(panel.transform, false);
                buttonObj.AddComponent<Image>();
                Button button = buttonObj.AddComponent<Button>();
                OGBackdoorPanelScript.OnClickEvent action = actions[i];
                button.onClick.AddListener(() => action());

                GameObject textObj = new GameObject("Text", typeof(RectTransform));
                textObj.transform.SetParent(buttonObj.transform, false);
                Text text = textObj.AddComponent<Text>();
                text.text = labels[i];
                text.color = Color.black;
            }
        }
        panel.SetActive(true);
    }

    public void HideKnob() {
        if (panel != null) panel.SetActive(false);
    }
}
