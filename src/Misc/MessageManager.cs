using System;

namespace com.game.Public.Message
{
	public static class MessageManager
	{
		/// <summary>Shows a tip to the player; here the console is the screen.</summary>
		public static void Show(string text)
		{
			Console.WriteLine(text);
		}
	}
}
