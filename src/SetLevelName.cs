/*
 * Shows the current level as a group-number pair from its unique id, with 50 levels per group. In
 * the main menu scene the text is blank.
 */
using UnityEngine;

public class SetLevelName : Label
{
	private void Start()
	{
		HandleLevelLoaded();
	}
	
	private void HandleLevelLoaded()
	{
		if ( Application.loadedLevelName == "2_MainMenu" )
		{
			spriteFont.Text = string.Empty;
		}
		else
		{
			uint level = LevelManager.Instance.CurrentLevelUniqueId;
			// Id 0 shows 1-1; id 57 shows 2-8.
			spriteFont.Text = string.Format("{0}-{1}", new object[]{((int)(level/50))+1,(level%50)+1});
		}
	}
}
