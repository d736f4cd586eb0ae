/*
 * Holds a map player's controller and pet-AI switch, and shows a title by naming the title
 * object's sprite after the title id. The AI setters only store their flags.
 */
using UnityEngine;
using com.game.module.fight;

namespace com.u3d.bases.display.character
{
	/// <summary>A player on the map.</summary>
	public class PlayerDisplay
	{
		public PlayerControler Controller { get; set; }
		public bool petAIEnabled { get; private set; } = true;

		public void SetPetAIEnabled(bool enabled)
		{
			petAIEnabled = enabled;
		}

		/// <summary>Shows the title titleId on the title object.</summary>
		public static void SetTitleInfo(GameObject titleObj, uint titleId)
		{
			// The object needs a UISprite, as HudView.AddTitleUI gives it; without one,
			// GetComponent returns null and this line throws.
			titleObj.GetComponent<UISprite>().spriteName = titleId.ToString();
		}
	}
}

namespace com.game.module.fight
{
	public class PlayerControler
	{
		public AiControler AiController { get; set; }
	}

	public class AiControler
	{
		public bool aiEnabled { get; private set; } = true;

		public void SetAi(bool enabled)
		{
			aiEnabled = enabled;
		}
	}
}
