/*
 * Keeps one of three mode buttons selected. The chosen button gets the outline sprite and loses
 * its collider so it cannot be pressed again, and the previously chosen button is restored. Start
 * selects basic mode from the initial state.
 */
using UnityEngine;

public class ModeSelector : MonoBehaviour {

    enum eMode { MODE_INIT, MODE_BASIC, MODE_3D, MODE_FITTING };
    eMode nCurrentMode;

    // Use this for initialization
    void Start () {
        OnModeSelected(GameObject.Find("modeBasicBtn"), eMode.MODE_BASIC);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnButtonPressed(GameObject sender)
    {
        if (sender.name == "modeBasicBtn")
        {
            // Pressing the current mode's button does nothing, and a name matching no button is
            // ignored.
            if (nCurrentMode == eMode.MODE_BASIC)
                return;

            OnModeSelected(GameObject.Find("modeBasicBtn"), eMode.MODE_BASIC);
        }
        else if (sender.name == "mode3DBtn")
        {
            if (nCurrentMode == eMode.MODE_3D)
                return;

            OnModeSelected(GameObject.Find("mode3DBtn"), eMode.MODE_3D);
        }
        else if (sender.name == "modeFittingBtn")
        {
            if (nCurrentMode == eMode.MODE_FITTING)
                return;

            OnModeSelected(GameObject.Find("modeFittingBtn"), eMode.MODE_FITTING);
        }
    }

    void OnModeSelected(GameObject go, eMode nNewMode)
    {
        SetSelectedMode(go);
        // Init
        if (nCurrentMode == eMode.MODE_INIT)
        {
            nCurrentMode = nNewMode;
            return;
        }

        if (nCurrentMode == eMode.MODE_BASIC)
        {
            SetDeselectedMode(GameObject.Find("modeBasicBtn"));

            // Leaving basic mode turns the main UI camera back on.
            UICamera.mainCamera.enabled = true;
        }
        else if (nCurrentMode == eMode.MODE_3D)
        {
            SetDeselectedMode(GameObject.Find("mode3DBtn"));
        }
        else if (nCurrentMode == eMode.MODE_FITTING)
        {
            SetDeselectedMode(GameObject.Find("modeFittingBtn"));
        }

        // The old mode must be read for deselection above before this overwrite.
        nCurrentMode = nNewMode;
    }

    void SetSelectedMode(GameObject go)
    {
        UISprite uiSprite = go.GetComponent<UISprite>();
        uiSprite.spriteName = "outline_white";
        go.GetComponent<BoxCollider>().enabled = false;
    }

    void SetDeselectedMode(GameObject go)
    {
        go.GetComponent<BoxCollider>().enabled = true;
        UISprite uiSprite = go.GetComponent<UISprite>();
        uiSprite.spriteName = "cancel";
    }

}
