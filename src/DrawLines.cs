/*
 * Keeps recent shot trajectories and draws each one as two screen-space lines: a top view and a
 * side view. DrawTrajectories stores a shot's carry, point count and 3D points, and drops the
 * oldest shot once maxLineCount is reached. It then adds placeholder lines and lets
 * ResetTrajectoryLines shape every line from the stored points. Show and ShowTraj hide lines by
 * moving them far off screen rather than destroying them.
 */
using UnityEngine;
using System.Collections;

public class DrawLines : MonoBehaviour {
	/// <summary>
	/// With a value of 1, each new shot replaces the previous one, so at most one trajectory is
	/// stored and drawn.
	/// </summary>
	private const int maxLineCount = 1;

	public Material lineMaterial;
	public float rotateSpeed;

	/// <summary>
	/// These are parallel per-shot lists: entry i of lineTop, lineSide, carry, trajPoints and
	/// pointCount all describe the same shot. They must be added to and removed from together.
	/// </summary>
	BetterList<VectorLine> lineTop;
	BetterList<VectorLine> lineSide;
	BetterList<float> carry;

	BetterList<Vector3d []> trajPoints;
	BetterList<int> pointCount;

	// Use this for initialization
	void Start () {
		rotateSpeed = 10f;

		lineTop = new BetterList<VectorLine>();
		lineSide = new BetterList<VectorLine>();
		carry = new BetterList<float>();
		trajPoints = new BetterList<Vector3d[]>();
		pointCount = new BetterList<int>();

		targetLayer = 16;
		Vector.vectorLayer = targetLayer;
		Vector.SetCamera();

		shotCount = 0;
		maxCarry = 0.0f;
		maxHeight = 0.0f;
		scaleTarget = Screen.height * 0.256f;

		bShowLines = true;
	}

	void SetLine(){

	}

	// Update is called once per frame
	void Update () {
	}

	public void DrawTrajectories(float carryDist, bool bIsMeter, double peak, int count, Vector3d [] points)
	{
		maxHeight = (float)peak;

		// shotCount counts every shot ever drawn, not the list length. Once it reaches the limit,
		// each later call first drops index 0 from all five lists and destroys that shot's two
		// line objects.
		if (shotCount >= maxLineCount) {
			carry.RemoveAt (0);
			pointCount.RemoveAt(0);
			trajPoints.RemoveAt (0);

			Vector.DestroyLine (lineTop [0]);
			lineTop.RemoveAt (0);

			Vector.DestroyLine(lineSide [0]);
			lineSide.RemoveAt (0);
		}
		carry.Add (carryDist);
		pointCount.Add (count);
		trajPoints.Add (points);

		shotCount++;

		// find max
		float tMaxCarry = GetMaxCarry();
		// Raised when the largest stored carry changed, for instance when the longest shot was
		// dropped or a longer one arrived.
		if (maxCarry != tMaxCarry) {
			ResetDistanceIndicator = true;
		} else {
			ResetDistanceIndicator = false;
		}

		maxCarry = tMaxCarry;

		// New lines start as two-point placeholders. Their real shape comes from
		// ResetTrajectoryLines, which is skipped while lines are hidden.
		DrawTopview ();
		DrawSideview ();

		if (bShowLines) {
			ResetTrajectoryLines ();
		}
	}

	public void ResetTrajectoryLines()
	{
		for (int i = 0; i < lineTop.size; i++) {
			// Scale shrinks shots shorter than the longest: scaleTarget / maxCarry * carry /
			// maxCarry. With scaleTarget 256 and maxCarry 200, a 200 carry gives 1.28 (top 1.216
			// after the 0.95 factor, side 2.56), while a 100 carry gives 0.64.
			float scale = scaleTarget / maxCarry;
			scale *= carry [i] / maxCarry;
			int count = pointCount [i];
			RedrawTopLine (i, count, scale*0.95f, false);

			float sideScale = scale * 2f;
			RedrawSideLine (i, count,  sideScale, false);
		}
	}
		

