using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, related cases together.</summary>
public class FlightModelTests : SceneTest
{
    [Fact]
    public void KnownShotGivesCarryRunAndTotal()
    {
        // Yards are the starting unit, so the reference 180 m carry shows 180 × 1.09361 = 196.85,
        // printed as 196.8.
        Connected();
        Shot();
        Assert.Equal("196.8", Text("lblCarry"));
        Assert.Equal("204.1", Text("lblTotal"));

        // Rate 10 scales the run only: from 0.5 to 1 the run doubles.
        PlayerPrefs.SetFloat("CarryAdjustRate10", 1f);
        Shot();
        Assert.Equal("196.8", Text("lblCarry"));
        // Precision 0 compares after rounding to whole units: the 7.3 yd run should become about
        // 14.6 yd, putting the total near 211.4.
        Assert.Equal(2 * (204.1f - 196.8f), float.Parse(Text("lblTotal")) - 196.8f, 0);
    }

    [Fact]
    public void TotalAndClubSpeedAreTheSameInEachSpeedUnit()
    {
        Connected();
        Shot();
        string total = Text("lblTotal");
        float clubMps = float.Parse(Text("lblClubSpeed"));

        // btnBallSpeed and btnHeadSpeed step the same unit cycle: from m/s, one press gives mph
        // (65 × 2.23694 = 145.4), the next gives km/h (65 × 3.6 = 234.0).
        Run("press btnBallSpeed");
        Shot();
        Assert.Equal("145.4", Text("lblBallSpeed"));
        Assert.Equal(total, Text("lblTotal"));
        Assert.Equal(clubMps * 2.23694f, float.Parse(Text("lblClubSpeed")), 0);

        Run("press btnHeadSpeed");
        Shot();
        Assert.Equal("234.0", Text("lblBallSpeed"));
        Assert.Equal(total, Text("lblTotal"));
        Assert.Equal(clubMps * 3.6f, float.Parse(Text("lblClubSpeed")), 0);
    }

    [Fact]
    public void PathFollowsSideAngleAndHandedness()
    {
        Connected();
        // The fields follow Shot's default order. A negative side angle reads PULL and a positive
        // one PUSH, and left-handed play swaps them.
        Shot("shot 65 12 -2 3000 0 180 25 0");
        Assert.Equal("PULL", Text("ballPath"));
        Shot("shot 65 12 3 3000 0 180 25 0");
        Assert.Equal("PUSH", Text("ballPath"));
        Run("press btnHandedness");
        Shot("shot 65 12 3 3000 0 180 25 0");
        Assert.Equal("PULL", Text("ballPath"));
    }
}

public class DisplayRuleTests : SceneTest
{
    [Fact]
    public void CarryIsAdjustedOnlyInItsBracket()
    {
        // Every bracket's rate is 1 except bracket 4, yet the 90 m shot (98.4 yd) is expected
        // unchanged.
        for (int i = 0; i < 10; i++)
            PlayerPrefs.SetFloat("CarryAdjustRate" + i, 1f);
        PlayerPrefs.SetFloat("CarryAdjustRate4", 0f);
        Connected();
        Shot("shot 40 20 0 5000 0 90 20 0");
        Assert.Equal((90f * 1.09361f).ToString("0.0"), Text("lblCarry"));
        // 150 m is 164 yd: bracket 3 (above 160 yd) adjusts it, bracket 4 (above 180 yd) does not.
        Shot("shot 50 15 0 4000 0 150 22 0");
        Assert.Equal((150f * 1.1f * 1.09361f).ToString("0.0"), Text("lblCarry"));
    }

    [Fact]
    public void CurveTypeFollowsSideSpinAndHandedness()
    {
        Connected();
        // For a right-handed player, side spin alone picks the name: 600 is SLICE, 300 FADE, 100
        // STRAIGHT, -300 DRAW and -600 HOOK.
        string[] rightHanded = { "SLICE", "FADE", "STRAIGHT", "DRAW", "HOOK" };
        int[] sideSpins = { 600, 300, 100, -300, -600 };
        for (int i = 0; i < sideSpins.Length; i++)
        {
            Shot("shot 65 12 0 3000 " + sideSpins[i] + " 180 25 0");
            Assert.Equal(rightHanded[i], Text("ballCurve"));
        }
        // Left-handed play mirrors the names, so the same positive spins read HOOK and DRAW.
        Run("press btnHandedness");
        Shot("shot 65 12 0 3000 600 180 25 0");
        Assert.Equal("HOOK", Text("ballCurve"));
        Shot("shot 65 12 0 3000 300 180 25 0");
        Assert.Equal("DRAW", Text("ballCurve"));
    }

