/*
 * Builds the main menu or the in-game scene from code when Host loads a level. Build picks the
 * builder by the scene's name. The small helpers create and parent objects, labels, sprites and
 * buttons, and Set writes script fields by reflection, private ones included. BuildInGame first
 * lays out every object, active or hidden, then adds the scripts and hands each one the objects it
 * uses. Host runs the new scene's first frame right after the build, so every field set here is in
 * place before any Start reads it.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene in code, as the editor would lay it out: the objects the scripts find by name
/// or are given in a field, buttons wired with UIButtonMessage, and the scripts added in the order
/// their Starts must run. Art is blank.
/// </summary>
public static class Scenes
{
    public const string MainMenu = "MainMenu";
    public const string InGame = "GUI_InGame";

    public static void Build(string name)
    {
        // The name must match exactly; any other name builds nothing and raises no error, so the
        // loaded scene stays empty.
        if (name == MainMenu)
            BuildMainMenu();
        else if (name == InGame)
            BuildInGame();
    }

    /// <summary>
    /// The parent is set before SetActive, and a child's own active flag does not show it under an
    /// inactive parent. For example, btnCourseReturn is active itself but hidden while objCourse is
    /// off, so Host's GameObject.Find lookup in Press gets null and answers "not active".
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Labels are always created active; whether they show depends only on their parent chain.
    /// </summary>
    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UISprite Sprite(string name, GameObject parent, string spriteName = "")
    {
        UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>A button: sprite, collider and a UIButtonMessage to each target.</summary>
    static GameObject Button(string name, GameObject parent, string function, params GameObject[] targets)
    {
        // Every button starts with the sprite name "button"; btnDiscover overwrites its sprite
        // afterwards.
        GameObject go = Sprite(name, parent, "button").gameObject;
        // The collider starts enabled. Host.Clickable refuses a press only when a BoxCollider
        // exists and is disabled, so each button can be pressed until a script turns its collider
        // off.
        go.AddComponent<BoxCollider>();
        // Each target gets its own UIButtonMessage with the same function, so one click sends the
        // message to every target in turn. With no targets there is no UIButtonMessage, and
        // Host.Screen would not list the object as a button.
        foreach (GameObject target in targets)
        {
            UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
            msg.target = target;
            msg.functionName = function;
        }
        return go;
    }

    /// <summary>Sets a field, private [SerializeField] ones too, as the inspector would.</summary>
    static void Set(object component, string field, object value)
    {
        FieldInfo f = null;
        // The loop walks up the base types because GetField with NonPublic does not return private
        // fields declared on a base class. It stops at the first type that declares the name.
        for (Type t = component.GetType(); f == null && t != null; t = t.BaseType)
            f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // If no type in the chain declares the field, f is still null here and the call throws,
        // which ends the scene build.
        f.SetValue(component, value);
    }

    static void BuildMainMenu()
    {
        GameObject root = Obj("UI Root", null);
        // The manager object exists before the buttons so that they can name it as their target.
        // Its BtnManager script is added only after the windows it switches have been built.
        GameObject manager = Obj("BtnManager", root);

        GameObject mainMenu = Obj("objMainMenu", root);
        foreach (string name in new[] { "btnCourses", "btnOption", "btnExit", "btnPlay" })
            Button(name, mainMenu, "OnButtonPressedNGUI", manager);
        // The course and option windows are built inactive, so their buttons stay unreachable by
        // Press until BtnManager shows the window.
        GameObject course = Obj("objCourse", root, false);
        foreach (string name in new[] { "btnCourseReturn", "btnCoursePlay" })
            Button(name, course, "OnButtonPressedNGUI", manager);
        GameObject option = Obj("objOption", root, false);
        foreach (string name in new[] { "btnOptionSave", "btnOptionClose" })
            Button(name, option, "OnButtonPressedNGUI", manager);

        // The fields are assigned right after AddComponent. Start runs only in the frame Host runs
        // after the build, so it sees them set.
        BtnManager btnManager = manager.AddComponent<BtnManager>();
        btnManager.objMainMenu = mainMenu;
        btnManager.objCourse = course;
        btnManager.objOption = option;
        btnManager.objCurrentCC = Obj("objCurrentCC", root);

        Obj("buttonText", root).AddComponent<buttonText>().guiStyle = new GUIStyle();
    }

    static void BuildInGame()
    {
        GameObject root = Obj("UI Root", null);
        GameObject cam = Obj("Camera", root);
        cam.AddComponent<Camera>();
        cam.AddComponent<UICamera>();

        // The objects that hold the scripts; they stay active so that messages reach them.
        GameObject sensor = Obj("Velvania", root);
        GameObject manager = Obj("BtnManager", root);
        GameObject drawLinesObj = Obj("obj_drawLines", root);
        GameObject hwUpgrade = Obj("HWUpgrade", root);
        GameObject information = Obj("Information", root);
        GameObject modeSelector = Obj("ModeSelector", root);
        GameObject distanceConfig = Obj("DistanceConfig", root);
        GameObject quitGame = Obj("QuitGame", root);
        GameObject clubSpec = Obj("ClubSpec", root);
        GameObject register = Obj("Register", root);
        UIFont fontKorean = Obj("fontKorean", root).AddComponent<UIFont>();
        UIFont fontJapanese = Obj("fontJapanese", root).AddComponent<UIFont>();

        // Title bar
        GameObject titleBar = Obj("TitleBar", root);
        Obj("_Logo", titleBar).AddComponent<UISlicedSprite>();
        GameObject btnDiscover = Button("btnDiscover", titleBar, "OnButtonPressed", manager);
        // This overwrites the "button" sprite that Button set.
        btnDiscover.GetComponent<UISprite>().spriteName = "close";
        UILabel lblConnect = Label("btnDiscover_txt", btnDiscover);
        GameObject waiting = Obj("WaitingAnimation", titleBar);
        // Nesting Label inside Button makes the label a child of the button. Show on the button
        // reports its sprite, and Show on the _txt child reports its text.
        Label("APModeToggle_txt", Button("APModeToggleBtn", titleBar, "OnButtonPressed", manager));
        Label("openNWCfgBtn_txt", Button("openNWCfgBtn", titleBar, "OnButtonPressed", manager));
        Label("boxName_txt", Button("boxNameBtn", titleBar, "OnButtonPressed", manager));
        UILabel lblHandedness = Label("btnHandedness_txt", Button("btnHandedness", titleBar, "OnButtonPressed", manager));
        UILabel lblRoll = Label("lblRoll", titleBar);
        UILabel lblTilt = Label("lblTilt", titleBar);
        Button("btnChangeLang", titleBar, "OnButtonPressed", manager);
        Button("btnInformation", titleBar, "OnButtonPressed", manager);
        Button("QuitBtn", titleBar, "OnButtonPressed", manager);
        // The same sprite goes to both VelvaniaSensor and InformationPage further down.
        UISprite sprPSCBtn = Button("changePSCBtn", titleBar, "OnButtonPressed", manager).GetComponent<UISprite>();
        Button("ReferenceLaserBtn", titleBar, "OnButtonPressed", manager);
        // This is a plain sprite, not a button. VelvaniaSensor, ClubSelector and BtnManager_inGame
        // all receive it.
        GameObject refLaser = Sprite("objReferenceLaser", titleBar, "laser").gameObject;

        // Shot data
        GameObject shotData = Obj("ShotData", root);
        GameObject carryBox = Obj("carryDistanceBox", shotData);
        Label("Carry_txt", carryBox);
        UILabel lblCarry = Label("lblCarry", carryBox);
        Label("btnCarryUnit_txt", Button("btnCarryUnit", carryBox, "OnButtonPressed", manager));
        GameObject totalBox = Obj("totalDistanceBox", shotData);
        Label("Total_txt", totalBox);
        UILabel lblTotal = Label("lblTotal", totalBox);
        Label("btnTotalUnit_txt", Button("btnTotalUnit", totalBox, "OnButtonPressed", manager));
        GameObject horBox = Obj("HorizontalAngleBox", shotData);
        Label("AngleHor_txt", horBox);
        UILabel lblHorizontalAngle = Label("lblHorizontalAngle", horBox);
        Label("AngleHor_Dir", horBox);
        Label("AngleHorUnit", horBox);
        GameObject verBox = Obj("verticalAngleBox", shotData);
        Label("AngleVer_title", verBox);
        UILabel lblVerticalAngle = Label("lblVerticalAngle", verBox);
        Label("AngleVerUnit", verBox);
        Label("BallSpeed_txt", shotData);
        UILabel lblBallSpeed = Label("lblBallSpeed", shotData);
        Label("btnBallSpeed_txt", Button("btnBallSpeed", shotData, "OnButtonPressed", manager));
        Label("headSpeed_title", shotData);
        UILabel lblClubSpeed = Label("lblClubSpeed", shotData);
        Label("btnheadSpeedUnit", Button("btnHeadSpeed", shotData, "OnButtonPressed", manager));
        // Execute passes Press everything after the command word, so a name with a space, like
        // this one, still reaches GameObject.Find whole.
        Label("BackSpin_txt", Button("btnBack sSpin", shotData, "OnButtonPressed", manager));
        UILabel lblBackSpin = Label("lblBackSpin", shotData);
        Label("BackSpinUnit_txt", shotData);
        Label("SideSpin_txt", shotData);
        UILabel lblSideSpin = Label("lblSideSpin", shotData);
        Label("SideSpin_Dir", shotData);
        Label("SideSpinUnit_txt", shotData);
        Label("SpinAxis_txt", shotData);
        UILabel lblSpinAxis = Label("lblSpinAxis", shotData);
        Label("SpinAxisUnit_txt", shotData);
        UILabel lblBallPosTxt = Label("ballPos_txt", shotData);
        UILabel lblBallPath = Label("ballPath", shotData);
        Label("ballCurve", shotData);
        Label("lblPuttingInfo", shotData, "Putting mode: ball speed only");

        // Top and side views with their distance scales
        GameObject views = Obj("Views", root);
        UILabel lblPeakHeight = Label("maxHeight_txt", views);
        GameObject maxHeightObj = Sprite("maxHeightBar", views).gameObject;
        Label("distanceUnit_side", views);
        Label("offLine", views);
        // These labels exist only under their names; no script here is handed them.
        foreach (string name in new[] { "d100", "d200", "d300" })
            Label(name, views);
        // i from 0 to 3 gives s100, s200, s300 and s400. These go in that order to s100Obj through
        // s400Obj.
        GameObject[] scale = new GameObject[4];
        for (int i = 0; i < 4; i++)
            scale[i] = Label("s" + (i + 1) + "00", views).gameObject;

        // Club selection, fitting and delete buttons
        GameObject clubBar = Obj("ClubBar", root);
        GameObject clubSelectBtn = Button("clubSelectBtn", clubBar, "OnButtonPressed", manager);
        // The starting text, Driver1, matches the club ClubSpec.nClubType assumes at first.
        GameObject thisClub = Label("thisClub_txt", clubBar, "Driver1").gameObject;
        GameObject fittingBtn = Button("fittingBtn", clubBar, "OnButtonPressed", manager);
        GameObject delLastBtn = Button("delLastBtn", clubBar, "OnButtonPressed", manager);
        GameObject clubSpecBtn = Button("clubSpecBtn", clubBar, "OnButtonPressed", manager);
        // It sits in the active ClubBar but is switched off itself, so Press answers "not active"
        // for it until a script shows it.
        clubSpecBtn.SetActive(false);
        foreach (string name in new[] { "modeBasicBtn", "mode3DBtn", "modeFittingBtn" })
            Button(name, clubBar, "OnButtonPressed", modeSelector);

        // Windows: active at first, so that each script's Start finds their parts and hides them.
        GameObject wifiListBox = Obj("wifiListBox", root);
        // i.ToString("00") pads the numbers, giving name01 to name05 and listBtn01 to listBtn05.
        for (int i = 1; i <= 5; i++)
        {
            Label("name" + i.ToString("00"), wifiListBox);
            Button("listBtn" + i.ToString("00"), wifiListBox, "OnButtonPressed", manager);
        }
        Button("closeConnectionBtn", wifiListBox, "OnButtonPressed", manager);

        GameObject langBox = Obj("langSettingBox", root);
        Label("popTitle", langBox);
        Label("currentLang", langBox);
        Button("langBtn01", langBox, "OnButtonPressed", manager);
        Label("langSelectBtn_lbl", Button("langSelectBtn", langBox, "OnButtonPressed", manager));
        Label("langCancelBtn_lbl", Button("langCancelBtn", langBox, "OnButtonPressed", manager));

        GameObject boxNameBox = Obj("boxNameSettingBox", root);
        Label("boxNameTxt", boxNameBox);
        Button("boxNameSelectBtn", boxNameBox, "OnButtonPressed", manager);
        Button("boxNameCancelBtn", boxNameBox, "OnButtonPressed", manager);

        GameObject nwConfigBox = Obj("NWConfigBox", root);
        UILabel lblChannel = Label("channel_txt", nwConfigBox);

        GameObject msgWindow = Obj("MsgWindow", root);
        Label("Msg_lbl", msgWindow);
        Button("CloseBtn", msgWindow, "OnButtonPressed", manager);

        GameObject winInformation = Obj("InformationWindow", root);
        Label("currentVersion", winInformation);
        Label("VersionSW", winInformation);
        Label("SN", winInformation);
        UISlider wifiSlider = Obj("WifiSlider", winInformation).AddComponent<UISlider>();
        UISlider batterySlider = Obj("BatterySlider", winInformation).AddComponent<UISlider>();
        UISprite batteryBG = Sprite("batteryBG", winInformation, "battery");
        Button("closeInfoBtn", winInformation, "OnButtonPressed", manager);
        Button("updateBtn", winInformation, "OnButtonPressed", manager);
        Button("RegisterBtn", winInformation, "OnButtonPressed", manager);

        GameObject winHWUpgrade = Obj("HWUpgradeWindow", root);
        Label("HWUpGradeInfo", winHWUpgrade);
        Button("HWUpGradeOKBtn", winHWUpgrade, "OnButtonPressed", manager);
        Button("HWUpGradeCancelBtn", winHWUpgrade, "OnButtonPressed", manager);
        UISprite progressBar = Sprite("progressBar", winHWUpgrade, "bar");
        Label("lblProgress", winHWUpgrade);

        GameObject winQuit = Obj("QuitWindow", root);
        UILabel lblQuitMsg = Label("quitMsg_lbl", winQuit);
        // The quit window's buttons target quitGame, the object that later gets UI_QuitGame,
        // rather than the manager.
        UILabel lblQuitOK = Label("QuitOKBtn_lbl", Button("QuitOKBtn", winQuit, "OnButtonPressed", quitGame));
        UILabel lblQuitCancel = Label("QuitCancelBtn_lbl", Button("QuitCancelBtn", winQuit, "OnButtonPressed", quitGame));

        // Windows no Start hides: they are laid out hidden.
        GameObject winRegister = Obj("RegisterWindow", root, false);
        UILabel lblKey = Label("registerKey", winRegister);
        UILabel lblResult = Label("registerResult", winRegister);
        Button("RegisterOKBtn", winRegister, "OnButtonPressed", manager);
        Button("RegisterCancelBtn", winRegister, "OnButtonPressed", manager);
        // These two windows are empty holders, handed to DistanceConfigMgr and ClubSpec.
        GameObject winDistance = Obj("DistanceConfigWindow", root, false);
        GameObject winClubSpec = Obj("ClubSpecWindow", root, false);

        // The club select window: shown and hidden by moving it 3000 up or down.
        GameObject winClubSelector = Obj("ClubSelectWindow", root);
        foreach (string name in new[] { "AWBtn", "PWBtn", "SWBtn", "driverBtn1", "driverBtn2", "driverBtn3", "W3Btn",
            "I4Btn", "I5Btn", "I6Btn", "I7Btn", "I8Btn", "I9Btn", "PutterBtn" })
            Button(name, winClubSelector, "OnButtonPressed", winClubSelector);

        // The club fitting window with the shot table; moved like the club select window.
        GameObject winClubFitting = Obj("ClubFittingWindow", root);
        // With two targets, a single press sends OnButtonPressed to the manager and to the fitting
        // window, where ClubFittingData is added.
        Button("ReturnBtn", winClubFitting, "OnButtonPressed", manager, winClubFitting);
        // Host.Table finds this object by the name "Table" and reads its rows through UITable.
        GameObject table = Obj("Table", winClubFitting);
        table.AddComponent<UITable>();
        // Both the delete-all button and the confirm buttons target the table, where addingRow is
        // added later.
        GameObject delAllBtn = Button("delAllBtn", winClubFitting, "OnButtonPressed", table);
        GameObject confirmWin = Obj("ConfirmWindow", winClubFitting);
        Label("DelInfo_lbl", Obj("DelInfo", confirmWin));
        Button("DelOKBtn", confirmWin, "OnButtonPressed", table);
        Button("DelCancelBtn", confirmWin, "OnButtonPressed", table);

        // The table's row templates, under an inactive holder so Find sees only the table's rows.
        GameObject templates = Obj("RowTemplates", root, false);
        GameObject title = Obj("Title", templates);
        // The captions come in pairs, a quantity and then its unit. The loop below uses exactly
        // these 18 entries, making title00 to title17.
        string[] captions = { "Ball Speed", "MPS", "Club Speed", "MPS", "Launch Angle", "deg", "Side Angle", "deg",
            "Back Spin", "rpm", "Side Spin", "rpm", "Carry", "YDS", "Total", "YDS", "Offline", "YDS" };
        for (int i = 0; i < 18; i++)
            Label("title" + i.ToString("00"), title, captions[i]);
        GameObject club = Obj("Club", templates);
        Label("clubName", club);
        // clubName is child 0 and delAll is child 1, which is the index addingRow's btnDelAll
        // takes below.
        Obj("delAll", club).AddComponent<BoxCollider>();
        GameObject data = Obj("data", templates);
        GameObject average = Obj("average", templates);
        // Ten labels, col00 to col09, go into each row template. This makes the collider objects
        // added next child index 10, the index GetChild(10) picks below. Adding or removing a
        // column shifts that index.
        for (int i = 0; i < 10; i++)
        {
            Label("col" + i.ToString("00"), data);
            Label("col" + i.ToString("00"), average);
        }
        Obj("button", data).AddComponent<BoxCollider>();
        Obj("avrgBtn", average).AddComponent<BoxCollider>();

        // The scripts, in the order their Starts must run.
        VelvaniaPlugin plugin = sensor.AddComponent<VelvaniaPlugin>();

        // DrawLines gets a fresh Material and the fitting window; ClubSelector is given this
        // script later.
        DrawLines drawLines = drawLinesObj.AddComponent<DrawLines>();
        drawLines.lineMaterial = new Material();
        drawLines.ClubFittingWin = winClubFitting;

        // addingRow sits on the table object so that the delete buttons' messages reach it.
        addingRow rows = table.AddComponent<addingRow>();
        rows.Title = title;
        rows.Club = club;
        rows.data = data;
        rows.average = average;
        // These GetChild indexes follow the creation order above: 10 for the row buttons, 1 for
        // delAll.
        rows.button = data.transform.GetChild(10).gameObject;
        rows.btnAvrg = average.transform.GetChild(10).gameObject;
        rows.btnDelAll = club.transform.GetChild(1).gameObject;
        rows.ConfirmWin = confirmWin;
        rows.winClubFitting = winClubFitting;
        rows.btnDelLast = delLastBtn;
        rows.btnDelAll_Main = delAllBtn;
        // addingRow gets the sensor's GameObject, not one of its components.
        rows.Velvania = sensor;
        rows.goClubSpec = clubSpec;

        // UI_QuitGame is added before VelvaniaSensor and BtnManager_inGame, because both are
        // handed this instance.
        UI_QuitGame quit = quitGame.AddComponent<UI_QuitGame>();
        Set(quit, "winQuit", winQuit);
        Set(quit, "lblQuitMsg", lblQuitMsg);
        Set(quit, "lblQuitOK", lblQuitOK);
        Set(quit, "lblQuitCancel", lblQuitCancel);

        // VelvaniaSensor shares the Velvania object with the plugin. Its private fields are
        // written through Set and its public ones directly.
        VelvaniaSensor velvania = sensor.AddComponent<VelvaniaSensor>();
        Set(velvania, "lblCarry", lblCarry);
        Set(velvania, "lblTotal", lblTotal);
        Set(velvania, "lblBallSpeed", lblBallSpeed);
        Set(velvania, "lblSideSpin", lblSideSpin);
        Set(velvania, "lblBackSpin", lblBackSpin);
        Set(velvania, "lblVerticalAngle", lblVerticalAngle);
        Set(velvania, "lblHorizontalAngle", lblHorizontalAngle);
        Set(velvania, "lblRoll", lblRoll);
        Set(velvania, "lblTilt", lblTilt);
        Set(velvania, "lblConnect", lblConnect);
        Set(velvania, "lblHandedness", lblHandedness);
        Set(velvania, "lblSpinAxis", lblSpinAxis);
        Set(velvania, "lblClubSpeed", lblClubSpeed);
        Set(velvania, "lblPeakHeight", lblPeakHeight);
        Set(velvania, "lblBallPath", lblBallPath);
        Set(velvania, "lblBallPosTxt", lblBallPosTxt);
        // These two are the holder objects that get HWUpgrade and InformationPage later; the
        // information window itself goes to InformationBox below.
        velvania.winHWUpgrade = hwUpgrade;
        velvania.winInformation = information;
        velvania.fontKorean = fontKorean;
        velvania.fontJapanese = fontJapanese;
        Set(velvania, "WaitingAnimation", waiting);
        Set(velvania, "wifiListBox", wifiListBox);
        Set(velvania, "langSettingBox", langBox);
        Set(velvania, "maxHeightObj", maxHeightObj);
        Set(velvania, "s100Obj", scale[0]);
        Set(velvania, "s200Obj", scale[1]);
        Set(velvania, "s300Obj", scale[2]);
        Set(velvania, "s400Obj", scale[3]);
        Set(velvania, "totalDistanceBox", totalBox);
        Set(velvania, "carryDistanceBox", carryBox);
        Set(velvania, "HorizontalAngleBox", horBox);
        Set(velvania, "verticalAngleBox", verBox);
        Set(velvania, "boxNameSettingBox", boxNameBox);
        Set(velvania, "InformationBox", winInformation);
        Set(velvania, "NWConfigBox", nwConfigBox);
        Set(velvania, "MsgWindow", msgWindow);
        Set(velvania, "UI_QuitGameScript", quit);
        velvania.ShotTable = table;
        velvania.sprPSCBtn = sprPSCBtn;
        velvania.objRefLaser = refLaser;
        velvania.VelvaniaPluginScript = plugin;

        // ClubSelector lives on the club select window, so the club buttons' messages land on it.
        ClubSelector selector = winClubSelector.AddComponent<ClubSelector>();
        Set(selector, "clubButton", clubSelectBtn);
        Set(selector, "clubName_txt", thisClub);
        selector.drawLines = drawLines;
        selector.objReferenceLaser = refLaser;
        selector.VelvaniaSensorScript = velvania;

        // DistanceConfigMgr is added before BtnManager_inGame, which is handed it.
        DistanceConfigMgr distance = distanceConfig.AddComponent<DistanceConfigMgr>();
        Set(distance, "winDistanceConfig", winDistance);

        // Every button that targets the manager object delivers OnButtonPressed to this script.
        BtnManager_inGame buttons = manager.AddComponent<BtnManager_inGame>();
        buttons.objVelvania = sensor;
        buttons.winHWUpdate = hwUpgrade;
        buttons.winInformation = information;
        buttons.win_ClubSelector = winClubSelector;
        buttons.win_ClubFitting = winClubFitting;
        Set(buttons, "DistanceConfigScript", distance);
        Set(buttons, "VelvaniaSensorScript", velvania);
        Set(buttons, "UI_QuitGameScript", quit);
        buttons.btn_ClubFitting = fittingBtn;
        buttons.btn_DelLastShot = delLastBtn;
        buttons.btn_ClubSpec = clubSpecBtn;
        buttons.objReferenceLaser = refLaser;
        buttons.goClubSpec = clubSpec;
        buttons.obj_Register = register;

        // HWUpgrade gets the upgrade window and its progress bar, while its own object is the
        // holder passed to VelvaniaSensor and BtnManager_inGame.
        HWUpgrade upgrade = hwUpgrade.AddComponent<HWUpgrade>();
        Set(upgrade, "VelvaniaSensorScript", velvania);
        Set(upgrade, "winHardWareUpdate", winHWUpgrade);
        Set(upgrade, "progressBar", progressBar);

        InformationPage info = information.AddComponent<InformationPage>();
        Set(info, "VelvaniaSensorScript", velvania);
        Set(info, "winInformation", winInformation);
        Set(info, "WifiSlider", wifiSlider);
        Set(info, "BatterySlider", batterySlider);
        Set(info, "batteryBG", batteryBG);
        Set(info, "sprPSCBtn", sprPSCBtn);

        // ModeSelector gets no fields; it only receives the mode buttons' messages.
        modeSelector.AddComponent<ModeSelector>();
        // Set works directly on the new component, since nothing else here keeps a reference to
        // it.
        Set(clubSpec.AddComponent<ClubSpec>(), "winClubSpec", winClubSpec);
        Set(nwConfigBox.AddComponent<UI_NWConfig>(), "lblChannel", lblChannel);
        UI_Register registration = register.AddComponent<UI_Register>();
        Set(registration, "winRegister", winRegister);
        Set(registration, "lblKey", lblKey);
        Set(registration, "lblResult", lblResult);
        // ClubFittingData is on the fitting window, so it receives ReturnBtn's second message.
        winClubFitting.AddComponent<ClubFittingData>();
        // TableTitleSetter is added last and sits on the title row template.
        title.AddComponent<TableTitleSetter>();
    }
}
