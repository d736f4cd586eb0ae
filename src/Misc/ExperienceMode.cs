using com.game.module.test;

namespace com.game.module.Experience
{
	/// <summary>The experience center, whose entry buttons show tips.</summary>
	public class ExperienceMode : BaseMode<ExperienceMode>
	{
	}

	/// <summary>Whether the entry button of function id shows its tip.</summary>
	public class ExperienceActBtnUpdateEvent
	{
		public int id { get; private set; }
		public bool show { get; private set; }

		public ExperienceActBtnUpdateEvent(int id, bool show)
		{
			this.id = id;
			this.show = show;
		}
	}
}
