// Stand-in for the Etcetera plugin (iOS native alerts, text prompts and mail composer): one native view at a time, answered by
// the host or a test through Answer; the answer reaches the events on the next frame.
using System;

public static class EtceteraBinding
{
	static Action<string[]> answer;

	public static event Action<string> AlertButtonClicked;
	public static event Action<string> PromptFinished;
	public static event Action<string, string> TwoFieldPromptFinished;
	public static event Action PromptCancelled;
	public static event Action<string> MailComposerFinished;

	// Host/test: the open view ("alert <title>", "prompt <title>", "mail <subject>"), null when none is.
	public static string Showing { get; private set; }

	// Host/test answers the open view: an alert with the pressed button's label, a prompt with its field texts (none: cancelled),
	// the mail composer with its result (e.g. "sent", "cancelled").
	public static void Answer(params string[] texts)
	{
		Action<string[]> a = answer;
		answer = null;
		Showing = null;
		if (a != null) SdkStandIn.Later(() => a(texts));
	}

	public static void ShowAlert(string title, string message, string[] buttons)
	{
		Open("alert " + title, t => SdkStandIn.Live(AlertButtonClicked)?.Invoke(t[0]));
	}

	public static void ShowPrompt(string title, string message, string placeholder, bool autocorrect)
	{
		Open("prompt " + title, t => { if (t.Length == 0) SdkStandIn.Live(PromptCancelled)?.Invoke(); else SdkStandIn.Live(PromptFinished)?.Invoke(t[0]); });
	}

	public static void ShowPrompt(string title, string message, string placeholder1, string placeholder2, bool autocorrect)
	{
		Open("prompt " + title, t => { if (t.Length < 2) SdkStandIn.Live(PromptCancelled)?.Invoke(); else SdkStandIn.Live(TwoFieldPromptFinished)?.Invoke(t[0], t[1]); });
	}

	public static void ShowMailComposer(string toAddress, string subject, string body, bool isHTML)
	{
		Open("mail " + subject, t => SdkStandIn.Live(MailComposerFinished)?.Invoke(t.Length > 0 ? t[0] : "cancelled"));
	}

	public static void ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename,
		string toAddress, string subject, string body, bool isHTML)
	{
		ShowMailComposer(toAddress, subject, body, isHTML);
	}

	static void Open(string view, Action<string[]> onAnswer)
	{
		Showing = view;
		answer = onAnswer;
	}
}
