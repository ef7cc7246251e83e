/*
 * Seeds PlayerPrefs defaults at startup and gates the armory. Money becomes 0 and SelectWeapon 1
 * when their keys are missing. Each listed weapon's ammo key is written only if absent, so stored
 * counts are never overwritten.
 */
using UnityEngine;

[System.Serializable]
public class WeaponsType
{
    public string Weapon = "Glock";
    public int Ammo = 30;
    
}

[System.Serializable]
public class ArmoryDefault : MonoBehaviour
{
public int Money;
public LevelController Armory;
public int SelectWeapon;

public WeaponsType[] Weapons;

public  virtual void  Start ()
{
if(!PlayerPrefs.HasKey("Money"))
{
PlayerPrefs.SetInt("Money",0);
Money = 0;
}
else
	Money = PlayerPrefs.GetInt("Money");

// Calls SetLock(false) only when UnlockedLevel is 2 or more; a missing key or a value of 1 keeps
// the armory locked.
if(!PlayerPrefs.HasKey("UnlockedLevel"))
	Armory.SetLock (true);	
else
{
	if(PlayerPrefs.GetInt("UnlockedLevel") >= 2)
		Armory.SetLock (false);	
	else
		Armory.SetLock (true);	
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
            WeaponsType[] list = Weapons;
            for (int index = 0, count = list.Length; index < count; ++index)
            {
                #region Save Ammo
				if(!PlayerPrefs.HasKey(list[index].Weapon + "Ammo"))
				PlayerPrefs.SetInt(list[index].Weapon + "Ammo", list[index].Ammo);
                    // Outside the if, so Save runs for every weapon.
                    PlayerPrefs.Save();
                #endregion
            }

        }
}

public virtual void  Main ()
{
}}
