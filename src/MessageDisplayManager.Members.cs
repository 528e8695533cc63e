/*
 * Gives read-only static access to the instance field.
 */
using UnityEngine;

public partial class MessageDisplayManager
{
	public static MessageDisplayManager Instance
	{
		get { return instance; }
	}
}
