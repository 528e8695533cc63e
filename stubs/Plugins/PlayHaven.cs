// Stand-in for PlayHaven (content / cross-promotion SDK): content requests per placement, preloaded or shown; answers on the next
// frame through its events (request completed, request failed, content dismissed). Outcome from SdkStandIn ("PlayHaven"); shown
// content stays open until the host closes it.
using System;

namespace PlayHaven
{
	public delegate void RequestCompletedHandler(int requestId);

	public class Error
	{
	}

	public enum DismissType
	{
		Closed
	}

	public static class PlayHavenManager
	{
		static int lastId;

		public static string Token, Secret;

		public static event RequestCompletedHandler OnRequestCompleted;
		public static event Action<int, Error> OnErrorContentRequest;
		public static event Action<int, DismissType> OnDismissContent;

		public static int ContentPreloadRequest(string placement)
		{
			int id = ++lastId;
			if (SdkStandIn.AdAvailable("PlayHaven")) SdkStandIn.Later(() => SdkStandIn.Live(OnRequestCompleted)?.Invoke(id));
			else SdkStandIn.Later(() => SdkStandIn.Live(OnErrorContentRequest)?.Invoke(id, new Error()));
			return id;
		}

		public static int ContentRequest(string placement)
		{
			int id = ++lastId;
			if (!SdkStandIn.AdAvailable("PlayHaven")) SdkStandIn.Later(() => SdkStandIn.Live(OnErrorContentRequest)?.Invoke(id, new Error()));
			else SdkStandIn.Opened("PlayHaven", placement, () => SdkStandIn.Later(() => SdkStandIn.Live(OnDismissContent)?.Invoke(id, DismissType.Closed)));
			return id;
		}
	}
}
