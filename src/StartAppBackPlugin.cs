using UnityEngine;
using StartApp;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Back button: the StartApp ad SDK gets the first chance to handle it, and the app quits only if
/// it does not.
/// </summary>
public class StartAppBackPlugin : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartAppWrapper.loadAd();
    }

    // Update is called once per frame
    void Update()
    {
        // Key-up, not key-down, so one press is handled only once.
        if (Input.GetKeyUp(KeyCode.Escape) && !StartAppWrapper.onBackPressed(gameObject.name))
        {
            exit();
        }
    }



    private void exit()
    {
        Application.Quit();
    }

}
