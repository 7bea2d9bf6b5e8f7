using UnityEngine;

/// <summary>
/// The distance settings. Rates 0 to 9 adjust the carry in the ten brackets of
/// VelvaniaSensor.AdjustCarry (factor 0.9 + 0.2 x rate, so 0.5 leaves the carry as it is); rate 10
/// scales the run in UpdateTotalDistance. Each rate is kept in PlayerPrefs and is 0.5 while unset.
/// </summary>
public class DistanceConfigMgr : MonoBehaviour
{
    [SerializeField] GameObject winDistanceConfig = null;

    public static float GetCarryAdjustRate(int i)
    {
        return PlayerPrefs.GetFloat("CarryAdjustRate" + i, 0.5f);
    }

    public void OnCloseDistanceMgrWindowButtonHit()
    {
        NGUITools.SetActive(winDistanceConfig, false);
    }
}
