using UnityEngine;

namespace com.game.module.effect
{
	/// <summary>An effect shown by the object it is on.</summary>
	public class EffectControler : MonoBehaviour
	{
		/// <summary>Removes the effect; with destroy, its object goes too.</summary>
		public void Clear(bool destroy)
		{
			gameObject.SetActive(false);
			if (destroy)
				Object.Destroy(gameObject);
		}
	}
}
