/*
 * Builds and maintains an NGUI table of shot data (ball and club speed, launch and side angle,
 * backspin, sidespin, carry, total, offline), grouped by club into a header row, a caption row
 * with units, one row per shot and an average row. Rows are instantiated from prefabs under names
 * such as "_2a", "_2b", "_2c.0003" and "_2c.1002.d_", and almost every later step finds rows again
 * by those names with GameObject.Find, so that naming scheme is what ties the methods together.
 * Per-group sums in the static AverageData back the average rows, and adding, deleting and unit
 * changes update sums and labels together. Deletes go through a confirm window opened by a long
 * press on a row or by a group delete button. Delayed coroutines then rebuild averages and later
 * groups once destroyed objects are gone.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the state of one table; shotCount, bAddHeader, strClubName, currentClubNameLbl,
/// bIsClubSpec and AverageData are static and so shared by every instance.
/// </summary>
public class addingRow : MonoBehaviour
{
    /// <summary>
    /// Prefabs for the caption, header, data and average rows; each is renamed just before
    /// NGUITools.AddChild, so the instance carries that name plus Unity's "(Clone)" suffix, which
    /// every lookup in this class relies on.
    /// </summary>
    public GameObject Title;
    public GameObject Club;
    public GameObject data;
    public GameObject average;
    public GameObject button;

    /// <summary>
    /// Set by the static ResetClubName, which cannot call instance methods; Update picks it up on
    /// the next frame and opens a new group.
    /// </summary>
    public static bool bAddHeader { get; set; }
    /// <summary>
    /// When true, each new shot's club speed is sent to goClubSpec, and removing the last row of
    /// the current group may report its club speed back.
    /// </summary>
    public static bool bIsClubSpec = false;

    /// <summary>
    /// True while a data or average row button is held; Update turns a hold longer than 0.4 s into
    /// the single-row delete confirmation.
    /// </summary>
    public bool bIsButtonPressed { get; set; }

    /// <summary>
    /// Name of the pressed row without its "(Clone)" suffix, e.g. "_2c.0003"; ReArrangeData and
    /// ReArrangeAverage parse the group and row number from it.
    /// </summary>
    string RowToDelete;
    GameObject table;

    public GameObject btnAvrg;
    public GameObject btnDelAll;

    public GameObject ConfirmWin;
    public GameObject winClubFitting;
    public GameObject btnDelLast;

    public GameObject btnDelAll_Main;

    /// <summary>
    /// Label of the current group's header, kept so ResetClubName can rename a group that has no
    /// shots yet.
    /// </summary>
    public static UILabel currentClubNameLbl { get; set; }

    public GameObject Velvania;

    public float winPosY { get; set; }

    public float fBallSpeed { get; set; }
    public float fClubSpeed { get; set; }
    public float fLaunchAngle { get; set; }
    public float fSideAngle { get; set; }
    public float fBackSpin { get; set; }
    public float fSideSpin { get; set; }
    public float fCarry { get; set; }
    public float fTotal { get; set; }
    public float fOffline { get; set; }

    /// <summary>
    /// Running sums and hit counts per group, read and written as AverageData[N - 1] for group N;
    /// keeping sums rather than averages lets a delete subtract one shot's values.
    /// </summary>
    public static BetterList<ClubFittingData> AverageData = new BetterList<ClubFittingData>();

    public float fElapsed { get; set; }
    /// <summary>
    /// Number of the current, newest group, counted from 1; raised by AddClubName and used in every
    /// row name of that group.
    /// </summary>
    public int clubSelectTimes { get; set; }
    /// <summary>
    /// First group that MoveUpRowByOne rebuilds; set to one past the group a delete touched.
    /// </summary>
    public int clubToMoveUp { get; set; }

    public GameObject goClubSpec;

    /// <summary>
    /// Highest row number used for the current group's data rows. A long-press delete does not
    /// lower it; only DeleteLastShot and group resets do.
    /// </summary>
    public static int shotCount { get; set; }
    /// <summary>
    /// Group chosen from its header's delete button; 0 means the whole table when the confirm
    /// window is accepted.
    /// </summary>
    public int clubNoToDelete { get; set; }
    public bool bDeleteAll { get; set; }
    public bool bDeleteLastShot { get; set; }

    public static string strClubName { get; set; }

    /// <summary>
    /// Invoked at the end of DeleteAllData and set through SetCallback; invoking it while unset
    /// throws a NullReferenceException.
    /// </summary>
    private System.Action OnShotTableReset;

    #region
    //-----------------------------------------------------
    // Data Unit
    //-----------------------------------------------------
    VelvaniaSensor.BALLSPEEDUNIT CurrentSpeedUnit;
    /// <summary>
    /// Together with CurrentSpeedUnit, the units the table text is in right now; both start at
    /// their default values and change only at the end of OnDataUnitChanged.
    /// </summary>
    bool IsMeter;

    public float fBallSpeed4Del { get; set; }
    public float fClubSpeed4Del { get; set; }
    public float fLaunchAngle4Del { get; set; }
    public float fSideAngle4Del { get; set; }
    public float fBackSpin4Del { get; set; }
    public float fSideSpin4Del { get; set; }
    public float fCarry4Del { get; set; }
    public float fTotal4Del { get; set; }
    public float fOffline4Del { get; set; }
    public int nHitCount4Del { get; set; }
    //-----------------------------------------------------
    #endregion

    // Use this for initialization
    void Start()
    {
        shotCount = 0;
        clubSelectTimes = 0;
        // Every row is parented to the object named "Table", found once here; all AddChild and
        // Reposition calls go through it.
        table = GameObject.Find("Table");
        // Opens group 1 directly, then clears bAddHeader so Update does not add a second group on
        // its first frame.
        AddClubName();
        AddCaption();
        bAddHeader = false;

        ShowConfirmToDeleteWindow(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Handled here because ResetClubName is static; the flag is cleared first so each request
        // adds exactly one group.
        if (bAddHeader)
        {
            bAddHeader = false;

            AddClubName();
            AddCaption();
        }

        // The timer runs only while a button is held; OnPress resets it on release, so letting go
        // before 0.4 s cancels the delete.
        if (bIsButtonPressed)
            fElapsed += Time.deltaTime;

        if ((bIsButtonPressed) && (fElapsed > 0.4f))
        {
            bIsButtonPressed = false;
            fElapsed = 0;

            // Opens the window with deleteAll false, so accepting it deletes only the row named in
            // RowToDelete.
            ShowConfirmToDeleteWindow(true);
        }
    }

    /// <summary>
    /// Adds header, caption and data instances under whatever names the prefabs carry at that
    /// moment, fills no labels, hooks no buttons, and repositions the table.
    /// </summary>
    private void AddRow(int posX, int posY)
    {
        //---------
        NGUITools.AddChild(table, Club).transform.localScale = Vector3.one;

        //----------
        GameObject newTitle = NGUITools.AddChild(table, Title);
        newTitle.transform.localScale = Vector3.one;
        newTitle.transform.localPosition = new Vector3(newTitle.transform.localPosition.x,
                                                                newTitle.transform.localPosition.y, -16);
        //----------
        GameObject newData = NGUITools.AddChild(table, data);
        newData.transform.localScale = Vector3.one;
        newData.transform.localPosition = new Vector3(newData.transform.localPosition.x, 100, -16);

        //----------
        table.GetComponent<UITable>().Reposition();
    }

    void ResetShotCount()
    {
        shotCount = 0;
    }

    void AddClubName()
    {
        GameObject newRow;

        // Opens the next group; its number appears in every row name of the group and, minus one,
        // is its AverageData index.
        clubSelectTimes++;
        // Zeroes the per-shot float properties; methods below use locals of the same names, which
        // do not touch these.
        fBallSpeed = fClubSpeed = fLaunchAngle = fSideAngle = fBackSpin = fSideSpin = fCarry = fTotal = fOffline = 0f;

        // Example: the third group's header becomes "_3a(Clone)", the name DeleteSelectedClubData,
        // DeleteAllData and MoveUpRow_ClubAndTitle look up.
        Club.name = "_" + clubSelectTimes + "a";
        newRow = NGUITools.AddChild(table, Club);

        var club_name_label = newRow.GetComponentsInChildren<UILabel>();
        club_name_label[0].text = strClubName;
        // Kept so ResetClubName can rename this header while the group is still empty.
        currentClubNameLbl = club_name_label[0];
        newRow.transform.localScale = Vector3.one;
        newRow.transform.localPosition = new Vector3(newRow.transform.localPosition.x,
                                                        newRow.transform.localPosition.y, -16);

        // The new header's delete button still has the prefab name "delAll"; renaming it to e.g.
        // "_3" keeps the next Find from returning it again and lets OnButtonPressed parse the
        // group number from the name.
        GameObject btnDelAll = GameObject.Find("delAll");
        btnDelAll.name = "_" + clubSelectTimes;
        UIEventListener.Get(btnDelAll).onClick += OnButtonPressed;

        table.GetComponent<UITable>().Reposition();

        // One entry per call, so AverageData[clubSelectTimes - 1] exists before the first shot of
        // the group sums into it.
        AverageData.Add(new ClubFittingData(clubSelectTimes));
    }

    void AddCaption()
    {
        Title.name = "_" + clubSelectTimes + "b";
        GameObject newRow = NGUITools.AddChild(table, Title);
        // Fills the unit text from the sensor's current setting.
        SetDataUnit(newRow);
        newRow.transform.localScale = Vector3.one;
        newRow.transform.localPosition = new Vector3(newRow.transform.localPosition.x,
                                                                newRow.transform.localPosition.y, -16);
        table.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Expects at least nine values in arrData, in this order: ball speed, club speed, launch
    /// angle, side angle, backspin, sidespin, carry, total, offline.
    /// </summary>
    public void AddShotData(float[] arrData)
    {
        // The new values are in the current units, so rows, averages and sums are brought to them
        // first.
        OnDataUnitChanged();

        // Row numbers continue from the highest used; after a long-press delete this leaves a gap,
        // e.g. rows 0001 and 0002 remain and the next shot becomes 0004.
        shotCount++;
        data.name = "_" + clubSelectTimes + "c." + shotCount.ToString("0000");
        GameObject newRow = NGUITools.AddChild(table, data);

        var data_label = newRow.GetComponentsInChildren<UILabel>();

        data_label[0].text = shotCount.ToString();

        float ballSpeed = arrData[0];
        data_label[1].text = ballSpeed.ToString("0.0");

        float clubSpeed = arrData[1];
        data_label[2].text = clubSpeed.ToString("0.0");

        float launchAngle = arrData[2];
        data_label[3].text = launchAngle.ToString("0.0");

        float sideAngle = arrData[3];
        data_label[4].text = sideAngle.ToString("0.0");

        float backSpin = arrData[4];
        // Backspin is shown with no decimals and the rest with one; later deletes and unit changes
        // parse these rounded strings back.
        data_label[5].text = backSpin.ToString("0");

        float sideSpin = arrData[5];
        data_label[6].text = sideSpin.ToString("0.0");

        float carry = arrData[6];
        data_label[7].text = carry.ToString("0.0");

        float total = arrData[7];
        data_label[8].text = total.ToString("0.0");

        float offline = arrData[8];
        data_label[9].text = offline.ToString("0.0");
        newRow.transform.localScale = Vector3.one;
        newRow.transform.localPosition = new Vector3(newRow.transform.localPosition.x,
                                                                newRow.transform.localPosition.y, -16);

        // The new row's button is the only object still named "button"; renaming it, e.g. to
        // "button2_4", keeps later lookups from finding it, and OnPress starts the long-press
        // timer.
        GameObject btn = GameObject.Find("button");
        btn.name = "button" + clubSelectTimes + "_" + shotCount;
        UIEventListener.Get(btn).onPress += OnPress;


        // AddAverage divides these sums by nHitCount to fill the average row.
        AverageData[(clubSelectTimes - 1)].fBallSpeed += ballSpeed;
        AverageData[(clubSelectTimes - 1)].fClubSpeed += clubSpeed;
        AverageData[(clubSelectTimes - 1)].fLaunchAngle += launchAngle;
        AverageData[(clubSelectTimes - 1)].fSideAngle += sideAngle;
        AverageData[(clubSelectTimes - 1)].fBackSpin += backSpin;
        AverageData[(clubSelectTimes - 1)].fSideSpin += sideSpin;
        AverageData[(clubSelectTimes - 1)].fCarry += carry;
        AverageData[(clubSelectTimes - 1)].fTotal += total;
        AverageData[(clubSelectTimes - 1)].fOffline += offline;
        AverageData[(clubSelectTimes - 1)].nHitCount += 1;
        // nLastHitNo only grows here and is lowered only when the current group is deleted with all
        // its rows. Loops use it as the highest row number ever used in the group and skip the gaps.
        AverageData[(clubSelectTimes - 1)].nLastHitNo += 1;

        // Rebuilds this group's average row from the updated sums.
        AddAverage(shotCount);

        if (bIsClubSpec)
            goClubSpec.SendMessage("ProcessClubSpec", clubSpeed);
    }

    /// <summary>
    /// Replaces a group's average row with a fresh instance showing sum / nHitCount for each
    /// column; clubNo 0 means the current group. Example: group 2's row is named "_2c.1002.d_", so
    /// it shares the "_2c." prefix with that group's data rows.
    /// </summary>
    void AddAverage(int no, int clubNo = 0)
    {
        if (clubNo == 0)
            average.name = "_" + clubSelectTimes + "c." + (clubSelectTimes + 1000).ToString("0000") + ".d_";
        else
            average.name = "_" + clubNo + "c." + (clubNo + 1000).ToString("0000") + ".d_";

        // The previous instance is found by its clone name and destroyed before the replacement is
        // added.
        GameObject isExist = GameObject.Find(average.name + "(Clone)");
        if (isExist)
        {
            NGUITools.Destroy(isExist);
        }

        GameObject newRow = NGUITools.AddChild(table, average);
        // Finds the new row's button by its prefab name and renames it to the row's name so the
        // next Find reaches the next fresh one; a long press on it makes RowToDelete the average
        // row's name.
        GameObject btnAvrg = GameObject.Find("avrgBtn");
        btnAvrg.name = average.name;
        UIEventListener.Get(btnAvrg).onPress += OnPress;

        var average_label = newRow.GetComponentsInChildren<UILabel>();

        int clubNumber = clubNo == 0 ? clubSelectTimes : clubNo;

        int hitCount = AverageData[(clubNumber - 1)].nHitCount;

        Debug.LogError("Adding Average********    Total: " + (AverageData[(clubNumber - 1)].fBallSpeed / hitCount).ToString("0.0") + "  Hit Count:  " + hitCount);
        average_label[0].text = "Total";
        // With no hits every column shows "0.0"; example: ball speeds 150 and 160 sum to 310 with
        // two hits, giving "155.0".
        average_label[1].text = (hitCount == 0) ? "0.0" : (AverageData[(clubNumber - 1)].fBallSpeed / hitCount).ToString("0.0");
        average_label[2].text = (hitCount == 0) ? "0.0" : (AverageData[(clubNumber - 1)].fClubSpeed / hitCount).ToString("0.0");
        average_label[3].text = (hitCount == 0) ? "0.0" : (AverageData[(clubNumber - 1)].fLaunchAngle / hitCount).ToString("0.0");
        average_label[4].text = (hitCount == 0) ? "0.0" : (AverageData[(clubNumber - 1)].fSideAngle / hitCount).ToString("0.0");
        average_label[5].text = (hitCount == 0) ? "0.0" : (AverageData[(clubNumber - 1)].fBackSpin / hitCount).ToString("0");
        average_label[6].text = (hitCount == 0) ? "0.0" : (AverageData[(clubNumber - 1)].fSideSpin / hitCount).ToString("0.0");
        average_label[7].text = (hitCount == 0) ? "0.0" : (AverageData[(clubNumber - 1)].fCarry / hitCount).ToString("0.0");
        average_label[8].text = (hitCount == 0) ? "0.0" : (AverageData[(clubNumber - 1)].fTotal / hitCount).ToString("0.0");
        average_label[9].text = (hitCount == 0) ? "0.0" : (AverageData[(clubNumber - 1)].fOffline / hitCount).ToString("0.0");

        table.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Writes unit text into a caption row: labels 1 and 3 get the speed unit, labels 13, 15 and 17
    /// the distance unit, so the caption prefab needs at least 18 labels in that child order. A
    /// speed unit other than the three listed leaves labels 1 and 3 as they were.
    /// </summary>
    public static void SetDataUnit(GameObject go)
    {
        var caption_label = go.GetComponentsInChildren<UILabel>();

        if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPS)
        {
            caption_label[1].text = "MPS";
            caption_label[3].text = "MPS";
        }
        else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
        {
            caption_label[1].text = "MPH";
            caption_label[3].text = "MPH";
        }
        else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
        {
            caption_label[1].text = "KPH";
            caption_label[3].text = "KPH";
        }

        if (VelvaniaSensor.MeterInCarry)
        {
            caption_label[13].text = "Meter";
            caption_label[15].text = "Meter";
            caption_label[17].text = "Meter";
        }
        else
        {
            caption_label[13].text = "YDS";
            caption_label[15].text = "YDS";
            caption_label[17].text = "YDS";
        }
    }

    /// <summary>
    /// Called with the newly chosen club. While the current group has no shots and its header label
    /// has text, the header is just renamed; otherwise shotCount is cleared and Update opens a new
    /// group on the next frame, which takes its name from strClubName.
    /// </summary>
    public static void ResetClubName(string clubName)
    {
        strClubName = clubName;
        if(shotCount == 0)
        {
            if (currentClubNameLbl.text != null)
            {
                currentClubNameLbl.text = clubName;
                return;
            }
        }

        shotCount = 0;
        bAddHeader = true;        
    }

    #region
    //------------------------------------------------------------------
    void OnButtonPressed(GameObject sender)
    {
        // DelOKBtn accepts the confirm window; bDeleteAll and clubNoToDelete, stored when the
        // window opened, choose between one group, the whole table or one row.
        if (sender.name == "DelOKBtn")
        {            
            if (bDeleteAll)
            {
                if (clubNoToDelete > 0)
                {
                    DeleteSelectedClubData(clubNoToDelete);
                }
                else
                {
                    // After the table is wiped, numbering restarts so the fresh header becomes
                    // group 1 again.
                    DeleteAllData();
                    shotCount = 0;
                    clubSelectTimes = 0;
                    AddClubName();
                    AddCaption();
                    bAddHeader = false;

                    // Sends ResetShotData to Velvania and the objects above it.
                    Velvania.SendMessageUpwards("ResetShotData");
                }
            }
            else
            {
                // ReArrangeData runs now and sets clubToMoveUp; the two coroutines run after their
                // short waits, once the destroyed row is gone, to rebuild the average and the
                // later groups.
                ReArrangeData();

                StartCoroutine(ReArrangeAverage());

                StartCoroutine(MoveUpRowByOne());
            }

            ShowConfirmToDeleteWindow(false);
        } 
        else if (sender.name == "DelCancelBtn")
        {
            ShowConfirmToDeleteWindow(false);
        } 
        else if (sender.name == "delAllBtn")
        {
            DeleteAllShot();
        }
        else if (sender.name == "_01")
        {
            // "_01", "_04" and "_03" add a header, a caption or a generated test shot.
            AddClubName();
            shotCount = 0;
        }
        else if (sender.name == "_04")
        {
            AddCaption();
        }
        else if (sender.name == "_03")
        {
            // Values grow with shotCount; e.g. at shotCount 2: ball speed 120, club speed 104,
            // carry 213.4, while offline stays -10.2.
            float[] arrData = { 110 + shotCount * 5, 100 + shotCount * 2, 16 + shotCount * 10, 10 + shotCount * 5,
                            2000 + shotCount * 5, 200 + shotCount * 15, 201.4f + shotCount * 6, 220 + shotCount * 2, -10.2f};
            AddShotData(arrData);
        }
        else
        {
            // Remaining senders are group delete buttons named "_N"; e.g. "_3" gives
            // clubNoToDelete 3. int.Parse throws FormatException when the rest of the name is not
            // an integer.
            var strBtnName = sender.name;
            clubNoToDelete = int.Parse(strBtnName.Substring(1, strBtnName.Length - 1));
            var prefix = strBtnName.Substring(0, 1);
            if (prefix == "_" && clubNoToDelete > 0)
            {
                ShowConfirmToDeleteWindow(true, true);
            }
        }
    }

    void OnPress(GameObject sender, bool isPressed)
    {
        // The pressed button sits inside its row, so the parent's name identifies the row;
        // "_2c.0003(Clone)" becomes "_2c.0003".
        GameObject parent = sender.transform.parent.gameObject;

        bIsButtonPressed = isPressed;

        if (isPressed)
        {
            string[] names = parent.name.Split(new char[] { '(' });

            RowToDelete = names[0];
        }
        else
            fElapsed = 0f;
    }

    /// <summary>
    /// Deletes one row by shifting the text of every later existing row of its group up one slot
    /// and destroying the last existing row, so row names stay where they are while their contents
    /// move. Example: rows 0001 to 0004, delete 0002: 0003's text goes into 0002, 0004's into 0003,
    /// then 0004 is destroyed and row 0002's original values are subtracted from the sums.
    /// </summary>
    void ReArrangeData()
    {
        // "_2c.0003" splits into "_2c" and "0003"; dropping the "c" gives group 2 and row 3.
        string[] strRowToDelete = RowToDelete.Split(new char[] { '.' });
        string strClub = strRowToDelete[0];

        strClub = strClub.Substring(0, strClub.Length - 1);
        var strToDelete = strClub + "c";
        int clubToDelete_No = int.Parse(strClub.Substring(1, strClub.Length - 1));
        int rowToDelete_No = int.Parse(strRowToDelete[1]);

        float ballSpeed = 0, clubSpeed = 0, launchAngle = 0, sideAngle = 0, backSpin = 0, sideSpin = 0, carry = 0, total = 0, offline = 0;

        int lastHitNo = AverageData[(clubToDelete_No - 1)].nLastHitNo;
        // MoveUpRowByOne later rebuilds the groups from here up to the current one.
        clubToMoveUp = clubToDelete_No + 1;

        // A row number above nLastHitNo makes this loop do nothing, which is the case when
        // RowToDelete names an average row.
        for (int i = rowToDelete_No; i <= lastHitNo; i++)
        {
            int j = i + 1;
            GameObject curr = GameObject.Find(strToDelete + "." + i.ToString("0000") + "(Clone)");
            if (curr == null)
                continue;

            var curr_label = curr.GetComponentsInChildren<UILabel>();
            // Only the deleted row's values are kept, for subtracting; they come from the rounded
            // label text.
            if (rowToDelete_No == i)
            {
                ballSpeed = float.Parse(curr_label[1].text);
                clubSpeed = float.Parse(curr_label[2].text);
                launchAngle = float.Parse(curr_label[3].text);
                sideAngle = float.Parse(curr_label[4].text);
                backSpin = float.Parse(curr_label[5].text);
                sideSpin = float.Parse(curr_label[6].text);
                carry = float.Parse(curr_label[7].text);
                total = float.Parse(curr_label[8].text);
                offline = float.Parse(curr_label[9].text);
            }

            // Looks for the next existing row after i, skipping gaps from earlier deletes.
            // Reaching lastHitNo + 1 without one means curr is the last row, so it is removed.
            for (int k = j; k <= lastHitNo + 1; k++)
            {
                GameObject next = GameObject.Find(strToDelete + "." + k.ToString("0000") + "(Clone)");
                if (next == null)
                {
                    // 마지막이면 저장된 수를 지우고 나머지 데이터도 지운다
                    if (k == (lastHitNo + 1))
                    {
                        // Holds the last row's own shot number, read before the row is destroyed,
                        // when club fitting is on for the current group.
                        int clubNo = 0;
                        // Club Fitting에 적용되어 있다면 Club#의 카운트를 가져온다.
                        if ((bIsClubSpec) && (clubSelectTimes == clubToDelete_No))
                            clubNo = int.Parse(curr_label[0].text);

                        // Destroy takes effect at the end of the frame; the coroutines started by
                        // the callers wait 0.2 s or more, so their lookups no longer find this
                        // row.
                        NGUITools.Destroy(curr);                        

                        // 저장된 AverageData에서도 빼준다
                        AverageData[(clubToDelete_No - 1)].fBallSpeed -= ballSpeed;
                        AverageData[(clubToDelete_No - 1)].fClubSpeed -= clubSpeed;
                        AverageData[(clubToDelete_No - 1)].fLaunchAngle -= launchAngle;
                        AverageData[(clubToDelete_No - 1)].fSideAngle -= sideAngle;
                        AverageData[(clubToDelete_No - 1)].fBackSpin -= backSpin;
                        AverageData[(clubToDelete_No - 1)].fSideSpin -= sideSpin;
                        AverageData[(clubToDelete_No - 1)].fCarry -= carry;
                        AverageData[(clubToDelete_No - 1)].fTotal -= total;
                        AverageData[(clubToDelete_No - 1)].fOffline -= offline;
                        // nLastHitNo is left unchanged, so the freed number becomes a gap that
                        // later loops skip.
                        AverageData[(clubToDelete_No - 1)].nHitCount -= 1;

                        // ClubFitting에 적용되어 있다면 clubSpeed를 보내준다.
                        if ((bIsClubSpec) && (clubSelectTimes == clubToDelete_No))
                        {
                            if (clubNo > ClubSpec.nPopUpCount * ClubSpec.nIntervalToShow)
                                goClubSpec.SendMessage("OnShotDataDeleted", clubSpeed);
                        }

                        return;
                    }

                    // A missing row below lastHitNo + 1 is a gap, so the search goes on.
                    continue;
                }
                var next_label = next.GetComponentsInChildren<UILabel>();
                // Copies the next row's text, shot number included, so each shot keeps the number
                // it was given.
                curr_label[0].text = next_label[0].text;
                curr_label[1].text = next_label[1].text;
                curr_label[2].text = next_label[2].text;
                curr_label[3].text = next_label[3].text;
                curr_label[4].text = next_label[4].text;
                curr_label[5].text = next_label[5].text;
                curr_label[6].text = next_label[6].text;
                curr_label[7].text = next_label[7].text;
                curr_label[8].text = next_label[8].text;
                curr_label[9].text = next_label[9].text;

                // Only the nearest existing row is copied; the outer loop then moves on to the
                // next slot.
                break;
            }
        }
    }

    /// <summary>
    /// Removes one group after confirmation. For an older group the header, caption, data and
    /// average rows are destroyed, but its AverageData entry stays, so the number is not reused and
    /// later loops just find no rows. The current group keeps its header and caption, shows an
    /// all-zero average, and has its sums, shotCount and nLastHitNo cleared so the next shot starts
    /// at 0001.
    /// </summary>
    public void DeleteSelectedClubData(int clubNo)
    {
        int lastHitNo = AverageData[(clubNo - 1)].nLastHitNo;
        clubToMoveUp = clubNo + 1;

        GameObject title = GameObject.Find("_" + clubNo + "a(Clone)");
        if((title != null) && (clubSelectTimes != clubNo))
            NGUITools.Destroy(title);

        GameObject caption = GameObject.Find("_" + clubNo + "b(Clone)");
        if((caption != null) && (clubSelectTimes != clubNo))
            NGUITools.Destroy(caption);

        // Numbers 1 to nLastHitNo are tried, so gaps left by earlier deletes are skipped.
        for (int i = 0; i < lastHitNo; i++)
        {
            GameObject curr = GameObject.Find("_" + clubNo + "c." + (i + 1).ToString("0000") + "(Clone)");
            if (curr != null)
                NGUITools.Destroy(curr);
        }

        GameObject avrg = GameObject.Find("_" + clubNo + "c." + (clubNo + 1000).ToString("0000") + ".d_(Clone)");        
        if (avrg != null)
        {
            if (clubSelectTimes == clubNo)
            {
                // Zeroing the count first makes AddAverage show "0.0" in every column;
                // ResetAverage clears the sums below.
                AverageData[(clubNo - 1)].nHitCount = 0;
                AddAverage(2, clubNo);
            }
            else
                NGUITools.Destroy(avrg);
        }

        clubToMoveUp = clubNo + 1;
        // Rebuilds every later group after a short wait.
        StartCoroutine(MoveUpRowByOne());

        if (clubSelectTimes == clubNo)
        {
            ResetAverage(clubNo);
            shotCount = 0;
            AverageData[(clubNo - 1)].nLastHitNo = 0;

            // Tells goClubSpec the current group's data was reset.
            goClubSpec.SendMessage("OnShotDataReset");            
        }
    }

    /// <summary>
    /// Clears one group's sums and hit count; nLastHitNo is kept, and DeleteSelectedClubData clears
    /// it itself for the current group.
    /// </summary>
    void ResetAverage(int clubNo)
    {
        StartCoroutine(WaitForSec(0.22f));

        AverageData[(clubNo - 1)].nHitCount = 0;
        AverageData[(clubNo - 1)].fBallSpeed = 0;
        AverageData[(clubNo - 1)].fClubSpeed = 0;
        AverageData[(clubNo - 1)].fLaunchAngle = 0;
        AverageData[(clubNo - 1)].fSideAngle = 0;
        AverageData[(clubNo - 1)].fBackSpin = 0;
        AverageData[(clubNo - 1)].fSideSpin = 0;
        AverageData[(clubNo - 1)].fCarry = 0;
        AverageData[(clubNo - 1)].fTotal = 0;
        AverageData[(clubNo - 1)].fOffline = 0;
    }

    /// <summary>
    /// Destroys the rows of every group, then clears all sums and notifies goClubSpec and the
    /// OnShotTableReset callback.
    /// </summary>
    void DeleteAllData()
    {
        int clubNo = 0;

        for (int i = 0; i < AverageData.size; i++)
        {
            clubNo = i + 1;

            GameObject title = GameObject.Find("_" + clubNo + "a(Clone)");
            // A group whose header is gone, as after DeleteSelectedClubData on an older group, is
            // skipped.
            if (title == null)
                continue;

            NGUITools.Destroy(title);

            GameObject caption = GameObject.Find("_" + clubNo + "b(Clone)");
            if (caption != null)
                NGUITools.Destroy(caption);

            int lastHitNo = AverageData[(clubNo - 1)].nLastHitNo;
            for (int j = 0; j < lastHitNo; j++)
            {
                GameObject curr = GameObject.Find("_" + clubNo + "c." + (j + 1).ToString("0000") + "(Clone)");
                if (curr != null)
                    NGUITools.Destroy(curr);
            }

            GameObject avrg = GameObject.Find("_" + clubNo + "c." + (clubNo + 1000).ToString("0000") + ".d_(Clone)");
            if (avrg != null)
                NGUITools.Destroy(avrg);
        }

        // Sums are cleared in a second pass over every entry, including the skipped groups.
        for (int i = 0; i < AverageData.size; i++)
        {
            clubNo = i + 1;
            ResetAverage(clubNo);
        }

        goClubSpec.SendMessage("OnShotDataReset");

        OnShotTableReset();
    }

    /// <summary>
    /// Deletes the newest row of the current group directly, without the confirm window.
    /// </summary>
    public void DeleteLastShot()
    {
        // A long-press delete moves the later rows up and leaves no row under the last shot
        // number, so the newest row still in the table is looked for.
        while (shotCount > 0 && GameObject.Find("_" + clubSelectTimes + "c." + shotCount.ToString("0000") + "(Clone)") == null)
            shotCount--;

        if (shotCount <= 0)
            return;

        // ReArrangeData then finds no later row and destroys this one, subtracting its values from
        // the sums.
        RowToDelete = "_" + clubSelectTimes + "c." + shotCount.ToString("0000");

        ReArrangeData();

        // At row number 1 no other row is left in the group, so its average row is removed rather
        // than showing zeros.
        if (shotCount == 1)
        {
            GameObject avg = GameObject.Find("_" + clubSelectTimes + "c." + (clubSelectTimes + 1000).ToString("0000") + ".d_(Clone)");
            if (avg != null)
                NGUITools.Destroy(avg);
        }
        else
            StartCoroutine(ReArrangeAverage());        

        // Lowering shotCount lets the next shot reuse this number; nLastHitNo still grows on that
        // shot, which only widens the range later loops scan.
        shotCount--;
    }

    /// <summary>
    /// Opens the confirm window for the whole table; clubNoToDelete 0 sends DelOKBtn into the
    /// DeleteAllData branch. Returns with no window only while both counters are zero.
    /// </summary>
    public void DeleteAllShot()
    {
        if ((clubSelectTimes == 0) && (shotCount == 0))
            return;

        clubNoToDelete = 0;

        ShowConfirmToDeleteWindow(true, true);        
    }

    /// <summary>
    /// Waits 0.21 s, then rebuilds each group from clubToMoveUp to the current one; clubToMoveUp is
    /// read after the wait, so a delete during that time changes the range.
    /// </summary>
    public IEnumerator MoveUpRowByOne()
    {    
        yield return new WaitForSeconds(0.21f);

        for (int clubNo = clubToMoveUp; clubNo <= clubSelectTimes; clubNo++)
        {
            MoveUpRow_ClubAndTitle(clubNo);
            MoveUpRow_Data(clubNo);            
        }        
    }

    /// <summary>
    /// Replaces a group's header, and its caption if present, with fresh instances under the same
    /// names, carrying the club name over. Returns false, touching nothing, when the header is
    /// missing; MoveUpRowByOne ignores the result and still calls MoveUpRow_Data.
    /// </summary>
    public bool MoveUpRow_ClubAndTitle(int clubNo)
    {
        GameObject title = GameObject.Find("_" + clubNo + "a(Clone)");
        if (title == null)
            return false;

        string strClub = title.GetComponentsInChildren<UILabel>()[0].text;
        NGUITools.Destroy(title);        

        Club.name = "_" + clubNo + "a";
        GameObject newRow = NGUITools.AddChild(table, Club);

        newRow.GetComponentsInChildren<UILabel>()[0].text = strClub;

        newRow.transform.localScale = Vector3.one;
        newRow.transform.localPosition = new Vector3(newRow.transform.localPosition.x,
                                                        newRow.transform.localPosition.y, -16);

        GameObject caption = GameObject.Find("_" + clubNo + "b(Clone)");
        if(caption != null)
        {
            NGUITools.Destroy(caption);

            //----------
            Title.name = "_" + clubNo + "b";
            GameObject newCaption = NGUITools.AddChild(table, Title);
            newCaption.transform.localScale = Vector3.one;
            newCaption.transform.localPosition = new Vector3(newRow.transform.localPosition.x,
                                                            newRow.transform.localPosition.y, -16);
        }

        // Renames and hooks the new header's delete button the same way AddClubName does.
        GameObject btnDelAll = GameObject.Find("delAll");
        if (btnDelAll != null)
        {
            btnDelAll.name = "_" + clubNo;
            UIEventListener.Get(btnDelAll).onClick += OnButtonPressed;
        }

        return true;
    }

    /// <summary>
    /// Replaces every existing data row of a group, and its average row, with fresh instances under
    /// the same names and label text; the new row buttons are renamed and hooked to OnPress as in
    /// AddShotData.
    /// </summary>
    public void MoveUpRow_Data(int clubNo)
    {
        int lastHitNo = AverageData[(clubNo - 1)].nLastHitNo;

        for (int i = 0; i < lastHitNo; i++)
        {
            int no = i + 1;

            GameObject curr = GameObject.Find("_" + clubNo + "c." + no.ToString("0000") + "(Clone)");
            if (curr == null)
                continue;

            // The labels are read before the row is destroyed and used afterwards; Destroy waits
            // for the end of the frame, so their text is still there.
            var curr_label = curr.GetComponentsInChildren<UILabel>();
            NGUITools.Destroy(curr);

            data.name = "_" + clubNo + "c." + no.ToString("0000");
            GameObject newRow = NGUITools.AddChild(table, data);

            var data_label = newRow.GetComponentsInChildren<UILabel>();

            data_label[0].text = curr_label[0].text;
            data_label[1].text = curr_label[1].text;
            data_label[2].text = curr_label[2].text;
            data_label[3].text = curr_label[3].text;
            data_label[4].text = curr_label[4].text;
            data_label[5].text = curr_label[5].text;
            data_label[6].text = curr_label[6].text;
            data_label[7].text = curr_label[7].text;
            data_label[8].text = curr_label[8].text;
            data_label[9].text = curr_label[9].text;
            newRow.transform.localScale = Vector3.one;
            newRow.transform.localPosition = new Vector3(newRow.transform.localPosition.x,
                                                                    newRow.transform.localPosition.y, -16);

            GameObject btn = GameObject.Find("button");
            btn.name = "button" + clubNo + "_" + no;
            UIEventListener.Get(btn).onPress += OnPress;
            
        }

        var avrg_name = "_" + clubNo + "c." + (clubNo + 1000).ToString("0000") + ".d_";
        GameObject prevAvrg = GameObject.Find(avrg_name + "(Clone)");
        // A group with no average row, such as a deleted one, stops here without a Reposition.
        if (prevAvrg == null)
            return;

        var prevAvrg_label = prevAvrg.GetComponentsInChildren<UILabel>();
        NGUITools.Destroy(prevAvrg);

        average.name = avrg_name;
        GameObject newAvrg = NGUITools.AddChild(table, average);

        var average_label = newAvrg.GetComponentsInChildren<UILabel>();
        average_label[0].text = "Total";
        average_label[1].text = prevAvrg_label[1].text;
        average_label[2].text = prevAvrg_label[2].text;
        average_label[3].text = prevAvrg_label[3].text;
        average_label[4].text = prevAvrg_label[4].text;
        average_label[5].text = prevAvrg_label[5].text;
        average_label[6].text = prevAvrg_label[6].text;
        average_label[7].text = prevAvrg_label[7].text;
        average_label[8].text = prevAvrg_label[8].text;
        average_label[9].text = prevAvrg_label[9].text;

        var avrgBtn = GameObject.Find("avrgBtn");        
        avrgBtn.name = average.name;
        table.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Rebuilds the average row of the group named in RowToDelete after 0.2 s, once the destroyed
    /// row is gone. Example: "_2c.0003" gives "_2c", and Substring(1, length - 2) leaves "2".
    /// </summary>
    IEnumerator ReArrangeAverage()
    {
        yield return new WaitForSeconds(0.2f);

        string[] strRowToDelete = RowToDelete.Split(new char[] { '.' });
        string strClub = strRowToDelete[0];        

        strClub = strClub.Substring(1, strClub.Length - 2);

        int clubNo = int.Parse(strClub);
        AddAverage(2, clubNo);
    }

    /// <summary>
    /// Shows or hides the confirm window. On show, deleteAll is stored in bDeleteAll for the
    /// DelOKBtn branch and the message is chosen: DelClub for one group, DelAll for the whole
    /// table, DelOne for a single row. Hiding clears bDeleteLastShot.
    /// </summary>
    void ShowConfirmToDeleteWindow(bool bShow, bool deleteAll = false)
    {
        NGUITools.SetActive(ConfirmWin, bShow);

        if(bShow)
        {
            bDeleteAll = deleteAll;

            UILabel title = GameObject.Find("DelInfo").GetComponentInChildren<UILabel>();

            if (deleteAll)
            {
                if(clubNoToDelete > 0)
                    title.text = LocalizationText.GetText("DelClub");
                else
                    title.text = LocalizationText.GetText("DelAll");
            }
            else
            {
                if(bDeleteLastShot)
                    title.text = LocalizationText.GetText("DelOne");
                else
                    title.text = LocalizationText.GetText("DelOne");
            }
        }
        else
            bDeleteLastShot = false;
    }

    IEnumerator WaitForSec(float sec)
    {
        yield return new WaitForSeconds(sec);
    }

    #endregion

    /// <summary>
    /// Stores the action DeleteAllData invokes last; a second call replaces the first.
    /// </summary>
    public void SetCallback(System.Action cb)
    {
        OnShotTableReset = cb;
    }

    /// <summary>
    /// Converts every displayed speed and distance, including averages and their sums, from the
    /// units last shown to the current sensor setting. Values are parsed back from their
    /// one-decimal text, so each change also rounds them. With no unit changed, no row is visited.
    /// </summary>
    public void OnDataUnitChanged()
    {
        // The unit fields start at their defaults, so the first call converts whenever the sensor
        // setting differs from those; with no shots yet only the zero sums are scaled.
        if (CurrentSpeedUnit == VelvaniaSensor.eBallSpeedUnit && IsMeter == VelvaniaSensor.MeterInCarry)
            return;

        // These locals shadow the properties of the same names, so the properties are not changed
        // here.
        float fBallSpeed = 0, fClubSpeed = 0, fLaunchAngle = 0, fSideAngle = 0, fBackSpin = 0, fSideSpin = 0, fCarry = 0, fTotal = 0, fOffline = 0;

        // The group number is the index plus one, matching the row names.
        for (int clubNo = 0, total = AverageData.size; clubNo < total; clubNo++)
        {
            int lastHitNo = AverageData[clubNo].nLastHitNo;

            for (int i = 0; i < lastHitNo; i++)
            {
                string name = "_" + (clubNo+1) + "c." + (i + 1).ToString("0000") + "(Clone)";

                Debug.Log(">>>>>>>>>>>>>>  " + name);

                GameObject curr = GameObject.Find(name);
                if (curr == null)
                    continue;

                var curr_label = curr.GetComponentsInChildren<UILabel>();

                Debug.Log(">>>>>>>>>>>>>>  " + CurrentSpeedUnit + " ...... " + VelvaniaSensor.eBallSpeedUnit);

                // Example: 100.0 shown in MPH with the sensor now on KPH: 100 * 1.60934 = 160.934,
                // written as "160.9".
                if (CurrentSpeedUnit != VelvaniaSensor.eBallSpeedUnit)
                {
                    fClubSpeed = float.Parse(curr_label[2].text);
                    fBallSpeed = float.Parse(curr_label[1].text);

                    Debug.Log("before >>>>>>>>>>>>>>  [" + fBallSpeed + "] [" + fClubSpeed + "]");

                    ConvertSpeedData(ref fBallSpeed, ref fClubSpeed);

                    Debug.Log("after >>>>>>>>>>>>>>  [" + fBallSpeed + "] [" + fClubSpeed + "]");

                    curr_label[1].text = fBallSpeed.ToString("0.0");
                    curr_label[2].text = fClubSpeed.ToString("0.0");
                }

                // Yards become meters when meters are now on, and meters become yards otherwise;
                // e.g. 200.0 yds * 0.9144 = 182.88, shown as "182.9".
                if (IsMeter != VelvaniaSensor.MeterInCarry)
                {
                    fCarry = float.Parse(curr_label[7].text);
                    fTotal = float.Parse(curr_label[8].text);
                    fOffline = float.Parse(curr_label[9].text);

                    if (VelvaniaSensor.MeterInCarry)
                    {
                        fCarry *= 0.9144f;
                        fTotal *= 0.9144f;
                        fOffline *= 0.9144f;
                    }
                    else
                    {
                        fCarry *= 1.09361f;
                        fTotal *= 1.09361f;
                        fOffline *= 1.09361f;
                    }

                    curr_label[7].text = fCarry.ToString("0.0");
                    curr_label[8].text = fTotal.ToString("0.0");
                    curr_label[9].text = fOffline.ToString("0.0");
                }
            }

            // The sums behind the average row change units with the labels, so later deletes and
            // shots add and subtract values in the same units.
            if (CurrentSpeedUnit != VelvaniaSensor.eBallSpeedUnit)
            {
                // The sums are scaled as numbers, not through text, so they keep full precision.
                fBallSpeed = AverageData[clubNo].fBallSpeed;
                fClubSpeed = AverageData[clubNo].fClubSpeed;
                ConvertSpeedData(ref fBallSpeed, ref fClubSpeed);
                AverageData[clubNo].fBallSpeed = fBallSpeed;
                AverageData[clubNo].fClubSpeed = fClubSpeed;
            }

            if (IsMeter != VelvaniaSensor.MeterInCarry)
            {
                float factor = VelvaniaSensor.MeterInCarry ? 0.9144f : 1.09361f;
                AverageData[clubNo].fCarry *= factor;
                AverageData[clubNo].fTotal *= factor;
                AverageData[clubNo].fOffline *= factor;
            }

            // ToString() without a format gives the same four digits as "0000" here, e.g.
            // "_2c.1002.d_(Clone)".
            GameObject prevAvrg = GameObject.Find("_" + (clubNo + 1) + "c." + (1000 + (clubNo + 1)).ToString() + ".d_(Clone)");
            if (prevAvrg == null)
                continue;

            var prevAvrg_label = prevAvrg.GetComponentsInChildren<UILabel>();

            if (CurrentSpeedUnit != VelvaniaSensor.eBallSpeedUnit)
            {
                // The average row's text is converted on its own, not recomputed from the sums.
                fClubSpeed = float.Parse(prevAvrg_label[2].text);
                fBallSpeed = float.Parse(prevAvrg_label[1].text);

                ConvertSpeedData(ref fBallSpeed, ref fClubSpeed);

                prevAvrg_label[1].text = fBallSpeed.ToString("0.0");
                prevAvrg_label[2].text = fClubSpeed.ToString("0.0");
            }

            if (IsMeter != VelvaniaSensor.MeterInCarry)
            {
                fCarry = float.Parse(prevAvrg_label[7].text);
                fTotal = float.Parse(prevAvrg_label[8].text);
                fOffline = float.Parse(prevAvrg_label[9].text);

                if (VelvaniaSensor.MeterInCarry)
                {
                    fCarry *= 0.9144f;
                    fTotal *= 0.9144f;
                    fOffline *= 0.9144f;
                }
                else
                {
                    fCarry *= 1.09361f;
                    fTotal *= 1.09361f;
                    fOffline *= 1.09361f;
                }

                prevAvrg_label[7].text = fCarry.ToString("0.0");
                prevAvrg_label[8].text = fTotal.ToString("0.0");
                prevAvrg_label[9].text = fOffline.ToString("0.0");
            }
        }

        // Recording the new units last makes a second call with the same setting return at once.
        CurrentSpeedUnit = VelvaniaSensor.eBallSpeedUnit;
        IsMeter = VelvaniaSensor.MeterInCarry;
    }

    /// <summary>
    /// Scales two speeds from CurrentSpeedUnit to the sensor's unit. Callers use it only when the
    /// two differ, because each else branch assumes the one remaining unit: with equal units the
    /// values would still be scaled, e.g. MPS to MPS by 3.6. Any other CurrentSpeedUnit leaves both
    /// values unchanged.
    /// </summary>
    void ConvertSpeedData(ref float ballSpeed, ref float clubSpeed)
    {
        if (CurrentSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPS)
        {
            if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
            {
                // 1 m/s is 2.23694 mph, and 3.6 below converts m/s to km/h.
                ballSpeed *= 2.23694f;
                clubSpeed *= 2.23694f;
            }
            else
            {
                ballSpeed *= 3.6f;
                clubSpeed *= 3.6f;
            }
        }
        else if (CurrentSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
        {
            if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
            {
                // 1.60934 converts mph to km/h, and 0.44704 below converts mph to m/s.
                ballSpeed *= 1.60934f;
                clubSpeed *= 1.60934f;
            }
            else
            {
                ballSpeed *= 0.44704f;
                clubSpeed *= 0.44704f;
            }
        }
        else if (CurrentSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
        {
            if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPS)
            {
                // 0.277778 is 1 / 3.6, km/h to m/s; 0.621371 below converts km/h to mph.
                ballSpeed *= 0.277778f;
                clubSpeed *= 0.277778f;
            }
            else
            {
                ballSpeed *= 0.621371f;
                clubSpeed *= 0.621371f;
            }
        }
    }
}
