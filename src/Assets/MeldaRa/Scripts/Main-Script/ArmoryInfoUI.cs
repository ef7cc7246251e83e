/*
 * Runs the same weapon detail panel as ArmoryInfo, but over an ArmoryUI and WeaponInfoTypes
 * entries, with the title taken from WeaponFullName. AktifkanInfo delays half a second, shows
 * Information, fills it from the entry whose Nombor matches NomborPilihan and sets Activate.
 * Update checks the equip, ammo and back buttons every frame while Activate is true and persists
 * changes to ArmoryUI and PlayerPrefs. Back hides the panel and restarts ArmoryUI's AktifkanThumb.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ArmoryInfoUI : MonoBehaviour
{
    /// <summary>
    /// Every click handler in Update checks this; AktifkanInfo sets it after its delay and the back
    /// button clears it.
    /// </summary>
    public bool Activate;
    public ArmoryUI Armories;
    public GameObject Information;
    public GUITexture MainPicture;
    public GUITexture ButtonBack;
    public GUIText WeaponName;
    public GUIText Description;
    public GUIText MagStock;
    public GUIText PricePerMag;
    [HideInInspector]
    public int NomborPilihan;
    public WeaponInfoTypes[] Weapons;

    public ArmoryInfoUI() { }

    public virtual void Start() { }

    /// <summary>
    /// Each matching entry is preceded by a 0.5 second wait, so a single match shows the panel half
    /// a second after the coroutine starts; with no match the panel stays hidden.
    /// </summary>
    public virtual IEnumerator AktifkanInfo()
    {
        int index = 0;
        WeaponInfoTypes[] weapons = Weapons;
        for (int count = weapons.Length; index < count; index++)
        {
            if (weapons[index].Nombor == NomborPilihan)
            {
                yield return new WaitForSeconds(0.5f);
                Information.SetActive(true);
                Activate = true;
                if (GameObject.Find("SoundSFX"))
                {
                    ((Ambient_generic)GameObject.Find("SoundSFX").GetComponent(typeof(Ambient_generic))).PlaySoundSlot(3);
                }
                MainPicture.GetComponent<GUITexture>().texture = weapons[index].MainPicture;
                // The title is read from ArmoryUI's list at NomborPilihan, while the picture,
                // description and price come from the local entry.
                WeaponName.GetComponent<GUIText>().text = Armories.Weapons[NomborPilihan].WeaponFullName;
                Description.GetComponent<GUIText>().text = weapons[index].DescriptionText;
                // Reads PlayerPrefs under the weapon name plus "Ammo", e.g. "GlockAmmo"; an absent
                // key gives 0.
                MagStock.GetComponent<GUIText>().text = PlayerPrefs.GetInt(weapons[index].Weapon + "Ammo").ToString();
                PricePerMag.GetComponent<GUIText>().text = "$" + weapons[index].AmmoPrice;
                if (weapons[index].Weapon == "Glock")
                {
                    weapons[index].ButtonEquipped.enabled = false;
                }
                else
                {
                    weapons[index].ButtonEquipped.enabled = true;
                }
                // The button shows EquippedTexture when this weapon is already
                // Armories.SelectWeapon and EquipTexture otherwise.
                if (NomborPilihan == Armories.SelectWeapon)
                {
                    weapons[index].ButtonEquipped.GetComponent<GUITexture>().texture = weapons[index].EquippedTexture;
                }
                else
                {
                    weapons[index].ButtonEquipped.GetComponent<GUITexture>().texture = weapons[index].EquipTexture;
                }
            }
        }
    }

    public virtual void Update()
    {
        if (Weapons.Length > 0)
        {
            Ambient_generic ambient;
            int index = 0;
            WeaponInfoTypes[] weapons = Weapons;
            for (int count = weapons.Length; index < count; index++)
            {
                if ((Input.GetMouseButtonDown(0) && weapons[index].ButtonEquipped.HitTest(Input.mousePosition)) && Activate)
                {
                    // Applies a new choice only when it differs from the current selection and is
                    // not 0; otherwise the button just shows EquippedTexture.
                    if (NomborPilihan != Armories.SelectWeapon && NomborPilihan != 0)
                    {
                        weapons[index].ButtonEquipped.GetComponent<GUITexture>().texture = weapons[index].EquippedTexture;
                        Armories.SelectWeapon = NomborPilihan;
                        // The choice is written and saved to PlayerPrefs first, then F2000Weapon
                        // reselects the weapon and the player animation returns to idle.
                        PlayerPrefs.SetInt("SelectWeapon", NomborPilihan);
                        PlayerPrefs.Save();
                        ((F2000Weapon)GameObject.FindGameObjectWithTag("WeaponData").GetComponent(typeof(F2000Weapon))).PlayerPrefExecute();
                        StartCoroutine(((F2000Weapon)GameObject.FindGameObjectWithTag("WeaponData").GetComponent(typeof(F2000Weapon))).Selectweaponise());
                        ((PlayerAnimationData)GameObject.FindGameObjectWithTag("AnimationData").GetComponent(typeof(PlayerAnimationData))).Idle();
                        if (GameObject.Find("SoundSFX"))
                        {
                            ambient = (Ambient_generic)GameObject.Find("SoundSFX").GetComponent(typeof(Ambient_generic));
                            ambient.PlaySoundSlot(1);
                        }
                    }
                    else
                    {
                        weapons[index].ButtonEquipped.GetComponent<GUITexture>().texture = weapons[index].EquippedTexture;
                    }
                }
                // Requires a click on this entry's ButtonAmmo, the entry being the one displayed,
                // and stock below 100; one unit is added per buy, so stock stops at 100.
                if (((Input.GetMouseButtonDown(0) && weapons[index].ButtonAmmo.HitTest(Input.mousePosition)) && Activate) && ((weapons[index].Nombor == NomborPilihan) && (Armories.Weapons[weapons[index].Nombor].Ammo < 100)))
                {
                    // Example: Money 300 and AmmoPrice 50 leave 250, shown as "$250|", with stock
                    // going from 10 to 11; exactly enough money leaves 0.
                    if (Armories.Money >= weapons[index].AmmoPrice)
                    {
                        Armories.Money = Armories.Money - weapons[index].AmmoPrice;
                        ((GUIText)GameObject.Find("MoneyText").GetComponent(typeof(GUIText))).GetComponent<GUIText>().text = "$" + Armories.Money + "|";
                        Armories.Weapons[weapons[index].Nombor].Ammo = Armories.Weapons[weapons[index].Nombor].Ammo + 1;
                        MagStock.GetComponent<GUIText>().text = Armories.Weapons[weapons[index].Nombor].Ammo.ToString();
                        PlayerPrefs.SetInt(weapons[index].Weapon + "Ammo", Armories.Weapons[weapons[index].Nombor].Ammo);
                        PlayerPrefs.SetInt("Money", Armories.Money);
                        PlayerPrefs.Save();
                        if (GameObject.Find("SoundSFX"))
                        {
                            ((Ambient_generic)GameObject.Find("SoundSFX").GetComponent(typeof(Ambient_generic))).PlaySoundSlot(2);
                        }
                    }
                    else
                    {
                        // Without enough money nothing is changed; only a log line and sound slot
                        // 0 result.
                        print("xde duit nak beli ammo untuk " + weapons[index].Weapon);
                        if (GameObject.Find("SoundSFX"))
                        {
                            ((Ambient_generic)GameObject.Find("SoundSFX").GetComponent(typeof(Ambient_generic))).PlaySoundSlot(0);
                        }
                    }
                }
                // Clearing Activate on the first hit stops the remaining loop passes from starting
                // AktifkanThumb again in the same frame.
                if ((Input.GetMouseButtonDown(0) && ButtonBack.HitTest(Input.mousePosition)) && Activate)
                {
                    Activate = false;
                    Information.SetActive(false);
                    StartCoroutine(Armories.AktifkanThumb());
                }
            }
        }
    }

    public virtual void Main() { }
}
