/*
 * Clicking writes PlayerPrefs so that 8 levels count as unlocked, money is 99999 and each listed
 * weapon has its unlocked key. It then saves and hides this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Cheat : MonoBehaviour
{
    public string[] Weapon;

    public virtual void Start ()
    {
    }

    public virtual void OnMouseUp ()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 8);
        PlayerPrefs.SetInt("Money", 99999);
        int i;
        for (i = 0; i < Weapon.Length; i++) {
            // A weapon named "Rifle" stores "RifleUnlocked" as both key and value.
            PlayerPrefs.SetString(Weapon[i] + "Unlocked", Weapon[i] + "Unlocked");
        }

        PlayerPrefs.Save();
        gameObject.SetActive(false);
    }

    public virtual void Main ()
    {
    }
}
