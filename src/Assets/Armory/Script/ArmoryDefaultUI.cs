/*
 * Performs the same startup seeding of Money, SelectWeapon and per-weapon ammo keys as
 * ArmoryDefault. It first records the chosen TOG as the GameType string, and it toggles a UI
 * Button's interactable flag instead of calling SetLock.
 */
using UnityEngine;

[System.Serializable]
public class WeaponsTypea
{
    public string Weapon = "Glock";
    public int Ammo = 30;
    
}

[System.Serializable]
public class ArmoryDefaultUI : MonoBehaviour
{
public TOG TypeOfGame;
public int Money;
public UnityEngine.UI.Button Armory;
public int SelectWeapon;

public WeaponsTypea[] Weapons;

public  virtual void  Start ()
{
if(TypeOfGame == TOG.Paid)
	PlayerPrefs.SetString ("GameType", "Paid");

if(TypeOfGame == TOG.Free)
	PlayerPrefs.SetString ("GameType", "Free");

if(!PlayerPrefs.HasKey("Money"))
{
PlayerPrefs.SetInt("Money",0);
Money = 0;
}
else
	Money = PlayerPrefs.GetInt("Money");

// Interactable only when UnlockedLevel is at least 2; for example, 3 enables the button and a
// missing key disables it.
if(!PlayerPrefs.HasKey("UnlockedLevel"))
	Armory.interactable = false;	
else
{
	if(PlayerPrefs.GetInt("UnlockedLevel") >= 2)
		Armory.interactable = true;	
	else
		Armory.interactable = false;	
}		
if(!PlayerPrefs.HasKey("SelectWeapon"))
{
    PlayerPrefs.SetInt("SelectWeapon",1);
    SelectWeapon = PlayerPrefs.GetInt("SelectWeapon");
    PlayerPrefs.Save();
}
else
{
    SelectWeapon = PlayerPrefs.GetInt("SelectWeapon");
    PlayerPrefs.Save();
}

        if(Weapons.Length>0)
        {
            WeaponsTypea[] list = Weapons;
            for (int index = 0, count = list.Length; index < count; ++index)
            {
                #region Save Ammo
				if(!PlayerPrefs.HasKey(list[index].Weapon + "Ammo"))
				PlayerPrefs.SetInt(list[index].Weapon + "Ammo", list[index].Ammo);
                    // Outside the if, so Save runs for every weapon whether or not a key was
                    // written.
                    PlayerPrefs.Save();
                #endregion
            }

        }
}

public virtual void  Main ()
{
}}
