/*
 * Inspector-editable record for each shop weapon; Armory builds its PlayerPrefs keys from Weapon
 * and matches Nombor against SelectWeapon and Nom.
 */
using UnityEngine;


[System.Serializable]
public class WeaponType
{
    public string Weapon = "Glock";
    public int Nombor;
    public bool UnLocked;
    public bool Bought;
    public GUITexture ItemsTexture;
    public GUITexture Purchase;
    public Texture LockTexture;
    public Texture SellTexture;
    public Texture BoughtTexture;
    public int Ammo = 30;
    public string DescriptionText;
    public int Price;
    public Transform pos;

    
}
