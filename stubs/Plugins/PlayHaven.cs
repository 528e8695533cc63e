// Stand-in for PlayHaven (content / cross-promotion SDK): the types src/ names in namespace PlayHaven.
namespace PlayHaven
{
	public delegate void RequestCompletedHandler(int requestId);

	public class Error
	{
	}

	public enum DismissType
	{
	}
}
