/*
 * Runs a level's clock and its end-of-level score screen, saving results to PlayerPrefs. Start
 * hides the score GUI and navigation objects, then after two seconds sets warmup so Update starts
 * counting. ShowScore stops the clock, totals the kills saved per zone by SaveScore, and starts
 * EffectTimer, which reveals the kill, time and overall scores in turn. These steps pass results
 * through the private score fields, so they must run in that order.
 */
using UnityEngine;
using System;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

/// <summary>
/// Names of weapons whose unlock keys OverallScore writes when UnlockWeapon is true.
/// </summary>
[Serializable]
public class weaplock
{
    public bool UnlockWeapon;
    public string[] WeaponName;
}

/// <summary>
/// Clock state kept by Update as hundredths, seconds, minutes and hours, plus PrivateSecond, a
/// count of whole seconds that Update never wraps and that sets the time score.
/// </summary>
[Serializable]
public class jam
{
    public GUIText TimerText;
    public int MaximumSecond;
    public int TimeScoreMultiplier;
    [HideInInspector]
    public int Miliseconds;
    [HideInInspector]
    public int Seconds;
    [HideInInspector]
    public int Minutes;
    [HideInInspector]
    public int Hours;
    [HideInInspector]
    public float PrivateSecond;
    /// <summary>
    /// Fraction of a hundredth left over from the last frame, carried so short frames are not lost
    /// to truncation.
    /// </summary>
    [HideInInspector]
    public float PrivateMiliseconds;

    public jam ()
    {
        // With these defaults a time score starts at 10000 and falls to zero at one hour.
        MaximumSecond = 3600;
        TimeScoreMultiplier = 10000;
    }
}

/// <summary>
/// Panel objects and texts that EffectTimer turns on and fills step by step.
/// </summary>
[Serializable]
public class NdGUI
{
    public GUITexture BlackBackground;
    public GameObject KillScoreObject;
    public GUIText KillA;
    public GUIText KillB;
    public GameObject TimerScoreObject;
    public GUIText TimerA;
    public GUIText TimerB;
    public GameObject OverallScoreObject;
    public GUIText OverallScore;
}

[Serializable]
public class SaveSystem : MonoBehaviour
{
    public GUITexture gui;
    public GUIText scoreTxt;
    public float MoneyDivider;
    public weaplock WeaponUnlocker;
    public jam Timer;
    public NdGUI SecondGUI;
    public AudioClip[] SoundEffect;
    public int level;
    public int unlockedLevel;
    public ZoningFrequent[] zone;
    public AudioController audioController;
    public GameObject[] levelNavigate;
    [HideInInspector]
    public bool warmup;
    private int FinalKillScore;
    private int FinalTimerScore;
    private int OverallScoreCalculate;
    /// <summary>
    /// Kill sum set by ShowScore and read by ShowScoreKiller.
    /// </summary>
    private int total;

    public SaveSystem ()
    {
        MoneyDivider = 50f;
    }

    public virtual IEnumerator Start ()
    {
        gui.enabled = false;
        scoreTxt.enabled = false;
        int i;
        GameObject[] levelNavigate1;
        i = 0;
        levelNavigate1 = levelNavigate;
        while (i < Extensions.get_length(levelNavigate1))
        {
            levelNavigate1[i].SetActive(false);
            i += 1;
        }

        yield return new WaitForSeconds(2);
        warmup = true;
    }

