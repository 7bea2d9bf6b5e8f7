/*
 * Opens and closes the quit confirmation window and fills its message and two button labels from
 * LocalizationText in the current language. The labels follow a language change only when
 * ResetQuitWindowText runs again.
 */
using UnityEngine;

public class UI_QuitGame : MonoBehaviour
{
    [SerializeField] GameObject winQuit = null;
    [SerializeField] UILabel lblQuitMsg = null;
    [SerializeField] UILabel lblQuitOK = null;
    [SerializeField] UILabel lblQuitCancel = null;

    public void ShowQuitWindow(bool bShow)
    {
        NGUITools.SetActive(winQuit, bShow);
    }

    public void ResetQuitWindowText()
    {
        lblQuitMsg.text = LocalizationText.GetText("quitMsg");
        lblQuitOK.text = LocalizationText.GetText("quit");
        lblQuitCancel.text = LocalizationText.GetText("cancel");
    }

    /// <summary>
    /// The quit window's own buttons: OK quits, cancel hides the window.
    /// </summary>
    void OnButtonPressed(GameObject sender)
    {
        // Sender names are compared exactly; any other button is ignored.
        if (sender.name == "QuitOKBtn")
        {
            Application.Quit();
        }
        else if (sender.name == "QuitCancelBtn")
        {
            ShowQuitWindow(false);
        }
    }
}
