/*
 * Client-side model for the PvP duel feature. Each request method writes a module 36 message into
 * a fresh MemoryStream and sends it with that module id and a sub-id. Each Update method takes a
 * server reply, stores its data in a property and raises DataUpdate with one of the UPDATE_ codes,
 * so subscribed views such as the rank views can refresh. UpdateResult works differently: it ends
 * the battle on the client and opens the result view directly rather than raising an update.
 * ShowTips combines the server's open flag with a level-open check for entry 61.
 */
using System;
using System.IO;
using System.Collections.Generic;
using com.game;
using com.game.Public.Message;
using com.game.manager;
using Proto;
using com.game.module.test;
using PCustomDataType;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.game.module.Experience; 
using UnityEngine;
using com.game.module.effect;

namespace Com.Game.Module.PvpDuel
{
	public class PVPDuelMode : BaseMode<PVPDuelMode>
	{
		/// <summary>
		/// These codes are passed as the type argument to dataUpdated listeners;
		/// PVPDuelRankCrossView acts only on UPDATE_RANK_CROSS and ignores the rest.
		/// </summary>
		public const int UPDATE_MY_PVP = 1;
		public const int UPDATE_MATCH = 2;
		public const int UPDATE_MATCH_CANCEL = 3;
		public const int UPDATE_MATCH_OK = 4;
		public const int UPDATE_DRAGONCARD = 5;
		public const int UPDATE_RANK = 6;
		public const int UPDATE_START = 7;
		public const int UPDATE_ISOPEN = 8;
		public const int UPDATE_RANK_CROSS = 9;
		
		private bool _isMatching = false;
		private bool _ShowTips = false;
		public bool IsActivityStart { get; set; }
		public byte EnemyJob { get; private set; }
		public String EnemyName { get; private set; }
		public PvpDuelPanelInfoMsg_36_1 MyInfo { get; private set; }
		public PvpDuelBattleResultMsg_36_9 Result { get; private set; }
		public List<PPvpDuelRank> Rank { get; private set; }
		public PvpDuelCrossRankMsg_36_13 RankCross { get; private set; }
		public PBattleRole PBattleRole { get; private set; }
		public uint DragonCard { get; private set; }
		public bool NeedWaiting { get; set; }
		/// <summary>
		/// Static, so the effect survives between calls; UpdateResult clears it and sets it to null
		/// when a battle result arrives.
		/// </summary>
		public static EffectControler TimeEffect { get; set; }
		
		public void ApplyMyPVPInfo()
		{
			var _buffer = new System.IO.MemoryStream ();
			Module_36.write_36_1(_buffer);
			AppNet.gameNet.send (_buffer, 36, 1);
		}
		
		
		/// <summary>
		/// True sends request 36/5 to start matching and false sends 36/6 to cancel; NeedWaiting
		/// mirrors the argument in both cases.
		/// </summary>
		public void ApplyMatch(bool _isMatch)
		{
			NeedWaiting = _isMatch;
			if (!_isMatch)
			{
				var _buffer = new System.IO.MemoryStream ();
				Module_36.write_36_6(_buffer);
				AppNet.gameNet.send (_buffer, 36, 6);
				return;
			}
			IsActivityStart = true;
			
			if (IsActivityStart)
			{
				var _buffer = new System.IO.MemoryStream ();
				Module_36.write_36_5(_buffer);
				AppNet.gameNet.send (_buffer, 36, 5);					
			}
			else
			{
				MessageManager.Show(LanguageManager.GetWord("PVPDuelMode_100"));
			}			
		}
		
		public void ApplyFight()
		{
			var _buffer = new System.IO.MemoryStream ();
			Module_36.write_36_10(_buffer);
			AppNet.gameNet.send (_buffer, 36, 10);
		}
		
		public void GetTopRank()
		{
			var _buffer = new System.IO.MemoryStream ();
			Module_36.write_36_4(_buffer);
			AppNet.gameNet.send (_buffer, 36, 4);
		}
		
		/// <summary>
		/// Pages are numbered from 1 and sent as a byte; the cross rank view asks for its current
		/// page plus one when its "more" entry is clicked.
		/// </summary>
		public void GetCrossRank(byte page = 1)
		{
			var _buffer = new System.IO.MemoryStream ();
			Module_36.write_36_13(_buffer, page);
			AppNet.gameNet.send (_buffer, 36, 13);
		}
		
		public void UpdateRank(PvpDuelRankListMsg_36_4 msg)
		{
			this.Rank = msg.list;
			DataUpdate(UPDATE_RANK);
		}
		
		public void UpdateRankCross(PvpDuelCrossRankMsg_36_13 msg)
		{
			this.RankCross = msg;
			DataUpdate(UPDATE_RANK_CROSS);
		}
		
		public void UpdateMyPVPInfo(PvpDuelPanelInfoMsg_36_1 msg)
		{
			this.MyInfo = msg;
			DataUpdate(UPDATE_MY_PVP);
		}
		
		public void UpdateMatch()
		{
			DataUpdate(UPDATE_MATCH);
		}
		
		public void UpdateMatchCancel()
		{
			DataUpdate(UPDATE_MATCH_CANCEL);
		}
		
		public void UpdateMathOk(byte job, string name)
		{
			this.EnemyJob = job;
			this.EnemyName = name;
			DataUpdate(UPDATE_MATCH_OK);
		}
		
		/// <summary>
		/// Clears the timer effect, ends waiting, restores the UI camera and map input, stores the
		/// result, stops player and pet AI, then opens the result view, all without raising
		/// DataUpdate.
		/// </summary>
		public void UpdateResult(PvpDuelBattleResultMsg_36_9 msg)
		{
			if (TimeEffect != null)
			{
				TimeEffect.Clear(true);
                TimeEffect = null;
			}
			Singleton<PVPDuelMode>.Instance.NeedWaiting = false;
			Singleton<MapControl>.Instance.doUICamera(true);
			MapMode.DisableInput = false;
			this.Result = msg;
			foreach (PlayerDisplay player in AppMap.Instance.playerList)
			{
				// Null players or players without a controller or AI controller are skipped, so
				// one incomplete entry does not stop the loop for the others.
				if (player == null || player.Controller == null || player.Controller.AiController == null)
					continue;
				player.Controller.AiController.SetAi(false);
				player.SetPetAIEnabled(false);
			}
			Singleton<PvPDuelResultView>.Instance.OpenView();
		}
		
		public void UpdateDragoncard(uint num)
		{
			this.DragonCard = num;
			DataUpdate(UPDATE_DRAGONCARD);
		}
		
		/// <summary>
		/// Stores the flag and forwards the ShowTips getter's value, which already includes the
		/// level check, to ExperienceMode as an event for entry 61.
		/// </summary>
		public void UpdateOpen(bool isOpen)
		{
			ShowTips = isOpen;
			Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(61, ShowTips));
			DataUpdate(UPDATE_ISOPEN);
		}
		
		/**体验中心显示入口提示 */
        public override bool ShowTips 
        { 
            // True only when the server marked the duel open and the open-level check for entry 61
            // passes.
            get { return _ShowTips && OpenLevelLimitManager.CheckOpenState(61, false); }
            set { _ShowTips = value; } 
        } 
	}
}
