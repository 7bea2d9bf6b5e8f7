/*
 * Drives the app through its screens with text commands, one xUnit fact per feature, and checks
 * widget state, player prefs and fields of the fake sensor afterwards. Run sends commands such as
 * press, type, wait, click, hold, shot and sensor, and returns text that some tests search for
 * load or quit messages or a leading "disabled". Most tests start from InGame or Connected, and
 * those that fire shots or change clubs use Connected. Wait commands advance time so that delayed
 * updates such as the carry, the roll label and the firmware upgrade can be checked. Rows returns
 * the shot table as "name: cell | cell" strings, with the club row first and the column header
 * second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each thing the app does, from the main menu to the in-game screen.</summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// The course and option panels each replace the main menu while open. Saving the options
    /// returns to the menu, and closing hides the option panel.
    /// </summary>
    [Fact]
    public void CourseAndOptionPanels()
    {
        Run("press btnCourses");
        Assert.True(Active("objCourse"));
        Assert.False(Active("objMainMenu"));
        Run("press btnCourseReturn", "press btnOption");
        Assert.False(Active("objCourse"));
        Assert.True(Active("objOption"));
        Run("press btnOptionSave");
        Assert.True(Active("objMainMenu"));
        Assert.False(Active("objOption"));
        Run("press btnOption", "press btnOptionClose");
        Assert.False(Active("objOption"));
    }

    [Fact]
    public void PlayCoursePlayAndExit()
    {
        // The course path and the exit are checked on fresh Host instances, so they don't start
        // from the in-game state that this host has just reached.
        Assert.Contains("load level: GUI_InGame", Run("press btnPlay"));
        Assert.NotNull(GameObject.Find("btnDiscover"));

        Host other = new Host();
        Assert.Contains("load level: DRange", other.Execute("press btnCourses") + other.Execute("press btnCoursePlay"));
        Assert.Empty(EngineHost.SceneObjects(false));

        other = new Host();
        Assert.Contains("application quit", other.Execute("press btnExit"));
    }

    [Fact]
    public void RightButtonQuits()
    {
        // Only the second click position sets host.Quit. A click at (200, 300) leaves it false.
        Run("click 200 300");
        Assert.False(host.Quit);
        Run("click 50 80");
        Assert.True(host.Quit);
    }

    [Fact]
    public void StartScreen()
    {
        InGame();
        Assert.Empty(EngineHost.Exceptions);
        Assert.False(Screen.fullScreen);
        Assert.Equal("Discover", Text("btnDiscover_txt"));
        Assert.Equal(1, PlayerPrefs.GetInt("currentLang"));
        foreach (string window in new[] { "wifiListBox", "langSettingBox", "boxNameSettingBox", "NWConfigBox", "MsgWindow",
            "InformationWindow", "HWUpgradeWindow", "QuitWindow", "ConfirmWindow", "RegisterWindow" })
            Assert.False(Active(window), window);
        foreach (string box in new[] { "carryDistanceBox", "totalDistanceBox", "HorizontalAngleBox", "verticalAngleBox", "s300", "s400" })
            Assert.True(Active(box), box);
        // -3000 is the parked, closed position of the club window. ClubSelection shows it at 0
        // while open.
        Assert.Equal(-3000f, Obj("ClubSelectWindow").transform.localPosition.y);
        // Take(1) checks only the club row, which starts with Driver1 selected.
        Assert.Equal(new[] { "_1a(Clone): Driver1" }, Rows().Take(1));
        Assert.Equal("outline_white", Sprite("modeBasicBtn").spriteName);
    }

    [Fact]
    public void RegistrationStaysInForce()
    {
        // Without registration, Discover opens nothing. A bad key leaves IsRegistered at 0 and
        // keeps the register window open for another try.
        InGame(registered: false);
        Run("press btnDiscover");
        Assert.False(Active("wifiListBox"));

        Run("press btnInformation", "press RegisterBtn");
        Assert.True(Active("RegisterWindow"));
        Assert.False(Active("InformationWindow"));
        Run("type registerKey ABCD-1234-EFGH", "press RegisterOKBtn");
        Assert.Equal("Registration failed", Text("registerResult"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsRegistered"));
        Assert.True(Active("RegisterWindow"));
        Run("press RegisterCancelBtn");
        Assert.False(Active("RegisterWindow"));
    }

    [Fact]
    public void DiscoverAndConnect()
    {
        InGame();
        Run("sensor BoxList Box-A, Box-B", "press btnDiscover");
        Assert.Equal("Box-A", Text("name01"));
        Assert.Equal("Box-B", Text("name02"));
        Run("press closeConnectionBtn");
        Assert.False(Active("wifiListBox"));

        // Picking the first box and waiting 4 seconds completes the connection: the list closes,
        // Discover shows a check and the sensor is armed.
        Run("press btnDiscover", "press listBtn01", "wait 4");
        Assert.False(Active("wifiListBox"));
        Assert.Equal("check", Sprite("btnDiscover").spriteName);
        Assert.True(Active("objReferenceLaser"));
        Assert.Equal("Enable AP", Text("APModeToggle_txt"));
        Assert.True(Sensor.Armed);

        // A DISCONNECT event undoes each of those visible changes.
        Run("sensor event DISCONNECT");
        Assert.Equal("close", Sprite("btnDiscover").spriteName);
        Assert.Equal("Discover", Text("btnDiscover_txt"));
        Assert.False(Active("objReferenceLaser"));
    }

    [Fact]
    public void AShot()
    {
        Connected();
        // The assertions show these fields: ball speed 65 m/s, launch 12°, side angle -2° (2.0 L),
        // back spin 3000, side spin -400 (400 L), carry 180 m, peak 25 m and offline -6 m.
        Run("shot 65 12 -2 3000 -400 180 25 -6");
        Assert.Equal("65.0", Text("lblBallSpeed"));
        Assert.Equal("12.0", Text("lblVerticalAngle"));
        Assert.Equal("L", Text("AngleHor_Dir"));
        Assert.Equal("2.0", Text("lblHorizontalAngle"));
        Assert.Equal("Ball Position OK", Text("ballPos_txt"));
        // Carry reads "-" until time passes. Half a second of waiting fills it in.
        Assert.Equal("-", Text("lblCarry"));

        Run("wait 0.5");
        // 180 m × 1.09361 = 196.85 yards, shown as 196.8. Peak 25 m gives 27.3 yards, and offline
        // -6 m gives 6.6 yards left.
        Assert.Equal("196.8", Text("lblCarry"));
        Assert.Equal("L", Text("SideSpin_Dir"));
        Assert.Equal("400", Text("lblSideSpin"));
        Assert.Equal("3000", Text("lblBackSpin"));
        // -8 matches atan(-400 / 3000) ≈ -7.6° rounded.
        Assert.Equal("-8", Text("lblSpinAxis"));
        Assert.Equal("Peak Height 27.3 yard", Text("maxHeight_txt"));
        Assert.Equal("6.6 L", Text("offLine"));
        Assert.Equal("DRAW", Text("ballCurve"));
        Assert.Equal("202", Text("s400"));
        Assert.Equal("PULL", Text("ballPath"));
        Assert.True(float.Parse(Text("lblTotal")) > 196.8f);
        Assert.NotEqual("0", Text("lblClubSpeed"));
        Assert.Equal(60, Host.LiveLines().Single(l => l.name == "lineTop").points2.Length);
        // Row 2 is the first shot row. The table keeps side spin signed (-400.0), while the label
        // shows 400 with a direction.
        Assert.StartsWith("_1c.0001(Clone): 1 | 65.0 | " + Text("lblClubSpeed") + " | 12.0 | -2.0 | 3000 | -400.0 | 196.8 | " + Text("lblTotal"), Rows()[2]);
    }

    [Fact]
    public void Putting()
    {
        Connected();
        Run("press clubSelectBtn", "press PutterBtn");
        Assert.True(Active("lblPuttingInfo"));
        Assert.Equal("Putting mode: ball speed only", Text("lblPuttingInfo"));
        Assert.Equal("Putter", Text("thisClub_txt"));
        Assert.True(VelvaniaPlugin.bIsPuttingMode);

        // A 5 m/s putt updates only the ball speed. Carry, offline and peak stay empty or zero,
        // the trail line collapses to one point, and the table keeps only its club and header
        // rows.
        Shot("shot 5 1 0 0 0 3 0 0");
        Assert.Equal("5.0", Text("lblBallSpeed"));
        Assert.Equal("-", Text("lblCarry"));
        Assert.Equal("0.0", Text("offLine"));
        Assert.Equal("Peak Height 0.0 yard", Text("maxHeight_txt"));
        Assert.Single(Host.LiveLines().Single(l => l.name == "lineTop").points2.Distinct());
        Assert.Equal(2, Rows().Length);

        // Any other club turns putting off.
        Run("press clubSelectBtn", "press driverBtn1");
        Assert.False(Active("lblPuttingInfo"));
        Assert.False(VelvaniaPlugin.bIsPuttingMode);
    }

    [Fact]
    public void Units()
    {
        Connected();
        Shot();
        // In meters the carry shows 180.0, and 65 m/s × 2.23694 ≈ 145.4 mph. The header follows
        // the new units at once, but the existing row reads 65.0 until fittingBtn is pressed.
        Run("press btnCarryUnit", "press btnBallSpeed");
        Assert.Equal("180.0", Text("lblCarry"));
        Assert.Equal("meter", Text("btnCarryUnit_txt"));
        Assert.Equal("145.4", Text("lblBallSpeed"));
        Assert.Equal("mph", Text("btnBallSpeed_txt"));
        Assert.Equal("_1b(Clone): Ball Speed | MPH | Club Speed | MPH | Launch Angle | deg | Side Angle | deg | Back Spin | rpm | Side Spin | rpm | Carry | Meter | Total | Meter | Offline | Meter", Rows()[1]);
        Assert.Contains("| 65.0 |", Rows()[2]);

        Run("press fittingBtn");
        Assert.Contains("1 | 145.4 |", Rows()[2]);
        Assert.Contains("| 180.0 |", Rows()[2]);
    }

    [Fact]
    public void BackAndTotalSpin()
    {
        Connected();
        Shot();
        // Total spin √(3000² + 400²) ≈ 3026.5 shows as 3027. The same button toggles back to plain
        // back spin.
        Run("press btnBack sSpin");
        Assert.Equal("Total Spin", Text("BackSpin_txt"));
        Assert.Equal("3027", Text("lblBackSpin"));
        Run("press btnBack sSpin");
        Assert.Equal("Back Spin", Text("BackSpin_txt"));
        Assert.Equal("3000", Text("lblBackSpin"));
    }

    [Fact]
    public void Handedness()
    {
        InGame();
        Run("press btnHandedness");
        Assert.Equal("Left-handed", Text("btnHandedness_txt"));
        Assert.False(Sensor.RightHanded);

        // When the sensor refuses handedness, the press leaves the label as it was.
        Run("sensor AcceptsHandedness false", "press btnHandedness");
        Assert.Equal("Left-handed", Text("btnHandedness_txt"));
    }

    [Fact]
    public void Language()
    {
        InGame();
        // One press of langBtn01 from index 1 shows Japanese, and cancel keeps English. After
        // that, two presses and Select store index 3 and switch labels to Chinese.
        Run("press btnChangeLang");
        Assert.True(Active("langSettingBox"));
        Run("press langBtn01");
        Assert.Equal("日本語", Text("currentLang"));
        Run("press langCancelBtn");
        Assert.False(Active("langSettingBox"));
        Assert.Equal("EN", LocalizationText.GetLanguage());
        Assert.Equal("Carry", Text("Carry_txt"));

        Run("press btnChangeLang", "press langBtn01", "press langBtn01", "press langSelectBtn");
        Assert.Equal(3, PlayerPrefs.GetInt("currentLang"));
        Assert.Equal("飞行距离", Text("Carry_txt"));
        Assert.Equal("退出程序?", Text("quitMsg_lbl"));
        Assert.False(Active("langSettingBox"));
    }

    [Fact]
    public void BoxName()
    {
        InGame();
        // The box-name button does nothing before a box is connected. An empty name fails, writes
        // the error into the input field itself and keeps the box open.
        Run("press boxNameBtn");
        Assert.False(Active("boxNameSettingBox"));

        Run("press btnDiscover", "press listBtn01", "wait 4", "press boxNameBtn", "type boxNameTxt Range-2", "press boxNameSelectBtn");
        Assert.Equal("Range-2", Sensor.BoxName);
        Assert.False(Active("boxNameSettingBox"));

        Run("press boxNameBtn", "type boxNameTxt ", "press boxNameSelectBtn");
        Assert.Equal("Failed to change the box name", Text("boxNameTxt"));
        Assert.True(Active("boxNameSettingBox"));
        Run("press boxNameCancelBtn");
        Assert.False(Active("boxNameSettingBox"));
    }

    [Fact]
    public void Network()
    {
        Connected();
        Run("sensor Channel 11", "press openNWCfgBtn");
        Assert.True(Active("NWConfigBox"));
        Assert.Equal("Channel 11", Text("channel_txt"));
        Run("press APModeToggleBtn");
        Assert.True(Sensor.IsAPMode);
    }

    [Fact]
    public void SensorMessage()
    {
        InGame();
        Run("sensor event NEED_USB_UPDATE_NOT_POSSIBLE");
        Assert.True(Active("MsgWindow"));
        Assert.Equal("The sensor you have isn't compatible with this app.", Text("Msg_lbl"));
        Run("press CloseBtn");
        Assert.False(Active("MsgWindow"));
    }

    [Fact]
    public void Quit()
    {
        InGame();
        Run("press QuitBtn");
        Assert.True(Active("QuitWindow"));
        Assert.Equal("Quit the program?", Text("quitMsg_lbl"));
        Run("press QuitCancelBtn");
        Assert.False(Active("QuitWindow"));
        Assert.False(host.Quit);
        Run("press QuitBtn", "press QuitOKBtn");
        Assert.True(host.Quit);
    }

    [Fact]
    public void Information()
    {
        InGame();
        // WifiPower 60 maps to slider 0.6. With the battery at 5, its background is red after 3.2
        // s and white again 3 s later.
        Run("sensor Battery 5", "sensor WifiPower 60", "press btnInformation");
        Assert.True(Active("InformationWindow"));
        Assert.Equal("H/W: 1.800", Text("currentVersion"));
        Assert.Equal("S/W: 1.80(Pro #1)", Text("VersionSW"));
        Assert.Equal("SN: 0000-0001", Text("SN"));
        Assert.Equal(0.6f, Obj("WifiSlider").GetComponent<UISlider>().sliderValue, 3);
        Run("wait 3.2");
        Assert.Equal(Color.red, Sprite("batteryBG").color);
        Run("wait 3");
        Assert.Equal(Color.white, Sprite("batteryBG").color);

        // With the default firmware, Update does nothing. At 1.7 it swaps the information window
        // for the upgrade offer.
        Run("press updateBtn");
        Assert.False(Active("HWUpgradeWindow"));
        Run("sensor FirmwareVersion 1.7", "press updateBtn");
        Assert.True(Active("HWUpgradeWindow"));
        Assert.False(Active("InformationWindow"));
        Assert.Equal("Upgrade is Available!", Text("HWUpGradeInfo"));
    }

    [Fact]
    public void FirmwareUpgrade()
    {
        InGame();
        // While the upgrade runs, cancel reports disabled and the information window won't open.
        // It completes about 4 s later, and the window closes 2 s after that with the firmware at
        // 1.8.
        Run("sensor FirmwareVersion 1.7", "press btnInformation", "press updateBtn", "press HWUpGradeOKBtn", "wait 2.1");
        Assert.Equal("Upgrade In Progress!", Text("HWUpGradeInfo"));
        Assert.StartsWith("disabled", Run("press HWUpGradeCancelBtn"));
        Run("press btnInformation");
        Assert.False(Active("InformationWindow"));

        Run("wait 4");
        Assert.Equal("Upgrade Completed!", Text("HWUpGradeInfo"));
        Assert.Equal("100%", Text("lblProgress"));
        Run("wait 2");
        Assert.False(Active("HWUpgradeWindow"));
        Assert.Equal(1.8f, Sensor.FirmwareVersion);
    }

    [Fact]
    public void PSCModeAndLaser()
    {
        InGame();
        // The PSC switch stores 1 when turned on and 2 when turned off. After 31 s of waiting, the
        // laser sprite is dimmed to alpha 0.1 until the laser button turns the laser on.
        Run("press changePSCBtn");
        Assert.Equal("slide_on", Sprite("changePSCBtn").spriteName);
        Assert.Equal(1, PlayerPrefs.GetInt("nPSCMode"));
        Run("wait 31");
        Assert.Equal(0.1f, Sprite("objReferenceLaser").alpha);
        Run("press ReferenceLaserBtn");
        Assert.True(Sensor.ReferenceLaserOn);
        Assert.Equal(1f, Sprite("objReferenceLaser").alpha);
        Run("press changePSCBtn");
        Assert.Equal("slide_off", Sprite("changePSCBtn").spriteName);
        Assert.Equal(2, PlayerPrefs.GetInt("nPSCMode"));
    }

    [Fact]
    public void RollAndTilt()
    {
        InGame();
        // Labels show one decimal (-2.25 → -2.3) and refresh on a timer, so a new roll value
        // appears only after the next 0.6 s wait.
        Run("sensor Roll 1.5", "sensor Tilt -2.25", "sensor event ROLL_TILT", "wait 0.6");
        Assert.Equal("Roll:1.5", Text("lblRoll"));
        Assert.Equal("Tilt:-2.3", Text("lblTilt"));
        Run("sensor Roll 3");
        Assert.Equal("Roll:1.5", Text("lblRoll"));
        Run("wait 0.6");
        Assert.Equal("Roll:3.0", Text("lblRoll"));
    }

    [Fact]
    public void ClubSelection()
    {
        Connected();
        // Opening moves the window to y 0 and hides its button. Picking 7I sets club type 3,
        // switches the icon to iron and parks the window at -3000 again.
        Run("press clubSelectBtn");
        Assert.Equal(0f, Obj("ClubSelectWindow").transform.localPosition.y);
        Assert.False(Active("clubSelectBtn"));
        Run("press I7Btn");
        Assert.Equal("7I", Text("thisClub_txt"));
        Assert.Equal("iron", Sprite("clubSelectBtn").spriteName);
        Assert.Equal(3, ClubSpec.nClubType);
        Assert.Equal(-3000f, Obj("ClubSelectWindow").transform.localPosition.y);
        Assert.Equal("_1a(Clone): 7I", Rows()[0]);

        Shot();
        // After one 7I shot (rows 2 and 3 being the shot and its total), a new club starts a new
        // group at row 4 and resets the carry label to 0.
        Run("press clubSelectBtn", "press W3Btn");
        Assert.Equal("0", Text("lblCarry"));
        Assert.Equal("_2a(Clone): W3", Rows()[4]);
    }

    [Fact]
    public void ClubFittingWindow()
    {
        InGame();
        Run("press fittingBtn");
        Assert.Equal(0f, Obj("ClubFittingWindow").transform.localPosition.y);
        Assert.False(Active("fittingBtn"));
        Assert.False(Active("delLastBtn"));
        Run("press ReturnBtn");
        Assert.Equal(-3000f, Obj("ClubFittingWindow").transform.localPosition.y);
        Assert.True(Active("fittingBtn"));
        Assert.True(Active("delLastBtn"));
    }

    [Fact]
    public void ShotTable()
    {
        Connected();
        // Rows 2 and 3 hold the shots and row 4 their total, whose 65.0 is the mean of 60 and 70.
        Shot("shot 60 12 0 3000 0 150 25 0");
        Shot("shot 70 12 0 3000 0 170 25 0");
        Assert.Equal("_1c.1001.d_(Clone): Total | 65.0", string.Join(" | ", Rows()[4].Split(" | ").Take(2)));

        // Holding the first shot's button for half a second asks to delete it. Afterwards the
        // remaining shot keeps its number 2, and the total becomes its own 70.0.
        Run("hold button1_1 0.5");
        Assert.True(Active("ConfirmWindow"));
        Assert.Equal("Delete this shot?", Text("DelInfo_lbl"));
        Run("press DelOKBtn", "wait 0.5");
        Assert.Equal(4, Rows().Length);
        Assert.StartsWith("_1c.0001(Clone): 2 | 70.0", Rows()[2]);
        Assert.StartsWith("_1c.1001.d_(Clone): Total | 70.0", Rows()[3]);
        // The last shot is then the row that moved up.
        Run("press delLastBtn", "wait 0.5");
        // Removing the only shot also drops the total row, leaving the club and header rows.
        Assert.Equal(2, Rows().Length);

        Run("press delAllBtn");
        Assert.Equal("Delete all shots?", Text("DelInfo_lbl"));
        Run("press DelOKBtn", "wait 0.5");
        Assert.Equal(new[] { "_1a(Clone): Driver1" }, Rows().Take(1));
        Assert.Equal(2, Rows().Length);
    }

    [Fact]
    public void Modes()
    {
        InGame();
        // The chosen mode gets outline_white and the previous one cancel. Pressing the current
        // mode again is reported as disabled.
        Run("press mode3DBtn");
        Assert.Equal("outline_white", Sprite("mode3DBtn").spriteName);
        Assert.Equal("cancel", Sprite("modeBasicBtn").spriteName);
        Assert.True(Obj("modeBasicBtn").GetComponent<BoxCollider>().enabled);
        Assert.StartsWith("disabled", Run("press mode3DBtn"));
        Run("press modeFittingBtn");
        Assert.Equal("outline_white", Sprite("modeFittingBtn").spriteName);
        Assert.Equal("cancel", Sprite("mode3DBtn").spriteName);
    }

    [Fact]
    public void DistanceSettings()
    {
        // With CarryAdjustRate4 at 1, carry is scaled by 1.1: 180 m × 1.1 = 198 m, shown as 216.5
        // yards.
        PlayerPrefs.SetFloat("CarryAdjustRate4", 1f);
        Connected();
        Shot();
        Assert.Equal((180f * 1.1f * 1.09361f).ToString("0.0"), Text("lblCarry"));

        // Pressing the language button closes an open distance settings window.
        Obj("DistanceConfigWindow").SetActive(true);
        Run("press btnChangeLang");
        Assert.False(Active("DistanceConfigWindow"));
    }
}
