/*
 * Writes the request bodies of module 36, the duel, and declares the reply messages it reads. Only
 * 36/13 has a body: the single page byte. The tests expect GetCrossRank(3) to arrive at the server
 * as 36/13 with body 03. The other requests arrive with an empty body.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>The requests of module 36, the PVP duel.</summary>
	public static class Module_36
	{
		// The requests 36/1, 36/4, 36/5, 36/6 and 36/10 carry no fields: their bodies stay empty.
		public static void write_36_1(MemoryStream stream)
		{
		}

		public static void write_36_4(MemoryStream stream)
		{
		}

		public static void write_36_5(MemoryStream stream)
		{
		}

		public static void write_36_6(MemoryStream stream)
		{
		}

		public static void write_36_10(MemoryStream stream)
		{
		}

		public static void write_36_13(MemoryStream stream, byte page)
		{
			stream.WriteByte(page);
		}
	}

	public class PvpDuelPanelInfoMsg_36_1
	{
		public int myRank;
	}

	public class PvpDuelRankListMsg_36_4
	{
		public List<PPvpDuelRank> list = new List<PPvpDuelRank>();
	}

	public class PvpDuelCrossRankMsg_36_13
	{
		public byte page;
		public byte pageSum;
		public int myRank;
		public List<PCrossPvpDuelRank> list = new List<PCrossPvpDuelRank>();
	}

	public class PvpDuelBattleResultMsg_36_9
	{
	}
}
