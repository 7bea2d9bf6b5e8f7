/*
 * Drives a firmware upgrade window and its progress display. The forced path shows a notice, waits
 * 2 seconds and runs StartUpgrade. StartUpgrade asks the plugin to start, sets
 * IsUpgradeInProgress, locks the Cancel and OK buttons and starts CheckProgress, which polls every
 * 0.2 seconds while the flag stays true. OnHWUpgradeSuccess and OnHWUpgradeFailed show a result
 * for 2 seconds, then close the window, which unlocks the buttons, and clear the flag, which ends
 * the poll.
 */
using UnityEngine;
using System.Collections;

public class HWUpgrade : MonoBehaviour
{
    //--------------------------------------- Public field components with assigned
    [Header("Firmware Upgrade interfaces & UI")]
    [SerializeField]
    private VelvaniaSensor VelvaniaSensorScript = null;
    [SerializeField]
    private GameObject winHardWareUpdate;
    [SerializeField]
    private UISprite progressBar = null;

    //--------------------------------------- Boolean checks
    public bool IsUpgradeInProgress { get; set; } // Firmware upgrade in progress

    // Use this for initialization
    void Start ()    {
        ShowHWUpgradeWindow (false);
    }

    // Update is called once per frame
    void Update ()    {
	}

    public void ShowHWUpgradeWindow (bool bShow)
    {
        if (bShow)
        {
            // If the window is already open, nothing is hidden again and the label is not
            // rewritten.
            if (NGUITools.GetActive(winHardWareUpdate))
                return;

            VelvaniaSensorScript.ToggleBackGroundVisibility(false);
            VelvaniaSensorScript.HideAllWindows();
            NGUITools.SetActive(winHardWareUpdate, true);
            float fHardwareVersion = VelvaniaPlugin.Instance.gpGetFirmwareVersion();

            // Firmware below 1.8 reports an upgrade: 1.75 shows the available message, while 1.8
            // or higher shows the latest-version message.
            if (1.8f > fHardwareVersion)
                GameObject.Find("HWUpGradeInfo").GetComponent<UILabel>().text = "Upgrade is Available!";
            else
                GameObject.Find("HWUpGradeInfo").GetComponent<UILabel>().text = "Latest version!";
        }
        else
        {
            // Hiding always unlocks the buttons that StartUpgrade locks, even when the window is
            // already closed.
            GameObject.Find("HWUpGradeCancelBtn").GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("HWUpGradeOKBtn").GetComponent<BoxCollider>().enabled = true;

            if (NGUITools.GetActive(winHardWareUpdate))
            {
                VelvaniaSensorScript.ToggleBackGroundVisibility(true);
                NGUITools.SetActive(winHardWareUpdate, false);
            }
        }
    }

    public IEnumerator ShowForcedHWUpgradeWindow(bool bShow)
    {
        if (bShow)
        {
            if (NGUITools.GetActive(winHardWareUpdate))
                yield break;

            VelvaniaSensorScript.ToggleBackGroundVisibility(false);
            VelvaniaSensorScript.HideAllWindows();
            NGUITools.SetActive(winHardWareUpdate, true);
            GameObject.Find("HWUpGradeInfo").GetComponent<UILabel>().text = "Need to upgrade firmware!\nPlease wait!";

            yield return new WaitForSeconds(2.0f);
            StartCoroutine(StartUpgrade());
        }
        else
        {
            GameObject.Find("HWUpGradeCancelBtn").GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("HWUpGradeOKBtn").GetComponent<BoxCollider>().enabled = true;

            if (NGUITools.GetActive(winHardWareUpdate))
            {
                VelvaniaSensorScript.ToggleBackGroundVisibility(true);
                NGUITools.SetActive(winHardWareUpdate, false);
            }
        }
    }

    public IEnumerator StartUpgrade()
    {
        // The plugin's answer is taken at once but acted on only after a 2-second wait. A false
        // answer goes to the failure path without ever setting IsUpgradeInProgress.
        bool answer = VelvaniaPlugin.Instance.StartHWUpdate();
        yield return new WaitForSeconds(2.0f);

        if (!answer)
        {
            StartCoroutine(OnHWUpgradeFailed());
            yield break;
        }

        // Must be set before CheckProgress starts, because its loop runs only while this flag is
        // true.
        IsUpgradeInProgress = true;

        GameObject.Find("HWUpGradeCancelBtn").GetComponent<BoxCollider>().enabled = false;
        GameObject.Find("HWUpGradeOKBtn").GetComponent<BoxCollider>().enabled = false;
        GameObject.Find("HWUpGradeInfo").GetComponent<UILabel>().text = "Upgrade In Progress!";

        yield return new WaitForSeconds(2.0f);
        StartCoroutine(CheckProgress());

    }

    public IEnumerator OnHWUpgradeSuccess()
    {
        GameObject.Find("HWUpGradeInfo").GetComponent<UILabel>().text = "Upgrade Completed!";

        yield return new WaitForSeconds(2.0f);
        ShowHWUpgradeWindow(false);
        IsUpgradeInProgress = false;
    }

    public IEnumerator OnHWUpgradeFailed()
    {
        GameObject.Find("HWUpGradeInfo").GetComponent<UILabel>().text = "Upgrade Failed!";

        yield return new WaitForSeconds(2.0f);
        ShowHWUpgradeWindow(false);
        IsUpgradeInProgress = false;
    }

    IEnumerator CheckProgress()
    {
        float progress = VelvaniaPlugin.GetProgress();
        // Progress is read as a percentage: 45 fills the bar to 0.45 and shows "45%". This first
        // read sets only the bar, not the label.
        progressBar.fillAmount = progress / 100.0f;

        while (IsUpgradeInProgress)
        {
            yield return new WaitForSeconds(0.2f);
            progress = VelvaniaPlugin.GetProgress();
            progressBar.fillAmount = progress / 100.0f;

            GameObject.Find("lblProgress").GetComponent<UILabel>().text = progress.ToString("0") + "%";
        }

    }

}
