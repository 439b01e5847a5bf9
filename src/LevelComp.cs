/*
 * Shows the result panel for a finished step, grading it by the width of FillBar. TaskComp stops
 * the tick sound, plays a random failure clip below width 1.5 or a random success clip otherwise,
 * and slides the panel to its local origin. It then plays one random final particle effect and
 * picks a face, stars and a button by width band. Below 0.99 it shows a sad face and Retry, from
 * 0.99 to 1.5 one star and Retry, from 1.5 to 2.045 two stars and Next, and above 2.045 a happy
 * face, three stars and Next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelComp : MonoBehaviour 
{
    public GameObject[] StarsFill;
    public GameObject RetryBtn , NextBtn , BackBtn;
    public SpriteRenderer FillBar;
    public GameObject Happy, Normal, Sad;

    void Start() {
        
    }
    
    void Update() {
        
    }
    public IEnumerator TaskComp()
    {
        GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
        yield return new WaitForSeconds(0.7f);

        if (FillBar.size.x < 1.5f)
        {
            SoundManager.instance.PlaySound(SoundManager.instance.FailureSounds[Random.Range(0, SoundManager.instance.FailureSounds.Length)]);
        }
        else
        {
            SoundManager.instance.PlaySound(SoundManager.instance.TaskCompSounds[Random.Range(0, SoundManager.instance.TaskCompSounds.Length)]);
        }

        // Stars are hidden first so the chosen ones can appear one by one, 0.1 seconds apart.
        foreach (GameObject Star in StarsFill)
        {
            Star.SetActive(false);
        }
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.4f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
        yield return new WaitForSeconds(0.6f);
        // The integer Random.Range excludes its upper bound, so it picks child 0, 1 or 2;
        // FinalParticles needs at least three children.
        GameObject.Find("FinalParticles").transform.GetChild(Random.Range(0, 3)).gameObject.GetComponent<ParticleSystem>().Play();
        if (FillBar.size.x < 0.99f)
        {
            Normal.SetActive(false);
            Sad.SetActive(true);
            RetryBtn.SetActive(true);
        }
        else if (FillBar.size.x > 0.99f && FillBar.size.x < 1.5f)
        {
            Normal.SetActive(false);
            Sad.SetActive(true);
            StarsFill[0].SetActive(true);
            RetryBtn.SetActive(true);

        }
        else if (FillBar.size.x > 1.5f && FillBar.size.x < 2.045f)
        {
            Normal.SetActive(true);
            StarsFill[0].SetActive(true);
            yield return new WaitForSeconds(0.1f);
            StarsFill[1].SetActive(true);
            NextBtn.SetActive(true);
        }
        else if (FillBar.size.x > 2.045f)
        {
            Normal.SetActive(false);
            Happy.SetActive(true);
            StarsFill[0].SetActive(true);
            yield return new WaitForSeconds(0.1f);
            StarsFill[1].SetActive(true);
            yield return new WaitForSeconds(0.1f);
            StarsFill[2].SetActive(true);
            NextBtn.SetActive(true);
            
        }
    }
}
