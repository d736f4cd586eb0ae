// Replacement for the NGUI widgets, outside code that no registry serves: only the members that the
// module calls, keeping the state that a drawn widget would show.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text { get; set; }
}

public class UISprite : MonoBehaviour
{
	public string spriteName { get; set; }
}

public class UIGrid : MonoBehaviour
{
	/// <summary>Puts the children in name order, the order in which the rows are shown.</summary>
	public void Reposition()
	{
		transform.children.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Scrolls back to the top: with nothing drawn, the list never leaves it.</summary>
	public void ResetPosition()
	{
	}
}

public class UIWidgetContainer : MonoBehaviour
{
	public Action<GameObject> onClick;
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = UnityEngine.Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		return child;
	}

	public static GameObject FindChild(this GameObject go, string path)
	{
		Transform found = go.transform.FindChild(path);
		return found == null ? null : found.gameObject;
	}

	public static T FindInChild<T>(this GameObject go, string path) where T : Component
	{
		GameObject found = FindChild(go, path);
		return found == null ? null : found.GetComponent<T>();
	}

	public static T FindInChild<T>(this Component component, string path) where T : Component
	{
		return FindInChild<T>(component.gameObject, path);
	}

	public static void SetActive(this Component component, bool state)
	{
		component.gameObject.SetActive(state);
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component, new()
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
