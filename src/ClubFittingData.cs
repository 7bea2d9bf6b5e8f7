using UnityEngine;

/// <summary>
/// This is a per-club record of averaged shot values.
/// </summary>
public class ClubFittingData : MonoBehaviour
{
    public int nClubNo { get; set; }        //Club No

    //Average
    public float fBallSpeed { get; set; }       //Ball Speed
    public float fClubSpeed { get; set; }       //Club Speed
    public float fLaunchAngle { get; set; }     //Launch Angle
    public float fSideAngle { get; set; }       //Side Angle
    public float fBackSpin { get; set; }        //Back Spin
    public float fSideSpin { get; set; }        //Side Spin

    public float fCarry { get; set; }           //Carry
    public float fTotal { get; set; }           //Total
    public float fOffline { get; set; }         //Offline

    public int nHitCount { get; set; }          //Hit Count
    public int nLastHitNo { get; set; }         //Last Shot Number

    /// <summary>
    /// The constructor zeroes every average and counter, so a club with no shots reads as all zeros
    /// and nHitCount 0.
    /// </summary>
    public ClubFittingData(int club)
    {         
        nClubNo = club;

        fBallSpeed = 0.0f;
        fClubSpeed = 0.0f;
        fLaunchAngle = 0.0f;
        fBackSpin = 0.0f;
        fSideSpin = 0.0f;
        fCarry = 0.0f;
        fTotal = 0.0f;
        fOffline = 0.0f;
        nHitCount = 0;
        nLastHitNo = 0;
    }

    // Use this for initialization
    void Start ()
    {
	}

    //called when you switch on or off this GameObject. bActive is the value(true or false)
    void OnActivate(bool bActive)
    {        
    }

    /// <summary>
    /// Only the fitting window's "ReturnBtn" reaches AddRow. BtnManager_inGame also handles a
    /// button with that name, so both may respond to the same press.
    /// </summary>
    void OnButtonPressed(GameObject sender)
    {   
        //Check Return Button
        if (sender.name == "ReturnBtn")
        {
            AddRow();            
        }
    }

    // Update is called once per frame
    void Update ()
    {		
	}

    void Show(bool bShow)
    {
    }

    void AddRow()
    {           
    }

    void AddAverage()
    {
    }

    void SetShotData()
    {                
    }
}
