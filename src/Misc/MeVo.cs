namespace com.game.vo
{
	/// <summary>The player of this client.</summary>
	public class MeVo
	{
		public static readonly MeVo instance = new MeVo();

		public ulong Id { get; set; }
		public int Level { get; set; }
	}
}
