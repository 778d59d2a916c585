// Stand-in for GameThrive push notifications: Init keeps the handler; no notification ever arrives.
using System.Collections.Generic;

public class GameThrive
{
	public delegate void NotificationReceived (string message, Dictionary<string, object> additionalData, bool isActive);

	static NotificationReceived handler;

	public static void Init (string appId, string googleProjectNumber, NotificationReceived handler)
	{
		GameThrive.handler = handler;
	}
}
