/*
 * Sets up the omelette level-select screen: in CheeseMaker mode only the buttons up to
 * SelectionObj.Cheese_LockNum are made usable, otherwise all of them are, and each click handler
 * loads the scene for one step. Adrun shows one of three ad providers at random and repeats none
 * until all three have been used.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class OmeleteSelectionObj : MonoBehaviour {

    #region PUBLIC VARIABLES
    public GameObject[] LevelButtons;
    public Color ReadyUse;
    #endregion

    #region PRIVATE VARIABLES
    /// <summary>
    /// Ad numbers already shown in the current round; Adrun clears it once all three are in it.
    /// </summary>
    public List<int> AdController = new List<int>();
    #endregion

    #region MONOBEHAVIOURS
    void Awake()
    {
        if (SelectionObj.CheeseMaker == true)
        {
            // Inclusive bound: a Cheese_LockNum of 2 enables buttons 0, 1 and 2, so it has to stay
            // below LevelButtons.Length.
            for (int i = 0; i <= SelectionObj.Cheese_LockNum; i++)
            {
                LevelButtons[i].GetComponent<tk2dButton>().enabled = true;
                LevelButtons[i].GetComponent<jelly_effect2>().enabled = true;
                LevelButtons[i].GetComponent<SpriteRenderer>().color = ReadyUse;
            }
        }
        else 
        {
            foreach (GameObject LevelBtn in LevelButtons)
            {
                LevelBtn.GetComponent<tk2dButton>().enabled = true;
                LevelBtn.GetComponent<jelly_effect2>().enabled = true;
                LevelBtn.GetComponent<SpriteRenderer>().color = ReadyUse;
            }
        }
    }

    void Start()
    {
        Screen.orientation = ScreenOrientation.Landscape; 
        
        Camera.main.aspect = 1.5f;
        iTween.ScaleTo(GameObject.Find("Level_Buttons"), iTween.Hash("x", 1.0f,"y", 1.0f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
    }

    void Update()
    {
        Screen.orientation = ScreenOrientation.Landscape; 

        if (Input.GetKey(KeyCode.Escape))
        {
            // Escape returns to the scene at build index 1.
            Application.LoadLevel(1);
        }
    }

    #endregion
    #region CLICK_EVENTS
    void CheeseCutClick()
    {
        Application.LoadLevel("3.1CheeseCut");
    }

    void EggBreakClick()
    {
        Application.LoadLevel("3.2EggBreak");
    }

    void MilkClick()
    {
        Application.LoadLevel("3.3BottelOpen");
    }

    void MixingClick()
    {
        Application.LoadLevel("3.4Mixing");
    }

    void SpreadingClick()
    {
        Application.LoadLevel("3.5SpreadingButter");
    }

    void OmeleteMakingClick()
    {
        Application.LoadLevel("3.6OmeleteMaking");
    }

    //Random Ad 
    void Adrun()
    {
        // Range with int arguments excludes the maximum, so this yields 1, 2 or 3.
        int RndmAd = UnityEngine.Random.Range(1, 4);

        // A repeated draw draws again recursively; once all three are used, it only resets the
        // round and shows no ad on this call.
        if (AdController.Contains(RndmAd))
        {
            if (AdController.Count == 3)
            {
                AdController.Clear();
            }
            else
            {
                Adrun();
            }
        }
        else
        {
            AdController.Add(RndmAd);
            if (RndmAd == 1)
            {
				TsAdsManager.ShowAdmobInterstitial();
            }
            else if (RndmAd == 2)
            {
                TsAdsManager.ShowUnityAd();
            }
            else if (RndmAd == 3)
            {
                TsAdsManager.ShowChartboost();
            }
        }
    }
    #endregion
}
