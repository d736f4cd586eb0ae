using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace com.game.data
{
	public class BaseDataMgr
	{
		public static readonly BaseDataMgr instance = new BaseDataMgr();
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		private readonly Dictionary<Type, object> tables = new Dictionary<Type, object>();

		/// <summary>The rows of the data table named after T, in the table's order, read once.</summary>
		public List<T> GetDataListByType<T>()
		{
			if (!tables.TryGetValue(typeof(T), out object table))
			{
				string path = Path.Combine(Application.streamingAssetsPath, "Data", typeof(T).Name + ".json");
				tables[typeof(T)] = table = JsonSerializer.Deserialize<List<T>>(File.ReadAllText(path), options);
			}
			return (List<T>)table;
		}
	}

	/// <summary>A reward row: it covers the ranks after the previous row's id up to its own.</summary>
	public class SysTopFightRewardVo
	{
		public int id;
		public string desc;
		public string goods_reward;
	}

	/// <summary>The level at which the function id opens.</summary>
	public class SysOpenLevelVo
	{
		public int id;
		public int level;
	}
}
