/*
 * Serializable per-weapon data for an info screen: a picture, equip and ammo buttons with their
 * textures, a description and an ammo price.
 */
using UnityEngine;

[System.Serializable]
public class WeaponInfoType
{
    public string Weapon = "Glock";
    public int Nombor;
    public Texture MainPicture;
    public GUITexture ButtonEquipped;
    public GUITexture ButtonAmmo;
    public Texture EquippedTexture;
    public Texture EquipTexture;
    [Multiline(3)]
    public string DescriptionText;
    public int AmmoPrice;



}
