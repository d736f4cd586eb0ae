/*
 * Shows the paged cross-server duel ranking. On open the view starts from the page the model
 * already holds, and it subscribes to the model's dataUpdated to receive later pages. Clicking the
 * "more" entry requests the next page, and only the page directly after the held one is accepted.
 * Rows are appended to the grid and named by zero-padded rank, so a rank that is already shown is
 * never added twice. The scroll position is reset only when the first populated page arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.Main;
using com.game.module.test;
using com.game.manager;
using Proto;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.fight;
using PCustomDataType;
using com.game.data;
using com.game.utils;
using com.game.module.hud;
using com.u3d.bases.display.character;

namespace Com.Game.Module.PvpDuel
{
	public class PVPDuelRankCrossView : BaseView<PVPDuelRankCrossView>
	{
		private UILabel lab_myRank;
		private UILabel lab_timeDesc;
		private UIScrollView scrollView;
		private UIGrid itemGrid;
		private GameObject rankItemTemplate;
		private List<GameObject> rankItemList;
		/// <summary>
		/// Sprite names for ranks 1 to 3, indexed by rank minus one.
		/// </summary>
		string[] iconName = new string[]{"icon_LVone", "icon_LVtwo", "icon_LVthree"};
		UIWidgetContainer moreLab;

		private PvpDuelCrossRankMsg_36_13 RankMsg;
		/// <summary>
		/// Set once the first non-empty page is laid out, so later pages keep the player's scroll
		/// position.
		/// </summary>
		private bool init = false;
		
		public override string url { get { return "UI/PvpDuel/PVPDuelRankCrossView.assetbundle"; } }
		public override bool isDestroy { get { return true; } }
		public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
		
		public override void CloseView()
		{
			base.CloseView();
		}
		
		protected override void Init()
		{
			init = false;
			this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj)
			{
				CloseView();
			};
			
			lab_myRank = this.FindInChild<UILabel>("desclbls/lab_myRank");
			lab_timeDesc = this.FindInChild<UILabel>("desclbls/lab_timeDesc");
			scrollView = this.FindInChild<UIScrollView>("panel");
			itemGrid = this.FindInChild<UIGrid>("panel/grid");
			moreLab = itemGrid.FindInChild<UIWidgetContainer>("more");
			moreLab.onClick = GetMoreRankItem;
			rankItemTemplate = FindChild("panel/grid/rankItem");
			
			rankItemTemplate.SetActive(false);
		}
		
		protected override void HandleAfterOpenView()
		{
			// Starts from the page the model already holds, if any. A page that arrives later goes
			// through RankDataUpdated.
			RankMsg = Singleton<PVPDuelMode>.Instance.RankCross;
			if (RankMsg != null)
				SetRank();
		}
		
		protected override void HandleBeforeCloseView()
		{
			// Clearing the held page makes the next open start from the model's page, and makes
			// RankDataUpdated treat the next arrival as a first page.
			RankMsg = null;
		}
		
		public override void Destroy()
		{
            
		}
		
		public override void RegisterUpdateHandler()
		{
			Singleton<PVPDuelMode>.Instance.dataUpdated += RankDataUpdated;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<PVPDuelMode>.Instance.dataUpdated -= RankDataUpdated;
		}
		
		/// <summary>
		/// With no page held, any page is taken. Otherwise only the exact next page is accepted:
		/// holding page 2 accepts page 3 but ignores page 2 arriving again or page 4.
		/// </summary>
		public void RankDataUpdated(object sender, int type)
		{
			if (type == PVPDuelMode.UPDATE_RANK_CROSS)
			{
				var msg = Singleton<PVPDuelMode>.Instance.RankCross;
				if (RankMsg == null)
				{
					RankMsg = msg;
				}
				else
				{
					if (RankMsg.page + 1 != msg.page)
						return;
					RankMsg = Singleton<PVPDuelMode>.Instance.RankCross;
				}
				SetRank();
			}
		}
		
		public void SetRank()
		{
			string rankstr = RankMsg.myRank.ToString();
			// Ranks of 0 or below, or above 100, are shown with a fallback word instead of the
			// number.
			if (RankMsg.myRank <= 0 || RankMsg.myRank > 100)
			{
				rankstr = LanguageManager.GetWord("PVPDuelRankView_100");
			}
			lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + rankstr;
			// The "more" entry stays visible until the held page reaches pageSum.
			moreLab.SetActive(RankMsg.page < RankMsg.pageSum);
			if (RankMsg.list.Count > 0)
			{
				for (int i = 0; i < RankMsg.list.Count; i++)
				{
					// Rank 7 gives the name "007". Finding an existing child with that name means
					// the row is already in the grid, so a resent rank is skipped.
					if (itemGrid.transform.FindChild(string.Format("{0:D3}", RankMsg.list[i].rank)) == null)
					{
						GameObject item = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate);
						item.name = string.Format("{0:D3}", RankMsg.list[i].rank);
						item.SetActive(true);
						setItemInfo(item, RankMsg.list[i]);
					}
				}
				
				// Lays out the newly added rows in the grid.
				itemGrid.Reposition();
				
				if (!init)
				{
					init = true;
					scrollView.ResetPosition();
				}
			}
		}

        private void setItemInfo(GameObject item, PCrossPvpDuelRank vo)
        {
            UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel rank = NGUITools.FindInChild<UILabel>(item, "rank");
            UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel jifen = NGUITools.FindInChild<UILabel>(item, "jifen");
			UILabel fwq = NGUITools.FindInChild<UILabel>(item, "fwq");
			
			GameObject titleParent = NGUITools.FindChild(item, "titleParent");
			UISprite select = NGUITools.FindInChild<UISprite>(item, "select");
			// Highlights the row whose roleId matches the local player's id.
			NGUITools.SetActive(select, vo.roleId == MeVo.instance.Id);
			
            // Ranks 1 to 3 show a medal icon. Rank 0 and ranks of 4 or more show the number as
            // text.
            if (vo.rank != 0 && vo.rank < 4)
            {
                NGUITools.SetActive(rank, false);
                NGUITools.SetActive(icon, true);
                icon.spriteName = iconName[vo.rank - 1];
            }
            else
            {
                NGUITools.SetActive(rank, true);
                NGUITools.SetActive(icon, false);
                rank.text = vo.rank.ToString();
            }
            
            name.text = vo.name;
            jifen.text = vo.score.ToString();
            fwq.text = vo.serverId.ToString();
				
			// On Android with any SDK channel other than the one checked, server ids above 11 use
			// the first format with the id minus 11, so 15 is shown with 4, and lower ids use the
			// second format. All other cases use the third format with the raw id.
			if (Application.platform == RuntimePlatform.Android && MySDKManager.SDKType != Assets.Plugins.SDKManager.SDKChannelConstants.SDK_YINGYONGBAO)
			{
				if (vo.serverId > 11)
				{
					fwq.text = string.Format(com.game.manager.LanguageManager.GetWord("PVPDuelRankCrossView_100"), vo.serverId - 11);
				}
				else
				{
					fwq.text = string.Format(com.game.manager.LanguageManager.GetWord("PVPDuelRankCrossView_200"), vo.serverId);
				}
			}
			else
			{
				
				fwq.text = string.Format(com.game.manager.LanguageManager.GetWord("PVPDuelRankCrossView_300"), vo.serverId);
			}
			
			// Each row gets its own title widget: rank 1 uses title 20403 and every other rank
			// uses 20404.
			GameObject titleObj = HudView.Instance.AddTitleUI(titleParent);
			titleObj.SetActive(true);
			PlayerDisplay.SetTitleInfo(titleObj, (uint)((vo.rank == 1) ? 20403 : 20404));
        }
        
        private void GetMoreRankItem(GameObject go)
        {
	    	AddMoreRequest();
	    }
        
        public void AddMoreRequest()
        {
	        // Requests page 1 when no page is held yet, otherwise the held page plus one.
	        Singleton<PVPDuelMode>.Instance.GetCrossRank((byte)(RankMsg == null ? 1 : RankMsg.page + 1));
        }

		
	}
}
