using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.PvpDuel
{
	/// <summary>
	/// Opened when a duel ends. Nothing in the module says what a result holds, so it shows only
	/// its close button.
	/// </summary>
	public class PvPDuelResultView : BaseView<PvPDuelResultView>
	{
		public override string url { get { return "UI/PvpDuel/PvPDuelResultView.assetbundle"; } }
		public override bool isDestroy { get { return true; } }
		public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }

		protected override void Init()
		{
			this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj)
			{
				CloseView();
			};
		}
	}
}
