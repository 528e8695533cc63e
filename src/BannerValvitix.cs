/// <summary>
/// The networks that serve the banner of one Valvitix tag: the main one and the reserve.
/// </summary>
public class BannerValvitix
{
	public ValvitixBanner.BannerNetwork network;

	public ValvitixBanner.BannerNetwork reserveNetwork;
}
