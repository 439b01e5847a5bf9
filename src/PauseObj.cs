using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pause popup; it mutes audio while shown.
/// </summary>
public class PauseObj : MonoBehaviour
{
    public GameObject PausePopUp;

    // This function is called when the behaviour becomes enabled
    void OnEnable()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.PauseSound);
        // The pause sound is started before the volume drops to zero.
        AudioListener.volume = 0;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator ResumeClick()
    {
        yield return new WaitForSeconds(0);
        // Resuming restores normal time and volume, which pausing had set to zero.
        Time.timeScale = 1;
        PausePopUp.SetActive(false);
        AudioListener.volume = 1;
    }
}
