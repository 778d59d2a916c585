// Stand-in for the Facebook SDK's FB: Init marks the SDK ready at once; no service is reached.
namespace Facebook
{
	public delegate void InitDelegate ();

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init (InitDelegate onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		// Would report the app's launch to the service.
		public static void ActivateApp () {}
	}
}
