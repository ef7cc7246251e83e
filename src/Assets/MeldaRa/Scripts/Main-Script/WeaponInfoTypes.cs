/*
 * Per-weapon data read by the armory info panels: buttons, textures, description and ammo price.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponInfoTypes
{
    public string Weapon;
    public int Nombor;
    public Texture MainPicture;
    public GUITexture ButtonEquipped;
    public GUITexture ButtonAmmo;
    public Texture EquippedTexture;
    public Texture EquipTexture;
    [Multiline(3)]
    public string DescriptionText;
    public int AmmoPrice;

    /// <summary>
    /// New entries default to "Glock", whose equip button the panels disable.
    /// </summary>
    public WeaponInfoTypes() => Weapon = "Glock";
}
