/*
 * Keeps the map state that the duel module touches: the UI camera flag, the input lock, and the
 * shared list of players on the map.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.u3d.bases.display.character;

namespace com.game.module.map
{
	public class MapControl
	{
		public bool uiCameraEnabled { get; private set; }

		/// <summary>Turns the UI camera on or off.</summary>
		public void doUICamera(bool enabled)
		{
			uiCameraEnabled = enabled;
		}
	}

	public static class MapMode
	{
		public static bool DisableInput { get; set; }
	}

	public class AppMap : Singleton<AppMap>
	{
		public readonly List<PlayerDisplay> playerList = new List<PlayerDisplay>();
	}
}
