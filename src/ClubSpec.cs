using UnityEngine;

/// <summary>
/// The club spec window. nClubType is the type of the club in use, set by ClubSelector; the driver
/// (2) at first, as ClubSelector starts on Driver1.
/// </summary>
public class ClubSpec : MonoBehaviour
{
    public static int nClubType = 2;
    public static int nPopUpCount = 0;
    public static int nIntervalToShow = 5;

    [SerializeField] GameObject winClubSpec = null;

    void ShowWindow(bool bShow)
    {
        NGUITools.SetActive(winClubSpec, bShow);
    }

    void OnShotDataReset()
    {
        nPopUpCount = 0;
    }
}