	private void DrawTopview()
	{
		Vector2 [] points = new Vector2[2];
		Color color = new Color( (0x53)/(float)0x100, (0x80)/(float)0x100, (0x05)/(float)0x100, (0xff)/(float)0xff);
		VectorLine newline = new VectorLine("lineTop", points, color , lineMaterial, 4f, 0f, 0, LineType.Continuous, Joins.Fill);
		lineTop.Add (newline);
	}

	public void RedrawTopLine(int no, int count, float scale, bool changeColor)
	{
		// ratio maps a 768-pixel reference height to the current screen, so dividing an offset by
		// ratio scales it. At 1536 pixels high, ratio is 0.5 and an offset of 150 becomes 300.
		float ratio = 768.0f / Screen.height;
		float zero = Screen.width/2- 358.0f/ratio;

		int cnt = count;
		Vector2 [] points = new Vector2[cnt];
		int i=0;
		for ( ; i < cnt-1; i++) {
			points [i].x = topX + (float)(trajPoints [no] [i].x * 4.0 * 1.48f);
			// A point whose x leaves the band of 150/ratio around zero copies the previous point,
			// so the line stops at the band edge.
			if (points [i].x > zero + 150.0f/ratio || points[i].x < zero - 150.0f/ratio) {
				points [i].x = points [i-1].x;
				points [i].y = points [i-1].y;
			} else {
				points [i].y = topY + (float)(trajPoints [no] [i].z * scale * 2.5);
			}
		}
		// After the loop i is cnt-1, and the last slot repeats the previous point instead of
		// reading trajPoints.
		points [i].x = points [i-1].x;
		points [i].y = points [i-1].y;
		lineTop [no].Resize (points);
		if (changeColor) {
			Vector.SetColor (lineTop [no], Color.grey);
		}

		if (!bShowLines) {
			lineTop [no].vectorObject.transform.localPosition = new Vector3 (-2000,0,0);
		}
		Vector.DrawLine (lineTop [no], transform);
	}

	private void DrawSideview()
	{
		Vector2 [] points = new Vector2[2];
		Color color = new Color( (0x53)/(float)0x100, (0x80)/(float)0x100, (0x05)/(float)0x100, (0xff)/(float)0xff);

		VectorLine newline = new VectorLine("LineSide", points, color , lineMaterial, 4f, 0f, 0, LineType.Continuous, Joins.Fill);
		lineSide.Add (newline);
	}

	public void RedrawSideLine(int no, int count, float scale, bool changeColor)
	{
		int cnt = count;
		Vector2 [] points = new Vector2[cnt];
		float ratio = 768.0f / Screen.height;

		float scalePeakSide = scale * 0.7f;

		// Above a 35-degree launch angle, the vertical scale fits the peak instead of the carry: a
		// maxHeight of 40 gives 2.5.
		if (fLaunchAngle > 35.0f) {
			scalePeakSide = 100.0f / maxHeight;
		}

		fPeakSidePosY = 0f;
		int i = 0;
		for (; i < cnt-1; i++) {
			// The side view runs leftward from sideX as z grows. fPeakSidePosY ends as the largest
			// y drawn, starting from 0.
			points [i].x = sideX - (float)(trajPoints [no] [i].z * scale * 1.48f);

			points [i].y = sideY + (float)(trajPoints [no] [i].y * scalePeakSide * 2.5);
			if (points [i].y > fPeakSidePosY) {
				fPeakSidePosY = points [i].y;
			}
		}
		points [i].x = points [i-1].x;
		points [i].y = points [i-1].y;

		float zero = Screen.width/2 - 48.0f/ratio;

		// This method only ever sets bIsLastPointLeft to true.
		if (points [i].x < zero)
			bIsLastPointLeft = true;
		
		lineSide [no].Resize (points);
		if (changeColor) {
			Vector.SetColor (lineSide [no], Color.grey);
		}

		if (!bShowLines) {
			lineSide [no].vectorObject.transform.localPosition = new Vector3 (-2000,0,0);
		}
		Vector.DrawLine (lineSide [no], transform);
	}
		
