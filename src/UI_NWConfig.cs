using UnityEngine;

/// <summary>
/// The router (network) window: shows the Wi-Fi channel of the connected sensor.
/// </summary>
public class UI_NWConfig : MonoBehaviour
{
    [SerializeField] UILabel lblChannel = null;

    public void SetChannel()
    {
        lblChannel.text = LocalizationText.GetText("channel") + " " + VelvaniaPlugin.Instance.gpGetChannel().ToString();
    }
}
