/*
 * Builds the duel reward table once in Init. It reads the SysTopFightRewardVo config list and the
 * player's rank from the model's MyInfo, adds one row per tier, and highlights the tier that
 * contains the player's rank. Each row shows an icon for tiers 1 to 3 or a description otherwise,
 * followed by the tier's reward items.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Proto;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.utils;
namespace Com.Game.Module.PvpDuel
{
	public class PVPDuelRankView : BaseView<PVPDuelRankView>
	{
		private UILabel lab_myRank;
		private UILabel lab_timeDesc;
		private UIGrid itemGrid;
		private GameObject rankItemTemplate;
		string[] iconName = new string[]{"icon_LVone", "icon_LVtwo", "icon_LVthree"};
		
		public override string url { get { return "UI/PvpDuel/PVPDuelRankView.assetbundle"; } }
		public override bool isDestroy { get { return true; } }
		public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
		
		public override void CloseView()
		{
			base.CloseView();
		}
		
		protected override void Init()
		{
			this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj)
			{
				CloseView();
			};
			
			lab_myRank = this.FindInChild<UILabel>("lab_myRank");
			lab_timeDesc = this.FindInChild<UILabel>("lab_timeDesc");
			itemGrid = this.FindInChild<UIGrid>("panel/grid");
			rankItemTemplate = FindChild("panel/grid/rankItem");
			
			List<SysTopFightRewardVo> RewardList = BaseDataMgr.instance.GetDataListByType<SysTopFightRewardVo>();
			// The rank stays 0 when MyInfo has not been loaded, and 0 is treated as unranked.
			int rank  = 0;
			if (Singleton<PVPDuelMode>.Instance.MyInfo != null)
			{
				rank = Singleton<PVPDuelMode>.Instance.MyInfo.myRank;
			}
			string rankstr = rank.ToString();
			if (rank <= 0)
			{
				rankstr = LanguageManager.GetWord("PVPDuelRankView_100");
			}
			lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + rankstr;
			for (int i = 0; i < RewardList.Count; i++)
			{
				SysTopFightRewardVo v = RewardList[i];
				SysTopFightRewardVo lastVo = null;
				bool inner = false;
				// A tier covers the ranks from one past the previous id up to its own id. For
				// example, a previous id of 10 and a current id of 20 give ranks 11 to 20, while
				// consecutive ids give a single rank.
				int last = v.id;
				int cur = v.id;
				if (i > 0)
				{
					lastVo = RewardList[i-1];
				}
				if (lastVo != null && v.id - lastVo.id > 1)
				{
					last = lastVo.id+1;
				}
				
				// Tier id 0 is the catch-all: it matches ranks beyond the previous entry's id as
				// well as rank 0. This reads lastVo, so it needs a preceding entry.
				if (v.id == 0)
				{
					inner = rank > lastVo.id || rank == 0;
				}
				else if (rank >= last && rank <= cur)
				{
					inner = true;
				} else
				{
					inner = false;
				}
				
				GameObject item = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate);
				item.SetActive(true);
				setItemInfo(item, v, inner);
			}
		}
		
		private void setItemInfo(GameObject item, SysTopFightRewardVo vo, bool inner)
		{
			UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
			UILabel label = NGUITools.FindInChild<UILabel>(item, "label");
			UISprite select = NGUITools.FindInChild<UISprite>(item, "select");
			NGUITools.SetActive(select, inner);
			// Tiers 1 to 3 use medal sprites indexed by id minus one.
			if (vo.id != 0 && vo.id < 4)
			{
				NGUITools.SetActive(label, false);
				NGUITools.SetActive(icon, true);
				icon.spriteName = iconName[vo.id - 1];
			}
			else
			{
				NGUITools.SetActive(label, true);
				NGUITools.SetActive(icon, false);
				label.text = vo.desc;
			}
			// goods_reward is parsed into flat pairs of goods id and count. For example,
			// [101,5,202,1] fills btn_item1 with 5 of goods 101 and btn_item2 with 1 of goods 202.
			// An odd trailing value is dropped by the Length / 2 count.
			int[] goodlist = StringUtils.GetArrayStringToInt(vo.goods_reward);
			for (int i = 0, count = goodlist.Length / 2; i < count; i++)
			{
				ItemContainer con = item.FindChild("btn_item" + (i + 1)).AddMissingComponent<ItemContainer>().initContainer();
				con.setGoods((uint)goodlist[i*2], 0);
				con.setItemCount((uint)goodlist[i*2+1], true, false);
				con.updateGoodsSprite();
			}
		}
		
		
		protected override void HandleAfterOpenView()
		{
		}
		
		protected override void HandleBeforeCloseView()
		{
		}
		
		public override void Destroy()
		{
            
		}
		
	}
}