    [Fact]
    public void DistanceScaleLabelsFollowTheCarry()
    {
        Connected();
        Shot();
        Assert.Equal(new[] { "54", "103", "153", "202", "74", "148", "222" },
            new[] { "s100", "s200", "s300", "s400", "d100", "d200", "d300" }.Select(Text));
        // Below 10 the marks keep one decimal.
        Shot("shot 10 20 0 5000 0 5 2 0");
        Assert.Equal(new[] { "1.7", "3.2", "4.7", "6.2", "2.3", "4.5", "6.8" },
            new[] { "s100", "s200", "s300", "s400", "d100", "d200", "d300" }.Select(Text));
    }

    [Fact]
    public void DistanceAndSpeedUnitsConvertTheShotShown()
    {
        Connected();
        Shot();
        // Distances switch to meters: the carry returns to 180.0, and the -6 offline shows as "6.0
        // L".
        Run("press btnTotalUnit");
        Assert.Equal("180.0", Text("lblCarry"));
        Assert.Equal("6.0 L", Text("offLine"));
        Assert.Equal("Peak Height 25.0 meter", Text("maxHeight_txt"));
        Assert.Equal("METER", Text("distanceUnit_side"));
        // btnCarryUnit toggles the same distance unit as btnTotalUnit, so yards come back on both.
        Run("press btnCarryUnit");
        Assert.Equal("196.8", Text("lblCarry"));
        Assert.Equal("yard", Text("btnTotalUnit_txt"));

        string[] units = { "mph", "km/h", "m/s" };
        string[] speeds = { "145.4", "234.0", "65.0" };
        // Starting from m/s, each press steps mph, km/h and then m/s again, converting the shot
        // already shown.
        for (int i = 0; i < 3; i++)
        {
            Run("press btnHeadSpeed");
            Assert.Equal(units[i], Text("btnheadSpeedUnit"));
            Assert.Equal(speeds[i], Text("lblBallSpeed"));
        }
    }

    [Fact]
    public void ANewShotReplacesTheLinesAndWindowsMoveThemOffScreen()
    {
        Connected();
        Shot();
        Shot("shot 50 15 0 4000 0 150 22 0");
        // Single throws if the first shot's lineTop were still alive, so this proves the second
        // shot replaced the line.
        VectorLine top = Host.LiveLines().Single(l => l.name == "lineTop");
        Assert.Single(Host.LiveLines(), l => l.name == "LineSide");
        // The language window parks the same line object at x -20000, and cancelling puts it back
        // at 0.
        Run("press btnChangeLang", "wait 0.3");
        Assert.Equal(-20000f, top.vectorObject.transform.localPosition.x);
        Run("press langCancelBtn", "wait 0.3");
        Assert.Equal(0f, top.vectorObject.transform.localPosition.x);
    }

    [Fact]
    public void StartsInTheSavedLanguageAndPSCMode()
    {
        // With these prefs the game starts with Korean labels, and PSC mode 1 shows slide_on and
        // is sent to the sensor.
        PlayerPrefs.SetInt("GameRunTimes", 3);
        PlayerPrefs.SetInt("currentLang", 0);
        PlayerPrefs.SetInt("nPSCMode", 1);
        Connected();
        Assert.Equal("캐리", Text("Carry_txt"));
        Assert.Equal("slide_on", Sprite("changePSCBtn").spriteName);
        Assert.True(Sensor.PSCModeSent);
    }
}

public class ShotTableTests : SceneTest
{
    /// <summary>
    /// Each row reads "name: value | value …", so splitting on " | " gives the columns, and column
    /// 0 keeps the row name.
    /// </summary>
    string Cell(int row, int column) { return Rows()[row].Split(" | ")[column]; }

