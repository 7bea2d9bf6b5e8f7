/*
 * Shows a device information window with the hardware and software versions, the serial number,
 * and Wi-Fi and battery levels. Start sets the logo, hides the window and picks the PSC toggle
 * sprite from the plugin's mode. Opening the window hides the other sensor windows and starts
 * CheckInformationProgress, which keeps polling the plugin while the window stays active.
 */
using UnityEngine;
using System.Collections;

public class InformationPage : MonoBehaviour
{
    //--------------------------------------- Public field components with assigned
    [Header("Interface to Sensor and Information Window")]
    [SerializeField]
    private VelvaniaSensor VelvaniaSensorScript = null;
    [SerializeField]
    private GameObject winInformation = null;

    [Header("Wifi and battery slider")]
    [SerializeField]
    private UISlider WifiSlider = null;
    [SerializeField]
    private UISlider BatterySlider = null;
    [SerializeField]
    private UISprite batteryBG = null;
    [SerializeField]
    private UISprite sprPSCBtn = null;

    //--------------------------------------- Constant
    const string SWVer = "1.80(Pro #1)";
    const bool bIsForElravia = false;

    public string HardwareVersion { get; set; }
    public bool IsHWUpgradeAvailable { get; set; }

    //--------------------------------------- First load or closing
    // Use this for initialization
    void Start ()    {
        GameObject logo = GameObject.Find("_Logo");
        logo.GetComponent<UISlicedSprite>().spriteName = "logo";
        logo.transform.localScale = new Vector3(427.0f, 103.0f, 1.0f);

        ShowInformationWindow(false);

        if (VelvaniaPlugin.bIsPSCMode)
            sprPSCBtn.spriteName = "slide_on";
        else
            sprPSCBtn.spriteName = "slide_off";      
    }

    // Update is called once per frame
    void Update () {
	}

    //--------------------------------------- Main Methods
    private void ShowInformationWindow (bool bShow)
	{
        if (bShow)
        {
            VelvaniaSensorScript.HideAllWindows();
        }
        else
        {
            // 뒤로가기 버튼용
            VelvaniaSensorScript.ToggleBackGroundVisibility(true);
        }

        // Must be set active before the poll starts, because CheckInformationProgress stops as
        // soon as the window is inactive.
        NGUITools.SetActive(winInformation, bShow);

        if (bShow)
        {             
            // Started by name, so it can also be stopped by name: a loop left from a window closed
            // and reopened within its wait is stopped, so only one polls.
            StopCoroutine("CheckInformationProgress");
            StartCoroutine("CheckInformationProgress");

            float fHardwareVersion = VelvaniaPlugin.Instance.gpGetFirmwareVersion();
            // Shown with three decimals, so 1.8 appears as 1.800.
            GameObject.Find("currentVersion").GetComponent<UILabel>().text = "H/W: " + fHardwareVersion.ToString("0.000");
            GameObject.Find("VersionSW").GetComponent<UILabel>().text = "S/W: " + SWVer;
            string serialNo = VelvaniaPlugin.Instance.gpGetSerialNo();

            GameObject.Find("SN").GetComponent<UILabel>().text = "SN: " + serialNo;
        }
	}

    private IEnumerator CheckInformationProgress()
    {
        float fWifiPower = 0.0f, fBatteryStatus = 0.0f;

        // This first read fills both sliders at once. Plugin values are percentages, mapped to 0-1
        // slider values by dividing by 100.
        VelvaniaPlugin.Instance.gpGetActiveBoxStatusData(ref fWifiPower, ref fBatteryStatus);
        WifiSlider.sliderValue = fWifiPower / 100;
        BatterySlider.sliderValue = fBatteryStatus / 100;

        // Each pass takes 3 seconds: Wi-Fi updates after the first 1.5-second wait and battery
        // after the second, both from the same read.
        while (NGUITools.GetActive(winInformation))
        {
            yield return new WaitForSeconds(1.5f);

            VelvaniaPlugin.Instance.gpGetActiveBoxStatusData(ref fWifiPower, ref fBatteryStatus);
            fWifiPower = fWifiPower / 100;
            WifiSlider.sliderValue = fWifiPower;

            yield return new WaitForSeconds(1.5f);
            // The test uses the raw percentage before division. Below 10, the background
            // alternates red and white each pass, blinking every 3 seconds; at 10 or above it
            // resets to white.
            if (fBatteryStatus < 10)
            {
                if (batteryBG.color == Color.white)
                    batteryBG.color = Color.red;
                else
                    batteryBG.color = Color.white;
            }
            else
            {
                batteryBG.color = Color.white;
            }
            fBatteryStatus = fBatteryStatus / 100;
            BatterySlider.sliderValue = fBatteryStatus;
        }
    }

}
