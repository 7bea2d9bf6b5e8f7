/*
 * Turns a text key into the interface string of the chosen language. Texts maps each key to a row
 * of four strings, laid out in the same order as Languages, and the shared nLanguage index picks
 * the entry of that row. SetLanguage moves nLanguage by looking up a language code, and
 * GetLanguage reads it back as a code. GetText reads the row entry at that index, so every GetText
 * after a SetLanguage follows the new language. The choice is one global setting for the whole
 * program, not kept per caller.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The interface texts in Korean, English, Japanese and Chinese. SetLanguage picks the column that
/// GetText reads; a key the table lacks is shown as it is.
/// </summary>
public static class LocalizationText
{
    /// <summary>
    /// The codes SetLanguage accepts and GetLanguage returns. Their order is the column order of
    /// every row in Texts: index 0 is KR, 1 EN, 2 JP and 3 CN. Reordering or adding a code without
    /// reordering or widening every row would make GetText read the wrong language or run past the
    /// row's end.
    /// </summary>
    static readonly string[] Languages = { "KR", "EN", "JP", "CN" };

    /// <summary>
    /// Built once, when the class is first used. Each row must hold four strings in column order; a
    /// shorter row throws IndexOutOfRangeException in GetText for the languages it lacks. The
    /// initializer adds keys one by one, so a duplicate key throws during type initialization and
    /// then no text can be read at all. Keys match case-sensitively, so "center" does not find
    /// "Center".
    /// </summary>
    static readonly Dictionary<string, string[]> Texts = new Dictionary<string, string[]>
    {
        //                         KR                        EN                     JP                      CN
        { "APConfig",        new[] { "AP 설정",               "AP Config",           "AP設定",               "AP设置" } },
        { "Center",          new[] { "센터",                  "CENTER",              "センター",             "中间" } },
        { "DRAW",            new[] { "드로우",                "DRAW",                "ドロー",               "小左曲" } },
        { "DelAll",          new[] { "모든 기록을 삭제할까요?",  "Delete all shots?",   "全記録を削除しますか?", "删除全部记录?" } },
        { "DelClub",         new[] { "이 클럽 기록을 삭제할까요?", "Delete this club?",  "このクラブを削除しますか?", "删除该球杆记录?" } },
        { "DelOne",          new[] { "이 샷을 삭제할까요?",     "Delete this shot?",   "このショットを削除しますか?", "删除该击球?" } },
        { "FADE",            new[] { "페이드",                "FADE",                "フェード",             "小右曲" } },
        { "HOOK",            new[] { "훅",                    "HOOK",                "フック",               "大左曲" } },
        { "KMPH",            new[] { "km/h",                  "km/h",                "km/h",                 "km/h" } },
        { "Lang",            new[] { "한국어",                "English",             "日本語",               "中文" } },
        { "LangSetting",     new[] { "언어 설정",             "Language",            "言語設定",             "语言设置" } },
        { "MPH",             new[] { "mph",                   "mph",                 "mph",                  "mph" } },
        { "MPS",             new[] { "m/s",                   "m/s",                 "m/s",                  "m/s" } },
        { "OK",              new[] { "정상",                  "OK",                  "OK",                   "正常" } },
        { "PULL",            new[] { "풀",                    "PULL",                "プル",                 "拉杆" } },
        { "PUSH",            new[] { "푸시",                  "PUSH",                "プッシュ",             "推杆" } },
        { "SLICE",           new[] { "슬라이스",              "SLICE",               "スライス",             "大右曲" } },
        { "STRAIGHT",        new[] { "스트레이트",            "STRAIGHT",            "ストレート",           "直球" } },
        { "backSpin",        new[] { "백스핀",                "Back Spin",           "バックスピン",         "后旋" } },
        { "ballPosition",    new[] { "볼 위치",               "Ball Position",       "ボール位置",           "球位置" } },
        { "ballSpeed",       new[] { "볼 스피드",             "Ball Speed",          "ボールスピード",       "球速" } },
        { "boxName",         new[] { "박스 이름",             "Box Name",            "ボックス名",           "设备名称" } },
        { "cancel",          new[] { "취소",                  "Cancel",              "キャンセル",           "取消" } },
        { "carry",           new[] { "캐리",                  "Carry",               "キャリー",             "飞行距离" } },
        { "channel",         new[] { "채널",                  "Channel",             "チャンネル",           "信道" } },
        { "clubSpeed",       new[] { "클럽 스피드",           "Club Speed",          "ヘッドスピード",       "杆头速度" } },
        { "degree",          new[] { "도",                    "deg",                 "度",                   "度" } },
        { "disableAP",       new[] { "AP 모드 끄기",          "Disable AP",          "APモード解除",         "关闭AP模式" } },
        { "discover",        new[] { "검색",                  "Discover",            "検索",                 "搜索" } },
        { "enableAP",        new[] { "AP 모드 켜기",          "Enable AP",           "APモード開始",         "开启AP模式" } },
        { "far",             new[] { "멂",                    "Far",                 "遠い",                 "远" } },
        { "horizontalAngle", new[] { "방향각",                "Side Angle",          "方向角",               "水平角" } },
        { "launchAngle",     new[] { "발사각",                "Launch Angle",        "打ち出し角",           "发射角" } },
        { "leftHanded",      new[] { "왼손",                  "Left-handed",         "左打ち",               "左手" } },
        { "meter",           new[] { "미터",                  "meter",               "メートル",             "米" } },
        { "mode",            new[] { "모드",                  "Mode",                "モード",               "模式" } },
        { "near",            new[] { "가까움",                "Near",                "近い",                 "近" } },
        { "peakHeight",      new[] { "최고 높이",             "Peak Height",         "最高到達点",           "最高点" } },
        { "puttingInfo",     new[] { "퍼팅 모드: 볼 스피드만 잽니다", "Putting mode: ball speed only", "パッティング: ボールスピードのみ", "推杆模式: 只测球速" } },
        { "quit",            new[] { "종료",                  "Quit",                "終了",                 "退出" } },
        { "quitMsg",         new[] { "프로그램을 종료할까요?",  "Quit the program?",   "終了しますか?",        "退出程序?" } },
        { "registerDone",    new[] { "등록되었습니다",        "Registered",          "登録しました",         "注册成功" } },
        { "registerFail",    new[] { "등록하지 못했습니다",   "Registration failed", "登録できませんでした", "注册失败" } },
        { "rightHanded",     new[] { "오른손",                "Right-handed",        "右打ち",               "右手" } },
        { "select",          new[] { "선택",                  "Select",              "選択",                 "选择" } },
        { "sideSpin",        new[] { "사이드 스핀",           "Side Spin",           "サイドスピン",         "侧旋" } },
        { "spinAxis",        new[] { "스핀 축",               "Spin Axis",           "スピン軸",             "旋转轴" } },
        { "spinUnit",        new[] { "rpm",                   "rpm",                 "rpm",                  "rpm" } },
        { "total",           new[] { "총 거리",               "Total",               "トータル",             "总距离" } },
        { "totalSpin",       new[] { "총 스핀",               "Total Spin",          "トータルスピン",       "总旋转" } },
        { "unknown",         new[] { "알 수 없음",            "Unknown",             "不明",                 "未知" } },
        { "yard",            new[] { "야드",                  "yard",                "ヤード",               "码" } },
    };

    /// <summary>
    /// The index into Languages and into each row of Texts. It starts at 1, so texts come out in
    /// English until SetLanguage picks another code. It is only ever set to an index that
    /// Array.IndexOf found, so it stays within 0 to 3.
    /// </summary>
    static int nLanguage = 1;

    public static void SetLanguage(string lang)
    {
        // Exact, case-sensitive match on the code: "JP" gives 2, while "jp", "Japanese" or null
        // give -1.
        int index = Array.IndexOf(Languages, lang);
        // On an unknown code the previous language is kept, not reset, and no error is raised.
        if (index >= 0)
            nLanguage = index;
    }

    public static string GetLanguage()
    {
        // Always one of the four codes, since nLanguage never leaves the range of Languages.
        return Languages[nLanguage];
    }

    public static string GetText(string key)
    {
        string[] texts;
        // Example: after SetLanguage("JP"), GetText("quit") finds its row and returns the entry at
        // index 2, "終了". GetText("Quit") finds no row and returns "Quit" unchanged. A null key
        // throws ArgumentNullException from the dictionary.
        return Texts.TryGetValue(key, out texts) ? texts[nLanguage] : key;
    }
}