    [Fact]
    public void AveragesArePerClubGroup()
    {
        Connected();
        Shot("shot 60 12 0 3000 0 150 25 0");
        Shot("shot 70 12 0 3000 0 170 25 0");
        Run("press clubSelectBtn", "press I7Btn", "wait 0.1");
        Shot("shot 40 20 0 6000 0 120 25 0");
        // Rows 0–4 hold the first club's header, its column headings, its two shots and its Total,
        // and the I7 group fills rows 5–8. The Total carry in column 7 is (150 + 170) / 2 ×
        // 1.09361 = 175.0 yd.
        Assert.Equal("_1c.1001.d_(Clone): Total", Cell(4, 0));
        Assert.Equal("65.0", Cell(4, 1));
        Assert.Equal((150f + 170f) / 2 * 1.09361f, float.Parse(Cell(4, 7)), 0.1f);
        Assert.Equal("_2c.1002.d_(Clone): Total", Cell(8, 0));
        Assert.Equal("40.0", Cell(8, 1));
    }

    [Fact]
    public void RowsConvertWhenTheFittingWindowOpensOrCloses()
    {
        Connected();
        Shot();
        // Meters and km/h are chosen before the fitting window opens, so the shot row and the
        // Total row both show 234.0 and 180.0.
        Run("press btnCarryUnit", "press btnBallSpeed", "press btnBallSpeed", "press fittingBtn");
        Assert.Equal("234.0", Cell(2, 1));
        Assert.Equal("180.0", Cell(2, 7));
        Assert.Equal("-6.0", Cell(2, 9));
        Assert.Equal("234.0", Cell(3, 1));
        Assert.Equal("180.0", Cell(3, 7));
        Run("press ReturnBtn");
        Assert.Equal("180.0", Cell(2, 7));
        // After switching back to yards and m/s, reopening shows 65.0 and 196.8, so the rows
        // follow the units on each open.
        Run("press btnCarryUnit", "press btnBallSpeed", "press fittingBtn");
        Assert.Equal("65.0", Cell(2, 1));
        Assert.Equal("196.8", Cell(2, 7));

        // A shot in new units first brings the rows, the average and its sums to them; a delete
        // then takes its row off sums in the same units.
        Run("press ReturnBtn", "press btnBallSpeed");
        Shot("shot 70 12 0 3000 0 170 25 0");
        // In mph, 65 and 70 m/s are 145.4 and 156.6, and their average is 151.0.
        Assert.Equal(new[] { "145.4", "156.6", "151.0" }, new[] { Cell(2, 1), Cell(3, 1), Cell(4, 1) });
        // Holding the first shot's button deletes it, so the Total then equals the remaining
        // 156.6.
        Run("hold button1_1 0.5", "press DelOKBtn", "wait 0.5");
        Assert.Equal("156.6", Cell(3, 1));
    }

