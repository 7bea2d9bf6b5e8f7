using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as the start does: fresh PlayerPrefs, the main menu, then the
/// scene's buttons and the sensor stand-in. The statics the scripts keep across scenes start clean.
/// </summary>
public abstract class SceneTest
{
    protected readonly Host host;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        addingRow.AverageData = new BetterList<ClubFittingData>();
        VelvaniaSensor.timeCheckTime = 0f;
        host = new Host();
    }

    protected string Run(params string[] lines)
    {
        return string.Join("\n", lines.Select(host.Execute));
    }

    protected VelvaniaPlugin Sensor { get { return VelvaniaPlugin.Instance; } }

    protected static GameObject Obj(string name) { return Host.FindAny(name); }

    protected static string Text(string name) { return Obj(name).GetComponent<UILabel>().text; }

    protected static UISprite Sprite(string name) { return Obj(name).GetComponent<UISprite>(); }

    protected static bool Active(string name) { return Obj(name).activeInHierarchy; }

    /// <summary>The table's rows as UITable lays them out.</summary>
    protected string[] Rows() { return host.Table().Split(System.Environment.NewLine); }

    protected void InGame(bool registered = true)
    {
        if (registered)
            PlayerPrefs.SetInt("IsRegistered", 1);
        Run("press btnPlay");
    }

    /// <summary>In game, registered, connected to the sensor's first box.</summary>
    protected void Connected()
    {
        InGame();
        Run("press btnDiscover", "press listBtn01", "wait 4");
    }

    /// <summary>The reference shot: 65 m/s, 12 deg up, 2 deg left, 3000/-400 rpm, 180 m, 25 m peak, 6 m left.</summary>
    protected void Shot(string shot = "shot 65 12 -2 3000 -400 180 25 -6")
    {
        Run(shot, "wait 0.5");
    }
}
