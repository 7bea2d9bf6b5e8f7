using UnityEngine;

public class buttonText : MonoBehaviour
{
    public GUIStyle guiStyle;
    // Use this for initialization
    void Start()
    {
    }

    void OnGUI()
    {
        // A fixed 100x60 pixel button at (0, 50) in screen space. Despite its "Right" label, it
        // quits the application.
        if (GUI.Button(new Rect(0, 50, 100, 60), "Right", guiStyle))
        {
            Application.Quit();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
