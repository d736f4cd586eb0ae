/*
 * Reply row types: a cross-server ranking entry and two empty ones.
 */
namespace PCustomDataType
{
	public class PCrossPvpDuelRank
	{
		public int rank;
		public ulong roleId;
		public string name;
		public uint score;
		public int serverId;
	}

	public class PPvpDuelRank
	{
	}

	public class PBattleRole
	{
	}
}
