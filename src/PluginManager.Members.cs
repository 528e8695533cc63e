using System.Collections.Generic;
using System.IO;
using UnityEngine;

	public partial class PluginManager {

		/// <summary>
		/// The shared instance behind the static API; null until StartPluginManager has run.
		/// </summary>
		public static PluginManager sharedManager {
			get { return instance; }
		}

		/// <summary>
		/// Reads a config XML into a flat key to value map: the file in persistentDataPath if it is
		/// there, else the one in Resources; null when neither can be read.
		/// </summary>
		public static Dictionary<string, string> readXml(string fileName){
			string path = Path.Combine(Application.persistentDataPath, fileName);
			if(File.Exists(path))
				return XmlLoader.ParseXml(File.ReadAllText(path));
			TextAsset asset = Resources.Load(Path.ChangeExtension(fileName, null)) as TextAsset;
			return asset == null ? null : XmlLoader.ParseXml(asset.text);
		}

		/// <summary>
		/// Hands every event of the platform manager on to the static event of the same name.
		/// </summary>
		static void ForwardPlatformEvents(IPlatformPluginManager platform){
			platform.PluginManagerIsReadyEvent += OnPluginManagerIsReady;
			platform.BackFromBackgroundEvent += OnBackFromBackground;
			platform.DisableAllTouchesEvent += OnDisableAllTouches;
			platform.EnableAllTouchesEvent += OnEnableAllTouches;
			platform.GetWorldRankSucesfullEvent += OnGetWorldRankSucesfull;
			platform.GetWorldRankFailEvent += OnGetWorldRankFail;
			platform.PurchaseSucesfullEvent += OnPurchaseSucesfull;
			platform.PurchaseFailEvent += OnPurchaseFail;
			platform.RestoreInappsSuccessfullEvent += OnRestoreInappsSuccesssfull;
			platform.RestoreInappsFailEvent += OnRestoreInappsFail;
			platform.InitInappsSuccessfullEvent += OnInitInappsSuccessfull;
			platform.PopupButtonClickEvent += OnPopupClick;
			platform.PopupCancelledEvent += OnPopupCancelled;
			platform.PromptWithOneFieldFinishedEvent += OnPomptFinished;
			platform.PromptWithTwoFieldFinishedEvent += OnPomptFinished;
			platform.PromptCancelledEvent += OnPomptCancelled;
			platform.PropellerFailEvent += OnPropellerFail;
			platform.PropellerEndGUIEvent += OnPropellerEndGUI;
			platform.PropellerStartMatchEvent += OnPropellerStartMatch;
			platform.PropellerUpdateChallengeCountEvent += OnPropellerUpdateChallengeCount;
		}

		static BannerParameters NewBannerParameters(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize){
			BannerParameters bannerParameters = new BannerParameters();
			bannerParameters.Position = bannerPosition;
			bannerParameters.SuggestedSize = suggestedSize;
			bannerParameters.ShowOnlyInSuggestedSize = showOnlyInSuggestedSize;
			bannerParameters.BannerTags = new List<string>(ValvitixBanner.BannerTags).ToArray();
			return bannerParameters;
		}
	}
