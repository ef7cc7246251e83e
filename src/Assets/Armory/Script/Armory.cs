/*
 * Drives a weapon shop screen whose state lives in PlayerPrefs. Each weapon's unlocked and bought
 * flags are string keys built from its Weapon name, while Money and SelectWeapon are int keys.
 * Start loads these values and calls Customise, which rebuilds every WeaponType's flags from the
 * keys and repaints its thumbnail. Update polls clicks each frame: a thumbnail click shows the
 * description and records the weapon in Nom, and a click on that weapon's Purchase button either
 * buys it or hands off to ArmoryInfos. Activate gates all clicks while the info view is open, and
 * AktifkanThumb restores it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Armory : MonoBehaviour {
/// <summary>
/// When false, Update ignores every click. It is cleared when the info view opens and set again by
/// AktifkanThumb.
/// </summary>
public bool Activate = true;
public ArmoryInfo ArmoryInfos;
public GameObject HighLighter;
public GameObject Thumbs;
/// <summary>
/// Compared against each WeaponType.Nombor to decide which weapon is shown as equipped. It is read
/// from PlayerPrefs in Start and not written here.
/// </summary>
public int SelectWeapon;
public int Money;
public Texture CustomizeTexture;
public Texture PurchaseTexture;
/// <summary>
/// Holds the Nombor of the last clicked thumbnail; a Purchase click acts only for the weapon whose
/// Nombor equals this.
/// </summary>
public int Nom;
public WeaponType[] Weapons;	
/// <summary>
/// When set, Start writes the unlocked key for the weapons at indices 2 to 6, so Weapons must hold
/// at least seven entries.
/// </summary>
public bool EnableCheat;

public virtual void Start () {
	// Keeps scaled time running, which the WaitForSeconds in AktifkanThumb depends on.
	Time.timeScale = 1;
	Money = PlayerPrefs.GetInt("Money");
	SelectWeapon = PlayerPrefs.GetInt("SelectWeapon");
	
	if(EnableCheat)
	{
		PlayerPrefs.SetString(Weapons[(2)].Weapon + "Unlocked", Weapons[(2)].Weapon + "Unlocked");
		PlayerPrefs.SetString(Weapons[(3)].Weapon + "Unlocked", Weapons[(3)].Weapon + "Unlocked");
		PlayerPrefs.SetString(Weapons[(4)].Weapon + "Unlocked", Weapons[(4)].Weapon + "Unlocked");
		PlayerPrefs.SetString(Weapons[(5)].Weapon + "Unlocked", Weapons[(5)].Weapon + "Unlocked");
		PlayerPrefs.SetString(Weapons[(6)].Weapon + "Unlocked", Weapons[(6)].Weapon + "Unlocked");
	}
	
	Customise ();
	
}

/// <summary>
/// Rebuilds each weapon's flags from PlayerPrefs and repaints its thumbnail and the money label.
/// Flags are only set to true here, never cleared.
/// </summary>
public virtual void Customise () {
		GameObject.Find("MoneyText").GetComponent<GUIText>().text = "$" + Money + "|";
		
        if(Weapons.Length>0)
        {

            WeaponType[] list = Weapons;
            for (int index = 0, count = list.Length; index < count; ++index)
            {
                // Glock and MP5 are always granted unlocked and bought: on first run the unlocked
                // key is written, and on later runs the stored key is recognised. Their Bought
                // flag is set in memory only; no Bought key is written for them.
                if(list[index].Weapon == "Glock" && string.IsNullOrEmpty(PlayerPrefs.GetString(list[index].Weapon + "Unlocked")))
                {					
					PlayerPrefs.SetString(list[index].Weapon + "Unlocked", list[index].Weapon + "Unlocked");
					list[index].UnLocked = true;
					list[index].Bought = true;		
					PlayerPrefs.Save();
                }
                else if(PlayerPrefs.GetString(list[index].Weapon + "Unlocked") == list[index].Weapon + "Unlocked" && list[index].Weapon == "Glock")
                {					
					list[index].UnLocked = true;
					list[index].Bought = true;		
					PlayerPrefs.Save();
                }

				
				if(list[index].Weapon == "MP5"	 && string.IsNullOrEmpty(PlayerPrefs.GetString(list[index].Weapon + "Unlocked")))
                {					
					PlayerPrefs.SetString(list[index].Weapon + "Unlocked", list[index].Weapon + "Unlocked");
					list[index].UnLocked = true;
					list[index].Bought = true;		
					PlayerPrefs.Save();
                }
                else if(PlayerPrefs.GetString(list[index].Weapon + "Unlocked") == list[index].Weapon + "Unlocked" && list[index].Weapon == "MP5")
                {					
					list[index].UnLocked = true;
					list[index].Bought = true;		
					PlayerPrefs.Save();
                }
					
				
				
				
                #region Unlocked
                 // A key counts only when its stored value equals the weapon name plus the suffix,
                 // e.g. key "MP5Unlocked" holding "MP5Unlocked".
                 if(PlayerPrefs.GetString(list[index].Weapon + "Unlocked") == list[index].Weapon + "Unlocked")
                {
					list[index].UnLocked = true;
					PlayerPrefs.Save();
                }
                #endregion

                #region Bought
                 if(PlayerPrefs.GetString(list[index].Weapon + "Bought") == list[index].Weapon + "Bought")
                {
                    list[index].Bought = true;
						PlayerPrefs.Save();
                }
                #endregion

                #region Unlocked && Bought == true && Select Weapon
                // The equipped weapon is tinted red and the others gray. An unlocked, unbought
                // weapon whose Nombor equals SelectWeapon matches none of the next three branches
                // and keeps its previous texture.
                if(list[index].UnLocked  && list[index].Bought  && list[index].Nombor == SelectWeapon)
                {
				GameObject.Find("Description").GetComponent<GUIText>().text = "" + list[index].DescriptionText + "\n\nEquipped";
				list[index].ItemsTexture.GetComponent<GUITexture>().texture = list[index].BoughtTexture;
				list[index].ItemsTexture.GetComponent<GUITexture>().color = Color.red;
                }
                #endregion

                #region Unlocked && Bought && No Select Weapon
                if(list[index].UnLocked  && list[index].Bought  && list[index].Nombor != SelectWeapon)
                {
				list[index].ItemsTexture.GetComponent<GUITexture>().texture = list[index].BoughtTexture;
				list[index].ItemsTexture.GetComponent<GUITexture>().color = Color.gray;
                }
                #endregion

                #region Unlocked == true && !Bought && !Nom SelectWeapon
                if(list[index].UnLocked  && !list[index].Bought  && list[index].Nombor != SelectWeapon)
                {
				list[index].ItemsTexture.GetComponent<GUITexture>().texture = list[index].SellTexture;
				list[index].ItemsTexture.GetComponent<GUITexture>().color = Color.gray;
                }
                #endregion

                #region Unlocked == false (locked)
                if(!list[index].UnLocked)
                {
				list[index].ItemsTexture.GetComponent<GUITexture>().texture = list[index].LockTexture;
				list[index].ItemsTexture.GetComponent<GUITexture>().color = Color.gray;
                }
                #endregion

				
				
                #region Select Glock = Default
                // Runs after the branches above, so Glock always ends up with BoughtTexture in
                // gray, even when equipped.
                if(list[index].Weapon == "Glock")
                {
				list[index].ItemsTexture.GetComponent<GUITexture>().texture = list[index].BoughtTexture;
				list[index].ItemsTexture.GetComponent<GUITexture>().color = Color.gray;
                }
                #endregion
				
				                #region Save Ammo
				// On first run the stored ammo is seeded from the inspector value; on later runs
				// the inspector value is replaced by the stored count.
				if(!PlayerPrefs.HasKey(list[index].Weapon + "Ammo"))
				PlayerPrefs.SetInt(list[index].Weapon + "Ammo", list[index].Ammo);
				else
                  list[index].Ammo = PlayerPrefs.GetInt(list[index].Weapon + "Ammo");
				  // Not part of the else above, so it runs for every weapon.
				  PlayerPrefs.Save();
                #endregion
            }

        }
}

/// <summary>
/// Coroutine that waits half a second of scaled time, then shows the thumbnails again, re-enables
/// clicks, repaints through Customise and plays sound slot 3.
/// </summary>
virtual public IEnumerator  AktifkanThumb ()
{
	yield return new WaitForSeconds(0.5f);
	Thumbs.SetActive(true);	
	Activate = true;
	Customise ();	
	if(GameObject.Find("SoundSFX")) GameObject.Find("SoundSFX").GetComponent<Ambient_generic>().PlaySoundSlot(3);
}
 

public virtual void Update () {
        if(Weapons.Length>0)
        {

            WeaponType[] list = Weapons;
            for (int index = 0, count = list.Length; index < count; ++index)
            {
                #region Klik Show Deskripsi
                if (Input.GetMouseButtonDown(0) && list[index].ItemsTexture.HitTest(Input.mousePosition) && Activate == true )
                {
					if(GameObject.Find("SoundSFX")) GameObject.Find("SoundSFX").GetComponent<Ambient_generic>().PlaySoundSlot(3);
                    if(HighLighter)
					{
						HighLighter.SetActive(true);
						// Moves the highlighter onto the clicked thumbnail and scales it 5% larger
						// than the thumbnail's pos transform.
						HighLighter.GetComponent<ShakeObject>().NewLocalPosition ((list[index].pos.position));
						HighLighter.transform.localScale = list[index].pos.localScale*1.05f;
						HighLighter.transform.position = list[index].pos.position;
					}
					
                    GUIText Description = (GUIText)GameObject.Find("Description").GetComponent(typeof(GUIText));
					
					
                    #region Unlocked && Bought == true && Select Weapon
                // Uses the same state tests as Customise, but here they choose the description
                // suffix and whether the Purchase button shows CustomizeTexture or
                // PurchaseTexture. Locked weapons disable the button.
                if(list[index].UnLocked  && list[index].Bought  && list[index].Nombor == SelectWeapon)
                {
             Description.GetComponent<GUIText>().text = list[index].DescriptionText + "\n\nEquipped";
			 list[index].Purchase.enabled = true;			 
			 list[index].Purchase.GetComponent<GUITexture>().texture = CustomizeTexture;
                }
                #endregion

                #region Unlocked && Bought && No Select Weapon
                if(list[index].UnLocked  && list[index].Bought  && list[index].Nombor != SelectWeapon)
                {
				Description.GetComponent<GUIText>().text = list[index].DescriptionText + "\n\nNot Equip";
				list[index].Purchase.enabled = true;
				list[index].Purchase.GetComponent<GUITexture>().texture = CustomizeTexture;
                }
                #endregion

				
				
                #region Unlocked == true && !Bought
                 if(list[index].UnLocked  && !list[index].Bought  && list[index].Nombor != SelectWeapon)
                {
             Description.GetComponent<GUIText>().text = list[index].DescriptionText + "\n\nPRICE : " + list[index].Price;
			 list[index].Purchase.enabled = true;
			 list[index].Purchase.GetComponent<GUITexture>().texture = PurchaseTexture;
                }
                #endregion

                #region Unlocked == false (Not unlocked weapon)
                if(!list[index].UnLocked )
                {
                Description.GetComponent<GUIText>().text = "Weapon Not Discovered";
				list[index].Purchase.enabled = false;
                }
                #endregion

				
				
                #region Glock Default
                // Checked last, so Glock's description always reads Default Equipped, whatever the
                // branches above chose.
                if(list[index].Weapon == "Glock")
                {
                Description.GetComponent<GUIText>().text = list[index].DescriptionText + "\n\nDefault Equipped";
                }
                #endregion

                Nom = list[index].Nombor;

                }
                #endregion

                #region buton Info || Purchase
                if (Input.GetMouseButtonDown(0))
                {
                    // Requires Nom, a hit on this weapon's enabled Purchase button and Activate to
                    // all hold; a Purchase click on an unselected weapon does nothing.
                    if(Nom == list[index].Nombor && list[index].Purchase.HitTest(Input.mousePosition) && list[index].Purchase.enabled == true && Activate == true)
                    { 

                        #region Open Info || Buy

                        // An owned weapon opens the info view: clicks and thumbnails are turned
                        // off, and ArmoryInfos gets this weapon's Nombor before its AktifkanInfo
                        // coroutine starts.
                        if(list[index].UnLocked  && list[index].Bought)
                            {
                           Activate = false;
						   Thumbs.SetActive(false);
						   if(HighLighter) HighLighter.SetActive(false);
						   ArmoryInfos.NomborPilihan = list[index].Nombor;
						   StartCoroutine(ArmoryInfos.AktifkanInfo());
                            }
                        else
                        {
						   if(list[index].UnLocked  && !list[index].Bought )
                            {
						   					   // Buying needs Money of at least the price. For
						   					   // example, Money 500 and Price 300 leave 200, the
						   					   // label shows "$200|" and sound slot 2 plays;
						   					   // otherwise sound slot 0 plays and nothing changes.
						   					   if( Money >= list[index].Price)
					   {
						   Money -= list[index].Price;
						   GameObject.Find("MoneyText").GetComponent<GUIText>().text = "$" + Money + "|";
						   list[index].Purchase.enabled = true;
						    list[index].Purchase.GetComponent<GUITexture>().texture = CustomizeTexture;

						   // Saves the Bought key and the new Money together so a restart keeps
						   // both.
						   PlayerPrefs.SetString(list[index].Weapon + "Bought", list[index].Weapon + "Bought");
						   list[index].Bought = true;
						   PlayerPrefs.SetInt("Money", Money);
						   PlayerPrefs.Save();
						   GameObject.Find("Description").GetComponent<GUIText>().text = "" + list[index].DescriptionText + "\n\nNot Equip";
						   Customise ();
                            if(GameObject.Find("SoundSFX"))
						   {
							   Ambient_generic Sound =(Ambient_generic)GameObject.Find("SoundSFX").GetComponent(typeof(Ambient_generic));
								Sound.PlaySoundSlot(2);
						   }
					   }	

					   else
					   		if(GameObject.Find("SoundSFX")) GameObject.Find("SoundSFX").GetComponent<Ambient_generic>().PlaySoundSlot(0);			
                            }
                            else
                            {
                           if(!list[index].UnLocked)return;			
                            }
                        }
                        #endregion

                    }
                }
                #endregion
            }
         
        }
}
/// <summary>
/// Empty and not called here.
/// </summary>
public virtual void Main () {
}}
