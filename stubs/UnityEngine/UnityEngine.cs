// Stand-in for the Unity engine, a host that is not rebuilt here: only the members that the module
// and its other stand-ins call. A view's prefab is read from a plain layout file, one node a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>Copies the whole tree below the object, with the components of each node.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			foreach (Component component in original.components.Where(c => !(c is Transform)))
				copy.Attach((Component)component.MemberwiseClone());
			foreach (Transform child in original.transform.children)
				Instantiate(child.gameObject).transform.parent = copy.transform;
			return copy;
		}

		public static void Destroy(GameObject obj)
		{
			obj.transform.parent = null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		private Transform _parent;
		public readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		/// <summary>Follows a path such as a/b/c down the children, active or not.</summary>
		public Transform FindChild(string path)
		{
			Transform found = this;
			foreach (string name in path.Split('/'))
			{
				found = found.children.Find(c => c.gameObject.name == name);
				if (found == null)
					return null;
			}
			return found;
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
	}

	public class AssetBundle
	{
		public GameObject mainAsset { get; private set; }

		/// <summary>
		/// Builds the prefab from its layout: each line is a node's path below the root, then the
		/// class names of its components; the word inactive marks a hidden node.
		/// </summary>
		public static AssetBundle LoadFromFile(string path)
		{
			GameObject root = new GameObject(Path.GetFileNameWithoutExtension(path));
			foreach (string line in File.ReadAllLines(path))
			{
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				int cut = words[0].LastIndexOf('/');
				GameObject node = new GameObject(words[0].Substring(cut + 1));
				node.transform.parent = cut < 0 ? root.transform : root.transform.FindChild(words[0].Substring(0, cut));
				foreach (string word in words.Skip(1))
				{
					if (word == "inactive")
						node.SetActive(false);
					else
						node.Attach((Component)Activator.CreateInstance(Type.GetType(word, true)));
				}
			}
			return new AssetBundle { mainAsset = root };
		}
	}
}
