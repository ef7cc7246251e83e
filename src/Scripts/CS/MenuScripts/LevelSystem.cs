/*
 * Loads a scene by name or build index, or quits, when this object's collider is clicked or, with
 * UseMobileBackButton set, when Escape is pressed. Start copies dropDown into current, so changing
 * dropDown afterwards has no effect. Clicks can load asynchronously through LoadLevelWithProgress,
 * which shows loadingTexture while loading, but the Escape path always loads synchronously and
 * never shows it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelSystem : MonoBehaviour
{

	public LevelEnum dropDown = LevelEnum.Name;
	public string level;
	public bool useLoadAsync;
	public bool UseMobileBackButton;
	public bool NotClickingButton;
	public GUITexture loadingTexture;
	private LevelEnum current; //<--use this in void start

	public virtual void  Start()
	{
		current = dropDown;
		return;
	}

	public virtual void SetLevelName( string name )
	{
		level = name;
		return;
	}

	public virtual IEnumerator OnMouseDown()
	{
		// Setting NotClickingButton ignores clicks entirely, leaving only the Escape path.
		if (!NotClickingButton)
		{
			switch(current)
			{
			case LevelEnum.Name:
				if (useLoadAsync) {
					print("Loading...");
					yield return StartCoroutine(LoadLevelWithProgress(level));		
					print("Loading complete");
				} else {
					if (loadingTexture != null) {
						loadingTexture.gameObject.SetActive(true);
					}
					Application.LoadLevel(level);
				}
				break;
			case LevelEnum.Level:
				if (useLoadAsync) {
					print("Loading...");
					// For the Level option, level must hold an integer build index such as "2";
					// int.Parse throws on non-numeric text.
					yield return StartCoroutine(LoadLevelWithProgress(int.Parse(level)));			
					print("Loading complete");
				} else {
					if (loadingTexture != null) {
						loadingTexture.gameObject.SetActive(true);
					}
					Application.LoadLevel(int.Parse(level));
				}
				break;
			case LevelEnum.Exit:
				yield return new WaitForSeconds(0.5f);
				Application.Quit();
				break;
			}
		}
	}

	public virtual void  Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && UseMobileBackButton)
		{
			switch(current)
			{
			case LevelEnum.Name:
				Application.LoadLevel(level);
				break;
			case LevelEnum.Level:
				Application.LoadLevel(int.Parse(level));
				break;
			case LevelEnum.Exit:
				Debug.Log("Exit");
				Application.Quit();
				break;
			}
		}

		return;
	}

	public virtual IEnumerator LoadLevelWithProgress( string levelToLoad )
	{
		if (loadingTexture != null) {
			loadingTexture.gameObject.SetActive(true);
		}
		var async = Application.LoadLevelAsync(levelToLoad);
		// Checks once per frame and prints the progress value until the load reports done.
		while (!async.isDone)
		{
			print( "%: " + async.progress );
			yield return null;
		}

		if (loadingTexture != null) {
			loadingTexture.gameObject.SetActive(false);
		}
		// Deactivating this object also stops any coroutine still running on it.
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Same steps as the string overload, but the scene is chosen by build index.
	/// </summary>
	public virtual IEnumerator LoadLevelWithProgress( int levelToLoad )
	{
		if (loadingTexture != null) {
			loadingTexture.gameObject.SetActive(true);
		}
		var async = Application.LoadLevelAsync(levelToLoad);
		while (!async.isDone)
		{
			print( "%: " + async.progress );
			yield return null;
		}

		if (loadingTexture != null) {
			loadingTexture.gameObject.SetActive(false);
		}
		this.gameObject.SetActive(false);
	}

	public virtual void  Main()
	{
		return;
	}
}
