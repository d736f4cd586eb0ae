using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using com.game.data;
using com.game.vo;

namespace com.game.manager
{
	/// <summary>The player's texts, read once from the language table under StreamingAssets.</summary>
	public static class LanguageManager
	{
		private static Dictionary<string, string> words;

		public static string GetWord(string key)
		{
			if (words == null)
				words = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Language.json")));
			return words[key];
		}
	}

	public static class OpenLevelLimitManager
	{
		/// <summary>True when the player's level reaches the open level of function id.</summary>
		public static bool CheckOpenState(int id, bool showTip)
		{
			SysOpenLevelVo vo = BaseDataMgr.instance.GetDataListByType<SysOpenLevelVo>().First(v => v.id == id);
			return MeVo.instance.Level >= vo.level;
		}
	}
}
