using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EditorPopupWithIcon : MonoBehaviour, IPopupWithIcon {
	
	#region Fields
	
	private Dictionary<string, string> iconsUrl;
	
	private int iconSemafor;
	private Texture tex;
	
	private bool popupActive;
	private string title;
	private string message;
	private string[] buttons;
	
	private string popupAppId;
	
	#region Events
	
	public event AdActionString ClickButtonEvent;

    #endregion
	
	#endregion
	
	#region Event handling
	
	private void OnClickButton(string button) {
		if (ClickButtonEvent != null) { 
			ClickButtonEvent(button);
		}
	}

	#endregion
	
	#region Initialization
	
	public void Initialize (Transform parent, string[] apps) {
		if (apps == null || apps.Length == 0)
			return;
		
		iconsUrl = new Dictionary<string, string>();
		tex = new Texture2D(32, 32);
		iconSemafor = 0;
		StartCoroutine(LoadIconUrl(apps));
		popupActive = false;
	}
	
	public void ShowPopup (string appId, string title, string message, string[] buttons) {
		Debug.Log("ShowPopup whit icon:(" + appId + ") (" + message + ") " + buttons);
		
		popupAppId = appId;
		this.title = title;
		this.message = message;
		this.buttons = buttons;		
		popupActive = true;
		StartCoroutine(LoadIcon(appId));
	}
	
	/**
	 *	No app is installed in the editor.
	 */
	public bool IsAppInstalled (string appId) {
		return false;
	}
	
	#endregion
	
	#region GUI
	
	/**
	 *	Test GUI.
	 */
	private void OnGUI() {
		GUI.skin.label.fontSize = 75;
		GUI.skin.box.fontSize = 75;
		GUI.skin.window.fontSize = 75;
		GUI.skin.button.fontSize = 75;
		
		if (popupActive) {
			GUI.Window(0, new Rect(Screen.width/2 - 500, Screen.height/2 - 300, 1000, 600), Popup, "Venture");
		}
	}
	
	/**
	 *	Test popup.
	 */
	private void Popup (int windowID) {
		GUILayout.Space(50);
		GUILayout.BeginHorizontal();
		GUILayout.Space(70);
		GUILayout.Box(tex, GUILayout.ExpandHeight(true), GUILayout.Height(250), GUILayout.Width(250));
		GUILayout.Space(30);
		GUILayout.Box(message, GUILayout.ExpandHeight(true));
		GUILayout.Space(70);
		GUILayout.EndHorizontal();
		
		GUILayout.Space(30);

        int count = buttons.Length;
        if (count > 0) {
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();

            for (int i = 0; i < count; i++) {
                string button = buttons[i];
                if (i == 0) {
                    if (GUILayout.Button(button)) {
						OnClickButton(popupAppId);
                        popupActive = false;
                    }
                } else {
                    if (GUILayout.Button(button)) {
                        popupActive = false;
                    }
                }
                if (i < count - 1) {
                    GUILayout.Space(70);
                }
            }

            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
        }

		GUILayout.Space(30);
	}

	#endregion
	
	#region Loading 
		
	private IEnumerator LoadIconUrl(string[] apps) {
		foreach (string app in apps) {
			string iconUrlSourceText = 
#if UNITY_ANDROID
			"https://play.google.com/store/apps/details?id=" + app;
#elif UNITY_IPHONE
			"http://itunes.apple.com/lookup?id=" + app;
#else
			app;
#endif

			WWW www = new WWW(iconUrlSourceText);
			yield return www;
		
#if UNITY_ANDROID
			int start = www.text.IndexOf("https://lh6.ggpht.com/");
			if (start < 0)
				continue;
			int end = www.text.IndexOf("=", start);
			string iconUrl = www.text.Substring(start, end - start + 1);
			iconsUrl.Add(app, iconUrl);
#elif UNITY_IPHONE
			int start = www.text.IndexOf(@"""artworkUrl60""");
			int end = www.text.IndexOf(@"""", start + 16);
			string iconUrl = www.text.Substring(start + 15, end - start - 15).Replace("\\/", "/"); 
			iconsUrl.Add(app, iconUrl);
#else		
			iconsUrl.Add(app, app);
#endif
			
		}
	}
	
	private IEnumerator LoadIcon(string appId) {
		string iconUrl;
		if (iconsUrl == null || !iconsUrl.TryGetValue(appId, out iconUrl))
			yield break;
		WWW www = new WWW(iconUrl);
		yield return www;
		tex = www.texture;
	}	
	#endregion
}
