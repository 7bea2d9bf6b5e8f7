using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BtnManager_inGame : MonoBehaviour
{
    //gui window
    [Header("Interface to respond to button action")]
    public GameObject objVelvania;
    public GameObject winHWUpdate;
    public GameObject winInformation;
    public GameObject win_ClubSelector;
    public GameObject win_ClubFitting;

    //DistanceConfiguration    
    [Header("Interface to Distance Configuration")]
    [SerializeField] DistanceConfigMgr DistanceConfigScript = null;     //Interface to DistanceConfigMgr Script

    [SerializeField] VelvaniaSensor VelvaniaSensorScript = null;      //Velvania Sensor

    [SerializeField] UI_QuitGame UI_QuitGameScript = null;

    //gui button
    [Header("Buttons to hide or show")]
    public GameObject btn_ClubFitting;
    public GameObject btn_DelLastShot;
    public GameObject btn_ClubSpec;

    //referenece laser
    [Header("ETC")]
    public GameObject objReferenceLaser;
    public GameObject goClubSpec;
    public GameObject obj_Register;

    //resize window
    const int SWP_FRAMECHANGED = 0x0020;
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    static extern System.IntPtr GetForegroundWindow();
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern void SetWindowPos(System.IntPtr hwnd, System.IntPtr hwndInsertAfter, int X, int Y, int width, int height, uint flags);

    // Use this for initialization
    void Start()
    {
        NGUITools.SetActive(win_ClubFitting, true);
        win_ClubFitting.transform.localPosition =new Vector3( win_ClubFitting.transform.localPosition.x,
                                                                win_ClubFitting.transform.localPosition.y -3000f,
                                                                win_ClubFitting.transform.localPosition.z);
        
        //To Borderless mode
        Screen.fullScreen = false;
        System.IntPtr hWnd = GetForegroundWindow();
#if !UNITY_EDITOR
        int nMonitorWidth = Display.main.systemWidth;
        int nMonitorHeight = Display.main.systemHeight;
        int nWindowOffset = 2; //2pixel

        SetWindowPos(hWnd, System.IntPtr.Zero, -(nWindowOffset), -25, 
            nMonitorWidth + (nWindowOffset*2), nMonitorHeight+25, SWP_FRAMECHANGED);
#endif
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnButtonPressed(GameObject sender)
    {
        if (winHWUpdate.GetComponent<HWUpgrade>().IsUpgradeInProgress)
            return;

        if (sender.name == "btnDiscover")
        {
            int nRegisterVerify = PlayerPrefs.GetInt("IsRegistered");

            if(nRegisterVerify == 1)
                VelvaniaSensorScript.OnDiscoverButtonHit();
        }
        else if(sender.name == "btnHandedness")
        {
            VelvaniaSensorScript.OnHandednessChanged();
            objReferenceLaser.GetComponent<UISprite>().alpha = 1.0f;

            VelvaniaSensor.timeCheckTime = Time.time;
        }
        else if (sender.name == "btnChangeLang")
        {
            DistanceConfigScript.OnCloseDistanceMgrWindowButtonHit();
            VelvaniaSensorScript.ShowLangSettingWindow(true);
        }
        else if (sender.name == "boxNameBtn")
        {
            VelvaniaSensorScript.ShowBoxNameSettingWindow(true);
        }
        else if (sender.name == "openNWCfgBtn")
        {
            VelvaniaSensorScript.ShowRouterModeSettingWindow(true);        
        }
        else if (sender.name == "closeConnectionBtn")
        {
            objVelvania.SendMessage("HideConnectionWindow");           
        }
        else if (sender.name == "btnCarryUnit" ||
                    sender.name == "btnTotalUnit")          //Side Carry Unit, Side Total Unit
        {
            VelvaniaSensorScript.OnDistanceUnitChanged();
        }
        else if (sender.name == "btnBallSpeed" ||
                    sender.name == "btnHeadSpeed")
        {
            VelvaniaSensorScript.OnSpeedUnitChanged();
        }
        else if(sender.name == "btnBack sSpin")
        {
            VelvaniaSensorScript.OnSpinButtonHit();
        }
        else if (sender.name == "listBtn01")
        {
            VelvaniaSensorScript.OnConnectionButtonHit(1);
        }
        else if (sender.name == "listBtn02")
        {
            VelvaniaSensorScript.OnConnectionButtonHit(2);
        }
        else if (sender.name == "listBtn03")
        {
            VelvaniaSensorScript.OnConnectionButtonHit(3);
        }
        else if (sender.name == "listBtn04")
        {
            VelvaniaSensorScript.OnConnectionButtonHit(4);
        }
        else if (sender.name == "listBtn05")
        {
            VelvaniaSensorScript.OnConnectionButtonHit(5);
        }
        else if (sender.name == "langBtn01")
        {            
            VelvaniaSensorScript.OnLanguageChanged();
        }
        else if (sender.name == "langCancelBtn")
        {
            VelvaniaSensorScript.OnLanguageCancelButtonHit();
        }
        else if (sender.name == "langSelectBtn")
        {
            VelvaniaSensorScript.OnLanguageSelectButtonHit();
        }
        else if (sender.name == "boxNameSelectBtn")
        {
            VelvaniaSensorScript.OnChangeBoxNameButtonHit();
        }
        else if (sender.name == "boxNameCancelBtn")
        {
            VelvaniaSensorScript.OnChangeBoxNameCancelButtonHit();
        }
        else if (sender.name == "APModeToggleBtn")
        {
            VelvaniaSensorScript.OnAPModeToggleButtonHit();
        }
        else if (sender.name == "CloseBtn")
        {
            VelvaniaSensorScript.HideXSwingMessage();
        }
        else if (sender.name == "QuitBtn")
        {
            UI_QuitGameScript.ShowQuitWindow(true);        
        }
        else if (sender.name == "HWUpGradeCancelBtn")
        {
            winHWUpdate.SendMessage("ShowHWUpgradeWindow", false);
        }
        else if (sender.name == "HWUpGradeOKBtn")
        {
            winHWUpdate.SendMessage("StartUpgrade");
        }
        else if (sender.name == "btnInformation")
        {
            winInformation.SendMessage("ShowInformationWindow", true);
        }
        else if (sender.name == "closeInfoBtn")
        {
            winInformation.SendMessage("ShowInformationWindow", false);
        }
        else if (sender.name == "updateBtn")
        {
            //If there is no update, ignore updateBtn
            if (!VelvaniaSensorScript.IsHardwareUpdateAvailable())
            {
                return;
            }

            winInformation.SendMessage("ShowInformationWindow", false);
            winHWUpdate.SendMessage("ShowHWUpgradeWindow", true);
        }
        //PSC mode
        else if (sender.name == "changePSCBtn")
        {
            VelvaniaPlugin.Instance.gpTogglePSCMode();

            UISprite image = GameObject.Find("changePSCBtn").GetComponent<UISprite>();

            if (VelvaniaPlugin.bIsPSCMode == true)
            {
                VelvaniaPlugin.OutputDebugString("[Dalvirel] PSC mode ON");
                image.spriteName = "slide_on";

                //Save to Reg
                PlayerPrefs.SetInt("nPSCMode", 1);

                //reset timecheck
                VelvaniaSensor.timeCheckTime = Time.time;
            }
            else
            {
                VelvaniaPlugin.OutputDebugString("[Dalvirel] PSC mode OFF");
                image.spriteName = "slide_off";

                //Save to Reg
                PlayerPrefs.SetInt("nPSCMode", 2);

                objReferenceLaser.GetComponent<UISprite>().alpha = 1.0f;
            }
        }
        else if (sender.name == "ReferenceLaserBtn")
        {
            VelvaniaSensorScript.VelvaniaPluginScript.gpSetReferenceLaserOn();

            //Increase visibility
            if (objReferenceLaser.GetComponent<UISprite>().alpha != 1.0f)
            {
                objReferenceLaser.GetComponent<UISprite>().alpha = 1.0f;
            }

            VelvaniaSensor.timeCheckTime = Time.time;
        }
        else if (sender.name == "btnModeSelect")
        {
        }
        else if (sender.name == "clubSelectBtn")
        {
            win_ClubSelector.transform.localPosition = new Vector3(win_ClubSelector.transform.localPosition.x,
                                                                    win_ClubSelector.transform.localPosition.y +3000f,
                                                                    win_ClubSelector.transform.localPosition.z);
            NGUITools.SetActive(GameObject.Find("thisClub_txt"), false);
            NGUITools.SetActive(sender, false);

            VelvaniaSensorScript.ShowTrajectoryLines(false);
        }
        else if (sender.name == "delLastBtn")
        {
            VelvaniaSensorScript.DeleteLastShot();
        }
        else if (sender.name == "fittingBtn")
        {
            NGUITools.SetActive(btn_ClubFitting, false);
            NGUITools.SetActive(btn_DelLastShot, false);

            win_ClubSelector.transform.localPosition = new Vector3(win_ClubSelector.transform.localPosition.x,
                                                                        win_ClubSelector.transform.localPosition.y -3000f,    
                                                                        win_ClubSelector.transform.localPosition.z);
            VelvaniaSensorScript.ShowTrajectoryLines(false);
            ShowClubFittingWindow(true);
        }
        else if (sender.name == "ReturnBtn")
        {
            ShowClubFittingWindow(false);
            NGUITools.SetActive(btn_ClubFitting, true);
            NGUITools.SetActive(btn_DelLastShot, true);

            win_ClubSelector.transform.localPosition = new Vector3(win_ClubSelector.transform.localPosition.x,
                                                                        win_ClubSelector.transform.localPosition.y + 3000f,
                                                                        win_ClubSelector.transform.localPosition.z);
            VelvaniaSensorScript.ShowTrajectoryLines(true);
        }
        else if (sender.name == "RegisterBtn")
        {
            int nRegisterVerify = PlayerPrefs.GetInt("IsRegistered");

            if (nRegisterVerify != 1)
            {
                obj_Register.SendMessage("Show", true);
                winInformation.SendMessage("ShowInformationWindow", false);
            }
        }
        else if(sender.name == "RegisterOKBtn")
        {
            obj_Register.SendMessage("RegisterKey");
        }
        else if(sender.name == "RegisterCancelBtn")
        {
            obj_Register.SendMessage("Show", false);
        }
    }

    public void ShowClubFittingWindow(bool bShow)
    {
        if (bShow)
        {
            win_ClubFitting.transform.localPosition = new Vector3(win_ClubFitting.transform.localPosition.x,
                                                               win_ClubFitting.transform.localPosition.y + 3000f,
                                                               win_ClubFitting.transform.localPosition.z);
        }
        else
        {
            win_ClubFitting.transform.localPosition = new Vector3(win_ClubFitting.transform.localPosition.x,
                                                                    win_ClubFitting.transform.localPosition.y - 3000f,
                                                                    win_ClubFitting.transform.localPosition.z);
        }

        //Close the Club Spec
        if (bShow == true)
        {
            goClubSpec.SendMessage("ShowWindow", false);        //true, false
        }

        if (addingRow.bIsClubSpec) {
            NGUITools.SetActive(btn_ClubSpec, !bShow);
        }

        VelvaniaSensorScript.HideAllWindows();
        VelvaniaSensorScript.CheckUnitChange();
    }

   public IEnumerator OnPSCModeOn()
    {
        yield return new WaitForSeconds(30f);
        objReferenceLaser.GetComponent<UISprite>().alpha = 0.1f;
    }
}
