using System;
using UnityEngine;

namespace com.game.module.test
{
	/// <summary>One instance of T, made on first use.</summary>
	public class Singleton<T> where T : class, new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = new T();
				return instance;
			}
		}
	}

	/// <summary>A model: tells its listeners which part of its data changed.</summary>
	public class BaseMode<T> : Singleton<T> where T : class, new()
	{
		public delegate void DataUpdateWithParamHandler(object sender, int code, object param);

		public event EventHandler<int> dataUpdated;
		public event DataUpdateWithParamHandler dataUpdatedWithParam;

		public virtual bool ShowTips { get; set; }

		public void DataUpdate(int code)
		{
			dataUpdated?.Invoke(this, code);
		}

		public void DataUpdateWithParam(int code, object param)
		{
			dataUpdatedWithParam?.Invoke(this, code, param);
		}
	}

	/// <summary>A layer of the UI, with the root object that its views are put under.</summary>
	public class ViewLayer
	{
		public static readonly ViewLayer TopLayer = new ViewLayer("TopLayer");

		public GameObject root { get; private set; }

		private ViewLayer(string name)
		{
			root = new GameObject(name);
		}
	}

	public class Button : UIWidgetContainer
	{
	}

	/// <summary>
	/// A view built from the prefab at url. The tree is built and Init called on the first open;
	/// a view that isDestroy drops its tree on close, so the next open builds it afresh.
	/// </summary>
	public abstract class BaseView<T> : Singleton<T> where T : class, new()
	{
		public GameObject gameObject { get; private set; }
		public abstract string url { get; }
		public abstract bool isDestroy { get; }
		public abstract ViewLayer layerType { get; }

		public virtual void OpenView()
		{
			if (gameObject == null)
			{
				GameObject prefab = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/" + url).mainAsset;
				gameObject = NGUITools.AddChild(layerType.root, prefab);
				Init();
			}
			gameObject.SetActive(true);
			RegisterUpdateHandler();
			HandleAfterOpenView();
		}

		public virtual void CloseView()
		{
			HandleBeforeCloseView();
			CancelUpdateHandler();
			gameObject.SetActive(false);
			if (isDestroy)
			{
				Destroy();
				UnityEngine.Object.Destroy(gameObject);
				gameObject = null;
			}
		}

		protected virtual void Init()
		{
		}

		protected virtual void HandleAfterOpenView()
		{
		}

		protected virtual void HandleBeforeCloseView()
		{
		}

		public virtual void Destroy()
		{
		}

		public virtual void RegisterUpdateHandler()
		{
		}

		public virtual void CancelUpdateHandler()
		{
		}

		public TComponent FindInChild<TComponent>(string path) where TComponent : Component
		{
			return gameObject.FindInChild<TComponent>(path);
		}

		public GameObject FindChild(string path)
		{
			return gameObject.FindChild(path);
		}
	}
}
