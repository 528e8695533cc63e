using System;

/// <summary>
/// Random numbers and numbers read from settings text.
/// </summary>
public static class SeizureManager
{
	static Random random = new Random();

	/// <summary>
	/// A number from 0 to max - 1.
	/// </summary>
	public static int GetNextNumber(int max)
	{
		return random.Next(max);
	}

	/// <summary>
	/// The number at the start of a string that goes on with other text, e.g. 25 from "25min";
	/// 0 when it starts with no digit.
	/// </summary>
	public static int GetNumberFromUncompletedString(string text)
	{
		int number = 0;
		foreach (char c in text.Trim()) {
			if (!char.IsDigit(c)) {
				break;
			}
			number = number * 10 + (c - '0');
		}
		return number;
	}
}
