namespace com.game.Main
{
	public static class MySDKManager
	{
		/// <summary>The channel that this build is published on.</summary>
		public static int SDKType { get; set; }
	}
}

namespace Assets.Plugins.SDKManager
{
	public static class SDKChannelConstants
	{
		public const int SDK_YINGYONGBAO = 1;
	}
}
