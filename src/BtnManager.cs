/*
 * Main-menu button router: one handler compares the pressed object's name with fixed strings and
 * either swaps which assigned menu panel is active, loads a scene by name, or quits. Panel swaps
 * pair a SetActive(true) with a SetActive(false), so exactly one of the main, course or option
 * panels is meant to be showing after each press.
 */
using UnityEngine;

public class BtnManager : MonoBehaviour
{
    public GameObject objMainMenu;
    public GameObject objCourse;
    public GameObject objOption;
    public GameObject objCurrentCC;    

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCourseSelected(GameObject sender)
    {        
    }

    void OnCheckBoxHit(GameObject sender)
    {
    }

    /// <summary>
    /// Matching is by exact GameObject name, so renaming a button in the scene stops its branch
    /// from running; a name that matches no branch does nothing.
    /// </summary>
    void OnButtonPressedNGUI(GameObject sender)
    {
        if (sender.name == "btnCourses")
        {
            // Each panel reference is checked for null, so an unassigned inspector field skips
            // that half of the swap instead of throwing.
            if (objCourse != null)
                objCourse.SetActive(true);

            if (objMainMenu != null)
                objMainMenu.SetActive(false);
        }
        else if (sender.name == "btnOption")
        {
            if (objOption != null)
                objOption.SetActive(true);

            if (objMainMenu != null)
                objMainMenu.SetActive(false);
        }
        else if (sender.name == "btnExit")
        {
            // Application.Quit has no effect when running inside the editor.
            Application.Quit();
        }
        else if (sender.name == "btnPlay")
        {
            Application.LoadLevel("GUI_InGame");
        }
        else if (sender.name == "btnCourseReturn")
        {
            if (objMainMenu != null)
                objMainMenu.SetActive(true);

            if (objCourse != null)
                objCourse.SetActive(false);
        }
        else if (sender.name == "btnCoursePlay")
        {
            // The course panel is hidden before the scene load is requested; loading by name needs
            // that scene to be included in the build.
            if (objCourse != null)
                objCourse.SetActive(false);

            Application.LoadLevel("DRange");
        }
        else if (sender.name == "btnOptionSave")
        {
            // Save and close run the identical swap back to the main menu; this handler writes no
            // option values.
            if (objMainMenu != null)
                objMainMenu.SetActive(true);

            if (objOption != null)
                objOption.SetActive(false);
        }
        else if (sender.name == "btnOptionClose")
        {
            if (objMainMenu != null)
                objMainMenu.SetActive(true);

            if (objOption != null)
                objOption.SetActive(false);
        }
    }
}
