/*
 * Polls a native sensor plugin every frame and turns its status changes into connection state,
 * shot readouts and window changes in an NGUI interface. A shot arrives in two steps. The speed
 * event fills ball speed and launch angles and blanks the rest. The spin event fills spin, carry,
 * peak height and offline, draws the plugin's trajectory, then runs a fixed-step ball-flight
 * simulation and a roll estimate; that yields the run added to the sensor's carry, an estimate of
 * club data and a row for the shot table. The current shot lives in the f* fields in display
 * units, chosen by the static speed unit and meter flag that the conversion methods and the draw
 * view share. The simulation methods share IC, RES, TrajDt and the Traj arrays, so
 * CheckRunDistance must fill IC before CalcTraj and copy RES back before Bounce, and Start must
 * run first because it allocates those arrays and fixes the atmosphere.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Holds one shot at a time: its readings stay in the fields below until the next shot, a unit
/// change converts them in place, and the reset methods zero them.
/// </summary>
public class VelvaniaSensor : MonoBehaviour
{
	public float BallSpeed { get; set; }

	public float SideSpin { get; set; }

	public float BackSpin { get; set; }

	public float VerticalAngle { get; set; }

	public float HorizontalAngle { get; set; }

	public float CarryFromSensor { get; set; }

	/// <summary>
	/// Static, so every instance and the shot table share one speed unit. Start resets it to MPS;
	/// OnSpeedUnitChanged cycles MPS, MPH, KPH and converts the stored speeds at the same time.
	/// </summary>
	public static VelvaniaSensor.BALLSPEEDUNIT eBallSpeedUnit { get; set; }

	/// <summary>
	/// Right-handed by default; the curve and path labels swap their left and right words when it
	/// is false.
	/// </summary>
	public bool IsRightHanded { get; set; }

	/// <summary>
	/// Static distance-unit flag: false shows yards, true shows meters. Plugin distances are
	/// converted to yards only while it is false, and OnDistanceUnitChanged converts stored values
	/// before flipping it.
	/// </summary>
	public static bool MeterInCarry { get; set; }

	/// <summary>
	/// Update sets it on CONNECT and clears it on DISCONNECT; discovery, the box-name window and
	/// the putting-mode call to the plugin all check it.
	/// </summary>
	public bool IsConnected { get; set; }

	/// <summary>
	/// Runs once before any Update, so everything the event handlers need is built here: layout,
	/// simulation buffers, the fixed atmosphere, first-run preferences, language, and a UI with
	/// every overlay closed.
	/// </summary>
	private void Start()
	{
		// GameObject.Find returns null when no active object has that name, so obj_drawLines and
		// btnDiscover must be active in the scene when Start runs, or these lines throw.
		VelvaniaSensor.drawView = GameObject.Find("obj_drawLines").GetComponent<DrawLines>();
		this.sprConnectBtn = GameObject.Find("btnDiscover").GetComponent<UISprite>();
		// The layout offsets are authored for a 768-pixel-high screen and scale with the real
		// height. At 1536 px, ratio is 0.5, so 358 becomes 716 px.
		float ratio = 768f / Screen.height;
		// topX/topY place the top view left of and above the screen centre, and sideX/sideY place
		// the side view right of and below it, all in pixels.
		VelvaniaSensor.drawView.topX = Screen.width / 2 - 358f / ratio;
		VelvaniaSensor.drawView.topY = Screen.height / 2 - 372f / ratio;
		VelvaniaSensor.drawView.sideX = Screen.width / 2 + 502f / ratio;
		VelvaniaSensor.drawView.sideY = Screen.height / 2 + 142f / ratio;
		// Zeros every shot reading, including the unadjusted carry, so the first redraw shows an
		// empty shot.
		this.fBallSpeed = (this.fSideSpin = (this.fBackSpin = (this.fHorizontalAngle = (this.fVerticalAngle = (this.fCarryFromSensor = (this.fCarryBeforeAdjust = 0f))))));
		// 2010 slots is the bound shared with OnTrajectoryDataAvailable. CalcTraj stops writing
		// before index 1985, and CheckRunDistance then adds at most 19 roll points and one rest
		// point, reaching index 2004 at most.
		this.TrajDownRange = new double[2010];
		this.TrajOffLine = new double[2010];
		this.TrajHeight = new double[2010];
		this.TrajSpin = new double[2010];
		this.TrajAngle = new double[2010];
		// IC holds the simulation's start state and RES its landing state, both in slots 1 to 9:
		// position down range, height and off line, then the three velocity components, then three
		// spin components in rad/s. Slot 0 is never read.
		this.IC = new double[10];
		this.RES = new double[10];
		// Ball and air inputs for the flight model. Weight is in ounces (see Mass), temperature in
		// °F (Visc adds 459.9) and humidity in percent. The shown code never changes these after
		// Start, so the atmosphere is fixed.
		this.mBallDiam = 0.14f;
		this.mBallWeight = 1.62f;
		this.mBarometer = 29.92f;
		this.mAltitude = 0f;
		this.mTemperature = 70f;
		this.mHumidity = 50f;
		// Launch height; CheckRunDistance divides it by 12, so the ball starts at 0.84 / 12 = 0.07
		// above the ground in the simulation.
		this.InitialHAG = 0.84;
		// Cross-section area π/4·d²: 0.7854 × 0.14² ≈ 0.01539.
		this.Area = 0.7853981633974483 * Mathf.Pow(this.mBallDiam, 2f);
		// Ounces to pounds (/16), then pounds to slugs (/32.174048, standard gravity in ft/s²):
		// 1.62 gives about 0.003147.
		this.Mass = this.mBallWeight / 16f / 32.174048;
		// Altitude correction of the barometer value; at the default altitude of 0 the factor is
		// 1, so pressure stays 29.92.
		double pressure = this.mBarometer * Mathf.Pow(1f - 6.8763E-06f * this.mAltitude, 5.2558f);
		// Fitted air-density formula in temperature, pressure and humidity. With 70, 29.92 and 50
		// it gives 2.31 − 0.0156 + 0.025 − 0.0011 ≈ 2.318, which the next line scales to 0.002318.
		this.Density = 2.31 + (0.144 - 0.0002 * (this.mTemperature - 50.0)) * (pressure - 30.12) / 1.8 - 0.005 * (this.mTemperature - 75.0) - (0.01 + 0.0005 * (this.mTemperature - 50.0)) * (this.mHumidity - 45.0) / 90.0;
		this.Density /= 1000.0;
		// Temperature-based viscosity divided by Density, used by TrajEqu's Reynolds term; the
		// defaults give about 1.64e-4.
		this.Visc = 232.9 * Mathf.Pow(10f, -7f) * Mathf.Pow(this.mTemperature + 459.9f, 1.5f) / (this.mTemperature + 675.9) / this.Density / 1000.0;
		// No wind; TrajEqu adds this vector to the ball velocity to get the velocity through the
		// air.
		this.mWind = new Vector3d(0.0, 0.0, 0.0);
		this.IsRightHanded = true;
		// Units are reset here on every Start rather than read from PlayerPrefs, so the unit
		// choice does not survive a restart.
		VelvaniaSensor.eBallSpeedUnit = VelvaniaSensor.BALLSPEEDUNIT.MPS;
		VelvaniaSensor.MeterInCarry = false;
		this.IsConnected = false;
		// Back spin is shown first; OnSpinButtonHit swaps the spin field between back spin and
		// total spin.
		this.bIsShowingBackSpin = true;
		this.bRequestBoxListNow = false;
		this.bWaitingForSpinData = false;
		this.bIsSameData = false;
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first launch writes the defaults:
		// language index 1 and firmware value 1.8.
		VelvaniaSensor.GameRunTimes = PlayerPrefs.GetInt("GameRunTimes");
		if (VelvaniaSensor.GameRunTimes == 0)
		{
			PlayerPrefs.SetInt("GameRunTimes", 1);
			PlayerPrefs.SetInt("currentLang", 1);
			PlayerPrefs.SetFloat("currentFWVersion", 1.8f);
		}
		// Runs after the first-launch defaults, so a fresh install starts in EN (index 1) instead
		// of GetCurrentLanguage's fallback of 0.
		this.InitLanguageSetting();
		// Each Show call with false closes that overlay and re-enables the readout boxes it would
		// hide, so the screen starts with no overlay open.
		this.ShowWaitingForConnection(false);
		this.ShowConnectionWindow(false);
		this.ShowLangSettingWindow(false);
		this.ShowBoxNameSettingWindow(false);
		this.ShowRouterModeSettingWindow(false);
		this.ShowXSwingMessage(false, "");
		this.sync = new object();
		this.nConnectedNodeId = 0;
		// Low frame rate while idle; OnSpinDataReady raises it to 60 while it processes and draws
		// a shot, then returns it to 15.
		Application.targetFrameRate = 15;
		// Found after InitLanguageSetting has already run, which is why ResetPuttingModeInfoText
		// checks it for null. It stays hidden until SetPuttingMode(true).
		VelvaniaSensor.objPuttingInfo = GameObject.Find("lblPuttingInfo");
		NGUITools.SetActive(VelvaniaSensor.objPuttingInfo, false);
		// Alpha 1 shows the reference laser at full strength; the shot and PSC code dims it to
		// 0.1.
		this.objRefLaser.GetComponent<UISprite>().alpha = 1f;
		this.AddRowScript = this.ShotTable.GetComponent<addingRow>();
		// The shot table calls OnShotTableReset when it is reset, which clears the stored shot.
		this.AddRowScript.SetCallback(new Action(this.OnShotTableReset));
		this.TitleSetterScript = this.AddRowScript.Title.GetComponent<TableTitleSetter>();
		// HideAllWindows also hides the readout boxes through ToggleBackGroundVisibility(false),
		// so Start ends with them hidden.
		this.HideAllWindows();
	}

	/// <summary>
	/// Estimates roll after landing from the landing state in IC. descentAngle is measured from
	/// horizontal, heading in the ground plane. Roll = 0.8 × (horizontal speed − spin ×
	/// radius), in feet, and it is added along that heading. Example: 60 ft/s at 45°, 300 rad/s
	/// spin and a 0.07 ft radius give 0.8 × (42.4 − 21) ≈ 17 ft.
	/// </summary>
	private double Bounce()
	{
		double radius = this.mBallDiam / 2.0;
		double speed = Mathd.Sqrt(this.IC[4] * this.IC[4] + this.IC[5] * this.IC[5] + this.IC[6] * this.IC[6]);
		double spin = Mathd.Sqrt(this.IC[7] * this.IC[7] + this.IC[8] * this.IC[8] + this.IC[9] * this.IC[9]);
		// Abs makes the descent angle positive whether IC[5] is negative, as it is at landing, or
		// not.
		double descentAngle = Mathd.Abs(Mathd.Atan(this.IC[5] / Mathd.Sqrt(this.IC[4] * this.IC[4] + this.IC[6] * this.IC[6])));
		// Atan of off-line over down-range velocity gives the ground heading; the roll is added
		// along it.
		double heading = Mathd.Atan(this.IC[6] / this.IC[4]);
		// Roll turns negative when spin × radius exceeds the horizontal speed, which moves the
		// rest point back; CheckRunDistance takes the absolute run afterwards.
		double roll = 0.8 * (speed * Mathd.Cos(descentAngle) - spin * radius);
		// Only positions 1 and 3 change, so IC[2] still holds the landing height when
		// CheckRunDistance copies it into the rest point.
		this.IC[1] = roll * Mathd.Cos(heading) + this.IC[1];
		this.IC[3] = roll * Mathd.Sin(heading) + this.IC[3];
		return roll;
	}

	/// <summary>
	/// Runs every frame: refreshes roll and tilt when allowed, handles the PSC laser timeout, then
	/// runs the status switch only when the plugin's status differs from the last one handled.
	/// </summary>
	private void Update()
	{
		// Seconds since the last roll/tilt label refresh; it is reset on each refresh, so those
		// labels change at most about every 0.6 s.
		this.BoxStatusUpdatedTime += Time.deltaTime;
		VelvaniaPlugin.RIPEEventType eventType = VelvaniaPlugin.gpGetSensorStatus();
		// PSC laser timeout: 30 s after timeCheckTime was set, the laser dims and the timer is
		// zeroed, so this fires once per start of the timer.
		if (VelvaniaPlugin.bIsPSCMode && VelvaniaSensor.timeCheckTime > 0f && Time.time - VelvaniaSensor.timeCheckTime > 30f)
		{
			VelvaniaSensor.timeCheckTime = 0f;
			this.objRefLaser.GetComponent<UISprite>().alpha = 0.1f;
		}
		VelvaniaPlugin.OutputDebugString("[EVENT_LOOP] " + eventType.ToString() + " <= " + this.prvEventType.ToString());
		// Roll and tilt are checked before the change test, so a status that stays on ROLL_TILT
		// keeps refreshing the labels.
		if (eventType == VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_ROLL_TILT)
		{
			// Leaving Update here also skips the switch and the prvEventType update for this
			// frame, so a status change is picked up on a later frame.
			if (this.winHWUpgrade.GetComponent<HWUpgrade>().IsUpgradeInProgress || this.BoxStatusUpdatedTime < 0.6)
			{
				return;
			}
			float roll = 0f;
			float tilt = 0f;
			this.VelvaniaPluginScript.gpGetRollTilt(ref roll, ref tilt);
			this.lblRoll.text = "Roll:" + roll.ToString("0.0");
			this.lblTilt.text = "Tilt:" + tilt.ToString("0.0");
			this.BoxStatusUpdatedTime = 0f;
		}
		// Acts only on a change of status, so a status the plugin keeps reporting runs its handler
		// once. Code that wants the same status handled again first sets prvEventType to
		// READY_DEVICE_INFO.
		if (eventType != this.prvEventType)
		{
			VelvaniaPlugin.OutputDebugString("[EVENT_NORMAL] " + eventType.ToString() + " <= " + this.prvEventType.ToString());
			switch (eventType)
			{
			case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_CONNECT:
				// The IsConnected check keeps a repeated CONNECT from restarting the connect
				// sequence.
				if (!this.IsConnected)
				{
					this.sprConnectBtn.spriteName = "check";
					this.IsConnected = true;
					this.ShowWaitingForConnection(false);
					this.ShowConnectionWindow(false);
					if (!NGUITools.GetActive(this.objRefLaser))
					{
						NGUITools.SetActive(this.objRefLaser, true);
					}
					this.objRefLaser.GetComponent<UISprite>().alpha = 1f;
					// OnBoxConnected arms the sensor and sends the AP and PSC settings after fixed
					// delays.
					base.StartCoroutine(this.OnBoxConnected());
				}
				break;
			case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_DISCONNECT:
				// Disconnect resets the discover button and hides the laser; the stored shot stays
				// on screen.
				if (this.IsConnected)
				{
					this.lblConnect.text = LocalizationText.GetText("discover");
					this.sprConnectBtn.spriteName = "close";
					this.IsConnected = false;
					NGUITools.SetActive(this.objRefLaser, false);
				}
				break;
			default:
				// Remaining statuses: shot data, firmware upgrade results and discovery.
				switch (eventType)
				{
				case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_READY_SPEED_DATA:
					this.OnSpeedDataReady();
					break;
				case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_READY_OTHER_DATA:
					this.OnSpinDataReady();
					break;
				case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_NEED_USB_UPDATE:
					// IsHWUpgradeAvailable, set just below, stops the window from opening again
					// for later update statuses while it stays true; no window opens while an
					// upgrade runs.
					if (!this.winInformation.GetComponent<InformationPage>().IsHWUpgradeAvailable && !this.winHWUpgrade.GetComponent<HWUpgrade>().IsUpgradeInProgress)
					{
						this.winInformation.GetComponent<InformationPage>().IsHWUpgradeAvailable = true;
						this.winHWUpgrade.SendMessage("ShowHWUpgradeWindow", true);
						this.HideAllWindows();
					}
					break;
				case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_NEED_USB_UPDATE_FORCE:
				{
					lock (this.sync)
					{
					}
					// Same guard as the optional update, but the forced window is opened.
					if (!this.winInformation.GetComponent<InformationPage>().IsHWUpgradeAvailable && !this.winHWUpgrade.GetComponent<HWUpgrade>().IsUpgradeInProgress)
					{
						this.winInformation.GetComponent<InformationPage>().IsHWUpgradeAvailable = true;
						this.winHWUpgrade.SendMessage("ShowForcedHWUpgradeWindow", true);
						this.HideAllWindows();
					}
					break;
				}
				case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_NEED_USB_UPDATE_NOT_POSSIBLE:
					this.ShowXSwingMessage(true, "The sensor you have isn't compatible with this app.");
					break;
				case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_READY_IMAGE:
					this.winHWUpgrade.SendMessage("OnHWUpgradeSuccess");
					break;
				case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_READY_TRAJECTORY:
					this.winHWUpgrade.SendMessage("OnHWUpgradeFailed");
					break;
				case VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_DISCOVER_UPDATE:
					VelvaniaPlugin.OutputDebugString("[Dalvirel] RIPE_EVT_COMM_DISCOVER_UPDATE: " + this.bRequestBoxListNow.ToString());
					// Only a discovery started by OnDiscoverButtonHit fills the list; other
					// DISCOVER_UPDATE statuses are ignored.
					if (this.bRequestBoxListNow)
					{
						string boxList = this.VelvaniaPluginScript.gpGetBoxList();
						VelvaniaPlugin.OutputDebugString("[Dalvirel] box list: " + boxList);
						this.ShowConnectionWindow(true);
						// The plugin returns the box names as one comma-separated string.
						string[] boxes = boxList.Split(new char[]
						{
							','
						});
						// Entry i goes to the label named name plus the two-digit number i + 1, so
						// the third box fills name03; the scene needs a label for every entry.
						for (int i = 0; i < boxes.Length; i++)
						{
							// TrimStart with an empty array trims leading whitespace, so the list
							// "A, B" shows B without the space.
							GameObject.Find("name" + (i + 1).ToString("00")).GetComponent<UILabel>().text = boxes[i].TrimStart(new char[0]);
						}
						this.ShowWaitingForConnection(false);
						// Cleared so later discovery statuses do not overwrite the list until the
						// button is pressed again.
						this.bRequestBoxListNow = false;
					}
					break;
				}
				break;
			}
			// Recorded for every status, handled or not, so the next frame compares against it.
			this.prvEventType = eventType;
		}
	}

	/// <summary>
	/// Shows the first half of a shot as soon as speed arrives: ball speed and both angles, with
	/// placeholders in every spin, distance and club field until the spin event fills them.
	/// </summary>
	public void UpdateSpeedDataUI(float vAngle = 0f, float hAngle = 0f)
	{
		this.fVerticalAngle = vAngle;
		this.fHorizontalAngle = hAngle;
		this.lblBallSpeed.text = this.fBallSpeed.ToString("0.0");
		this.lblVerticalAngle.text = this.fVerticalAngle.ToString("0.0");
		UILabel lblHorDir = GameObject.Find("AngleHor_Dir").GetComponent<UILabel>();
		// The sign becomes a side letter and the label shows the magnitude: −3.2 shows L and 3.2,
		// +3.2 shows R, and 0 a blank.
		if (this.fHorizontalAngle < 0f)
		{
			lblHorDir.text = "L";
		}
		else if (this.fHorizontalAngle > 0f)
		{
			lblHorDir.text = "R";
		}
		else
		{
			lblHorDir.text = " ";
		}
		this.lblHorizontalAngle.text = Math.Abs(this.fHorizontalAngle).ToString("0.0");
		this.lblCarry.text = "-";
		this.lblTotal.text = "-";
		this.lblSideSpin.text = "-";
		this.lblBackSpin.text = "-";
		this.lblSpinAxis.text = "_";
		this.lblClubSpeed.text = "_";
		GameObject.Find("SideSpin_Dir").GetComponent<UILabel>().text = " ";
		// In putting mode OnSpinDataReady returns early, so no trajectory is drawn later; the view
		// is cleared here with three zero points and zero peak and offline.
		if (VelvaniaPlugin.bIsPuttingMode)
		{
			Vector3d[] points = new Vector3d[3];
			points[0] = Vector3d.zero;
			points[1] = Vector3d.zero;
			points[2] = Vector3d.zero;
			VelvaniaSensor.drawView.DrawTrajectories(1f, VelvaniaSensor.MeterInCarry, 0.0, 3, points);
			this.UpdatePeakHeightAndDescAngle(0.0, 0.0);
			this.UpdateOffLine(0.0);
		}
		// BallPos was stored by OnSpeedDataReady just before this call.
		this.UpdateBallPositionFromTheSensor(this.BallPos);
	}

	/// <summary>
	/// Waits 6 s, then clears the shot only if bWaitingForSpinData is still true at that moment.
	/// </summary>
	private IEnumerator CheckSpinData()
	{
		yield return new WaitForSeconds(6f);
		if (this.bWaitingForSpinData)
		{
			this.bWaitingForSpinData = false;
			this.ResetShotData();
		}
	}

	/// <summary>
	/// Scales a carry given in meters by a per-band rate. The carry is turned into yards to pick
	/// the band: i counts down from 9, and the first threshold 100 + 20·i exceeded wins, so 280 yd
	/// is checked first and 100 yd last. The factor is rate·0.2 + 0.9, so a rate of 0.5 leaves the
	/// carry unchanged. Example: 150 m is 164 yd, which passes 160 at i = 3. At or below 100 yd the
	/// carry comes back unchanged.
	/// </summary>
	private float AdjustCarry(float carry)
	{
		float result = carry;
		float carryYards = carry * 1.09361f;
		for (int i = 9; i >= 0; i--)
		{
			float threshold = 100f + 20f * i;
			if (carryYards > threshold)
			{
				result = carry * (DistanceConfigMgr.GetCarryAdjustRate(i) * 0.1f * 2f + 0.9f);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Draws the plugin's own trajectory: reads its points, stops at the first point on or below
	/// the ground after the peak, and hands the count and points to the draw view with the
	/// converted peak and offline.
	/// </summary>
	public void OnTrajectoryDataAvailable()
	{
		// TrajDt here counts the points read and is passed as the point count to DrawTrajectories;
		// CheckRunDistance later reuses it as its own index.
		this.TrajDt = 0;
		bool bDescending = false;
		double descAngle = 0.0;
		double z = 0.0;
		double y = 0.0;
		double x = 0.0;
		Vector3d[] points = new Vector3d[2010];
		for (int i = 0; i < 2010; i++)
		{
			// The plugin fills z, y, x in that order; y is the height tested below.
			this.VelvaniaPluginScript.gpGetTrajectoryPoint(i, ref z, ref y, ref x);
			points[i].z = z;
			points[i].y = y;
			points[i].x = x;
			this.TrajDt++;
			// Descent is flagged at the first drop in height after index 1, so a ball starting on
			// or below 0 is not cut off at once.
			if (!bDescending && i > 1 && points[i].y < points[i - 1].y)
			{
				bDescending = true;
			}
			// Stops at the first point at or below 0 that is still falling: heights 3, 1, −0.5
			// stop at −0.5, with that point included. The curve label is set only on this path,
			// from the side spin.
			if (bDescending && points[i].y <= 0.0 && points[i].y < points[i - 1].y)
			{
				this.UpdateTrajCurveType(this.fSideSpin);
				break;
			}
		}
		if (this.TrajDt > 0)
		{
			VelvaniaSensor.drawView.fLaunchAngle = this.fVerticalAngle;
			// PeakHeight comes from the plugin in meters and is turned into yards unless meter
			// mode is on.
			if (!VelvaniaSensor.MeterInCarry)
			{
				this.PeakHeight *= 1.09361f;
			}
			// fCarryBeforeAdjust is already in display units here; shots under 1, or with a launch
			// angle of 0 or less, are not drawn.
			if (this.fCarryBeforeAdjust > 1f && this.fVerticalAngle > 0f)
			{
				VelvaniaSensor.drawView.DrawTrajectories(this.fCarryBeforeAdjust, VelvaniaSensor.MeterInCarry, this.PeakHeight, this.TrajDt, points);
				// The draw view asks for new scale labels, which are built from the adjusted carry
				// and the view's max height.
				if (VelvaniaSensor.drawView.ResetDistanceIndicator)
				{
					this.ResetDistanceIndicatorText(this.fCarryFromSensor, VelvaniaSensor.drawView.maxHeight);
				}
			}
			this.UpdatePeakHeightAndDescAngle(this.PeakHeight, descAngle);
			if (!VelvaniaSensor.MeterInCarry)
			{
				// OffLine is converted in place, so from here on it is in display units;
				// CheckRunDistance puts this value in the shot row.
				this.OffLine *= 1.09361f;
			}
			this.UpdateOffLine(this.OffLine);
		}
	}

	/// <summary>
	/// Simulates the flight from the display-unit readings to get the run after landing: speed to
	/// ft/s, launch state into IC, CalcTraj to landing, Bounce to the rest point. The run then goes
	/// to UpdateTotalDistance, and club data and a table row follow.
	/// </summary>
	private void CheckRunDistance(float _ballSpeed, float _launchAngle, float _sideAngle, float _backSpin, float _sideSpin, bool _lefty)
	{
		double startTime = 0.0;
		double endTime = 0.0;
		double speed = 0.0;
		// Speed to ft/s from the current unit: mph × 1.466667, km/h × 0.911344, m/s × 3.28084, so
		// 60 m/s gives 196.85 ft/s.
		if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
		{
			speed = 1.466667 * _ballSpeed;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
		{
			speed = 0.911344 * _ballSpeed;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPS)
		{
			speed = 3.28084 * _ballSpeed;
		}
		this.Total = (this.TDisp = (this.Carry = (this.CDisp = 0.0)));
		// Degrees to radians.
		double launchAngle = _launchAngle * 0.017453292519943295;
		double sideAngle = _sideAngle * 0.017453292519943295;
		double sideSpin = _sideSpin;
		double backSpin = _backSpin;
		for (int i = 0; i < 2010; i++)
		{
			this.TrajDownRange[i] = 0.0;
			this.TrajOffLine[i] = 0.0;
			this.TrajHeight[i] = 0.0;
			this.TrajAngle[i] = 0.0;
		}
		// Index 0 stays at the origin, so each simulated point has a previous point.
		this.TrajDt = 1;
		this.IC[1] = 0.0;
		// Height starts at 0.84 / 12 = 0.07; x is down range, y up and z off line.
		this.IC[2] = this.InitialHAG / 12.0;
		this.IC[3] = 0.0;
		// Velocity split by launch and side angle: 196.85 ft/s at 12° up and 0° side gives x ≈
		// 192.5, y ≈ 40.9 and z = 0.
		this.IC[4] = speed * Math.Cos(launchAngle) * Math.Cos(sideAngle);
		this.IC[5] = speed * Math.Sin(launchAngle);
		this.IC[6] = speed * Math.Cos(launchAngle) * Math.Sin(sideAngle);
		this.IC[7] = 0.0;
		// Side spin becomes a rotation about the vertical axis and back spin one about the
		// off-line axis, converted from rpm to rad/s: 3000 rpm is 314.2 rad/s.
		this.IC[8] = sideSpin * 2.0 * Math.PI / 60.0;
		this.IC[9] = backSpin * 2.0 * Math.PI / 60.0;
		// CalcTraj fills the Traj arrays from TrajDt onward and leaves the interpolated landing
		// state in RES.
		this.CalcTraj(startTime, ref endTime);
		// Feet to yards (÷3).
		this.Carry = this.RES[1] / 3.0;
		this.CDisp = this.RES[3] / 3.0;
		// Copies the landing state into IC because Bounce reads and moves IC.
		for (int i = 1; i < 10; i++)
		{
			this.IC[i] = this.RES[i];
		}
		// Bounce shifts IC[1] and IC[3] to the rest point and returns the roll in feet, which is
		// divided by 3 only further down.
		double roll = this.Bounce();
		double landDownRange = this.RES[1];
		double landOffLine = this.RES[3];
		double restDownRange = this.IC[1];
		double restOffLine = this.IC[3];
		double rollDownRange = restDownRange - landDownRange;
		double rollOffLine = restOffLine - landOffLine;
		// Adds 19 points between landing and rest. fraction = i/(i+1) runs 0.5, 0.667 … 0.95, and
		// the first nine get a hop height of 2/fraction·sin(iπ/10): i = 1 gives 4 × 0.309 ≈ 1.24
		// and i = 5 gives 2.4; the rest lie on the ground.
		for (int i = 1; i < 20; i++)
		{
			double fraction = i;
			fraction /= fraction + 1.0;
			this.TrajDownRange[this.TrajDt] = landDownRange + fraction * rollDownRange;
			this.TrajOffLine[this.TrajDt] = landOffLine + fraction * rollOffLine;
			if (i < 10)
			{
				this.TrajHeight[this.TrajDt] = 2.0 / fraction * Math.Sin(i * Math.PI / 10.0);
			}
			else
			{
				this.TrajHeight[this.TrajDt] = 0.0;
			}
			// The increment stops at 2010 so later writes stay inside the arrays.
			if (this.TrajDt < 2010)
			{
				this.TrajDt++;
			}
		}
		// The final point is the rest position; IC[2] still holds the landing height.
		this.TrajDownRange[this.TrajDt] = this.IC[1];
		this.TrajOffLine[this.TrajDt] = this.IC[3];
		this.TrajHeight[this.TrajDt] = this.IC[2];
		this.TrajDt++;
		this.Total = this.IC[1] / 3.0;
		this.TDisp = this.IC[3] / 3.0;
		roll /= 3.0;
		// Carry and total become straight-line distances from the tee: 200 down range and 15 off
		// line give about 200.56.
		this.Carry = Math.Sqrt(this.Carry * this.Carry + this.CDisp * this.CDisp);
		this.Total = Math.Sqrt(this.Total * this.Total + this.TDisp * this.TDisp);
		// The run is the difference of the two distances; when the ball ends closer than it
		// landed, the result is made positive.
		double run = this.Total - this.Carry;
		if (run < 0.0)
		{
			run = Mathd.Abs(run);
		}
		// UpdateTotalDistance adds this simulated run to the sensor's carry, so the shown total is
		// not the simulated total.
		this.UpdateTotalDistance(run);
		// Uses the stored display-unit speed; GetClubData converts it with the same unit switch.
		this.GetClubData(this.fBallSpeed, this.fVerticalAngle, this.fHorizontalAngle, this.fBackSpin, this.fSideSpin);
		float[] shotData = new float[]
		{
			this.fBallSpeed,
			this.fClubSpeed,
			this.fVerticalAngle,
			this.fHorizontalAngle,
			this.fBackSpin,
			this.fSideSpin,
			this.fCarryFromSensor,
			this.fTotalByPhyx,
			this.OffLine
		};
		// Only a shot with a positive sensor carry becomes a table row; the row holds display
		// units, with OffLine already converted.
		if (this.fCarryFromSensor > 0f)
		{
			this.AddRowScript.AddShotData(shotData);
		}
	}

	/// <summary>
	/// Integrates the nine-value state from TrajEqu with a classic fourth-order Runge–Kutta step of
	/// 0.1 s until the height is no longer positive or the index reaches 1985. Each step goes into
	/// the Traj arrays; then the landing state is interpolated into RES and the landing time into
	/// tend.
	/// </summary>
	private void CalcTraj(double tstrt, ref double tend)
	{
		double[] angles = new double[2010];
		double[] k1 = new double[10];
		double[] k2 = new double[10];
		double[] k3 = new double[10];
		double[] k4 = new double[10];
		double[] prevState = new double[10];
		double[] state = new double[10];
		double[] stageState = new double[10];
		double[] deriv = new double[10];
		double nEquations = 9.0;
		// Fixed step in seconds; a 6 s flight takes about 60 steps.
		double dt = 0.1;
		double t = tstrt;
		double tStage;
		for (long k = 1L; k <= nEquations; k++)
		{
			state[k] = this.IC[k];
		}
		this.TrajEqu(t, state, deriv);
		// Stops once the ball is at or below the ground, or at index 1985, which leaves room for
		// the roll points CheckRunDistance appends.
		while (state[2] > 0.0 && this.TrajDt < 1985)
		{
			for (long k = 1L; k <= nEquations; k++)
			{
				stageState[k] = state[k];
			}
			tStage = t;
			this.TrajEqu(tStage, stageState, deriv);
			for (long k = 1L; k <= nEquations; k++)
			{
				k1[k] = deriv[k] * dt;
				// Each stage evaluates TrajEqu at an intermediate state: half steps with k1 and
				// k2, then a full step with k3.
				stageState[k] = state[k] + k1[k] / 2.0;
			}
			tStage = t + dt / 2.0;
			this.TrajEqu(tStage, stageState, deriv);
			for (long k = 1L; k <= nEquations; k++)
			{
				k2[k] = deriv[k] * dt;
				stageState[k] = state[k] + k2[k] / 2.0;
			}
			tStage = t + dt / 2.0;
			this.TrajEqu(tStage, stageState, deriv);
			for (long k = 1L; k <= nEquations; k++)
			{
				k3[k] = deriv[k] * dt;
				stageState[k] = state[k] + k3[k];
			}
			tStage = t + dt;
			this.TrajEqu(tStage, stageState, deriv);
			for (long k = 1L; k <= nEquations; k++)
			{
				k4[k] = dt * deriv[k];
				// prevState keeps the last point above the ground for the landing interpolation.
				prevState[k] = state[k];
				// Weighted RK4 average (k1 + 2k2 + 2k3 + k4) / 6.
				state[k] += (k1[k] + 2.0 * k2[k] + 2.0 * k3[k] + k4[k]) / 6.0;
			}
			t += dt;
			// The back-spin component (about the off-line axis) is stored back in rpm.
			this.TrajSpin[this.TrajDt] = state[9] * 60.0 / 2.0 / Math.PI;
			this.TrajDownRange[this.TrajDt] = state[1];
			this.TrajOffLine[this.TrajDt] = state[3];
			this.TrajHeight[this.TrajDt] = state[2];
			if (this.TrajDt > 0)
			{
				angles[this.TrajDt] = 57.29577951308232 * Math.Atan((this.TrajHeight[this.TrajDt] - this.TrajHeight[this.TrajDt - 1]) / (this.TrajDownRange[this.TrajDt] - this.TrajDownRange[this.TrajDt - 1]));
			}
			else
			{
				angles[this.TrajDt] = 0.0;
			}
			this.TrajDt++;
			this.TrajEqu(t, state, deriv);
		}
		// Linear interpolation to height 0 between the last two states: heights 2 and −3 give a
		// fraction of 2 / 5 = 0.4, so landing is 0.04 s after the earlier step and every RES value
		// lies 40% of the way across.
		if (Math.Abs(state[2]) > 0.0)
		{
			tend = t - dt + dt * -prevState[2] / (state[2] - prevState[2]);
			for (long k = 1L; k <= nEquations; k++)
			{
				this.RES[k] = prevState[k] + (state[k] - prevState[k]) * -prevState[2] / (state[2] - prevState[2]);
			}
			return;
		}
		tend = t;
		for (long k = 1L; k <= nEquations; k++)
		{
			this.RES[k] = prevState[k];
		}
	}

	/// <summary>
	/// Returns the derivatives of the state for the integrator: F[1..3] are the velocity, F[4..6]
	/// the acceleration from drag, lift and gravity in ft/s², and F[7..9] the spin decay.
	/// </summary>
	private void TrajEqu(double t, double[] Y, double[] F)
	{
		// Scale factors on drag and lift, both 1.
		double dragFactor = 1.0;
		double liftFactor = 1.0;
		Vector3d velocity = new Vector3d(0.0, 0.0, 0.0);
		Vector3d spin = new Vector3d(0.0, 0.0, 0.0);
		Vector3d liftDir = new Vector3d(0.0, 0.0, 0.0);
		Vector3d dragDir = new Vector3d(0.0, 0.0, 0.0);
		// Wind goes only into the air-relative velocity used by drag and lift; F[1..3] below stay
		// the ground velocity.
		velocity.x = Y[4] + this.mWind.x;
		velocity.y = Y[5] + this.mWind.y;
		velocity.z = Y[6] + this.mWind.z;
		spin.x = Y[7];
		spin.y = Y[8];
		spin.z = Y[9];
		double airSpeed = Vector3d.Magnitude(velocity);
		double spinRate = Vector3d.Magnitude(spin);
		// Below 0.1 ft/s of airspeed or 0.1 rad/s of spin, only gravity acts. This guard also
		// keeps the divisions by spinRate further down, and the vector normalisation, away from
		// zero. Because airspeed is at least 0.1 here, the Reynolds term passed to CL is always
		// positive.
		if (Math.Abs(airSpeed) < 0.1 || Math.Abs(spinRate) < 0.1)
		{
			F[1] = Y[4];
			F[2] = Y[5];
			F[3] = Y[6];
			F[4] = 0.0;
			F[5] = -32.174048;
			F[6] = 0.0;
			F[7] = 0.0;
			F[8] = 0.0;
			F[9] = 0.0;
			return;
		}
		// reynolds is the Reynolds number scaled down by 1e5. spinRatio is surface speed (spin times
		// radius) over airspeed. Both are inputs to the fitted drag and lift curves.
		double reynolds = airSpeed * this.mBallDiam / this.Visc / 100000.0;
		double spinRatio = spinRate * this.mBallDiam / 2.0 / airSpeed;
		// rad/s back to rpm, because CD and CL take spin in rpm.
		double spinRpm = spinRate / 6.283185307179586 * 60.0;
		// Drag = CD·ρ·A·v²/2. At 200 ft/s with CD 0.24: 0.24 × 0.002318 × 0.01539 × 40000 / 2 ≈
		// 0.171 lbf.
		this.FDrag = dragFactor * this.CD(reynolds, spinRpm, spinRatio) * this.Density * this.Area * airSpeed * airSpeed / 2.0;
		this.FLift = liftFactor * this.CL(reynolds, spinRpm, spinRatio) * this.Density * this.Area * airSpeed * airSpeed / 2.0;
		velocity.Normalize();
		spin.Normalize();
		// Drag acts against the air velocity.
		dragDir = -velocity;
		// The cross product of two unit vectors is not renormalised, so lift shrinks as the spin
		// axis tilts toward the flight path. With velocity along +x, back spin along +z gives
		// (−x)×z = +y, lift upward; spin along +y gives −z.
		liftDir = Vector3d.Cross(-velocity, spin);
		F[1] = Y[4];
		F[2] = Y[5];
		F[3] = Y[6];
		// Force over Mass (slugs) gives ft/s²; gravity is subtracted from the vertical component.
		F[4] = (dragDir.x * this.FDrag + liftDir.x * this.FLift) / this.Mass;
		F[5] = (dragDir.y * this.FDrag + liftDir.y * this.FLift) / this.Mass - 32.174048;
		F[6] = (dragDir.z * this.FDrag + liftDir.z * this.FLift) / this.Mass;
		// Spin decays in proportion to spin × speed / diameter, in the direction opposite the spin
		// vector. Dividing Y[7..9] by spinRate takes the unit spin direction.
		F[7] = -2E-05 * spinRate * airSpeed * 2.0 / this.mBallDiam * Y[7] / spinRate;
		F[8] = -2E-05 * spinRate * airSpeed * 2.0 / this.mBallDiam * Y[8] / spinRate;
		F[9] = -2E-05 * spinRate * airSpeed * 2.0 / this.mBallDiam * Y[9] / spinRate;
	}

	/// <summary>
	/// Drag coefficient as a quadratic fit in the Reynolds term RE and the spin in rpm, capped at
	/// 0.5. RE = 1.7 and 3000 rpm give 0.172 + 0.089 + 0.097 − 0.066 + 0.006 − 0.055 ≈ 0.24.
	/// </summary>
	private double CD(double RE, double Spin, double SR)
	{
		double c0 = 0.172266390960959;
		double c1 = 0.0522071044095622;
		double c2 = 3.2497205334972E-05;
		double c3 = -0.022730041114111;
		double c4 = 6.99288852467078E-10;
		double c5 = -1.07224417003079E-05;
		double cd = c0 + c1 * RE + c2 * Spin + c3 * Math.Pow(RE, 2.0) + c4 * Math.Pow(Spin, 2.0) + c5 * RE * Spin;
		if (cd > 0.5)
		{
			cd = 0.5;
		}
		return cd;
	}

	/// <summary>
	/// Lift coefficient as a fit in powers of 1/RE and in spin rpm, capped at 0.4 with no lower
	/// bound; RE = 1.7 and 3000 rpm give about 0.18. The divisions by RE rely on TrajEqu's guard
	/// keeping RE positive.
	/// </summary>
	private double CL(double RE, double Spin, double SR)
	{
		double c0 = -0.277193964076082;
		double c1 = 0.51197284742553;
		double c2 = 0.0392236078626905;
		double c3 = -0.33318986737117;
		double c4 = 0.117747332136713;
		double c5 = 9.80654368085475E-05;
		double c6 = -1.24097559728608E-08;
		double c7 = 6.52083457782501E-13;
		double cl = c0 + c1 / RE + c2 / Math.Pow(RE, 2.0) + c3 / Math.Pow(RE, 3.0) + c4 / Math.Pow(RE, 4.0) + c5 * Spin + c6 * Math.Pow(Spin, 2.0) + c7 * Math.Pow(Spin, 3.0);
		if (cl > 0.4)
		{
			cl = 0.4;
		}
		return cl;
	}

	/// <summary>
	/// Estimates club speed from ball speed in three passes: a ratio picked by mph band, a
	/// correction by m/s band, then conversion back to the display unit. The result is also stored
	/// in fClubSpeed.
	/// </summary>
	private float GetClubSpeed(float ballSpeed)
	{
		bool bHighSpeed = false;
		// The high-speed test uses the same limit in every unit, since 40 m/s ≈ 144 km/h ≈ 89.48
		// mph; the speed is then turned into mph.
		if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPS)
		{
			if (ballSpeed > 40f)
			{
				bHighSpeed = true;
			}
			ballSpeed *= 2.23694f;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
		{
			if (ballSpeed > 144f)
			{
				bHighSpeed = true;
			}
			ballSpeed *= 0.621371f;
		}
		else if (ballSpeed > 89.47745f)
		{
			bHighSpeed = true;
		}
		// Ratio of club to ball speed by band, first match from the top: 150 mph × 0.671429 ≈
		// 100.7 mph.
		if (ballSpeed >= 140f)
		{
			this.fClubSpeed = ballSpeed * 0.671429f;
		}
		else if (ballSpeed >= 132f)
		{
			this.fClubSpeed = ballSpeed * 0.681818f;
		}
		else if (ballSpeed >= 128f)
		{
			this.fClubSpeed = ballSpeed * 0.6875f;
		}
		else if (ballSpeed >= 123f)
		{
			this.fClubSpeed = ballSpeed * 0.691057f;
		}
		else if (ballSpeed >= 116f)
		{
			this.fClubSpeed = ballSpeed * 0.689655f;
		}
		else if (ballSpeed >= 112f)
		{
			this.fClubSpeed = ballSpeed * 0.705357f;
		}
		else if (ballSpeed >= 109f)
		{
			this.fClubSpeed = ballSpeed * 0.715596f;
		}
		else if (ballSpeed >= 104f)
		{
			this.fClubSpeed = ballSpeed * 0.730769f;
		}
		else if (ballSpeed >= 100f)
		{
			this.fClubSpeed = ballSpeed * 0.74f;
		}
		else if (ballSpeed >= 93f)
		{
			this.fClubSpeed = ballSpeed * 0.774194f;
		}
		else if (ballSpeed >= 86f)
		{
			this.fClubSpeed = ballSpeed * 0.813953f;
		}
		else
		{
			this.fClubSpeed = ballSpeed * 0.82f;
		}
		// High-speed shots get 5.9% more: 100.7 becomes 106.7 mph.
		if (bHighSpeed)
		{
			this.fClubSpeed *= 1.059477f;
		}
		// mph to m/s, then a correction by m/s band: 106.7 mph is 47.7 m/s, which falls in the
		// above-45 band, and × 1.02 gives ≈ 48.66 m/s.
		this.fClubSpeed *= 0.44704f;
		if (this.fClubSpeed > 55f)
		{
			this.fClubSpeed *= 0.97f;
		}
		else if (this.fClubSpeed > 50f)
		{
			this.fClubSpeed *= 1f;
		}
		else if (this.fClubSpeed > 45f)
		{
			this.fClubSpeed *= 1.02f;
		}
		else if (this.fClubSpeed > 40f)
		{
			this.fClubSpeed *= 1.05f;
		}
		else if (this.fClubSpeed > 35f)
		{
			this.fClubSpeed *= 1.12f;
		}
		else if (this.fClubSpeed > 30f)
		{
			this.fClubSpeed *= 1.24f;
		}
		else if (this.fClubSpeed > 25f)
		{
			this.fClubSpeed *= 1.26f;
		}
		else if (this.fClubSpeed > 20f)
		{
			this.fClubSpeed *= 1.45f;
		}
		else if (this.fClubSpeed > 15f)
		{
			this.fClubSpeed *= 1.46f;
		}
		else
		{
			this.fClubSpeed *= 1.45f;
		}
		// Back to the display unit, with m/s left unchanged: 48.66 m/s shows as 108.8 mph.
		if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
		{
			this.fClubSpeed *= 2.23694f;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
		{
			this.fClubSpeed *= 3.6f;
		}
		return this.fClubSpeed;
	}

	/// <summary>
	/// Turns an mph club speed into m/s and applies a correction by band. The bands test with &gt;,
	/// so exactly 45 m/s falls in the × 1.01 band. Example: 100 mph is 44.70 m/s, and × 1.01 gives
	/// ≈ 45.15 m/s. The result stays in m/s; UpdateClubInfo converts it for display.
	/// </summary>
	private float verifyClubSpeed(float clubSpeedMPH)
	{
		float clubSpeed = clubSpeedMPH * 0.44704f;
		if (clubSpeed > 65f)
		{
			clubSpeed *= 0.95f;
		}
		else if (clubSpeed > 60f)
		{
			clubSpeed *= 0.96f;
		}
		else if (clubSpeed > 55f)
		{
			clubSpeed *= 0.97f;
		}
		else if (clubSpeed > 50f)
		{
			clubSpeed *= 0.98f;
		}
		else if (clubSpeed > 45f)
		{
			clubSpeed *= 0.99f;
		}
		else if (clubSpeed > 40f)
		{
			clubSpeed *= 1.01f;
		}
		else if (clubSpeed > 35f)
		{
			clubSpeed *= 1.07f;
		}
		else if (clubSpeed > 30f)
		{
			clubSpeed *= 1.12f;
		}
		else if (clubSpeed > 25f)
		{
			clubSpeed *= 1.21f;
		}
		else if (clubSpeed > 20f)
		{
			clubSpeed *= 1.23f;
		}
		else if (clubSpeed > 15f)
		{
			clubSpeed *= 1.4f;
		}
		else if (clubSpeed > 10f)
		{
			clubSpeed *= 1.43f;
		}
		else if (clubSpeed > 5f)
		{
			clubSpeed *= 1.44f;
		}
		else
		{
			clubSpeed *= 1.45f;
		}
		return clubSpeed;
	}

	/// <summary>
	/// Impact model with a 200 g head mass (converted from grams to slugs) and a restitution that
	/// falls by 0.0011 per mph. attackOffset is a fixed 10° offset in the attack angle. inertia is
	/// 2/5·m·r², the moment of inertia of a solid sphere. SpeedMPH passed on is in mph.
	/// </summary>
	private void GetClubData(float _ballSpeed, double LaunchAngle, double SideAngle, double BackSpin, double SideSpin)
	{
		double headGrams = 200.0;
		double attackOffset = 10.0;
		double ballSpeed = 0.0;
		// Ball speed to ft/s from the display unit, with the same factors as CheckRunDistance.
		if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPS)
		{
			ballSpeed = _ballSpeed * 3.28084;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
		{
			ballSpeed = _ballSpeed * 1.466667;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
		{
			ballSpeed = _ballSpeed * 0.911344;
		}
		double clubSpeedMph = 0.0;
		double attackAngle = 0.0;
		double faceAngle = 0.0;
		// Ball mass in slugs, the same value as Mass.
		double ballMass = this.mBallWeight / 16.0 / 32.174048;
		double ballRadius = this.mBallDiam / 2f / 12.0;
		double inertia = 0.4 * ballMass * ballRadius * ballRadius;
		// 200 g to ounces, pounds, then slugs: about 0.0137.
		double headMass = headGrams / 28.349 / 16.0 / 32.174048;
		// ft/s × 3600 / 5280 is mph, so 220 ft/s (150 mph) gives a restitution of 1 − 0.165 =
		// 0.835.
		double restitution = 1.0 - 0.0011 * ballSpeed * 3600.0 / 5280.0;
		// rpm × 0.10472 gives rad/s, and I·ω/r gives the tangential impulse. The remaining normal
		// momentum is NaN when the spin impulse exceeds the ball momentum.
		double spinImpulse = BackSpin * 0.10471975803375244 * inertia / ballRadius;
		double normalMomentum = Math.Sqrt(ballMass * ballSpeed * (ballMass * ballSpeed) - spinImpulse * spinImpulse);
		// Ratio of tangential to normal impulse through the impact, built from (1 + e), the summed
		// inverse masses and the rotational term r²/I; its atan is the impact angle in degrees.
		double impactAngle = (1.0 + restitution) * spinImpulse * (1.0 / headMass + 1.0 / ballMass + ballRadius * ballRadius / inertia);
		impactAngle /= normalMomentum * (1.0 / headMass + 1.0 / ballMass);
		impactAngle = Math.Atan(impactAngle) * 180.0 / Mathf.PI;
		// Club speed that would give this spin impulse at that impact angle, converted from ft/s
		// to mph.
		clubSpeedMph = spinImpulse * (1.0 / headMass + 1.0 / ballMass + ballRadius * ballRadius / inertia) / Math.Sin(impactAngle / 180.0 * Mathf.PI) * 3600.0 / 5280.0;
		// Angle of the spin impulse against the normal momentum, in degrees.
		double spinAngle = Math.Atan2(spinImpulse, normalMomentum) * 57.29577791868205;
		// First attack-angle estimate: launch angle plus spin angle minus the fixed 10° offset.
		attackAngle = LaunchAngle + spinAngle - attackOffset;
		// The same impulse steps repeated with side spin give the face angle, with its sign
		// flipped.
		spinImpulse = SideSpin * 0.10471975803375244 * inertia / ballRadius;
		normalMomentum = Math.Sqrt(ballMass * ballSpeed * (ballMass * ballSpeed) - spinImpulse * spinImpulse);
		spinAngle = Math.Atan2(spinImpulse, normalMomentum) * 57.29577791868205;
		faceAngle = (1.0 + restitution) * spinImpulse * (1.0 / headMass + 1.0 / ballMass + ballRadius * ballRadius / inertia);
		faceAngle /= normalMomentum * (1.0 / headMass + 1.0 / ballMass);
		faceAngle = Math.Atan(faceAngle) * 57.29577791868205;
		faceAngle *= -1.0;
		// Path angle from face, side angle and spin angle; its sign is then forced to follow the
		// side angle. A side angle of −3° with a computed +1.5 gives −1.5, and a side angle of
		// exactly 0 keeps the computed sign.
		double pathAngle = faceAngle - SideAngle - spinAngle;
		if (SideAngle < 0.0)
		{
			pathAngle = -1.0 * Mathd.Abs(pathAngle);
		}
		if (SideAngle > 0.0)
		{
			pathAngle = Mathd.Abs(pathAngle);
		}
		// Second attack estimate from the impact angle; it replaces the first when the two differ
		// by more than 2.5°.
		double spinAttackAngle = LaunchAngle + spinAngle - impactAngle;
		if (Mathd.Abs(spinAttackAngle - attackAngle) > 2.5)
		{
			attackAngle = spinAttackAngle;
		}
		// UpdateClubInfo receives the club speed in mph.
		this.UpdateClubInfo(pathAngle, faceAngle, attackAngle, (float)clubSpeedMph);
	}

	/// <summary>
	/// Applies the saved language index: 0 KR, 1 EN, 2 JP, 3 CN; any other index leaves
	/// LocalizationText as it is. Then every label is rewritten.
	/// </summary>
	private void InitLanguageSetting()
	{
		this.currentLang = this.GetCurrentLanguage();
		if (this.currentLang == 0)
		{
			LocalizationText.SetLanguage("KR");
		}
		else if (this.currentLang == 1)
		{
			LocalizationText.SetLanguage("EN");
		}
		else if (this.currentLang == 2)
		{
			LocalizationText.SetLanguage("JP");
		}
		else if (this.currentLang == 3)
		{
			LocalizationText.SetLanguage("CN");
		}
		GameObject.Find("currentLang").GetComponent<UILabel>().text = LocalizationText.GetText("Lang");
		this.ResetAllTextByLanguage();
	}

	private void ShowWaitingForConnection(bool bShow)
	{
		this.WaitingAnimation.SetActive(bShow);
	}

	/// <summary>
	/// Opening the box list closes any other open overlay and hides the four readout boxes; closing
	/// restores the boxes. The other overlays are closed with false, whose path opens nothing, so
	/// the calls between windows cannot loop.
	/// </summary>
	private void ShowConnectionWindow(bool bShow)
	{
		NGUITools.SetActive(this.wifiListBox, bShow);
		if (bShow)
		{
			if (NGUITools.GetActive(this.NWConfigBox))
			{
				this.ShowRouterModeSettingWindow(false);
			}
			if (NGUITools.GetActive(this.boxNameSettingBox))
			{
				this.ShowBoxNameSettingWindow(false);
			}
			if (NGUITools.GetActive(this.langSettingBox))
			{
				this.ShowLangSettingWindow(false);
			}
			if (NGUITools.GetActive(this.MsgWindow))
			{
				this.ShowXSwingMessage(false, "");
			}
		}
		NGUITools.SetActive(this.totalDistanceBox, !bShow);
		NGUITools.SetActive(this.carryDistanceBox, !bShow);
		NGUITools.SetActive(this.HorizontalAngleBox, !bShow);
		NGUITools.SetActive(this.verticalAngleBox, !bShow);
	}

	/// <summary>
	/// Can only be opened while connected; closing is always allowed and shows the trajectory view
	/// again.
	/// </summary>
	public void ShowBoxNameSettingWindow(bool bShow)
	{
		if (!this.IsConnected && bShow)
		{
			return;
		}
		if (bShow)
		{
			VelvaniaSensor.drawView.Show(false);
		}
		else
		{
			VelvaniaSensor.drawView.Show(true);
		}
		NGUITools.SetActive(this.boxNameSettingBox, bShow);
		if (bShow)
		{
			if (NGUITools.GetActive(this.NWConfigBox))
			{
				this.ShowRouterModeSettingWindow(false);
			}
			if (NGUITools.GetActive(this.wifiListBox))
			{
				this.ShowConnectionWindow(false);
			}
			if (NGUITools.GetActive(this.langSettingBox))
			{
				this.ShowLangSettingWindow(false);
			}
			if (NGUITools.GetActive(this.MsgWindow))
			{
				this.ShowXSwingMessage(false, "");
			}
		}
		// Two of the distance-scale labels are hidden while the window is open.
		NGUITools.SetActive(this.s300Obj, !bShow);
		NGUITools.SetActive(this.s400Obj, !bShow);
	}

	/// <summary>
	/// Opening hides the trajectory, two scale labels and the two distance boxes; closing shows
	/// them again.
	/// </summary>
	public void ShowRouterModeSettingWindow(bool bShow)
	{
		if (bShow)
		{
			VelvaniaSensor.drawView.Show(false);
			NGUITools.SetActive(this.NWConfigBox, true);
			NGUITools.SetActive(this.s300Obj, false);
			NGUITools.SetActive(this.s400Obj, false);
			NGUITools.SetActive(this.totalDistanceBox, false);
			NGUITools.SetActive(this.carryDistanceBox, false);
			VelvaniaPlugin.OutputDebugString("[CHANNEL] IsConnected: " + this.IsConnected.ToString());
			// When connected, the config window is asked to load the channel.
			if (this.IsConnected)
			{
				this.NWConfigBox.GetComponent<UI_NWConfig>().SetChannel();
				return;
			}
		}
		else
		{
			VelvaniaSensor.drawView.Show(true);
			NGUITools.SetActive(this.NWConfigBox, false);
			NGUITools.SetActive(this.s300Obj, true);
			NGUITools.SetActive(this.s400Obj, true);
			NGUITools.SetActive(this.totalDistanceBox, true);
			NGUITools.SetActive(this.carryDistanceBox, true);
		}
	}

	/// <summary>
	/// Only KR (0) and JP (2) change fonts; the other languages keep whatever font the labels
	/// already have.
	/// </summary>
	public void ShowLangSettingWindow(bool bShow)
	{
		NGUITools.SetActive(this.langSettingBox, bShow);
		if (bShow)
		{
			if (this.currentLang == 0)
			{
				GameObject.Find("popTitle").GetComponent<UILabel>().font = this.fontKorean;
				GameObject.Find("langSelectBtn_lbl").GetComponent<UILabel>().font = this.fontKorean;
				GameObject.Find("langCancelBtn_lbl").GetComponent<UILabel>().font = this.fontKorean;
				GameObject.Find("currentLang").GetComponent<UILabel>().font = this.fontKorean;
			}
			else if (this.currentLang == 2)
			{
				GameObject.Find("popTitle").GetComponent<UILabel>().font = this.fontJapanese;
				GameObject.Find("langSelectBtn_lbl").GetComponent<UILabel>().font = this.fontJapanese;
				GameObject.Find("langCancelBtn_lbl").GetComponent<UILabel>().font = this.fontJapanese;
				GameObject.Find("currentLang").GetComponent<UILabel>().font = this.fontJapanese;
			}
			GameObject.Find("popTitle").GetComponent<UILabel>().text = LocalizationText.GetText("LangSetting");
			GameObject.Find("langSelectBtn_lbl").GetComponent<UILabel>().text = LocalizationText.GetText("select");
			GameObject.Find("langCancelBtn_lbl").GetComponent<UILabel>().text = LocalizationText.GetText("cancel");
			GameObject.Find("currentLang").GetComponent<UILabel>().text = LocalizationText.GetText("Lang");
			if (NGUITools.GetActive(this.NWConfigBox))
			{
				this.ShowRouterModeSettingWindow(false);
			}
			if (NGUITools.GetActive(this.wifiListBox))
			{
				this.ShowConnectionWindow(false);
			}
			if (NGUITools.GetActive(this.boxNameSettingBox))
			{
				this.ShowBoxNameSettingWindow(false);
			}
			if (NGUITools.GetActive(this.MsgWindow))
			{
				this.ShowXSwingMessage(false, "");
			}
		}
		// While the window is open, the peak-height label, two scale labels and the trajectory are
		// hidden; the trajectory goes through DrawLines' ShowTraj coroutine.
		NGUITools.SetActive(this.maxHeightObj, !bShow);
		NGUITools.SetActive(this.s300Obj, !bShow);
		NGUITools.SetActive(this.s400Obj, !bShow);
		base.StartCoroutine(VelvaniaSensor.drawView.ShowTraj(!bShow));
	}

	public void ShowXSwingMessage(bool bShow, string msg = "")
	{
		NGUITools.SetActive(this.MsgWindow, bShow);
		// An empty msg leaves the previous text in place.
		if (bShow && msg != "")
		{
			GameObject.Find("Msg_lbl").GetComponent<UILabel>().text = msg;
		}
		if (bShow)
		{
			if (NGUITools.GetActive(this.NWConfigBox))
			{
				this.ShowRouterModeSettingWindow(false);
			}
			if (NGUITools.GetActive(this.wifiListBox))
			{
				this.ShowConnectionWindow(false);
			}
			if (NGUITools.GetActive(this.langSettingBox))
			{
				this.ShowLangSettingWindow(false);
			}
			if (NGUITools.GetActive(this.boxNameSettingBox))
			{
				this.ShowBoxNameSettingWindow(false);
			}
		}
	}

	/// <summary>
	/// Hides every overlay directly instead of through the Show methods, so the readout boxes are
	/// not restored; the last call hides them as well.
	/// </summary>
	public void HideAllWindows()
	{
		if (NGUITools.GetActive(this.NWConfigBox))
		{
			NGUITools.SetActive(this.NWConfigBox, false);
		}
		if (NGUITools.GetActive(this.wifiListBox))
		{
			NGUITools.SetActive(this.wifiListBox, false);
		}
		if (NGUITools.GetActive(this.langSettingBox))
		{
			NGUITools.SetActive(this.langSettingBox, false);
		}
		if (NGUITools.GetActive(this.boxNameSettingBox))
		{
			NGUITools.SetActive(this.boxNameSettingBox, false);
		}
		if (NGUITools.GetActive(this.MsgWindow))
		{
			NGUITools.SetActive(this.MsgWindow, false);
		}
		if (NGUITools.GetActive(this.InformationBox))
		{
			NGUITools.SetActive(this.InformationBox, false);
		}
		this.UI_QuitGameScript.ShowQuitWindow(false);
		this.ToggleBackGroundVisibility(false);
	}

	/// <summary>
	/// Shows the message for 3 s, then quits; Application.Quit has no effect in the Unity editor.
	/// </summary>
	public IEnumerator ShowUpgradeToContinueMessage()
	{
		NGUITools.SetActive(this.MsgWindow, true);
		GameObject.Find("Msg_lbl").GetComponent<UILabel>().text = "Trial period has expired.\n Please upgrade to new version.";
		yield return new WaitForSeconds(3f);
		Application.Quit();
	}

	public void ToggleBackGroundVisibility(bool bShow)
	{
		// Returns early when the boxes are not assigned.
		if (this.totalDistanceBox == null)
		{
			return;
		}
		NGUITools.SetActive(this.totalDistanceBox, bShow);
		NGUITools.SetActive(this.carryDistanceBox, bShow);
		NGUITools.SetActive(this.HorizontalAngleBox, bShow);
		NGUITools.SetActive(this.verticalAngleBox, bShow);
		NGUITools.SetActive(this.s300Obj, bShow);
		NGUITools.SetActive(this.s400Obj, bShow);
	}

	private void HideConnectionWindow()
	{
		this.ShowConnectionWindow(false);
	}

	/// <summary>
	/// Codes are 0 OK, 1 near, 2 far, and anything else unknown; every code except 0 is drawn in
	/// red.
	/// </summary>
	private void UpdateBallPositionFromTheSensor(int nType)
	{
		UILabel component = GameObject.Find("ballPos_txt").GetComponent<UILabel>();
		if (nType == 0)
		{
			component.text = LocalizationText.GetText("ballPosition") + " " + LocalizationText.GetText("OK");
		}
		else if (nType == 1)
		{
			component.text = LocalizationText.GetText("ballPosition") + " " + LocalizationText.GetText("near");
		}
		else if (nType == 2)
		{
			component.text = LocalizationText.GetText("ballPosition") + " " + LocalizationText.GetText("far");
		}
		else
		{
			component.text = LocalizationText.GetText("ballPosition") + " " + LocalizationText.GetText("unknown");
		}
		if (nType != 0)
		{
			component.color = Color.red;
			return;
		}
		component.color = Color.black;
	}

	/// <summary>
	/// Classifies the curve from three path angles in degrees: startAngle outside ±2° picks the
	/// outer branches, and stopAngle against middleAngle ± 2° picks the label; nStopPos of 1 or −1
	/// chooses between labels in some branches.
	/// </summary>
	private void UpdateTrajCurveType(double startAngle, double middleAngle, double stopAngle, int nStopPos)
	{
		if (startAngle < -2.0)
		{
			if (stopAngle > middleAngle + 2.0)
			{
				if (nStopPos == 1)
				{
					GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("SLICE");
					return;
				}
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("HOOK");
				return;
			}
			else
			{
				if (stopAngle < middleAngle - 2.0)
				{
					GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("FADE");
					return;
				}
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("STRAIGHT");
				return;
			}
		}
		else if (startAngle > 2.0)
		{
			if (stopAngle > middleAngle + 2.0)
			{
				if (nStopPos == -1)
				{
					GameObject.Find("ballCurve").GetComponent<UILabel>().text = "HOOK";
				}
				else
				{
					GameObject.Find("ballCurve").GetComponent<UILabel>().text = "SLICE";
				}
			}
			else
			{
				if (stopAngle < middleAngle - 2.0)
				{
					GameObject.Find("ballCurve").GetComponent<UILabel>().text = "DRAW";
					return;
				}
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = "STRAIGHT";
			}
		}
		else if (startAngle >= 0.0)
		{
			if (nStopPos == 1)
			{
				if (stopAngle > middleAngle + 2.0)
				{
					GameObject.Find("ballCurve").GetComponent<UILabel>().text = "FADE";
					return;
				}
				if (stopAngle < middleAngle - 2.0)
				{
					GameObject.Find("ballCurve").GetComponent<UILabel>().text = "DRAW";
					return;
				}
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = "STRAIGHT";
				return;
			}
			else
			{
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = "DRAW";
			}
		}
		else if (nStopPos == -1)
		{
			if (stopAngle > middleAngle + 2.0)
			{
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = "DRAW";
				return;
			}
			if (stopAngle < middleAngle - 2.0)
			{
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = "FADE";
				return;
			}
			GameObject.Find("ballCurve").GetComponent<UILabel>().text = "STRAIGHT";
			return;
		}
		else
		{
			GameObject.Find("ballCurve").GetComponent<UILabel>().text = "FADE";
		}
	}

	/// <summary>
	/// Classifies the curve from side spin in rpm for a right-handed player: above 500 SLICE, 200
	/// to 500 FADE, −200 to 200 STRAIGHT, −500 to −200 DRAW, below −500 HOOK. Left-handed swaps
	/// SLICE with HOOK and FADE with DRAW. Boundaries fall inward: exactly 500 is FADE, exactly
	/// ±200 STRAIGHT, exactly −500 DRAW. 350 rpm right-handed shows FADE.
	/// </summary>
	private void UpdateTrajCurveType(float sideSpin)
	{
		if (sideSpin > 500.0)
		{
			if (this.IsRightHanded)
			{
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("SLICE");
				return;
			}
			GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("HOOK");
			return;
		}
		else if (sideSpin > 200.0)
		{
			if (this.IsRightHanded)
			{
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("FADE");
				return;
			}
			GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("DRAW");
			return;
		}
		else if (sideSpin >= -200.0)
		{
			GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("STRAIGHT");
			return;
		}
		else if (sideSpin >= -500.0)
		{
			if (this.IsRightHanded)
			{
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("DRAW");
				return;
			}
			GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("FADE");
			return;
		}
		else
		{
			if (this.IsRightHanded)
			{
				GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("HOOK");
				return;
			}
			GameObject.Find("ballCurve").GetComponent<UILabel>().text = LocalizationText.GetText("SLICE");
			return;
		}
	}

	/// <summary>
	/// Positive offline is labelled R, negative L, and zero gets no letter; the number is the
	/// magnitude.
	/// </summary>
	private void UpdateOffLine(double offline)
	{
		double distance = Mathd.Abs(offline);
		if (offline > 0.0)
		{
			GameObject.Find("offLine").GetComponent<UILabel>().text = distance.ToString("0.0") + " R";
			return;
		}
		if (offline < 0.0)
		{
			GameObject.Find("offLine").GetComponent<UILabel>().text = distance.ToString("0.0") + " L";
			return;
		}
		GameObject.Find("offLine").GetComponent<UILabel>().text = distance.ToString("0.0");
	}

	/// <summary>
	/// Rebuilds the scale labels from the carry. step is a quarter of the rounded-up carry, and end
	/// adds 10% of step, or subtracts it when the last point lies left. For a carry of 200: step
	/// 50, end 205 and dStep (205 + 20.5)/3 ≈ 75.2, so d100–d300 read about 75, 150 and 225, and
	/// s400–s100 read 205, 155, 105 and 55.
	/// </summary>
	private void ResetDistanceIndicatorText(float carry, double Peak)
	{
		float step = Mathf.Ceil(carry) / 4f;
		float end = Mathf.Ceil(carry) + step * 0.1f;
		if (VelvaniaSensor.drawView.bIsLastPointLeft)
		{
			end = Mathf.Ceil(carry) - step * 0.1f;
		}
		// dStep spaces the three d labels; they switch to one decimal when the spacing is under
		// 10.
		float dStep = (end + end * 0.1f) / 3f;
		if (VelvaniaSensor.drawView.bIsLastPointLeft)
		{
			dStep = (end - end * 0.1f) / 3f;
		}
		int nMark = 1;
		float value = dStep * nMark;
		nMark++;
		if (dStep >= 10f)
		{
			GameObject.Find("d100").GetComponent<UILabel>().text = value.ToString("0");
		}
		else
		{
			GameObject.Find("d100").GetComponent<UILabel>().text = value.ToString("0.0");
		}
		value = dStep * nMark;
		nMark++;
		if (dStep >= 10f)
		{
			GameObject.Find("d200").GetComponent<UILabel>().text = value.ToString("0");
		}
		else
		{
			GameObject.Find("d200").GetComponent<UILabel>().text = value.ToString("0.0");
		}
		value = dStep * nMark;
		if (dStep >= 10f)
		{
			GameObject.Find("d300").GetComponent<UILabel>().text = value.ToString("0");
		}
		else
		{
			GameObject.Find("d300").GetComponent<UILabel>().text = value.ToString("0.0");
		}
		if (!this.s400Obj.activeSelf)
		{
			this.s400Obj.SetActive(true);
		}
		// The s labels switch to one decimal when end is under 10.
		if (end >= 10f)
		{
			this.s400Obj.GetComponent<UILabel>().text = end.ToString("0");
		}
		else
		{
			this.s400Obj.GetComponent<UILabel>().text = end.ToString("0.0");
		}
		if (!this.s300Obj.activeSelf)
		{
			this.s300Obj.SetActive(true);
		}
		float s300Value = end - step;
		if (end >= 10f)
		{
			this.s300Obj.GetComponent<UILabel>().text = s300Value.ToString("0");
		}
		else
		{
			this.s300Obj.GetComponent<UILabel>().text = s300Value.ToString("0.0");
		}
		float s200Value = end - step * 2f;
		if (end >= 10f)
		{
			this.s200Obj.GetComponent<UILabel>().text = s200Value.ToString("0");
		}
		else
		{
			this.s200Obj.GetComponent<UILabel>().text = s200Value.ToString("0.0");
		}
		float s100Value = end - step * 3f;
		if (end >= 10f)
		{
			this.s100Obj.GetComponent<UILabel>().text = s100Value.ToString("0");
			return;
		}
		this.s100Obj.GetComponent<UILabel>().text = s100Value.ToString("0.0");
	}

	private void UpdatePeakHeightAndDescAngle(double peakHeight, double descAngle)
	{
		// The value is shown as given, since the caller has already converted it; only the unit
		// word follows MeterInCarry.
		if (!VelvaniaSensor.MeterInCarry)
		{
			this.lblPeakHeight.text = LocalizationText.GetText("peakHeight") + " " + peakHeight.ToString("0.0") + " " + LocalizationText.GetText("yard");
			return;
		}
		this.lblPeakHeight.text = LocalizationText.GetText("peakHeight") + " " + peakHeight.ToString("0.0") + " " + LocalizationText.GetText("meter");
	}

	/// <summary>
	/// run arrives in yards from CheckRunDistance. Meter mode turns it into meters (× 0.9144), rate
	/// 10 scales it directly, and the sensor's adjusted carry is added. Example: 20 yd in meter
	/// mode is 18.29 m; with a rate of 1 and a carry of 150, the total shows 168.3.
	/// </summary>
	public void UpdateTotalDistance(double run)
	{
		Debug.Log("update total distance: " + run.ToString());
		if (VelvaniaSensor.MeterInCarry)
		{
			run *= 0.9144;
		}
		run *= DistanceConfigMgr.GetCarryAdjustRate(10);
		this.fTotalByPhyx = (float)run + this.fCarryFromSensor;
		this.lblTotal.text = this.fTotalByPhyx.ToString("0.0");
	}

	/// <summary>
	/// A path beyond ±1° is PUSH on the positive side and PULL on the negative for a right-handed
	/// player, swapped for left-handed; within ±1° it is Center.
	/// </summary>
	private void UpdateClubInfo(double AngleOfPath, double AngleOfFace, double AngleOfAttack, float SpeedMPH)
	{
		if (AngleOfPath > 1.0)
		{
			if (this.IsRightHanded)
			{
				GameObject.Find("ballPath").GetComponent<UILabel>().text = LocalizationText.GetText("PUSH");
			}
			else
			{
				GameObject.Find("ballPath").GetComponent<UILabel>().text = LocalizationText.GetText("PULL");
			}
		}
		else if (AngleOfPath < -1.0)
		{
			if (this.IsRightHanded)
			{
				GameObject.Find("ballPath").GetComponent<UILabel>().text = LocalizationText.GetText("PULL");
			}
			else
			{
				GameObject.Find("ballPath").GetComponent<UILabel>().text = LocalizationText.GetText("PUSH");
			}
		}
		else
		{
			GameObject.Find("ballPath").GetComponent<UILabel>().text = LocalizationText.GetText("Center");
		}
		// verifyClubSpeed takes mph and returns m/s.
		float clubSpeed = this.verifyClubSpeed(SpeedMPH);
		// Extra factor by the raw m/s ball speed; speeds above 30 up to 35, and above 95, get none
		// from this chain.
		if (this.fBallSpeedMPS > 35f && this.fBallSpeedMPS <= 50f)
		{
			clubSpeed *= 1.07f;
		}
		else if (this.fBallSpeedMPS > 50f && this.fBallSpeedMPS <= 60f)
		{
			clubSpeed *= 1.06f;
		}
		else if (this.fBallSpeedMPS > 60f && this.fBallSpeedMPS <= 70f)
		{
			clubSpeed *= 1.07f;
		}
		else if (this.fBallSpeedMPS > 70f && this.fBallSpeedMPS <= 75f)
		{
			clubSpeed *= 1.08f;
		}
		else if (this.fBallSpeedMPS > 75f && this.fBallSpeedMPS <= 80f)
		{
			clubSpeed *= 1.1f;
		}
		else if (this.fBallSpeedMPS > 80f && this.fBallSpeedMPS <= 95f)
		{
			clubSpeed *= 1.13f;
		}
		// Applied on top of the chain: at 65 m/s, × 1.07 and then × 0.958 give a net 1.025.
		if (this.fBallSpeedMPS <= 30f)
		{
			clubSpeed *= 1.128f;
		}
		if (this.fBallSpeedMPS >= 55f)
		{
			clubSpeed *= 0.958f;
		}
		// m/s to the display unit.
		if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
		{
			this.fClubSpeed = clubSpeed * 2.23694f;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
		{
			this.fClubSpeed = clubSpeed * 3.6f;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPS)
		{
			this.fClubSpeed = clubSpeed;
		}
		this.lblClubSpeed.text = this.fClubSpeed.ToString("0.0");
	}

	/// <summary>
	/// A missing key is saved and returned as 0 (KR).
	/// </summary>
	private int GetCurrentLanguage()
	{
		if (PlayerPrefs.HasKey("currentLang"))
		{
			this.currentLang = PlayerPrefs.GetInt("currentLang");
		}
		else
		{
			PlayerPrefs.SetInt("currentLang", 0);
			this.currentLang = 0;
		}
		return this.currentLang;
	}

	private void SaveLanguageData(int lang)
	{
		PlayerPrefs.SetInt("currentLang", lang);
	}

	/// <summary>
	/// True when the sensor's firmware number is below the fixed 1.8: 1.7 gives true, 1.8 false.
	/// </summary>
	public bool IsHardwareUpdateAvailable()
	{
		float latestVersion = 1.8f;
		VelvaniaPlugin.OutputDebugString("Current: " + latestVersion.ToString() + " Sensor Ver: " + this.VelvaniaPluginScript.gpGetFirmwareVersion().ToString());
		return this.VelvaniaPluginScript.gpGetFirmwareVersion() < latestVersion;
	}

	private void SetFirmwareUpgrade(float ver)
	{
		PlayerPrefs.SetFloat("currentFWVersion", ver);
	}

	/// <summary>
	/// Rewrites every static label in the current language and font, and resets the shot-type
	/// labels to placeholders.
	/// </summary>
	private void ResetAllTextByLanguage()
	{
		this.ResetDistanceText();
		this.ResetSpeedText();
		this.ResetSpinText();
		this.ResetAngleText();
		this.ResetSpinAxisText();
		this.ResetSideViewText();
		this.ResetShotTypeText();
		this.ResetTitleBarText();
		this.ResetPuttingModeInfoText();
		this.UI_QuitGameScript.ResetQuitWindowText();
	}

	/// <summary>
	/// Same band search as AdjustCarry, but the carry arrives in display units, converted to yards
	/// only in meter mode, and each threshold is first scaled by its own factor. Returns that
	/// factor, 0.2·rate + 0.9, or 1 when no band is passed.
	/// </summary>
	private float getTrajLineSubScale(float carry)
	{
		float carryYards = carry;
		float scale = 1f;
		if (VelvaniaSensor.MeterInCarry)
		{
			carryYards = carry * 1.09361f;
		}
		for (int i = 9; i >= 0; i--)
		{
			float threshold = 100f + 20f * i;
			threshold *= DistanceConfigMgr.GetCarryAdjustRate(i) * 0.1f * 2f + 0.9f;
			if (carryYards > threshold)
			{
				scale = DistanceConfigMgr.GetCarryAdjustRate(i) * 0.1f * 2f + 0.9f;
				break;
			}
		}
		return scale;
	}

	private void DrawTestLine(int count)
	{
		Debug.LogError("start to draw line");
		VelvaniaSensor.drawView.DrawTestLines(2);
		VelvaniaSensor.drawView.RedrawTopviewTest(0, 100f, 0f);
	}

	/// <summary>
	/// The plugin is told only when connected; the info label and the shot reset happen either way.
	/// </summary>
	public void SetPuttingMode(bool bSet)
	{
		if (this.IsConnected)
		{
			this.VelvaniaPluginScript.gpSetPuttingMode(bSet);
		}
		NGUITools.SetActive(VelvaniaSensor.objPuttingInfo, bSet);
		this.ResetShotData();
	}

	private void ResetPuttingModeInfoText()
	{
		// Null during the first language setup in Start, which runs before objPuttingInfo is
		// found, unless an earlier instance set it.
		if (VelvaniaSensor.objPuttingInfo != null)
		{
			if (this.currentLang == 0)
			{
				VelvaniaSensor.objPuttingInfo.GetComponent<UILabel>().font = this.fontKorean;
			}
			else if (this.currentLang == 2)
			{
				VelvaniaSensor.objPuttingInfo.GetComponent<UILabel>().font = this.fontJapanese;
			}
			VelvaniaSensor.objPuttingInfo.GetComponent<UILabel>().text = LocalizationText.GetText("puttingInfo");
		}
	}

	/// <summary>
	/// First half of a shot: reads speed, launch angles and ball position from the plugin and shows
	/// them. Ignored while a firmware upgrade runs.
	/// </summary>
	public void OnSpeedDataReady()
	{
		VelvaniaPlugin.OutputDebugString("[Dalvirel_shot] OnSpeedDataReady");
		if (this.winHWUpgrade.GetComponent<HWUpgrade>().IsUpgradeInProgress)
		{
			return;
		}
		this.objRefLaser.GetComponent<UISprite>().alpha = 0.1f;
		// In PSC putting mode the laser stays bright and the 30 s timeout in Update restarts.
		if (VelvaniaPlugin.bIsPSCMode && VelvaniaPlugin.bIsPuttingMode)
		{
			this.objRefLaser.GetComponent<UISprite>().alpha = 1f;
			VelvaniaSensor.timeCheckTime = Time.time;
		}
		float speed = 0f;
		float vAngle = 0f;
		float hAngle = 0f;
		int ballPos = 0;
		this.VelvaniaPluginScript.gpGetSpeedRelatedData(ref speed, ref vAngle, ref hAngle, ref ballPos);
		VelvaniaPlugin.OutputDebugString(string.Concat(new object[]
		{
			"[Dalvirel_shot] OnSpeedDataReady => [",
			speed,
			"] [",
			vAngle,
			"] [",
			hAngle,
			"] [",
			ballPos,
			"]"
		}));
		// A speed under 1 counts as no shot: prvEventType is reset so the next READY_SPEED_DATA
		// status is seen as a change, and the sensor is re-armed after 1 s.
		if (speed < 1f)
		{
			this.prvEventType = VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_READY_DEVICE_INFO;
			base.StartCoroutine(this.ArmSensor());
			return;
		}
		// The plugin speed is kept raw in fBallSpeedMPS for the club-speed bands, and fBallSpeed
		// is converted to the display unit: 50 becomes 111.8 mph or 180 km/h.
		this.fBallSpeedMPS = (this.fBallSpeed = speed);
		this.fVerticalAngle = vAngle;
		this.fHorizontalAngle = hAngle;
		this.BallPos = ballPos;
		if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
		{
			this.fBallSpeed *= 2.23694f;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
		{
			this.fBallSpeed *= 3.6f;
		}
		this.UpdateSpeedDataUI(this.fVerticalAngle, this.fHorizontalAngle);
	}

	/// <summary>
	/// Second half of a shot and the main pipeline: reads spin, carry, peak and offline, adjusts
	/// and converts the carry, draws the plugin trajectory, runs the simulation for total and club
	/// data, then re-arms the sensor. Ignored during an upgrade and in putting mode.
	/// </summary>
	public void OnSpinDataReady()
	{
		if (this.winHWUpgrade.GetComponent<HWUpgrade>().IsUpgradeInProgress)
		{
			return;
		}
		if (VelvaniaPlugin.bIsPuttingMode)
		{
			return;
		}
		this.objRefLaser.GetComponent<UISprite>().alpha = 1f;
		if (VelvaniaPlugin.bIsPSCMode)
		{
			VelvaniaSensor.timeCheckTime = Time.time;
		}
		// 60 fps while the shot is processed and drawn; both paths that continue past here set it
		// back to 15.
		Application.targetFrameRate = 60;
		float sideSpin = 0f;
		float backSpin = 0f;
		float totalSpin = 0f;
		float spinAxis = 0f;
		float carry = 0f;
		float peakHeight = 0f;
		float outOffLine = 0f;
		this.VelvaniaPluginScript.gpGetSpinRelatedData(ref backSpin, ref sideSpin, ref totalSpin, ref spinAxis, ref carry, ref peakHeight, ref outOffLine);
		VelvaniaPlugin.OutputDebugString("[Dalvirel_shot] OnSpinDataReady => [" + carry + "]");
		// A carry under 1 counts as no shot and is handled like a zero speed in OnSpeedDataReady.
		if (carry < 1f)
		{
			this.prvEventType = VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_READY_DEVICE_INFO;
			Application.targetFrameRate = 15;
			base.StartCoroutine(this.ArmSensor());
			return;
		}
		this.fSideSpin = sideSpin;
		this.fBackSpin = backSpin;
		this.fTotalSpin = totalSpin;
		this.fSpinAxis = spinAxis;
		this.PeakHeight = peakHeight;
		this.OffLine = outOffLine;
		// fCarryBeforeAdjust keeps the plugin carry and fCarryFromSensor gets the band adjustment;
		// both then go to yards unless meter mode is on. Example: 150 m with a factor of 1 becomes
		// 164.0 yd.
		this.fCarryBeforeAdjust = carry;
		this.fCarryFromSensor = this.fCarryBeforeAdjust;
		this.fCarryFromSensor = this.AdjustCarry(this.fCarryFromSensor);
		if (!VelvaniaSensor.MeterInCarry)
		{
			this.fCarryFromSensor *= 1.09361f;
			this.fCarryBeforeAdjust *= 1.09361f;
		}
		this.lblCarry.text = this.fCarryFromSensor.ToString("0.0");
		UILabel lblSideSpinDir = GameObject.Find("SideSpin_Dir").GetComponent<UILabel>();
		if (this.fSideSpin < 0f)
		{
			lblSideSpinDir.text = "L";
		}
		else if (this.fSideSpin > 0f)
		{
			lblSideSpinDir.text = "R";
		}
		else
		{
			lblSideSpinDir.text = " ";
		}
		// Side spin shows as a magnitude, with the L or R label set above.
		this.lblSideSpin.text = Math.Abs(this.fSideSpin).ToString("0");
		this.lblSpinAxis.text = this.fSpinAxis.ToString("0");
		if (this.bIsShowingBackSpin)
		{
			this.lblBackSpin.text = Math.Abs(this.fBackSpin).ToString("0");
		}
		else
		{
			this.lblBackSpin.text = this.fTotalSpin.ToString("0");
		}
		if (!VelvaniaSensor.drawView.bShowLines)
		{
			VelvaniaSensor.drawView.Show(true);
		}
		// Must run before CheckRunDistance: it converts PeakHeight and OffLine to display units,
		// and OffLine goes into the shot row.
		this.OnTrajectoryDataAvailable();
		VelvaniaPlugin.OutputDebugString(string.Concat(new object[]
		{
			"[Dalvirel_shot] OnSpinDataReady => [",
			this.fBackSpin,
			"] [",
			this.fSideSpin,
			"] [",
			this.fCarryFromSensor,
			"] [",
			this.PeakHeight,
			"] [",
			this.OffLine,
			"]"
		}));
		// fBallSpeed is in the display unit here; CheckRunDistance converts it to ft/s using the
		// same unit.
		this.CheckRunDistance(this.fBallSpeed, this.fVerticalAngle, this.fHorizontalAngle, this.fBackSpin, this.fSideSpin, false);
		// Re-arms the sensor 1 s later for the next shot.
		base.StartCoroutine(this.ArmSensor());
		Application.targetFrameRate = 15;
	}

	/// <summary>
	/// Turns PSC mode on, saves it as nPSCMode = 1 and starts the 30 s laser timer checked in
	/// Update.
	/// </summary>
	public void MsgOnPSCModeOn(string msg)
	{
		VelvaniaPlugin.bIsPSCMode = true;
		this.sprPSCBtn.spriteName = "slide_on";
		PlayerPrefs.SetInt("nPSCMode", 1);
		VelvaniaSensor.timeCheckTime = Time.time;
	}

	/// <summary>
	/// Dims the laser 30 s after it starts, without checking the mode.
	/// </summary>
	public IEnumerator OnInitialPSCModeOn()
	{
		yield return new WaitForSeconds(30f);
		this.objRefLaser.GetComponent<UISprite>().alpha = 0.1f;
	}

	public IEnumerator WaitForSec(float sec)
	{
		yield return new WaitForSeconds(sec);
	}

	/// <summary>
	/// Clears more than ResetShotData alone: peak height, total spin and both angles as well.
	/// </summary>
	private void OnShotTableReset()
	{
		this.fCarryFromSensor = 0f;
		this.fTotalByPhyx = 0f;
		this.PeakHeight = 0.0;
		this.OffLine = 0f;
		this.fBallSpeed = 0f;
		this.fClubSpeed = 0f;
		this.fSideSpin = 0f;
		this.fBackSpin = 0f;
		this.fTotalSpin = 0f;
		this.fHorizontalAngle = 0f;
		this.fVerticalAngle = 0f;
		this.ResetShotData();
	}

	/// <summary>
	/// Arms the sensor after a 1 s delay; the shot handlers start it after a finished shot or a
	/// rejected reading.
	/// </summary>
	private IEnumerator ArmSensor()
	{
		yield return new WaitForSeconds(1f);
		VelvaniaPlugin.SetArm();
	}

	/// <summary>
	/// Connect sequence on fixed delays: arm at 1 s, read the AP mode into its toggle label at 2.5
	/// s, send the PSC setting at 3.5 s, then start the laser timer.
	/// </summary>
	private IEnumerator OnBoxConnected()
	{
		yield return new WaitForSeconds(1f);
		VelvaniaPlugin.SetArm();
		yield return new WaitForSeconds(1.5f);
		bool bAPMode = this.VelvaniaPluginScript.gpIsAPMode();
		UILabel lblAPMode = GameObject.Find("APModeToggle_txt").GetComponent<UILabel>();
		if (bAPMode)
		{
			lblAPMode.text = LocalizationText.GetText("disableAP");
		}
		else
		{
			lblAPMode.text = LocalizationText.GetText("enableAP");
		}
		yield return new WaitForSeconds(1f);
		if (VelvaniaPlugin.bIsPSCMode)
		{
			VelvaniaPlugin.SetPSCModeOn();
		}
		else
		{
			VelvaniaPlugin.SetPSCModeOff();
		}
		VelvaniaSensor.timeCheckTime = Time.time;
	}

	/// <summary>
	/// Converts stored distances into the other unit before flipping MeterInCarry, since the branch
	/// is chosen by the old value: in meter mode 150 m becomes 164.0 yd. The draw view, offline
	/// label, scale labels and table titles are then updated to the new unit.
	/// </summary>
	public void OnDistanceUnitChanged()
	{
		UILabel component = GameObject.Find("btnCarryUnit_txt").GetComponent<UILabel>();
		UILabel component2 = GameObject.Find("btnTotalUnit_txt").GetComponent<UILabel>();
		UILabel component3 = GameObject.Find("maxHeight_txt").GetComponent<UILabel>();
		UILabel component4 = GameObject.Find("distanceUnit_side").GetComponent<UILabel>();
		if (VelvaniaSensor.MeterInCarry)
		{
			this.fCarryFromSensor *= 1.09361f;
			component.text = LocalizationText.GetText("yard");
			this.fTotalByPhyx *= 1.09361f;
			component2.text = LocalizationText.GetText("yard");
			this.PeakHeight *= 1.09361f;
			component3.text = LocalizationText.GetText("peakHeight") + " " + this.PeakHeight.ToString("0.0") + " " + LocalizationText.GetText("yard");
			component4.text = "YARD";
			this.OffLine *= 1.09361f;
		}
		else
		{
			this.fCarryFromSensor *= 0.9144f;
			component.text = LocalizationText.GetText("meter");
			this.fTotalByPhyx *= 0.9144f;
			component2.text = LocalizationText.GetText("meter");
			this.PeakHeight *= 0.9144f;
			component3.text = LocalizationText.GetText("peakHeight") + " " + this.PeakHeight.ToString("0.0") + " " + LocalizationText.GetText("meter");
			component4.text = "METER";
			this.OffLine *= 0.9144f;
		}
		this.lblCarry.text = this.fCarryFromSensor.ToString("0.0");
		this.lblTotal.text = this.fTotalByPhyx.ToString("0.0");
		// Flipped only after the conversions above.
		VelvaniaSensor.MeterInCarry = !VelvaniaSensor.MeterInCarry;
		VelvaniaSensor.drawView.bIsInMeter = VelvaniaSensor.MeterInCarry;
		this.UpdateOffLine(this.OffLine);
		this.ResetDistanceIndicatorText(this.fCarryFromSensor, this.PeakHeight);
		this.TitleSetterScript.SetLabelsByUnit();
	}

	/// <summary>
	/// Cycles MPS → MPH → KPH → MPS and converts the stored ball and club speed with it: 50 m/s →
	/// 111.8 mph → 180.0 km/h → 50.0 m/s. fBallSpeedMPS stays in m/s.
	/// </summary>
	public void OnSpeedUnitChanged()
	{
		UILabel component = GameObject.Find("btnBallSpeed_txt").GetComponent<UILabel>();
		UILabel component2 = GameObject.Find("btnheadSpeedUnit").GetComponent<UILabel>();
		UnityEngine.Debug.Log("Speed Unit Changed: [" + this.fBallSpeed + "]  [" + this.fClubSpeed + "]");
		if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPS)
		{
			this.fBallSpeed *= 2.23694f;
			this.fClubSpeed *= 2.23694f;
			component.text = LocalizationText.GetText("MPH");
			component2.text = LocalizationText.GetText("MPH");
			VelvaniaSensor.eBallSpeedUnit = VelvaniaSensor.BALLSPEEDUNIT.MPH;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
		{
			this.fBallSpeed *= 1.60934f;
			this.fClubSpeed *= 1.60934f;
			component.text = LocalizationText.GetText("KMPH");
			component2.text = LocalizationText.GetText("KMPH");
			VelvaniaSensor.eBallSpeedUnit = VelvaniaSensor.BALLSPEEDUNIT.KPH;
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
		{
			this.fBallSpeed *= 0.277778f;
			this.fClubSpeed *= 0.277778f;
			component.text = LocalizationText.GetText("MPS");
			component2.text = LocalizationText.GetText("MPS");
			VelvaniaSensor.eBallSpeedUnit = VelvaniaSensor.BALLSPEEDUNIT.MPS;
		}
		this.lblClubSpeed.text = this.fClubSpeed.ToString("0.0");
		this.lblBallSpeed.text = this.fBallSpeed.ToString("0.0");
		this.UpdateBallPositionFromTheSensor(this.BallPos);
		this.TitleSetterScript.SetLabelsByUnit();
	}

	/// <summary>
	/// Switches the spin field between back spin, shown as a magnitude, and total spin, using the
	/// stored values.
	/// </summary>
	public void OnSpinButtonHit()
	{
		UILabel component = GameObject.Find("BackSpin_txt").GetComponent<UILabel>();
		if (this.bIsShowingBackSpin)
		{
			component.text = LocalizationText.GetText("totalSpin");
			this.lblBackSpin.text = this.fTotalSpin.ToString("0");
		}
		else
		{
			component.text = LocalizationText.GetText("backSpin");
			this.lblBackSpin.text = Math.Abs(this.fBackSpin).ToString("0");
		}
		this.bIsShowingBackSpin = !this.bIsShowingBackSpin;
	}

	/// <summary>
	/// Asks the plugin first; when it refuses, handedness and its label stay unchanged.
	/// </summary>
	public void OnHandednessChanged()
	{
		if (!this.SwitchHandedness(!this.IsRightHanded))
		{
			return;
		}
		this.IsRightHanded = !this.IsRightHanded;
		if (this.IsRightHanded)
		{
			this.lblHandedness.text = LocalizationText.GetText("rightHanded");
			return;
		}
		this.lblHandedness.text = LocalizationText.GetText("leftHanded");
	}

	/// <summary>
	/// Previews the next language in the cycle KR → EN → JP → CN → KR without saving it; Select
	/// commits it and Cancel restores currentLang. Only moving to JP or KR changes the fonts of the
	/// four popup labels.
	/// </summary>
	public void OnLanguageChanged()
	{
		int nFont = 0;
		if (LocalizationText.GetLanguage() == "KR")
		{
			LocalizationText.SetLanguage("EN");
		}
		else if (LocalizationText.GetLanguage() == "EN")
		{
			LocalizationText.SetLanguage("JP");
			nFont = 1;
		}
		else if (LocalizationText.GetLanguage() == "JP")
		{
			LocalizationText.SetLanguage("CN");
		}
		else if (LocalizationText.GetLanguage() == "CN")
		{
			LocalizationText.SetLanguage("KR");
			nFont = 2;
		}
		UILabel component = GameObject.Find("currentLang").GetComponent<UILabel>();
		if (nFont == 2)
		{
			component.font = this.fontKorean;
		}
		else if (nFont == 1)
		{
			component.font = this.fontJapanese;
		}
		component.text = LocalizationText.GetText("Lang");
		component = GameObject.Find("popTitle").GetComponent<UILabel>();
		if (nFont == 2)
		{
			component.font = this.fontKorean;
		}
		else if (nFont == 1)
		{
			component.font = this.fontJapanese;
		}
		component.text = LocalizationText.GetText("LangSetting");
		component = GameObject.Find("langSelectBtn_lbl").GetComponent<UILabel>();
		if (nFont == 2)
		{
			component.font = this.fontKorean;
		}
		else if (nFont == 1)
		{
			component.font = this.fontJapanese;
		}
		component.text = LocalizationText.GetText("select");
		component = GameObject.Find("langCancelBtn_lbl").GetComponent<UILabel>();
		if (nFont == 2)
		{
			component.font = this.fontKorean;
		}
		else if (nFont == 1)
		{
			component.font = this.fontJapanese;
		}
		component.text = LocalizationText.GetText("cancel");
	}

	/// <summary>
	/// Restores the saved language; any index other than 0, 1 or 2 restores CN.
	/// </summary>
	public void OnLanguageCancelButtonHit()
	{
		this.ShowLangSettingWindow(false);
		if (this.currentLang == 0)
		{
			LocalizationText.SetLanguage("KR");
			return;
		}
		if (this.currentLang == 1)
		{
			LocalizationText.SetLanguage("EN");
			return;
		}
		if (this.currentLang == 2)
		{
			LocalizationText.SetLanguage("JP");
			return;
		}
		LocalizationText.SetLanguage("CN");
	}

	/// <summary>
	/// Maps the previewed language back to its index, saves it and rewrites every label.
	/// </summary>
	public void OnLanguageSelectButtonHit()
	{
		if (LocalizationText.GetLanguage() == "KR")
		{
			this.currentLang = 0;
		}
		else if (LocalizationText.GetLanguage() == "EN")
		{
			this.currentLang = 1;
		}
		else if (LocalizationText.GetLanguage() == "JP")
		{
			this.currentLang = 2;
		}
		else if (LocalizationText.GetLanguage() == "CN")
		{
			this.currentLang = 3;
		}
		this.SaveLanguageData(this.currentLang);
		this.ResetAllTextByLanguage();
		this.ShowLangSettingWindow(false);
	}

	public void OnDiscoverButtonHit()
	{
		// No discovery while connected.
		if (this.IsConnected)
		{
			return;
		}
		this.ShowWaitingForConnection(true);
		// A discovery after an earlier one repeats the same status, so it is made to count again.
		this.prvEventType = VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_READY_DEVICE_INFO;
		this.VelvaniaPluginScript.gpDisCoverConnectionList();
		// Lets the next DISCOVER_UPDATE status fill the box list.
		this.bRequestBoxListNow = true;
	}

	/// <summary>
	/// Closes the list and records the button number only when the plugin reports success;
	/// IsConnected is set later by the CONNECT status in Update.
	/// </summary>
	public void OnConnectionButtonHit(int nButtonNo)
	{
		if (this.VelvaniaPluginScript.gpConnectToSensor())
		{
			this.ShowConnectionWindow(false);
			this.nConnectedNodeId = nButtonNo;
		}
	}

	/// <summary>
	/// On failure the error text replaces the typed name and the window stays open.
	/// </summary>
	public void OnChangeBoxNameButtonHit()
	{
		UILabel component = GameObject.Find("boxNameTxt").GetComponent<UILabel>();
		if (!VelvaniaPlugin.gpSetBoxName(component.text))
		{
			component.text = "Failed to change the box name";
			return;
		}
		this.ShowBoxNameSettingWindow(false);
	}

	public void OnChangeBoxNameCancelButtonHit()
	{
		this.ShowBoxNameSettingWindow(false);
	}

	public void OnAPModeToggleButtonHit()
	{
		this.VelvaniaPluginScript.gpToggleAPMode();
	}

	public void HideXSwingMessage()
	{
		this.ShowXSwingMessage(false, "");
	}

	private bool SwitchHandedness(bool bRight)
	{
		return VelvaniaPlugin.SwitchSwingPos(bRight);
	}

	/// <summary>
	/// Unit words follow MeterInCarry; fonts change only for KR and JP.
	/// </summary>
	private void ResetDistanceText()
	{
		UILabel component = GameObject.Find("btnCarryUnit_txt").GetComponent<UILabel>();
		UILabel component2 = GameObject.Find("btnTotalUnit_txt").GetComponent<UILabel>();
		UILabel component3 = GameObject.Find("Carry_txt").GetComponent<UILabel>();
		UILabel component4 = GameObject.Find("Total_txt").GetComponent<UILabel>();
		UILabel component5 = GameObject.Find("distanceUnit_side").GetComponent<UILabel>();
		if (this.currentLang == 0)
		{
			component.font = this.fontKorean;
			component2.font = this.fontKorean;
			component3.font = this.fontKorean;
			component4.font = this.fontKorean;
			component5.font = this.fontKorean;
		}
		else if (this.currentLang == 2)
		{
			component.font = this.fontJapanese;
			component2.font = this.fontJapanese;
			component3.font = this.fontJapanese;
			component4.font = this.fontJapanese;
			component5.font = this.fontJapanese;
		}
		if (!VelvaniaSensor.MeterInCarry)
		{
			component.text = LocalizationText.GetText("yard");
			component2.text = LocalizationText.GetText("yard");
			// Replace swaps the unit word inside the current peak label and keeps its number.
			this.lblPeakHeight.text = this.lblPeakHeight.text.Replace(LocalizationText.GetText("meter"), LocalizationText.GetText("yard"));
			component5.text = "YARD";
		}
		else
		{
			component.text = LocalizationText.GetText("meter");
			component2.text = LocalizationText.GetText("meter");
			this.lblPeakHeight.text = this.lblPeakHeight.text.Replace(LocalizationText.GetText("yard"), LocalizationText.GetText("meter"));
			component5.text = "METER";
		}
		component3.text = LocalizationText.GetText("carry");
		component4.text = LocalizationText.GetText("total");
	}

	/// <summary>
	/// Unit words follow eBallSpeedUnit for both the ball and the club speed.
	/// </summary>
	private void ResetSpeedText()
	{
		UILabel component = GameObject.Find("btnBallSpeed_txt").GetComponent<UILabel>();
		UILabel component2 = GameObject.Find("btnheadSpeedUnit").GetComponent<UILabel>();
		UILabel component3 = GameObject.Find("BallSpeed_txt").GetComponent<UILabel>();
		UILabel component4 = GameObject.Find("headSpeed_title").GetComponent<UILabel>();
		if (this.currentLang == 0)
		{
			component.font = this.fontKorean;
			component2.font = this.fontKorean;
			component3.font = this.fontKorean;
			component4.font = this.fontKorean;
		}
		else if (this.currentLang == 2)
		{
			component.font = this.fontJapanese;
			component2.font = this.fontJapanese;
			component3.font = this.fontJapanese;
			component4.font = this.fontJapanese;
		}
		if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPH)
		{
			component.text = LocalizationText.GetText("MPH");
			component2.text = LocalizationText.GetText("MPH");
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.KPH)
		{
			component.text = LocalizationText.GetText("KMPH");
			component2.text = LocalizationText.GetText("KMPH");
		}
		else if (VelvaniaSensor.eBallSpeedUnit == VelvaniaSensor.BALLSPEEDUNIT.MPS)
		{
			component.text = LocalizationText.GetText("MPS");
			component2.text = LocalizationText.GetText("MPS");
		}
		component3.text = LocalizationText.GetText("ballSpeed");
		component4.text = LocalizationText.GetText("clubSpeed");
	}

	private void ResetSpinText()
	{
		UILabel component = GameObject.Find("BackSpinUnit_txt").GetComponent<UILabel>();
		UILabel component2 = GameObject.Find("SideSpinUnit_txt").GetComponent<UILabel>();
		UILabel component3 = GameObject.Find("BackSpin_txt").GetComponent<UILabel>();
		UILabel component4 = GameObject.Find("SideSpin_txt").GetComponent<UILabel>();
		if (this.currentLang == 0)
		{
			component.font = this.fontKorean;
			component2.font = this.fontKorean;
			component3.font = this.fontKorean;
			component4.font = this.fontKorean;
		}
		else if (this.currentLang == 2)
		{
			component.font = this.fontJapanese;
			component2.font = this.fontJapanese;
			component3.font = this.fontJapanese;
			component4.font = this.fontJapanese;
		}
		// The title follows the back/total spin toggle.
		if (this.bIsShowingBackSpin)
		{
			component3.text = LocalizationText.GetText("backSpin");
		}
		else
		{
			component3.text = LocalizationText.GetText("totalSpin");
		}
		component.text = LocalizationText.GetText("spinUnit");
		component2.text = LocalizationText.GetText("spinUnit");
		component4.text = LocalizationText.GetText("sideSpin");
	}

	private void ResetAngleText()
	{
		UILabel component = GameObject.Find("AngleHorUnit").GetComponent<UILabel>();
		UILabel component2 = GameObject.Find("AngleVerUnit").GetComponent<UILabel>();
		UILabel component3 = GameObject.Find("AngleHor_txt").GetComponent<UILabel>();
		UILabel component4 = GameObject.Find("AngleVer_title").GetComponent<UILabel>();
		if (this.currentLang == 0)
		{
			component.font = this.fontKorean;
			component2.font = this.fontKorean;
			component3.font = this.fontKorean;
			component4.font = this.fontKorean;
		}
		else if (this.currentLang == 2)
		{
			component.font = this.fontJapanese;
			component2.font = this.fontJapanese;
			component3.font = this.fontJapanese;
			component4.font = this.fontJapanese;
		}
		component.text = LocalizationText.GetText("degree");
		component2.text = LocalizationText.GetText("degree");
		component3.text = LocalizationText.GetText("horizontalAngle");
		component4.text = LocalizationText.GetText("launchAngle");
	}

	private void ResetSpinAxisText()
	{
		UILabel component = GameObject.Find("SpinAxisUnit_txt").GetComponent<UILabel>();
		UILabel component2 = GameObject.Find("SpinAxis_txt").GetComponent<UILabel>();
		if (this.currentLang == 0)
		{
			component.font = this.fontKorean;
			component2.font = this.fontKorean;
		}
		else if (this.currentLang == 2)
		{
			component.font = this.fontJapanese;
			component2.font = this.fontJapanese;
		}
		component.text = LocalizationText.GetText("degree");
		component2.text = LocalizationText.GetText("spinAxis");
	}

	/// <summary>
	/// Resets the peak label to a dash with the current unit word.
	/// </summary>
	private void ResetSideViewText()
	{
		if (this.currentLang == 0)
		{
			this.lblPeakHeight.font = this.fontKorean;
		}
		else if (this.currentLang == 2)
		{
			this.lblPeakHeight.font = this.fontJapanese;
		}
		if (!VelvaniaSensor.MeterInCarry)
		{
			this.lblPeakHeight.text = LocalizationText.GetText("peakHeight") + " - " + LocalizationText.GetText("yard");
			return;
		}
		this.lblPeakHeight.text = LocalizationText.GetText("peakHeight") + " - " + LocalizationText.GetText("meter");
	}

	/// <summary>
	/// Placeholders for ball position, path and curve until the next shot.
	/// </summary>
	private void ResetShotTypeText()
	{
		UILabel component = GameObject.Find("ballPos_txt").GetComponent<UILabel>();
		if (this.currentLang == 0)
		{
			component.font = this.fontKorean;
		}
		else if (this.currentLang == 2)
		{
			component.font = this.fontJapanese;
		}
		component.text = LocalizationText.GetText("ballPosition") + " - -";
		GameObject.Find("ballPath").GetComponent<UILabel>().text = " - - - ";
		GameObject.Find("ballCurve").GetComponent<UILabel>().text = " - - - ";
	}

	/// <summary>
	/// lblConnect is reset to the discover text, also while connected.
	/// </summary>
	private void ResetTitleBarText()
	{
		this.ResetHandednessText();
		UILabel component = GameObject.Find("APModeToggle_txt").GetComponent<UILabel>();
		UILabel component2 = GameObject.Find("openNWCfgBtn_txt").GetComponent<UILabel>();
		UILabel component3 = GameObject.Find("boxName_txt").GetComponent<UILabel>();
		if (this.currentLang == 0)
		{
			component.font = this.fontKorean;
			component2.font = this.fontKorean;
			component3.font = this.fontKorean;
			this.lblConnect.font = this.fontKorean;
		}
		else if (this.currentLang == 2)
		{
			component.font = this.fontJapanese;
			component2.font = this.fontJapanese;
			component3.font = this.fontJapanese;
			this.lblConnect.font = this.fontJapanese;
		}
		component.text = LocalizationText.GetText("mode");
		component2.text = LocalizationText.GetText("APConfig");
		component3.text = LocalizationText.GetText("boxName");
		this.lblConnect.text = LocalizationText.GetText("discover");
	}

	private void ResetHandednessText()
	{
		if (this.currentLang == 0)
		{
			this.lblHandedness.font = this.fontKorean;
		}
		else if (this.currentLang == 2)
		{
			this.lblHandedness.font = this.fontJapanese;
		}
		if (this.IsRightHanded)
		{
			this.lblHandedness.text = LocalizationText.GetText("rightHanded");
			return;
		}
		this.lblHandedness.text = LocalizationText.GetText("leftHanded");
	}

	/// <summary>
	/// With no shot stored (carry, speed, back spin and side spin all 0), the trajectory stays
	/// hidden even when bShow is true. The boxes are only switched on here, never off.
	/// </summary>
	public void ShowTrajectoryLines(bool bShow)
	{
		if (VelvaniaSensor.drawView != null)
		{
			if (this.fCarryFromSensor == 0f && this.fBallSpeed == 0f && this.fBackSpin == 0f && this.fSideSpin == 0f)
			{
				VelvaniaSensor.drawView.Show(false);
			}
			else
			{
				VelvaniaSensor.drawView.Show(bShow);
			}
		}
		if (bShow)
		{
			if (!this.totalDistanceBox.activeSelf)
			{
				this.totalDistanceBox.SetActive(true);
			}
			if (!this.carryDistanceBox.activeSelf)
			{
				this.carryDistanceBox.SetActive(true);
			}
			if (!this.HorizontalAngleBox.activeSelf)
			{
				this.HorizontalAngleBox.SetActive(true);
			}
			if (!this.verticalAngleBox.activeSelf)
			{
				this.verticalAngleBox.SetActive(true);
			}
			if (!this.s400Obj.activeSelf)
			{
				this.s400Obj.SetActive(true);
			}
			if (!this.s300Obj.activeSelf)
			{
				this.s300Obj.SetActive(true);
			}
		}
	}

	public void DrawTestLines(int count)
	{
		VelvaniaSensor.drawView.DrawTestLines(count);
	}

	/// <summary>
	/// Acts only while a shot with speed and carry is shown, then clears it.
	/// </summary>
	public void DeleteLastShot()
	{
		if (this.fBallSpeed > 0f && this.fCarryFromSensor > 0f)
		{
			this.ShotTable.SendMessage("DeleteLastShot");
			this.ResetShotData();
		}
	}

	public void DeleteAllShot()
	{
		this.ShotTable.SendMessage("DeleteAllShot");
		this.ResetShotData();
	}

	/// <summary>
	/// Zeros the shot values, puts 0 or placeholder text in every readout and clears the drawing
	/// with two zero points. Peak height and the angles stay stored; OnShotTableReset clears those.
	/// </summary>
	public void ResetShotData()
	{
		this.fBallSpeed = 0f;
		this.fClubSpeed = 0f;
		this.fCarryFromSensor = 0f;
		this.fTotalByPhyx = 0f;
		this.fBackSpin = 0f;
		this.fSideSpin = 0f;
		this.OffLine = 0f;
		this.lblCarry.text = "0";
		this.lblTotal.text = "0";
		this.lblBallSpeed.text = "0";
		this.lblSideSpin.text = "0";
		this.lblBackSpin.text = "0";
		this.lblVerticalAngle.text = "0";
		this.lblHorizontalAngle.text = "0";
		this.lblSpinAxis.text = "0";
		this.lblClubSpeed.text = "0";
		UILabel component = GameObject.Find("maxHeight_txt").GetComponent<UILabel>();
		if (!VelvaniaSensor.MeterInCarry)
		{
			component.text = LocalizationText.GetText("peakHeight") + " - " + LocalizationText.GetText("yard");
		}
		else
		{
			component.text = LocalizationText.GetText("peakHeight") + " - " + LocalizationText.GetText("meter");
		}
		this.lblBallPosTxt.text = LocalizationText.GetText("ballPosition") + " - -";
		this.lblBallPath.text = " - - - ";
		GameObject.Find("ballCurve").GetComponent<UILabel>().text = " - - - ";
		GameObject.Find("offLine").GetComponent<UILabel>().text = "0";
		Vector3d[] array = new Vector3d[2];
		for (int i = 0; i < 2; i++)
		{
			array[i].z = 0.0;
			array[i].y = 0.0;
			array[i].x = 0.0;
		}
		VelvaniaSensor.drawView.DrawTrajectories(3f, false, 1.0, 2, array);
	}

	public void CheckUnitChange()
	{
		this.AddRowScript.OnDataUnitChanged();
	}

	[Header("Shot Data Outputs")]
	[SerializeField]
	private UILabel lblCarry;

	[SerializeField]
	private UILabel lblTotal;

	[SerializeField]
	private UILabel lblBallSpeed;

	[SerializeField]
	private UILabel lblSideSpin;

	[SerializeField]
	private UILabel lblBackSpin;

	[SerializeField]
	private UILabel lblVerticalAngle;

	[SerializeField]
	private UILabel lblHorizontalAngle;

	[SerializeField]
	private UILabel lblRoll;

	[SerializeField]
	private UILabel lblTilt;

	[SerializeField]
	private UILabel lblConnect;

	[SerializeField]
	private UILabel lblHandedness;

	[SerializeField]
	private UILabel lblSpinAxis;

	[SerializeField]
	private UILabel lblClubSpeed;

	[SerializeField]
	private UILabel lblPeakHeight;

	[SerializeField]
	private UILabel lblBallPath;

	[SerializeField]
	private UILabel lblBallPosTxt;

	/// <summary>
	/// Number of the list button used for the last successful connect.
	/// </summary>
	private int nConnectedNodeId = 0;

	private UISprite sprConnectBtn;

	private bool bIsRightHanded = true;

	public static float ballLandingPosX;

	/// <summary>
	/// Static and shared: every instance draws into the same DrawLines found in Start.
	/// </summary>
	public static DrawLines drawView;

	[Header("Helper Windows")]
	public GameObject winHWUpgrade;

	public GameObject winInformation;

	[Header("Fonts")]
	public UIFont fontKorean;

	public UIFont fontJapanese;

	/// <summary>
	/// Ball speed in the display unit; OnSpeedUnitChanged converts it in place.
	/// </summary>
	private float fBallSpeed = 0f;

	/// <summary>
	/// Plugin ball speed kept unconverted, read by the club-speed bands in UpdateClubInfo.
	/// </summary>
	private float fBallSpeedMPS;

	private float fSideSpin = 0f;

	private float fBackSpin = 0f;

	private float fVerticalAngle = 0f;

	private float fHorizontalAngle = 0f;

	/// <summary>
	/// Band-adjusted carry in display units.
	/// </summary>
	private float fCarryFromSensor = 0f;

	/// <summary>
	/// Sensor carry plus the simulated run, in display units.
	/// </summary>
	private float fTotalByPhyx = 0f;

	private float fSpinAxis = 0f;

	private float fTotalSpin = 0f;

	/// <summary>
	/// Offline distance, in meters from the plugin and in display units after
	/// OnTrajectoryDataAvailable.
	/// </summary>
	private float OffLine = 0f;

	private float fClubSpeed = 0f;

	/// <summary>
	/// Plugin carry before the band adjustment, in display units; it sets the drawn trajectory's
	/// scale.
	/// </summary>
	private float fCarryBeforeAdjust = 0f;

	/// <summary>
	/// Peak height, in meters from the plugin, then in display units.
	/// </summary>
	private double PeakHeight = 0.0;

	/// <summary>
	/// Ball position code for UpdateBallPositionFromTheSensor.
	/// </summary>
	private int BallPos = 0;

	private bool bMeterInCarry = false;

	private bool bIsConnected = false;

	/// <summary>
	/// Start sets this to true.
	/// </summary>
	private bool bIsShowingBackSpin = false;

	private bool bRequestBoxListNow = false;

	private bool bWaitingForSpinData = false;

	/// <summary>
	/// Last status handled by Update; READY_DEVICE_INFO is written to make the next status count as
	/// a change.
	/// </summary>
	private VelvaniaPlugin.RIPEEventType prvEventType = VelvaniaPlugin.RIPEEventType.dalvirel_EVT_CB_READY_DEVICE_INFO;

	public static int GameRunTimes = 0;

	/// <summary>
	/// Simulated carry, total and their off-line parts, in yards.
	/// </summary>
	private double Carry;

	private double CDisp;

	private double Total;

	private double TDisp;

	private double MaxAlt;

	private float mBallDiam;

	private float mBallWeight;

	private float mBarometer;

	private float mAltitude = 0f;

	private float mTemperature;

	private float mHumidity;

	/// <summary>
	/// Simulation buffers, filled from index 1 to TrajDt − 1.
	/// </summary>
	private double[] TrajDownRange;

	private double[] TrajOffLine;

	private double[] TrajHeight;

	private double[] TrajSpin;

	private double[] TrajAngle;

	private double InitialHAG;

	private double Mass;

	private double Area;

	private double FDrag;

	private double FLift;

	/// <summary>
	/// Simulation state in slots 1–9; the layout is given in Start.
	/// </summary>
	private double[] IC;

	private double[] RES;

	private double Density;

	private double Visc;

	/// <summary>
	/// Count of plugin points in OnTrajectoryDataAvailable, and next free slot of the Traj arrays
	/// during the simulation.
	/// </summary>
	private int TrajDt;

	/// <summary>
	/// Saved language index: 0 KR, 1 EN, 2 JP, 3 CN.
	/// </summary>
	private int currentLang;

	private Vector3d mWind;

	[Header("UI which shows shot data")]
	[SerializeField]
	private GameObject WaitingAnimation;

	[SerializeField]
	private GameObject wifiListBox;

	[SerializeField]
	private GameObject langSettingBox;

	[SerializeField]
	private GameObject maxHeightObj;

	[SerializeField]
	private GameObject s100Obj;

	[SerializeField]
	private GameObject s200Obj;

	[SerializeField]
	private GameObject s300Obj;

	[SerializeField]
	private GameObject s400Obj;

	[SerializeField]
	private GameObject totalDistanceBox;

	[SerializeField]
	private GameObject carryDistanceBox;

	[SerializeField]
	private GameObject HorizontalAngleBox;

	[SerializeField]
	private GameObject verticalAngleBox;

	[SerializeField]
	private GameObject boxNameSettingBox;

	[SerializeField]
	private GameObject InformationBox;

	[SerializeField]
	private GameObject NWConfigBox;

	[SerializeField]
	private GameObject MsgWindow;

	[Header("Interface to the Quit Game Window")]
	[SerializeField]
	private UI_QuitGame UI_QuitGameScript;

	private static GameObject objPuttingInfo;

	private object sync;

	private bool bIsSameData = false;

	[Header("Shot Table for Club Fitting")]
	public GameObject ShotTable;

	private addingRow AddRowScript;

	[Header("PSC Mode & Reference Laser")]
	public UISprite sprPSCBtn;

	public GameObject objRefLaser;

	/// <summary>
	/// Start time of the PSC laser timeout; 0 means no timeout is pending.
	/// </summary>
	public static float timeCheckTime = 0f;

	/// <summary>
	/// Seconds since roll and tilt were last shown.
	/// </summary>
	private float BoxStatusUpdatedTime;

	private TableTitleSetter TitleSetterScript;

	public VelvaniaPlugin VelvaniaPluginScript;

	/// <summary>
	/// Declared in the order OnSpeedUnitChanged cycles through.
	/// </summary>
	public enum BALLSPEEDUNIT
	{
		MPS,
		MPH,
		KPH
	}
}