    public virtual void Update ()
    {
        if (warmup)
        {
            // Text is written before this frame's time is added, so it shows the previous frame's
            // value, without zero padding.
            Timer.TimerText.text = Timer.Hours + ":" + Timer.Minutes + ":" + Timer.Seconds + ":" + Timer.Miliseconds;
            // deltaTime times 100 turns seconds into hundredths: 98 plus 0.4 carried plus 1.7
            // gives 100.1, so 100 is kept, 0.1 carried, and the loop below turns it into 0 and one
            // more second.
            float Miliseconds = Timer.Miliseconds + Timer.PrivateMiliseconds + Time.deltaTime * 100;
            Timer.Miliseconds = (int) Miliseconds;
            Timer.PrivateMiliseconds = Miliseconds - Timer.Miliseconds;
            // Each carry into seconds also bumps PrivateSecond, which the minute and hour carries
            // leave alone.
            while (Timer.Miliseconds >= 100)
            {
                Timer.Miliseconds -= 100;
                Timer.Seconds++;
                Timer.PrivateSecond++;
            }

            while (Timer.Seconds >= 60)
            {
                Timer.Seconds -= 60;
                Timer.Minutes++;
            }

            while (Timer.Minutes >= 60)
            {
                Timer.Minutes -= 60;
                Timer.Hours++;
            }
        }
    }

    public virtual void SaveScore ( int score, object levelName, object zoneName )
    {
        // Key format matches the one ShowScore reads back for each zone.
        PlayerPrefs.SetInt("Score" + levelName + "_" + zoneName, score);
        PlayerPrefs.SetString("Zone", (string) RuntimeServices.Coerce(levelName, typeof (string)));
        PlayerPrefs.Save();
    }

    public virtual void SaveBestTime ( object time, object level )
    {
        string best = PlayerPrefs.GetString("BestTimeLevel_" + level);
        // A stored time that is equal or faster is kept; an empty stored string means no record
        // yet.
        if (best != string.Empty && TimeInMiliseconds(best) <= TimeInMiliseconds((string) RuntimeServices.Coerce(time, typeof (string))))
            return;
        PlayerPrefs.SetString("BestTimeLevel_" + level, (string) RuntimeServices.Coerce(time, typeof (string)));
        PlayerPrefs.Save();
    }

    public virtual int TimeInMiliseconds ( string time )
    {
        string[] part = time.Split(':');
        // Reads hours:minutes:seconds:hundredths and returns hundredths; "0:1:5:20" gives
        // ((0*60+1)*60+5)*100+20 = 6520.
        return ((int.Parse(part[0]) * 60 + int.Parse(part[1])) * 60 + int.Parse(part[2])) * 100 + int.Parse(part[3]);
    }

    public virtual void SaveTotalScore ( int score, object level )
    {
        PlayerPrefs.SetInt("TotalScoreLevel_" + level, score);
        PlayerPrefs.Save();
    }

    public virtual void UnlockedLevel ( int level )
    {
        if (unlockedLevel > PlayerPrefs.GetInt("UnlockedLevel"))
        {
            PlayerPrefs.SetInt("UnlockedLevel", level);
            PlayerPrefs.Save();
        }
    }

    public virtual void ShowScore ()
    {
        audioController.playScoreBGM();
        GetComponent<AudioSource>().clip = SoundEffect[1];
        GetComponent<AudioSource>().Play();
        // Stops the clock so the time shown later is the finish time.
        warmup = false;
        gui.enabled = true;
        scoreTxt.enabled = true;
        int score;
        score = default(int);
        int i;
        i = 0;
        total = 0;
        string text;
        text = string.Empty;
        i = 0;
        while (i < Extensions.get_length(zone))
        {
            string text0;
            text0 = zone[i].levelName;
            string text1;
            text1 = zone[i].zoneName;
            // Missing keys read as 0, so zones without a saved score add nothing.
            score = PlayerPrefs.GetInt("Score" + text0 + "_" + text1);
            text = text + text1 + " " + score + " kills\n";
            total += score;
            i += 1;
        }

        text = text + total + " total kills";
        scoreTxt.text = text + "\n";
        StartCoroutine(EffectTimer());
        UnlockedLevel(unlockedLevel);
    }

