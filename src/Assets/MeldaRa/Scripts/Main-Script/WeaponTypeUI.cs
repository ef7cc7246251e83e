/// <summary>
/// Holds one weapon entry's shop data, state flags and UI sprites; being serializable lets Unity
/// store and edit its fields.
/// </summary>
[System.Serializable]
public class WeaponTypeUI
{
    public string Weapon;
    public string WeaponFullName;
    public int Nombor;
    public bool UnLocked;
    public bool Bought;
    public UnityEngine.UI.Image ItemsTexture;
    public UnityEngine.GUITexture Purchase;
    public UnityEngine.Sprite LockTexture;
    public UnityEngine.Sprite SellTexture;
    public UnityEngine.Sprite BoughtTexture;
    public int Ammo;
    [UnityEngine.MultilineAttribute(2)]
    public string DescriptionText;
    public int Price;

    /// <summary>
    /// New entries default to "Glock" with 30 ammo; every other field keeps its language default of
    /// null, zero or false.
    /// </summary>
    public WeaponTypeUI() {
        this.Weapon = "Glock";
        this.Ammo = 30;
    }
}
