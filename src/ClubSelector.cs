/*
 * Club picker window: it starts hidden, and a press on one of its club buttons records the chosen
 * club in the on-screen sprite and label, in addingRow, in the static ClubSpec.nClubType and in
 * the sensor's putting mode, then hides itself and clears shot data. Showing and hiding shift the
 * window 3000 units along local y rather than deactivating it, so the two calls must alternate for
 * the window to return to its scene position. It shares static state with the in-game button
 * handler through VelvaniaPlugin.bIsPSCMode and VelvaniaSensor.timeCheckTime.
 */
using UnityEngine;

public class ClubSelector : MonoBehaviour
{
    /// <summary>
    /// Indicator of the current club; the hide path reactivates both objects after the in-game
    /// clubSelectBtn press has deactivated them.
    /// </summary>
    [Header("Show Current Club & Name")]
    [SerializeField] GameObject clubButton = null;
    [SerializeField] GameObject clubName_txt = null;

    /// <summary>
    /// Asked to redraw with recalculation every time the window hides.
    /// </summary>
    public DrawLines drawLines;
    public GameObject objReferenceLaser;

    [Header("Interface to VelvaniaSensor Script")]
    public VelvaniaSensor VelvaniaSensorScript;
    // Use this for initialization
    void Start()
    {
        // Start sets only the stored club name to Driver1; the sprite, the label and
        // ClubSpec.nClubType keep their existing values until a club is pressed.
        ShowClubSelectWindow(false);

        addingRow.ResetClubName("Driver1");
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    /// <summary>
    /// Every press, including a name that matches no club, still hides the window, resets shot data
    /// and, in PSC mode, restores the laser; an unmatched name also turns putting mode off.
    /// </summary>
    void OnButtonPressed(GameObject sender)
    {
        VelvaniaPlugin.OutputDebugString("[club] Selected club: " + sender.name);
        if (sender.name == "AWBtn")
        {
            clubButton.GetComponent<UISprite>().spriteName = "iron";
            clubName_txt.GetComponent<UILabel>().text = "AW";

            addingRow.ResetClubName("AW");

            // The wedges AW, PW and SW use type 4, while the numbered irons below use 3 and the
            // drivers use 2.
            ClubSpec.nClubType = 4;     //Iron
        }
        else if (sender.name == "PWBtn")
        {
            clubButton.GetComponent<UISprite>().spriteName = "iron";
            clubName_txt.GetComponent<UILabel>().text = "PW";

            addingRow.ResetClubName("PW");

            ClubSpec.nClubType = 4;     //Iron
        }
        else if (sender.name == "SWBtn")
        {
            clubButton.GetComponent<UISprite>().spriteName = "iron";
            clubName_txt.GetComponent<UILabel>().text = "SW";

            addingRow.ResetClubName("SW");

            ClubSpec.nClubType = 4;     //Iron
        }
        else if (sender.name == "driverBtn1")
        {
            clubButton.GetComponent<UISprite>().spriteName = "driver";
            clubName_txt.GetComponent<UILabel>().text = "Driver1";

            addingRow.ResetClubName("Driver1");

            ClubSpec.nClubType = 2;     //Driver
        }
        else if (sender.name == "driverBtn2")
        {
            clubButton.GetComponent<UISprite>().spriteName = "driver";
            clubName_txt.GetComponent<UILabel>().text = "Driver2";

            addingRow.ResetClubName("Driver2");

            ClubSpec.nClubType = 2;     //Driver
        }
        else if (sender.name == "driverBtn3")
        {
            clubButton.GetComponent<UISprite>().spriteName = "driver";
            clubName_txt.GetComponent<UILabel>().text = "Driver3";

            addingRow.ResetClubName("Driver3");

            ClubSpec.nClubType = 2;     //Driver
        }
        else if (sender.name == "W3Btn")
        {
            // W3 reuses the driver sprite but gets its own type value, 7.
            clubButton.GetComponent<UISprite>().spriteName = "driver";
            clubName_txt.GetComponent<UILabel>().text = "W3";
            addingRow.ResetClubName("W3");

            ClubSpec.nClubType = 7;
        }
        else if (sender.name == "I4Btn")
        {
            clubButton.GetComponent<UISprite>().spriteName = "iron";
            clubName_txt.GetComponent<UILabel>().text = "4I";
            addingRow.ResetClubName("4I");

            ClubSpec.nClubType = 3;     //Iron
        }
        else if (sender.name == "I5Btn")
        {
            clubButton.GetComponent<UISprite>().spriteName = "iron";
            clubName_txt.GetComponent<UILabel>().text = "5I";
            addingRow.ResetClubName("5I");

            ClubSpec.nClubType = 3;     //Iron
        }
        else if (sender.name == "I6Btn")
        {
            clubButton.GetComponent<UISprite>().spriteName = "iron";
            clubName_txt.GetComponent<UILabel>().text = "6I";
            addingRow.ResetClubName("6I");

            ClubSpec.nClubType = 3;     //Iron
        }
        else if (sender.name == "I7Btn")
        {
            clubButton.GetComponent<UISprite>().spriteName = "iron";
            clubName_txt.GetComponent<UILabel>().text = "7I";
            addingRow.ResetClubName("7I");

            ClubSpec.nClubType = 3;     //Iron
        }
        else if (sender.name == "I8Btn")
        {
            clubButton.GetComponent<UISprite>().spriteName = "iron";
            clubName_txt.GetComponent<UILabel>().text = "8I";
            addingRow.ResetClubName("8I");

            ClubSpec.nClubType = 3;     //Iron
        }
        else if (sender.name == "I9Btn")
        {
            clubButton.GetComponent<UISprite>().spriteName = "iron";
            clubName_txt.GetComponent<UILabel>().text = "9I";
            addingRow.ResetClubName("9I");

            ClubSpec.nClubType = 3;     //Iron
        }

        // This check stands apart from the chain above, so any press whose name is not PutterBtn
        // clears putting mode.
        if (sender.name == "PutterBtn")
        {
            VelvaniaSensorScript.SetPuttingMode(true);

            clubButton.GetComponent<UISprite>().spriteName = "putter";
            clubName_txt.GetComponent<UILabel>().text = "Putter";
            addingRow.ResetClubName("Putter");

            ClubSpec.nClubType = 13;        //Putter
        }
        else
        {
            VelvaniaSensorScript.SetPuttingMode(false);
        }

        // The hide moves the window 3000 units down from wherever it is now, so it assumes the
        // window was shown before this press.
        ShowClubSelectWindow(false);

        //Reset Data
        VelvaniaSensorScript.ResetShotData();

        //Increase visibility
        if (VelvaniaPlugin.bIsPSCMode == true)
        {
            // The laser sprite is made fully opaque and the timestamp is reset to now, which is
            // the same restore the in-game handler does for handedness and reference-laser
            // presses.
            if(objReferenceLaser.GetComponent<UISprite>().alpha != 1.0f)
            {
                objReferenceLaser.GetComponent<UISprite>().alpha = 1.0f;
            }

            VelvaniaSensor.timeCheckTime = Time.time;
        }
    }

    /// <summary>
    /// Relative move on local y, for example y 0 becomes -3000 on hide and goes back to 0 on the
    /// next show; calling hide twice would leave it at -6000.
    /// </summary>
    void ShowClubSelectWindow(bool bShow)
    {
        // The y logged here is the position before this call's move.
        VelvaniaPlugin.OutputDebugString("ShowClubSelectWindow: " + bShow.ToString() + "   " + transform.localPosition.y);

        if (bShow == false)
        {
            transform.localPosition = new Vector3(transform.localPosition.x,
                                                        transform.localPosition.y -3000f,
                                                        transform.localPosition.z);

            // Only the hide path re-enables the current-club button and label and asks for the
            // line redraw.
            NGUITools.SetActive(clubButton, true);
            NGUITools.SetActive(clubName_txt, true);

            drawLines.Show(true);       //true: recalc
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x,
                                                        transform.localPosition.y + 3000f, 
                                                        transform.localPosition.z);
        }
    }
}
