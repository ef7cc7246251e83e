/*
 * Drives an armory screen where weapons appear as locked, for sale, owned or equipped, with money
 * and weapon state kept in PlayerPrefs. Start loads Money and SelectWeapon and calls Customise.
 * Customise turns stored string flags into each WeaponTypeUI's UnLocked and Bought fields, sets
 * thumbnail sprites and syncs ammo. Tekan records the picked weapon and fills in its description
 * and purchase button. Update then handles a click on that button, either buying the weapon with
 * Money or hiding the thumbnails and opening ArmoryInfos; AktifkanThumb later restores the
 * thumbnails and reruns Customise.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public partial class ArmoryUI : MonoBehaviour
{
	/// <summary>
	/// Gates selection and purchase clicks; it is cleared while the info panel is open and set
	/// again by AktifkanThumb.
	/// </summary>
	public bool Activate;
	public ArmoryInfoUI ArmoryInfos;
	public GameObject[] Thumbs;
	public int SelectWeapon;
	public int Money;
	public Texture CustomizeTexture;
	public Texture PurchaseTexture;
	/// <summary>
	/// Holds the number of the weapon last chosen through Tekan; Update reacts only to clicks on
	/// the purchase button of the weapon whose Nombor equals it.
	/// </summary>
	public int Nom;
	public WeaponTypeUI[] Weapons;
	/// <summary>
	/// When set, Start writes the unlocked flag for every weapon before Customise reads the flags,
	/// so all weapons show as at least unlocked.
	/// </summary>
	public bool EnableCheat;
	public ArmoryUI() {
		Activate = true;
	}

	public virtual  void Start()
	{
		UnityEngine.Time.timeScale = 1f;
		Money = UnityEngine.PlayerPrefs.GetInt("Money");
		SelectWeapon = UnityEngine.PlayerPrefs.GetInt("SelectWeapon");
		if (EnableCheat)
		{
			for (var i = 0; i < Weapons.Length; i++)
			{
				// A flag is stored as a string equal to its own key. For example, weapon "MP5"
				// gets key "MP5Unlocked" with value "MP5Unlocked", and Customise checks for that
				// exact match.
				UnityEngine.PlayerPrefs.SetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(Weapons[i].Weapon, "Unlocked"), Boo.Lang.Runtime.RuntimeServices.op_Addition(Weapons[i].Weapon, "Unlocked"));
			}
		}
		Customise();
	}

	public virtual  void Customise()
	{
		// Shows the balance as "$", then the amount, then "|"; for example, 250 becomes "$250|".
		UnityEngine.GameObject.Find("MoneyText").GetComponent<UnityEngine.GUIText>().text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("$", Money), "|");
		if (Weapons.Length > 0)
		{
			{
				int i = 0;
				WeaponTypeUI[] list = Weapons;
				for (int count = list.Length; i < count; ++i)
				{
					// For Glock and MP5, a missing unlocked flag is written the first time they
					// are seen. When the flag is missing or matches, they are marked unlocked and
					// bought without checking their Bought flag.
					if (string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked"))) && list[i].Weapon == "Glock")
					{
						UnityEngine.PlayerPrefs.SetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked"), Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked"));
						list[i].UnLocked = true;
						list[i].Bought = true;
						UnityEngine.PlayerPrefs.Save();
					}
					else if (UnityEngine.PlayerPrefs.GetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked")) == Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked") && list[i].Weapon == "Glock")
					{
						list[i].UnLocked = true;
						list[i].Bought = true;
						UnityEngine.PlayerPrefs.Save();
					}
					if (string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked"))) && list[i].Weapon == "MP5")
					{
						UnityEngine.PlayerPrefs.SetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked"), Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked"));
						list[i].UnLocked = true;
						list[i].Bought = true;
						UnityEngine.PlayerPrefs.Save();
					}
					else if (UnityEngine.PlayerPrefs.GetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked")) == Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked") && list[i].Weapon == "MP5")
					{
						list[i].UnLocked = true;
						list[i].Bought = true;
						UnityEngine.PlayerPrefs.Save();
					}
					// For other weapons, the unlocked and bought states come only from the stored
					// flags, so a weapon with neither key stays locked.
					if (UnityEngine.PlayerPrefs.GetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked")) == Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Unlocked"))
					{
						list[i].UnLocked = true;
						UnityEngine.PlayerPrefs.Save();
					}
					if (UnityEngine.PlayerPrefs.GetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Bought")) == Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Bought"))
					{
						list[i].Bought = true;
						UnityEngine.PlayerPrefs.Save();
					}
					// The sprite is chosen in this order: equipped (red), owned, for sale, locked.
					// An unlocked, not bought weapon whose number equals SelectWeapon matches none
					// of these and keeps its current sprite.
					if (list[i].UnLocked && list[i].Bought && list[i].Nombor == SelectWeapon)
					{
						UnityEngine.GameObject.Find("Description").GetComponent<UnityEngine.GUIText>().text = Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].DescriptionText, "\n<color=#ffa500ff>Equipped</color>");
						UnityEngine.GameObject.Find("WeaponNameText").GetComponent<UnityEngine.GUIText>().text = list[i].WeaponFullName;
						list[i].ItemsTexture.sprite = list[i].BoughtTexture;
						list[i].ItemsTexture.color = UnityEngine.Color.red;
					}
					else if (list[i].UnLocked && list[i].Bought && list[i].Nombor != SelectWeapon)
					{
						list[i].ItemsTexture.sprite = list[i].BoughtTexture;
						list[i].ItemsTexture.color = UnityEngine.Color.white;
					}
					else if (list[i].UnLocked && !list[i].Bought && list[i].Nombor != SelectWeapon)
					{
						list[i].ItemsTexture.sprite = list[i].SellTexture;
						list[i].ItemsTexture.color = UnityEngine.Color.white;
					}
					else if (!list[i].UnLocked)
					{
						list[i].ItemsTexture.sprite = list[i].LockTexture;
						list[i].ItemsTexture.color = UnityEngine.Color.white;
					}
					// The Glock always gets the owned sprite tinted red, overriding the choice
					// above.
					if (list[i].Weapon == "Glock")
					{
						list[i].ItemsTexture.sprite = list[i].BoughtTexture;
						list[i].ItemsTexture.color = UnityEngine.Color.red;
					}
					// On the first run the inspector's Ammo value is written to PlayerPrefs; after
					// that, the stored value replaces the field.
					if (!UnityEngine.PlayerPrefs.HasKey(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Ammo")))
					{
						UnityEngine.PlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Ammo"), list[i].Ammo);
					}
					else
					{
						list[i].Ammo = UnityEngine.PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Ammo"));
					}
					UnityEngine.PlayerPrefs.Save();
				}
			}
		}
	}

	public virtual  IEnumerator AktifkanThumb()
	{
		// After half a second, the thumbnails are shown again, clicks are re-enabled and every
		// thumbnail is redrawn from PlayerPrefs.
		yield return new UnityEngine.WaitForSeconds(0.5f);
		foreach (UnityEngine.GameObject thumb in Thumbs)
		{
			thumb.SetActive(true);
		}
		Activate = true;
		Customise();
		if (UnityEngine.GameObject.Find("SoundSFX"))
		{
			((Ambient_generic)UnityEngine.GameObject.Find("SoundSFX").GetComponent(typeof(Ambient_generic))).PlaySoundSlot(3);
		}
	}

	public virtual  void Tekan(int nombor)
	{
		Nom = nombor;
		if (Weapons.Length > 0)
		{
			{
				int i = 0;
				WeaponTypeUI[] list = Weapons;
				for (int count = list.Length; i < count; ++i)
				{
					// Nothing happens while Activate is false, but Nom was already set above, so a
					// later Update click still targets this weapon.
					if (Nom == list[i].Nombor && Activate)
					{
						if (UnityEngine.GameObject.Find("SoundSFX"))
						{
							((Ambient_generic)UnityEngine.GameObject.Find("SoundSFX").GetComponent(typeof(Ambient_generic))).PlaySoundSlot(3);
						}
						UnityEngine.GUIText desc = (UnityEngine.GUIText)UnityEngine.GameObject.Find("Description").GetComponent(typeof(UnityEngine.GUIText));
						UnityEngine.GUIText weaponName = (UnityEngine.GUIText)UnityEngine.GameObject.Find("WeaponNameText").GetComponent(typeof(UnityEngine.GUIText));
						// An owned weapon's button shows CustomizeTexture, and a weapon for sale
						// shows PurchaseTexture along with its price. A locked weapon gets its
						// button disabled and its name hidden.
						if (list[i].UnLocked && list[i].Bought && list[i].Nombor == SelectWeapon)
						{
							desc.GetComponent<UnityEngine.GUIText>().text = Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].DescriptionText, "\n<color=#ffa500ff>Equipped</color>");
							weaponName.GetComponent<UnityEngine.GUIText>().text = list[i].WeaponFullName;
							list[i].Purchase.enabled = true;
							list[i].Purchase.GetComponent<UnityEngine.GUITexture>().texture = CustomizeTexture;
						}
						else if (list[i].UnLocked && list[i].Bought && list[i].Nombor != SelectWeapon)
						{
							desc.GetComponent<UnityEngine.GUIText>().text = Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].DescriptionText, "\n<color=#ffa500ff>Not Equip</color>");
							weaponName.GetComponent<UnityEngine.GUIText>().text = list[i].WeaponFullName;
							list[i].Purchase.enabled = true;
							list[i].Purchase.GetComponent<UnityEngine.GUITexture>().texture = CustomizeTexture;
						}
						else if (list[i].UnLocked && !list[i].Bought && list[i].Nombor != SelectWeapon)
						{
							desc.GetComponent<UnityEngine.GUIText>().text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].DescriptionText, "\n<color=#ffa500ff>PRICE : </color>"), list[i].Price);
							weaponName.GetComponent<UnityEngine.GUIText>().text = list[i].WeaponFullName;
							list[i].Purchase.enabled = true;
							list[i].Purchase.GetComponent<UnityEngine.GUITexture>().texture = PurchaseTexture;
						}
						else if (!list[i].UnLocked)
						{
							desc.GetComponent<UnityEngine.GUIText>().text = "Weapon Not Discovered";
							weaponName.GetComponent<UnityEngine.GUIText>().text = "SECRET";
							list[i].Purchase.enabled = false;
						}
						// For the Glock, the description is replaced with the default equipped
						// text after the branch above has already set the button.
						if (list[i].Weapon == "Glock")
						{
							desc.GetComponent<UnityEngine.GUIText>().text = Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].DescriptionText, "\n<color=#ffa500ff>Default Equipped</color>");
							weaponName.GetComponent<UnityEngine.GUIText>().text = list[i].WeaponFullName;
						}
						Nom = list[i].Nombor;
					}
				}
			}
		}
	}

	public virtual  void Update()
	{
		// Compared against Purchase.enabled, so a disabled purchase button, as set for a locked
		// weapon, ignores clicks.
		bool isEnabled = true;
		if (Weapons.Length > 0)
		{
			{
				int i = 0;
				WeaponTypeUI[] list = Weapons;
				for (int count = list.Length; i < count; ++i)
				{
					if (UnityEngine.Input.GetMouseButtonDown(0) && Nom == list[i].Nombor)
					{
						// HitTest checks the mouse position against the GUITexture's screen
						// rectangle.
						if (list[i].Purchase.HitTest(UnityEngine.Input.mousePosition) && list[i].Purchase.enabled == isEnabled && Activate)
						{
							// An owned weapon opens the info panel; clicks stay blocked and
							// thumbnails hidden until AktifkanThumb runs.
							if (list[i].UnLocked && list[i].Bought)
							{
								Activate = false;
								int t = 0;
								GameObject[] thumbs = Thumbs;
								for (int thumbCount = thumbs.Length; t < thumbCount; ++t)
								{
									thumbs[t].SetActive(false);
								}
								ArmoryInfos.NomborPilihan = list[i].Nombor;
								StartCoroutine(ArmoryInfos.AktifkanInfo());
							}
							else if (list[i].UnLocked && !list[i].Bought)
							{
								// Buying needs Money at least equal to the price. For example, 500
								// money and a 300 price leaves 200, which is saved with the Bought
								// flag before Customise redraws the list. If money falls short,
								// only sound slot 0 plays.
								if (Money >= list[i].Price)
								{
									Money -= list[i].Price;
									UnityEngine.GameObject.Find("MoneyText").GetComponent<UnityEngine.GUIText>().text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("$", Money), "|");
									list[i].Purchase.enabled = true;
									list[i].Purchase.GetComponent<UnityEngine.GUITexture>().texture = CustomizeTexture;
									UnityEngine.PlayerPrefs.SetString(Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Bought"), Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].Weapon, "Bought"));
									UnityEngine.PlayerPrefs.SetInt("Money", Money);
									UnityEngine.PlayerPrefs.Save();
									list[i].Bought = true;
									UnityEngine.GameObject.Find("Description").GetComponent<UnityEngine.GUIText>().text = Boo.Lang.Runtime.RuntimeServices.op_Addition(list[i].DescriptionText, "\n\nNot Equip");
									Customise();
									if (UnityEngine.GameObject.Find("SoundSFX"))
									{
										Ambient_generic sfx;
										sfx = (Ambient_generic)UnityEngine.GameObject.Find("SoundSFX").GetComponent(typeof(Ambient_generic));
										sfx.PlaySoundSlot(2);
									}
								}
								else if (UnityEngine.GameObject.Find("SoundSFX"))
								{
									((Ambient_generic)UnityEngine.GameObject.Find("SoundSFX").GetComponent(typeof(Ambient_generic))).PlaySoundSlot(0);
								}
							}
							else if (!list[i].UnLocked)
							{
								return;
							}
						}
					}
				}
			}
		}
	}

	public virtual  void Main()
	{
	}
}