	public void RedrawTopviewTest(int count, float carry, float scale)
	{
		Vector2 [] points = new Vector2[3];
		Color color = new Color( (0x53)/(float)0x100, (0x80)/(float)0x100, (0x05)/(float)0x100, (0xff)/(float)0xff);
		// Draws a fixed three-point diagonal whose corners are offsets from the screen centre
		// divided by ratio. count, carry and scale do not change its shape.
		VectorLine newline = new VectorLine("LineTest", points, color , null, 5f, 0f, 0, LineType.Continuous, Joins.Weld);
		lineTop.Add (newline);

		float ratio = 768.0f / Screen.height;

		points[0].x = Screen.width/2-358.0f/ratio;
		points[0].y = Screen.height/2-372.0f/ratio;

		points [1].x = Screen.width/2+302.0f/ratio;
		points [1].y = Screen.height/2+170.0f/ratio;
		points [2].x = points[1].x;
		points [2].y = points[1].y;

		Vector.DrawLine (newline, transform);
	}

	public IEnumerator ShowTraj(bool bShow)
	{
		yield return new WaitForSeconds (0.2f);
		Show (bShow);

	}

	public void Show(bool bShow)
	{
		// Showing moves the lines back to their origin and rebuilds them from the stored points.
		// Hiding moves them to x -20000.
		bShowLines = bShow;
		if (bShow) {
			for (int i = 0; i < lineTop.size; i++) {
				lineTop [i].vectorObject.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
				lineSide [i].vectorObject.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			}
			ResetTrajectoryLines();
		}
		else {
			// move of screen
			for (int i = 0; i < lineTop.size; i++) {
				lineTop [i].vectorObject.transform.localPosition = new Vector3 (-20000,0,0);
				lineSide [i].vectorObject.transform.localPosition = new Vector3 (-20000,0,0);
			}

		}
	}

	public void DrawTestLines(int count)
	{
		// With equal test carry and maximum, scale reduces to scaleTarget / (100 * count), so
		// count 2 with scaleTarget 256 gives 1.28.
		float tMaxCarry = 100.0f * count;
		float carry = 100.0f * count;

		ResetDistanceIndicator = true;
		maxCarry = tMaxCarry;

		float scale = scaleTarget / maxCarry;
		scale *= carry / maxCarry;

		RedrawTopviewTest (count, carry, scale);
	}
		
	public float GetMaxCarry()
	{
		// With exactly one shot, the first carry is returned. Otherwise the scan starts from 0, so
		// an empty list or all-negative carries give 0.
		if (shotCount == 1) {
			return carry [0];
		} else {
			float maxCarry = 0f;
			for (int i = 0; i < carry.size; i++) {
				if ( carry [i] > maxCarry) {
					maxCarry = carry [i];
				}
			}
			return maxCarry;
		}
	}
	public IEnumerator WaitForSec(float sec)
	{
		yield return new WaitForSeconds (sec);
	}

	public int shotCount { get; set; }

	public int targetLayer{ get; set; }
	public float maxCarry{ get; set; }
	/// <summary>
	/// Origins of the views in screen pixels. This class never assigns them, so they stay 0 unless
	/// a caller sets them.
	/// </summary>
	public float topX{ get; set; }
	public float topY{ get; set; }
	public float sideX{ get; set; }
	public float sideY{ get; set; }

	public float maxHeight{ get; set; }
	public float fPeakSidePosY{ get; set; }
	public float fLaunchAngle{ get; set; }

	public float scaleTarget{ get; set; }

	public bool ResetDistanceIndicator{ get; set; }

	public bool bIsLastPointLeft{ get; set; }

	public bool bShowLines { get; set; }

	public bool bIsInMeter { get; set; }

	public GameObject ClubFittingWin;

}
