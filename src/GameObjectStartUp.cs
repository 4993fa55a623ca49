/*
 * Shows a StartApp banner at the bottom of the screen when the scene starts, and loads scene2 when
 * goSecond is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameObjectStartUp : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Debug.Log("Loading ad code");
        StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.BOTTOM);

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void goSecond()
    {
        Application.LoadLevel("scene2");
    }

    /// <summary>
    /// These ad callbacks are empty, so receiving an ad or failing to get one changes nothing here.
    /// </summary>
    public void onReceiveAd()
    {

    }
    public void onFailedToReceiveAd()
    {

    }

}
