/*
 * Drives the main menu: Start forces landscape with a 1.5 camera aspect, starts the background
 * music if it is stopped, and starts the lamp swing, the light flicker and the button animations.
 * LightsWork alternates the bulb light and the night-vision overlay and restarts itself, so the
 * flicker runs for as long as this object lives. PrivacyClick opens the privacy canvas and
 * disables the Play, RateUs and privacy buttons; OkClick closes the canvas and re-enables the same
 * buttons. OnPlay loads build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class mainmenu : MonoBehaviour
{
    public GameObject loadingSc;
    public GameObject Bulb_light;
    public GameObject nightVision;
    public GameObject PrivacyCanvas;

    void Start()
    {
        
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        Camera.main.aspect = 1.5f;
        // Play is called only when the music is stopped, because calling Play on a playing
        // AudioSource restarts it from the beginning.
        if (GameObject.Find("BgSound").GetComponent<AudioSource>().isPlaying == false)
        {
            GameObject.Find("BgSound").GetComponent<AudioSource>().Play();
        }
        Screen.fullScreen = false;

        iTween.RotateTo(GameObject.Find("Lamp"), iTween.Hash("z", 4f, "speed", 7f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        nightVision.SetActive(true);
        // These 0.01-second fades set the starting state almost at once: bulb fully lit, night
        // vision transparent.
        iTween.FadeTo(Bulb_light, iTween.Hash("alpha", 1f, "time", 0.01f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(nightVision, iTween.Hash("alpha", 0f, "time", 0.01f, "islocal", true, "easetype", iTween.EaseType.linear));
        StartMenuObjects();
        StartCoroutine (LightsWork());
    }

    /// <summary>
    /// One cycle is a 0.8-second wait, bulb on, another 0.8-second wait, then bulb off with night
    /// vision shown, about 1.6 seconds per cycle; each cycle starts a new coroutine instead of
    /// looping.
    /// </summary>
    IEnumerator LightsWork () 
    {
        yield return new WaitForSeconds(0.8f);
        iTween.FadeTo(Bulb_light, iTween.Hash("alpha", 1f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(nightVision, iTween.Hash("alpha", 0f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.8f);
        iTween.FadeTo(Bulb_light, iTween.Hash("alpha", 0f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(nightVision, iTween.Hash("alpha", 1f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        StartCoroutine(LightsWork());
    }

    public void StartMenuObjects()
    {
        iTween.RotateTo(GameObject.Find("Logo"), iTween.Hash("z", 3f, "speed", 5f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        // Play and RateUs slide into place only after a 2.2-second delay.
        iTween.MoveTo(GameObject.Find("Play"), iTween.Hash("x", 0.86f, "y", -2.73f, "speed", 2.5f, "delay", 2.2f, "islocal", true, "easetype", iTween.EaseType.spring));
        iTween.MoveTo(GameObject.Find("RateUs"), iTween.Hash("x", 4.21f, "y", -2.73f, "speed", 2.5f, "delay", 2.2f, "islocal", true, "easetype", iTween.EaseType.spring));
        // Ping-pong scaling between the button's current size and 1.05 makes Play pulse.
        iTween.ScaleTo(GameObject.Find("Play"), iTween.Hash("x", 1.05f, "y", 1.05f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "loopType", iTween.LoopType.pingPong));
        iTween.RotateTo(GameObject.Find("RateUs"), iTween.Hash("z", 10f, "speed", 35f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }
    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    public void OnPlay()
    {
        // Loads the scene at build index 1, not a scene given by name.
        Application.LoadLevel(1);
    }
    public void OnRateUs()
    {
        TsAdsManager.RateUs();
    }
    public void OnMoreGames()
    {
        TsAdsManager.LoadMoreFun();
    }
    void PrivacyClick () 
    {
            // Disabling the tk2dButton components keeps the menu buttons from responding while the
            // privacy canvas covers them.
            GameObject.Find("Play").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("RateUs").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("PrivacyBtn").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("PrivacyBtn").GetComponent<SpriteRenderer>().enabled = false;
            PrivacyCanvas.SetActive(true);

        
    }
    public void OkClick()
    {
        PrivacyCanvas.SetActive(false);
        GameObject.Find("Play").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("RateUs").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("PrivacyBtn").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("PrivacyBtn").GetComponent<SpriteRenderer>().enabled = true;
    }
}
