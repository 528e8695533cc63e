/*
 * Unity screen that takes an e-mail address from the on-screen keyboard and posts it to a server.
 * Start first runs CheckForVIP, which fetches news and ends by adding this scene to the history
 * and loading the loading scene. Update copies keyboard text into realText, mailCorrect and
 * visibleText, which the send handler reads. SendMail waits until the check has cleared
 * isVipServerActive, then posts the address and names and leaves or stays depending on the reply.
 * The URLs and reply key come from a Resources XML file.
 */
using UnityEngine;
using System.Collections;

public class VipClub : MonoBehaviour
{
    public exSpriteFont textMail;
    public Button textField;
    public Button skipButton;
    public Button sendButton;
    public exSpriteBorder sendBorder;
    public exSpriteFont sendFont;
    public float maxTextWidth;

    /// <summary>
    /// Each of these four initializers loads and parses the settings XML separately when the
    /// component is constructed.
    /// </summary>
    private readonly string vipCheckUrl = Setting("vipCheckUrl");
    private readonly string newsUrl = Setting("newsUrl");
    private readonly string xmlVipKey = Setting("xmlVipKey");
    private readonly string tooLongAppendix = Setting("tooLongAppendix");
    private TouchScreenKeyboard keyboard;
    private bool mailCorrect;
    private string visibleText= "";
    private string realText;
    private bool isHandlingKeyboard;
    private bool isSending;
    private bool isVipServerActive;

    /// <summary>
    /// A value of the settings file Resources/VipClubSettings.xml.
    /// </summary>
    static string Setting(string key)
    {
        // The asset is loaded and parsed on every call; a missing VipClubSettings resource makes
        // the cast result null and reading .text throws.
        SimpleXML settings = new SimpleXML();
        settings.LoadXml(((TextAsset)Resources.Load("VipClubSettings")).text);
        string value;
        settings.FindData(key, out value);
        return value;
    }

    /// <summary>
    /// The buttons are wired here and unwired in OnDisable and again in OnDestroy; removing a
    /// handler that is not attached is harmless, so the double removal is fine.
    /// </summary>
    void Awake()
    {
        skipButton.PressedEvent += HandleSkipButtonButtonPressed;
        skipButton.ReleasedEvent += ButtonUp;

        sendButton.PressedEvent += HandleSendButtonButtonPressed;
        sendButton.ReleasedEvent += ButtonUp;

        textField.PressedEvent += HandleTextFieldButtonPressed;

        mailCorrect = false;
        isHandlingKeyboard = false;
        isSending = false;
        keyboard = null;
        realText = "";

    }

    IEnumerator Start()
    {
        // Set before the check starts; SendMail polls this flag and cannot post until CheckForVIP
        // clears it.
        isVipServerActive = true;
        yield return StartCoroutine(CheckForVIP());
        // Checked after CheckForVIP, which itself adds this scene to the history before returning.
        if (SceneManager.Instance.HasVisited(SceneList.VipClub.ToString()))
        {
            SceneManager.Instance.GoBack();
        }
    }