    /// <summary>
    /// Reveals the panel in steps one, one, one and two seconds apart; SoundEffect needs at least
    /// two clips, index 1 for each step and index 0 for the last.
    /// </summary>
    public virtual IEnumerator EffectTimer ()
    {
        yield return new WaitForSeconds(1);
        GetComponent<AudioSource>().clip = SoundEffect[1];
        GetComponent<AudioSource>().Play();
        SecondGUI.BlackBackground.enabled = true;
        yield return new WaitForSeconds(1);
        GetComponent<AudioSource>().clip = SoundEffect[1];
        GetComponent<AudioSource>().Play();
        SecondGUI.KillScoreObject.SetActive(true);
        ShowScoreKiller();
        yield return new WaitForSeconds(1);
        GetComponent<AudioSource>().clip = SoundEffect[1];
        GetComponent<AudioSource>().Play();
        SecondGUI.TimerScoreObject.SetActive(true);
        ShowScoreTimer();
        yield return new WaitForSeconds(2);
        GetComponent<AudioSource>().clip = SoundEffect[0];
        GetComponent<AudioSource>().Play();
        SecondGUI.OverallScoreObject.SetActive(true);
        OverallScore();
    }

    public virtual void ShowScoreKiller ()
    {
        // Each kill is worth 100 points, so 12 kills give 1200.
        FinalKillScore = total * 100;
        SecondGUI.KillA.text = total.ToString();
        SecondGUI.KillB.text = "=" + FinalKillScore.ToString();
    }

    public virtual void ShowScoreTimer ()
    {
        if (Timer.PrivateSecond > Timer.MaximumSecond)
        {
            Timer.PrivateSecond = 0;
            FinalTimerScore = 0;
        }
        else
        {
            // Score falls linearly with elapsed whole seconds: with defaults, 900 seconds gives
            // 900/3600 = 0.25, 10000*0.25 = 2500, and 10000 - 2500 = 7500.
            float MultiPrivateSecond;
            MultiPrivateSecond = Timer.PrivateSecond / Timer.MaximumSecond;
            float TotalDivision;
            TotalDivision = Timer.TimeScoreMultiplier * MultiPrivateSecond;
            FinalTimerScore = (int) (Timer.TimeScoreMultiplier - TotalDivision);
        }

        SecondGUI.TimerB.text = "=" + FinalTimerScore.ToString();
        SecondGUI.TimerA.text = Timer.Hours + ":" + Timer.Minutes + ":" + Timer.Seconds + ":" + Timer.Miliseconds;
        // Saved as this level's best only if it beats the stored time.
        SaveBestTime(SecondGUI.TimerA.text, level);
    }

    public virtual void OverallScore ()
    {
        int i;
        GameObject[] levelNavigate1;
        i = 0;
        levelNavigate1 = levelNavigate;
        while (i < Extensions.get_length(levelNavigate1))
        {
            levelNavigate1[i].SetActive(true);
            i += 1;
        }

        // Uses the scores set by ShowScoreKiller and ShowScoreTimer, which EffectTimer calls
        // first.
        OverallScoreCalculate = FinalKillScore + FinalTimerScore;
        SecondGUI.OverallScore.text = OverallScoreCalculate.ToString();
        SaveTotalScore(OverallScoreCalculate, level);
        MoneyObtain(OverallScoreCalculate);
        if (WeaponUnlocker.UnlockWeapon)
        {
            int i0;
            i0 = 0;
            while (i0 < Extensions.get_length(WeaponUnlocker.WeaponName))
            {
                // Key and value are both the weapon name followed by Unlocked.
                PlayerPrefs.SetString(WeaponUnlocker.WeaponName[i0] + "Unlocked", WeaponUnlocker.WeaponName[i0] + "Unlocked");
                PlayerPrefs.Save();
                i0 += 1;
            }
        }
    }

    public virtual void MoneyObtain ( int score )
    {
        float BonusMoney;
        // Float division, then truncation on saving: score 10049 gives 200.98, and with 10 already
        // stored the new value is (int)210.98 = 210.
        BonusMoney = score / MoneyDivider;
        int moneyJam;
        moneyJam = PlayerPrefs.GetInt("Money");
        PlayerPrefs.SetInt("Money", (int) (moneyJam + BonusMoney));
        PlayerPrefs.Save();
    }

    public virtual void Main ()
    {
    }
}
