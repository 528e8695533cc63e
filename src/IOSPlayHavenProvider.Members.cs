/*
 * Implements the shared ad-provider members over PlayHaven content requests. Ads, more games and
 * cross promotion all go through ShowContent, each with its own placement and key pair. Banners
 * are refused: OnBannerNotShown is raised and false is returned.
 */
using UnityEngine;
using PlayHaven;

public partial class IOSPlayHavenProvider
{
    const string AD_PLACEMENT = "ad";
    const string MORE_GAMES_PLACEMENT = "more_games";

    public bool IsCached
    {
        get { return isCached; }
    }

    public bool IsAdShowed
    {
        get { return isAdShow; }
    }

    public bool IsBannerShowed
    {
        get { return false; }
    }

    public AdType[] GetAdTypes()
    {
        return new AdType[] { AdType.fullscreen };
    }

    public bool ShowAd()
    {
        return ShowContent(AD_PLACEMENT, PlayHavenKeys.BaseToken, PlayHavenKeys.BaseSecret, false);
    }

    public bool ShowAd(AdType type)
    {
        return ShowAd();
    }

    public bool ShowMoreGames()
    {
        return ShowContent(MORE_GAMES_PLACEMENT, PlayHavenKeys.MoreGamesToken, PlayHavenKeys.MoreGamesSecret, true);
    }

    /// <summary>
    /// Cross promotion content of the placement (IOSXPromoPlayHavenProvider).
    /// </summary>
    public bool ShowCrossPromotion(string placement, bool moreGames)
    {
        // isCrossPromotion is false whenever the provider is disabled, because ShowContent then
        // returns false.
        isCrossPromotion = ShowContent(placement, PlayHavenKeys.CrossPromotionToken, PlayHavenKeys.CrossPromotionSecret, moreGames);
        return isCrossPromotion;
    }

    bool ShowContent(string placement, string token, string secret, bool moreGames)
    {
        if(!isProviderEnable)
        {
            return false;
        }
        // Token and Secret are static PlayHavenManager settings, so each request sets its own pair
        // right before ContentRequest.
        PlayHavenManager.Token = token;
        PlayHavenManager.Secret = secret;
        // isAdShow is set for every content kind; isMoreGames tells more-games content apart.
        isAdShow = true;
        isMoreGames = moreGames;
        PlayHavenManager.ContentRequest(placement);
        return true;
    }

    public bool ShowBanner(BannerPosition bannerPosition)
    {
        OnBannerNotShown();
        return false;
    }

    public bool HideBanner()
    {
        return false;
    }
}
