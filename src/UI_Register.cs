using UnityEngine;

/// <summary>
/// The register window. The typed key goes to the licence server; only a key the server takes
/// registers the app and closes the window.
/// </summary>
public class UI_Register : MonoBehaviour
{
    [SerializeField] GameObject winRegister = null;
    [SerializeField] UILabel lblKey = null;
    [SerializeField] UILabel lblResult = null;

    void Show(bool bShow)
    {
        NGUITools.SetActive(winRegister, bShow);
    }

    void RegisterKey()
    {
        if (!LicenceServer.Register(lblKey.text))
        {
            lblResult.text = LocalizationText.GetText("registerFail");
            return;
        }

        PlayerPrefs.SetInt("IsRegistered", 1);
        lblResult.text = LocalizationText.GetText("registerDone");
        Show(false);
    }
}
