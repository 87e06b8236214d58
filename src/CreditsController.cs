/*
 * Drives the credits screen: it caches the scene loader at start, returns to the menu on Escape or
 * joystick button 9, and opens external web pages in the browser on request.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour
{
    private SceneLoader sceneLoader;

    // Use this for initialization
    void Start()
    {
        // A GameObject tagged SceneLoader that carries this component must exist when Start runs,
        // or the chained GetComponent call throws.
        sceneLoader = GameObject.FindWithTag("SceneLoader").GetComponent<SceneLoader>();
    }
    
    // Update is called once per frame
    void Update () {
        this.HandleControllers();
    }

    public void OpenCompanyPage()
    {
        Application.OpenURL("http://www.studio.example/");
    }

    public void OpenDeveloperPage()
    {
        Application.OpenURL("https://uk.linkedin.com/in/developer-profile");
    }

    public void BackToMenu()
    {
        this.sceneLoader.LoadMenu();
    }

    private void HandleControllers()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKey(KeyCode.JoystickButton9))
        {
            this.sceneLoader.LoadMenu();
        }
    }
}