    /// <summary>
    /// While the keyboard is open its text is the address: checked, and cut to maxTextWidth
    /// characters plus tooLongAppendix for display.
    /// </summary>
    void Update()
    {
        if (isHandlingKeyboard && keyboard != null && keyboard.text != realText)
        {
            realText = keyboard.text;
            mailCorrect = System.Text.RegularExpressions.Regex.IsMatch(realText, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
            // maxTextWidth is a float cut to an int for the substring: with 20.5, a 30-character
            // address shows its first 20 characters plus tooLongAppendix, and any address of 21 or
            // more characters is shortened.
            visibleText = realText.Length > maxTextWidth ? realText.Substring(0, (int)maxTextWidth) + tooLongAppendix : realText;
        }
        // Written every frame, so text placed in visibleText elsewhere, such as the
        // invalid-address message, stays until the keyboard text changes.
        textMail.Text = visibleText;
    }

    private void HandleTextFieldButtonPressed(Button button)
    {
        if (isSending)
            return;
        // The keyboard opens prefilled with realText, so reopening continues the address already
        // typed.
        keyboard = TouchScreenKeyboard.Open(realText, TouchScreenKeyboardType.EmailAddress);
        isHandlingKeyboard = true;
    }

    void OnDestroy()
    {
        skipButton.PressedEvent -= HandleSkipButtonButtonPressed;
        skipButton.ReleasedEvent -= ButtonUp;

        sendButton.PressedEvent -= HandleSendButtonButtonPressed;
        sendButton.ReleasedEvent -= ButtonUp;

        textField.PressedEvent -= HandleTextFieldButtonPressed;
    }

    void Init()
    {
        SceneManager.Instance.ScenesSaveData.SetAnyData(SceneList.VipClub.ToString(), "");
    }

    private IEnumerator CheckForVIP()
    {
        //news handling:
        yield return new WaitForSeconds(0.1f);

        // The request is a value from localData followed by a fixed suffix.
        string request = SceneManager.Instance.localData.SecretKey + "_non_ios_version_1.3.0_10_09_2012_kids_4_2_facebook";
        ServerCall serverCall = new ServerCall(newsUrl, false, false);
        serverCall.SetQuery("userdata", request);
        yield return StartCoroutine(serverCall.Start());
        // On error the news step is skipped without any message.
        if (!serverCall.anyError)
        {
            foreach (var news in serverCall.ServerData.News)
            {
                Debug.Log("news "+news.source + " "+ news.message + " " + news.expireTime);
                var serverCallNews = new ServerCallNews();
                // News whose source scene is already in the history is skipped.
                if(SceneManager.Instance.HasVisited(news.source))
                    continue;
                
                // AddNews only runs when Application.isEditor is true.
                if(Application.isEditor)
                    yield return StartCoroutine(serverCallNews.AddNews(news));
                
            }
        }


        Debug.Log(SceneManager.Instance.LastSceneVisited);


        // Clearing isVipServerActive here releases a waiting SendMail; this happens in the same
        // step that requests the loading scene.
        DisableSendButton();
        isVipServerActive = false;
        SceneManager.Instance.AddSceneToHistiory(SceneList.VipClub.ToString());
        SceneManager.Instance.LoadScene(SceneManager.Instance.LoadingSceneName, false);
    }

    private void DisableSendButton()
    {
        // The chained assignment gives the border and the button's font the same white at 0.7
        // alpha.
        sendBorder.color = sendButton.GetComponent<exSpriteFont>().color = new Color(1,1,1,0.7f);
    }

    private void EnableSendButton()
    {
        sendBorder.color = sendButton.GetComponent<exSpriteFont>().color = Color.white;
    }

    private void DisableVIPForever()
    {
        skipButton.gameObject.SetActive(false);
        EnableSendButton();
    }

    /// <summary>
    /// The isSending guard drops repeated presses while a send is in flight; it is never reset.
    /// </summary>
    private void HandleSendButtonButtonPressed(Button button)
    {
        if(isSending)
            return;

        if(!mailCorrect)
        {
            // mailCorrect is also false before anything is typed, so pressing send then shows this
            // message.
            visibleText = "your e-mail address is not valid!";
        }
        else
        {
            //start sending:

            isSending = true;
            // Dropping the keyboard stops Update from overwriting realText, which SendMail reads
            // as the address.
            isHandlingKeyboard = false;
            keyboard = null;

            StartCoroutine(SendMail());
        }
    }

    private void HandleSkipButtonButtonPressed(Button button)
    {
        SceneManager.Instance.AddSceneToHistiory(SceneList.VipClub.ToString());
        SceneManager.Instance.LoadScene(SceneManager.Instance.LoadingSceneName, false);
    }

    private void ButtonUp(Button button)
    {
    }

    void OnDisable()
    {
        skipButton.PressedEvent -= HandleSkipButtonButtonPressed;
        skipButton.ReleasedEvent -= ButtonUp;

        sendButton.PressedEvent -= HandleSendButtonButtonPressed;
        sendButton.ReleasedEvent -= ButtonUp;

        textField.PressedEvent -= HandleTextFieldButtonPressed;
    }

    private IEnumerator SendMail()
    {
        //wait for the connection to server (check for vip):
        while(isVipServerActive)
            yield return null;

        //from now on we can send:

        DisableSendButton();
        // DisableVIPForever sets the send colors back to white, so after these two calls the send
        // button is at full opacity and skip is hidden.
        DisableVIPForever();

        string lastName = SomePref.AnyLastName;
        string firstName = SomePref.AnyFirstName;

        string email = realText;
        string encodedEmail = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(email));

        WWWForm form = new WWWForm();
        form.AddField("userdata", SceneManager.Instance.localData.SecretKey + "_" + encodedEmail + "_" + firstName + "_" + lastName);

        // Posts the form to vipCheckUrl and waits for the reply below.
        WWW w = new WWW(vipCheckUrl, form);
        yield return w;
        // On a network error nothing is shown; LeaveVipClub leaves the scene after half a second.
        if (w.error != null)
        {
            Debug.LogError("error while email sending to the vip!");
            // e-mail will be sent after next sending attempt - but now we wont show anything to user
            yield return StartCoroutine(LeaveVipClub());
            yield break;
        }

        string xmlBack = w.text;
        SimpleXML xml = new SimpleXML();
        xml.LoadXml(xmlBack);
        string foundedXmlVipKey = "";
        // The value stored under xmlVipKey decides the outcome; if the key is absent the reply is
        // treated as not XML.
        if (xml.FindData(xmlVipKey, out foundedXmlVipKey))
        {
            switch (foundedXmlVipKey)
            {
                // On "ok" both the skip and send buttons are hidden and the screen stays open.
                case "ok":
                {
                    //success
                    DisableVIPForever();

                    sendButton.gameObject.SetActive(false);

                    break;
                }
                // Any other value leaves the screen: back if this scene is in the history,
                // otherwise to the loading scene.
                default:
                {
                    //default = no more vip
                    Debug.Log("vip: no more vip invites :(");

                    //we wont show anything to user
                    if(SceneManager.Instance.HasVisited(SceneList.VipClub.ToString()))
                        SceneManager.Instance.GoBack();
                    else
                    {
                        SceneManager.Instance.AddSceneToHistiory(SceneList.VipClub.ToString());
                        SceneManager.Instance.LoadScene(SceneManager.Instance.LoadingSceneName, false);
                    }

                    break;
                }
            }
        }
        else
        {
            // An unparsable reply leaves the same way without telling the user.
            Debug.Log("vip: not xml"); // we dont even know if user sended e-mail to the server, will be sent again in next attempt
            //we will not show anything to user
            if(SceneManager.Instance.HasVisited(SceneList.VipClub.ToString()))
                SceneManager.Instance.GoBack();
            else
            {
                SceneManager.Instance.AddSceneToHistiory(SceneList.VipClub.ToString());
                SceneManager.Instance.LoadScene(SceneManager.Instance.LoadingSceneName, false);
            }
        }
    }

    /// <summary>
    /// After a half-second delay, makes the same go-back-or-load choice as SendMail.
    /// </summary>
    private IEnumerator LeaveVipClub()
    {
        yield return new WaitForSeconds(0.5f);
        if(SceneManager.Instance.HasVisited(SceneList.VipClub.ToString()))
            SceneManager.Instance.GoBack();
        else
        {
            SceneManager.Instance.AddSceneToHistiory(SceneList.VipClub.ToString());
            SceneManager.Instance.LoadScene(SceneManager.Instance.LoadingSceneName, false);
        }

    }
}
