using System.Linq;
using System.Text.RegularExpressions;

namespace com.game.utils
{
	public static class StringUtils
	{
		/// <summary>The integers of the text, in order: [[1001,50],[1002,2]] gives 1001, 50, 1002, 2.</summary>
		public static int[] GetArrayStringToInt(string text)
		{
			return Regex.Matches(text, @"-?\d+").Select(m => int.Parse(m.Value)).ToArray();
		}
	}
}