    [Fact]
    public void DeletesARowAClubGroupOrTheLastShot()
    {
        Connected();
        Shot("shot 60 12 0 3000 0 150 25 0");
        Shot("shot 70 12 0 3000 0 170 25 0");
        Shot("shot 50 12 0 3000 0 130 25 0");
        // Deleting the last shot resets the live speed label to 0 and removes the 50 m/s row,
        // leaving 60, 70 and their 65.0 average.
        Run("press delLastBtn", "wait 0.5");
        Assert.Equal("0", Text("lblBallSpeed"));
        Assert.Equal(new[] { "60.0", "70.0", "65.0" }, new[] { Cell(2, 1), Cell(3, 1), Cell(4, 1) });
        Assert.Equal(5, Rows().Length);

        // Cancel closes the confirm window and leaves the table as it was.
        Run("hold button1_1 0.5", "press DelCancelBtn");
        Assert.False(Active("ConfirmWindow"));
        Assert.Equal(5, Rows().Length);
        Run("hold button1_1 0.5", "press DelOKBtn", "wait 0.5");
        Assert.Equal(new[] { "70.0", "70.0" }, new[] { Cell(2, 1), Cell(3, 1) });

        Run("press clubSelectBtn", "press AWBtn", "wait 0.1");
        Shot("shot 40 20 0 6000 0 120 25 0");
        // Pressing the group's _1 header asks to delete the whole club. Only AW then remains, in
        // four rows still named _2, with headings in MPH.
        Run("press btnBallSpeed", "press _1");
        Assert.Equal("Delete this club?", Text("DelInfo_lbl"));
        Run("press DelOKBtn", "wait 0.5");
        Assert.Equal("_2a(Clone): AW", Rows()[0]);
        Assert.StartsWith("_2b(Clone): Ball Speed | MPH | Club Speed | MPH | Launch Angle | deg", Rows()[1]);
        Assert.Equal(4, Rows().Length);

        // Deleting the last group keeps its header, headings and Total rows, and the Total resets
        // to 0.0.
        Run("press _2", "press DelOKBtn", "wait 0.5");
        Assert.Equal(new[] { "_2a(Clone): AW", "_2b(Clone)", "_2c.1002.d_(Clone): Total" }, Rows().Select(r => r.Split(':')[0] + (r.Contains("AW") ? ": AW" : r.Contains(": Total") ? ": Total" : "")));
        Assert.Equal("0.0", Cell(2, 1));
    }

    [Fact]
    public void FalseTriggersReArmTheSensor()
    {
        Connected();
        // A 0.5 m/s shot disarms the sensor and shows nothing, and the sensor is armed again
        // within 1.2 s.
        Run("shot 0.5 12 0 3000 0 0.5 25 0");
        Assert.False(Sensor.Armed);
        Run("wait 1.2");
        Assert.True(Sensor.Armed);
        Assert.Equal("", Text("lblBallSpeed"));

        // A real speed with a 0.5 m carry shows the speed and a dash for carry, and the table
        // stays at two rows.
        Run("shot 65 12 0 3000 0 0.5 25 0", "wait 1.2");
        Assert.Equal("65.0", Text("lblBallSpeed"));
        Assert.Equal("-", Text("lblCarry"));
        Assert.True(Sensor.Armed);
        Assert.Equal(2, Rows().Length);
    }
}

public class FirmwareTests : SceneTest
{
    [Fact]
    public void RefusedUpgradeFails()
    {
        InGame();
        // After a refusal, the failure message shows about 2 s after OK and the window closes 2 s
        // later. The firmware stays at 1.7.
        Run("sensor FirmwareVersion 1.7", "sensor AcceptsUpgrade false", "press btnInformation", "press updateBtn", "press HWUpGradeOKBtn", "wait 2.1");
        Assert.Equal("Upgrade Failed!", Text("HWUpGradeInfo"));
        Run("wait 2");
        Assert.False(Active("HWUpgradeWindow"));
        Assert.Equal(1.7f, Sensor.FirmwareVersion);
        Run("press btnInformation");
        Assert.True(Active("InformationWindow"));
    }

    [Fact]
    public void ForcedUpgradeStartsByItself()
    {
        InGame();
        // The forced event opens the window with no press. Progress shows after about 4 s and
        // completion 4 s later, at firmware 1.8.
        Run("sensor FirmwareVersion 1.7", "sensor event NEED_USB_UPDATE_FORCE");
        Assert.True(Active("HWUpgradeWindow"));
        Assert.Equal("Need to upgrade firmware!\nPlease wait!", Text("HWUpGradeInfo"));
        Run("wait 4.2");
        Assert.Equal("Upgrade In Progress!", Text("HWUpGradeInfo"));
        Run("wait 4");
        Assert.Equal("Upgrade Completed!", Text("HWUpGradeInfo"));
        Assert.Equal(1.8f, Sensor.FirmwareVersion);
    }

    [Fact]
    public void CancelClosesTheUpgradeWindow()
    {
        InGame();
        // Cancel returns to the carry distance view.
        Run("sensor FirmwareVersion 1.7", "press btnInformation", "press updateBtn", "press HWUpGradeCancelBtn");
        Assert.False(Active("HWUpgradeWindow"));
        Assert.True(Active("carryDistanceBox"));
    }
}
