using UnityEngine;

public class interface_shotTable : MonoBehaviour {

	/// <summary>
	/// Holds the shot table object set in the inspector.
	/// </summary>
	public GameObject ShotTable;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
