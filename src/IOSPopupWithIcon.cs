/*
 * Shows a popup that advertises another app along with its icon. Initialize parses '|'-separated
 * entries into an icon-URL lookup and a scheme lookup. It chooses the native iOS 7 popup on iOS 7
 * or later and loads a GUI skin for the older path. On the native path, a coroutine downloads the
 * icon, encodes it to PNG and hands it with the texts to IOS7Popup. On the older path, ShowPopup
 * lays out rectangles, disables touches and downloads the icon. OnGUI then draws the window each
 * frame until a button is clicked, which reports the button text, clears the buttons and
 * re-enables touches.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class IOSPopupWithIcon : MonoBehaviour, IPopupWithIcon 
{
    /// <summary>
    /// Icon URL per app key, filled by Initialize. ShowPopup and LoadImageAndShowPopup index it
    /// directly, so an unknown key throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, string> iconsUrl = new Dictionary<string, string>();
    /// <summary>
    /// Per app key, the fourth field of its entry or a fixed fallback string. It serves as the
    /// argument to PlistAndAppVerReader.HasApp and as productName of the native popup.
    /// </summary>
    Dictionary<string, string> productNames = new Dictionary<string, string>();
    
    int iconSemafor = 0;

    bool useNativeIOS7Popup;
    /// <summary>
    /// True when the skin came from the second path, Ads/iosPopupSkin. The popup is then laid out
    /// at 540×300 with icon size 70, instead of 390×220 with 50.
    /// </summary>
    bool bigPopup = false;
    GUISkin popupSkin;
    Rect box;
    Rect label;
    Rect icon;
    Rect[] buttonRects;
    Texture iconTex;
    /// <summary>
    /// A struct, so its fields are edited in place. OnGUI draws only while buttons is non-null and
    /// non-empty, which makes an empty array the closed state.
    /// </summary>
    PopupParams popupParams;
    
    #region AdActions
    AdAction disableAllTouches;
    AdAction enableAllTouches;
    
    AdActionString clickButton;
    public event AdAction DisableAllTouchesEvent
    {
        add
        {
            disableAllTouches += value;
        }
        remove
        {
            disableAllTouches -= value;
        }
    }
    public event AdAction EnableAllTouchesEvent
    {
        add
        {
            enableAllTouches += value;
        }
        remove
        {
            enableAllTouches -= value;
        }
    }
    
    public event AdActionString ClickButtonEvent
    {
        add
        {
            clickButton += value;
        }
        remove
        {
            clickButton -= value;
        }
    }
    #endregion
    
    #region Action delegate method
    void OnDisableAllTouches()
    {
        MonoBehaviour.print("[PopupWithIcon] OnDisableAllTouches");
        if (disableAllTouches != null)
        {
            disableAllTouches();
        }
    }
    void OnEnableAllTouches()
    {
        MonoBehaviour.print("[PopupWithIcon] OnEnableAllTouches");
        if (enableAllTouches != null)
        {
            enableAllTouches();
        }
    }
    void OnClickButton(string button)
    {
        MonoBehaviour.print("[PopupWithIcon] OnClickButton: " + button);
        if (clickButton != null)
        {
            clickButton(button);
        }
    }
    #endregion
    
    #region IPopupWithIcon implementation
    public void Initialize(Transform parent, string[] apps)
    {
        MonoBehaviour.print("[PopupWithIcon] Initialize");
        foreach (string app in apps)
        {
            // Fields 1 and 3 are read, so each entry needs at least four parts or an
            // IndexOutOfRangeException is thrown. For example, "a|u|x|s" maps a to icon u and
            // scheme s.
            string[] fields = app.Split(new char[] { '|' });
            if (!string.IsNullOrEmpty(fields[1]))
            {
                // Dictionary.Add throws ArgumentException when two entries share the same first
                // field.
                iconsUrl.Add(fields[0], fields[1]);
            }
            else
            {
                iconsUrl.Add(fields[0], WebUrlConstants.BaseWebUrl + "/images/icons/intromenu/default_icon.png");
            }
            
            if(!string.IsNullOrEmpty(fields[3]))
            {
                productNames.Add(fields[0], fields[3]);
            }
            else
            {
                productNames.Add(fields[0], "MonopolyRuby://");
            }
        }
        
        // Compared as System.Version, so 7.0 and higher choose the native popup; lower versions
        // get the OnGUI popup.
        useNativeIOS7Popup = IOSHardwareSupportService.GetIosVerstion() >= new Version(7, 0);
        MonoBehaviour.print("[PopupWithIcon] useNativeIOS7Popup: " + useNativeIOS7Popup + ", iOSVersion: " + IOSHardwareSupportService.GetIosVerstion().ToString());
        
        iconSemafor = 0;
        // The skin loads once per object, trying Ad/iosPopupSkin first. bigPopup is set before the
        // second attempt, so it stays true even if that load also fails.
        if(popupSkin == null)
        {
            popupSkin = Resources.Load("Ad/iosPopupSkin", typeof(GUISkin)) as GUISkin;
            if(popupSkin == null)
            {
                bigPopup = true;
                popupSkin = Resources.Load("Ads/iosPopupSkin", typeof(GUISkin)) as GUISkin;
                if(popupSkin == null)
                {
                    MonoBehaviour.print("[PopupWithIcon] popupSkin loading error");
                }
            }
        }
    
    }

    /// <summary>
    /// appId must be a key from Initialize, or the dictionary lookup throws KeyNotFoundException.
    /// </summary>
    /// <summary>
    /// Whether the app of appId, known by its URL scheme in productNames, is installed.
    /// </summary>
    public bool IsAppInstalled(string appId)
    {
        return PlistAndAppVerReader.HasApp(productNames[appId]);
    }

    public void ShowPopup(string appId, string title, string message, string[] buttons)
    {
        MonoBehaviour.print("[PopupWithIcon] ShowPopup");
        // The native path leaves popupParams untouched, so OnGUI stays idle. The older path fills
        // popupParams, and a non-empty buttons array is what makes OnGUI start drawing.
        if (useNativeIOS7Popup)
        {
            StartNativeIOS7Popup(appId, title, message, buttons);
        }
        else
        {
            popupParams.title = title;
            popupParams.message = message;
            popupParams.buttons = buttons;
            popupParams.iconUrl = iconsUrl[appId];
            // Rects are computed before the icon arrives, so the window is drawn at once. Until
            // DownloadImage sets iconTex, any icon downloaded earlier is drawn.
            PreparePopupRects(bigPopup ? 540 : 390, bigPopup ? 300 : 220, bigPopup ? 70 : 50);
            // Touches stay disabled until a button click in OnGUI calls OnEnableAllTouches.
            OnDisableAllTouches();
            WWW imgRequest = new WWW(iconsUrl[appId]);

            // Stopping by name only affects coroutines started by name, so this one is started by
            // name too and an earlier download is stopped.
            StopCoroutine("DownloadImage");

            StartCoroutine("DownloadImage", imgRequest);
        }
    }
    
    void StartNativeIOS7Popup(string appId, string title, string message, string[] buttons)
    {
        // This path raises neither touch event and does not use popupParams.
        StartCoroutine(LoadImageAndShowPopup(appId, title, message, buttons));
    }

    IEnumerator LoadImageAndShowPopup(string appId, string title, string message, string[] buttons)
    {
        WWW imgRequest = new WWW(iconsUrl[appId]);

        // Polls once per frame until the request reports done.
        while (!imgRequest.isDone)
        {
            yield return 0;
        }

        Texture2D tex = imgRequest.texture;
        // The texture is read into tex before the request is disposed.
        imgRequest.Dispose();
        tex.filterMode = FilterMode.Bilinear;

        IOS7PopupData popupData = new IOS7PopupData();

        popupData.title = title;
        popupData.message = message;
        popupData.buttons = buttons;
        // The icon crosses to the native side as PNG bytes rather than as a texture.
        popupData.iconData = tex.EncodeToPNG();
        popupData.productName = productNames[appId];

        IOS7Popup.Show(popupData);
    }
    
    void PrepareIOS7Parameters()
    {
        Texture2D texture = iconTex as Texture2D;
        texture.filterMode = FilterMode.Bilinear;
    }
    
    /// <summary>
    /// Started by name from ShowPopup; assigning iconTex is what makes OnGUI draw the icon.
    /// </summary>
    IEnumerator DownloadImage(WWW imgRequest)
    {
        while(!imgRequest.isDone)
        {
            yield return 0;
        }
        
        iconTex = imgRequest.texture;
        imgRequest.Dispose();
        PrepareIOS7Parameters();
    }
    #endregion
    
    #region GUI
    void PreparePopupRects(float width, float height, float iconSize)
    {
        // Centres the box. For example, on a 1136×640 screen a 390×220 popup sits at (373, 210).
        box = new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
        
        float bw = width - 30;
        float bh = 30;
        
        // Characters per column for button labels. Width 390 gives bw 360 and 360/180 = 2; width
        // 540 gives bw 510, which truncates to 2 as well. A width below 210 would give 0 and a
        // DivideByZeroException below.
        int signsColumnByOne = (int)(bw / (18 * 10));
        
        int sign = 0;
        
        buttonRects = new Rect[popupParams.buttons.Length];
        for(int i = 0; i < buttonRects.Length; ++i)
        {
            string currentLabel = popupParams.buttons[i];
            // With 2 characters per column, labels of up to 3 characters give under 3 columns and
            // a half-width button. Longer labels get a full-width one. For example, "OK": 2/2+1 =
            // 2, half width 180.
            int currentLabelColumnNumber = (currentLabel.Length / signsColumnByOne) + 1;
            float currentButtonWidth = (currentLabelColumnNumber < 3) ? (bw / 2) : bw;
            
            // sign counts buttons placed by the else branch. For example, with two short labels,
            // the first goes at x = centre − bw/2, 105 px above the box bottom, and sign becomes
            // 1. The second then goes at x = centre, 70 px above the bottom.
            if (currentLabelColumnNumber < 3 && sign == 1)
            {
                buttonRects[i] = new Rect((Screen.width / 2), box.y + box.height - bh - 5 - bh - 5, currentButtonWidth, bh);
            }
            else
            {
                ++sign;
                buttonRects[i] = new Rect((Screen.width / 2) - currentButtonWidth, box.y + box.height - bh - 5 - ((bh + 5) * (buttonRects.Length - 1 + sign)), currentButtonWidth, bh);
            }
        }
        
        float iw = iconSize * 1.4f;
        float ih = iconSize * 1.4f;
        
        // The icon is offset from the box corner by 18,18 in the big layout and 22,12 otherwise.
        // Its side is 1.4 × iconSize, for example 70 for 50.
        icon = new Rect(box.x + (bigPopup ? 18f : 22), box.y + (bigPopup ? 18f : 12), iw, ih);
        // Title and message sit right of the icon.
        label = new Rect(icon.xMax + 10, icon.y + 10, box.xMax - icon.xMax - 20, ih);    
    }
    
    void OnGUI()
    {
        if(popupParams.buttons != null && popupParams.buttons.Length != 0)
        {
            GUI.skin = popupSkin;
            // GUI.Window runs this function on each OnGUI pass. The loop breaks at the first
            // clicked button, because the emptied array must not be indexed again in this pass.
            GUI.Window(0, box, (id) => {
                GUI.Label(new Rect(label.x, label.y - 10, label.width, label.height), popupParams.title, "bigBlackLabel");
                
                GUI.Label(label, popupParams.message, "simpleLabel");
                
                for(int i = 0; i < buttonRects.Length; ++i)
                {
                    // Buttons are drawn in reverse: rect i shows buttons[Length − i − 1]. With
                    // ["Yes","No"], rect 0 shows "No".
                    if(GUI.Button(buttonRects[i], popupParams.buttons[buttonRects.Length - i - 1], "button"))
                    {
                        OnClickButton(popupParams.buttons[buttonRects.Length - i - 1]);
                        // An empty array closes the popup, since OnGUI draws only while buttons is
                        // non-empty.
                        popupParams.buttons = new string[0];
                        OnEnableAllTouches();
                        break;
                    }
                }
                if(iconTex != null)
                {
                    GUI.DrawTexture(icon, iconTex as Texture2D, ScaleMode.ScaleToFit);
                }
            }, "", "window_smoothed");
        }
    }
    #endregion
    
    struct PopupParams
    {
        
        public string title;
        public string message;
        public string[] buttons;

        /// <summary>
        /// Set in ShowPopup; drawing uses iconTex, not this URL.
        /// </summary>
        public string iconUrl;
    }
}
