// Stand-in for the launch sensor's plugin (VelvaniaPlugin). The sensor is not here: its state is
// kept in public fields that the host sets, events queue up as the sensor would report them, and a
// shot handed in by the host is answered through the same getters the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class VelvaniaPlugin : MonoBehaviour
{
    public enum RIPEEventType
    {
        dalvirel_EVT_CB_READY_DEVICE_INFO,
        dalvirel_EVT_CB_CONNECT,
        dalvirel_EVT_CB_DISCONNECT,
        dalvirel_EVT_CB_DISCOVER_UPDATE,
        dalvirel_EVT_CB_ROLL_TILT,
        dalvirel_EVT_CB_READY_SPEED_DATA,
        dalvirel_EVT_CB_READY_OTHER_DATA,
        dalvirel_EVT_CB_READY_TRAJECTORY,
        dalvirel_EVT_CB_READY_IMAGE,
        dalvirel_EVT_CB_NEED_USB_UPDATE,
        dalvirel_EVT_CB_NEED_USB_UPDATE_FORCE,
        dalvirel_EVT_CB_NEED_USB_UPDATE_NOT_POSSIBLE
    }

    public static VelvaniaPlugin Instance { get; private set; }
    public static bool bIsPSCMode;
    public static bool bIsPuttingMode;

    // The sensor's state, set by the host.
    public string BoxList = "Sensor-01";
    public float FirmwareVersion = 1.8f;
    public string SerialNo = "0000-0001";
    public float WifiPower = 100f;
    public float Battery = 100f;
    public float Roll;
    public float Tilt;
    public int Channel = 6;
    public bool IsAPMode;
    public bool AcceptsHandedness = true;
    public bool AcceptsUpgrade = true;

    // What the scripts told the sensor.
    public bool IsConnected;
    public bool Armed;
    public bool PSCModeSent;
    public bool ReferenceLaserOn;
    public bool RightHanded = true;
    public string BoxName = "";

    const int TrajectoryPoints = 60;
    readonly Queue<RIPEEventType> events = new Queue<RIPEEventType>();
    RIPEEventType lastEvent = RIPEEventType.dalvirel_EVT_CB_READY_DEVICE_INFO;
    float progress;
    float speed, launchAngle, sideAngle, backSpin, sideSpin, totalSpin, spinAxis, carry, peak, offline;
    int ballPos;

    void Awake()
    {
        Instance = this;
        bIsPSCMode = PlayerPrefs.GetInt("nPSCMode") == 1;
        bIsPuttingMode = false;
    }

    /// <summary>The sensor reports an event; a disconnect also ends the connection.</summary>
    public void Raise(RIPEEventType evt)
    {
        if (evt == RIPEEventType.dalvirel_EVT_CB_DISCONNECT)
            IsConnected = false;
        events.Enqueue(evt);
    }

    /// <summary>A shot, taken only while connected: speed data first, then the other data.</summary>
    public bool TakeShot(float speed, float launchAngle, float sideAngle, int ballPos, float backSpin, float sideSpin,
        float totalSpin, float spinAxis, float carry, float peak, float offline)
    {
        if (!IsConnected)
            return false;
        this.speed = speed;
        this.launchAngle = launchAngle;
        this.sideAngle = sideAngle;
        this.ballPos = ballPos;
        this.backSpin = backSpin;
        this.sideSpin = sideSpin;
        this.totalSpin = totalSpin;
        this.spinAxis = spinAxis;
        this.carry = carry;
        this.peak = peak;
        this.offline = offline;
        Armed = false;
        Raise(RIPEEventType.dalvirel_EVT_CB_READY_SPEED_DATA);
        Raise(RIPEEventType.dalvirel_EVT_CB_READY_OTHER_DATA);
        return true;
    }

    public static void OutputDebugString(string msg)
    {
        System.Diagnostics.Debug.WriteLine(msg);
    }

    /// <summary>The next queued event, else the last one returned.</summary>
    public static RIPEEventType gpGetSensorStatus()
    {
        if (Instance.events.Count > 0)
            Instance.lastEvent = Instance.events.Dequeue();
        return Instance.lastEvent;
    }

    public static void SetArm() { Instance.Armed = true; }

    public static void SetPSCModeOn() { Instance.PSCModeSent = true; }

    public static void SetPSCModeOff() { Instance.PSCModeSent = false; }

    /// <summary>Rises on each call; at 100 the new image is ready and the firmware is 1.8.</summary>
    public static float GetProgress()
    {
        if (Instance.progress < 100f)
        {
            Instance.progress = Math.Min(100f, Instance.progress + 10f);
            if (Instance.progress >= 100f)
            {
                Instance.FirmwareVersion = 1.8f;
                Instance.Raise(RIPEEventType.dalvirel_EVT_CB_READY_IMAGE);
            }
        }
        return Instance.progress;
    }

    public static bool gpSetBoxName(string name)
    {
        if (string.IsNullOrEmpty(name))
            return false;
        Instance.BoxName = name;
        return true;
    }

    public static bool SwitchSwingPos(bool bRight)
    {
        if (!Instance.AcceptsHandedness)
            return false;
        Instance.RightHanded = bRight;
        return true;
    }

    public void gpTogglePSCMode() { bIsPSCMode = !bIsPSCMode; }

    public void gpSetReferenceLaserOn() { ReferenceLaserOn = true; }

    public void gpGetRollTilt(ref float roll, ref float tilt)
    {
        roll = Roll;
        tilt = Tilt;
    }

    public string gpGetBoxList() { return BoxList; }

    /// <summary>
    /// Point i of a flight from the shot's carry, peak and offline: downrange, height, lateral. It
    /// ends at height 0; later points repeat the last one.
    /// </summary>
    public void gpGetTrajectoryPoint(int i, ref double downRange, ref double height, ref double lateral)
    {
        double t = Math.Min(i, TrajectoryPoints - 1) / (double)(TrajectoryPoints - 1);
        downRange = carry * t;
        height = 4.0 * peak * t * (1.0 - t);
        lateral = offline * t * t;
    }

    public void gpGetSpeedRelatedData(ref float outSpeed, ref float outLaunchAngle, ref float outSideAngle, ref int outBallPos)
    {
        outSpeed = speed;
        outLaunchAngle = launchAngle;
        outSideAngle = sideAngle;
        outBallPos = ballPos;
    }

    public void gpGetSpinRelatedData(ref float outBackSpin, ref float outSideSpin, ref float outTotalSpin, ref float outSpinAxis,
        ref float outCarry, ref float outPeak, ref float outOffline)
    {
        outBackSpin = backSpin;
        outSideSpin = sideSpin;
        outTotalSpin = totalSpin;
        outSpinAxis = spinAxis;
        outCarry = carry;
        outPeak = peak;
        outOffline = offline;
    }

    public bool gpIsAPMode() { return IsAPMode; }

    public void gpDisCoverConnectionList() { Raise(RIPEEventType.dalvirel_EVT_CB_DISCOVER_UPDATE); }

    public bool gpConnectToSensor()
    {
        IsConnected = true;
        Raise(RIPEEventType.dalvirel_EVT_CB_CONNECT);
        return true;
    }

    public void gpToggleAPMode() { IsAPMode = !IsAPMode; }

    public void gpSetPuttingMode(bool bSet) { bIsPuttingMode = bSet; }

    public float gpGetFirmwareVersion() { return FirmwareVersion; }

    public string gpGetSerialNo() { return SerialNo; }

    public void gpGetActiveBoxStatusData(ref float wifi, ref float battery)
    {
        wifi = WifiPower;
        battery = Battery;
    }

    public bool StartHWUpdate()
    {
        if (AcceptsUpgrade)
            progress = 0f;
        return AcceptsUpgrade;
    }

    public int gpGetChannel() { return Channel; }
}
