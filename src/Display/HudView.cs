/*
 * Makes a title object for a player: a new GameObject with a UISprite, put under the given parent
 * and hidden until used.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.hud
{
	public class HudView : Singleton<HudView>
	{
		/// <summary>A new, hidden title object under parent.</summary>
		public GameObject AddTitleUI(GameObject parent)
		{
			GameObject title = new GameObject("title");
			title.AddComponent<UISprite>();
			title.transform.parent = parent.transform;
			title.SetActive(false);
			return title;
		}
	}
}
