/*
 * Drives the duel model and its views against a loopback GameServer. The tests check the request
 * frames sent, that data is stored before listeners are told, the entry tip, the end of a duel,
 * and the reward and cross-server tables. All tests share one server connection, so a test that
 * sends a request must read it with NextRequest, or a later test reads it instead. Views are
 * checked through the text of their active nodes, built by Rows and Shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Plugins.SDKManager;
using com.game;
using com.game.Main;
using com.game.module.Experience;
using com.game.module.effect;
using com.game.module.fight;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.PvpDuel;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

// The module's models and views are singletons: the tests share them and run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PvpDuelTests
{
	/// <summary>
	/// Port 0 takes a free loopback port. Field initializers run before the static constructor, so
	/// the server is listening when connect is called.
	/// </summary>
	static readonly GameServer server = new GameServer(0);
	static readonly PVPDuelMode mode = Singleton<PVPDuelMode>.Instance;

	static PvpDuelTests()
	{
		AppNet.gameNet.connect("localhost", server.Port);
	}

	[Fact]
	public void DuelRequestsReachTheGameServer()
	{
		mode.ApplyMyPVPInfo();
		mode.ApplyMatch(true);
		// ApplyMatch(true) is expected to set NeedWaiting, and ApplyMatch(false) to clear it.
		Assert.True(mode.NeedWaiting);
		mode.ApplyMatch(false);
		Assert.False(mode.NeedWaiting);
		mode.ApplyFight();
		mode.GetTopRank();
		mode.GetCrossRank(3);
		// Each call sends one frame, read here in send order. An empty body gives an empty hex
		// string, hence the trailing space in "36/1 ".
		Assert.Equal(new[] { "36/1 ", "36/5 ", "36/6 ", "36/10 ", "36/4 ", "36/13 03" }, Enumerable.Range(0, 6).Select(i => NextRequest()));
	}

	[Fact]
	public void ServerUpdatesAreStoredBeforeListenersAreTold()
	{
		var info = new PvpDuelPanelInfoMsg_36_1();
		var rank = new PvpDuelRankListMsg_36_4();
		var cross = new PvpDuelCrossRankMsg_36_13();
		var seen = new List<object>();
		// The handler reads the model inside the event, so it records what is stored when
		// listeners are told. A listener told before storing would see the old value. UPDATE_RANK
		// is expected to hold rank.list, not the message itself.
		EventHandler<int> handler = (sender, code) => seen.Add(code switch
		{
			PVPDuelMode.UPDATE_MY_PVP => mode.MyInfo,
			PVPDuelMode.UPDATE_RANK => mode.Rank,
			PVPDuelMode.UPDATE_RANK_CROSS => mode.RankCross,
			PVPDuelMode.UPDATE_MATCH_OK => mode.EnemyJob + mode.EnemyName,
			PVPDuelMode.UPDATE_DRAGONCARD => mode.DragonCard,
			_ => code,
		});
		mode.dataUpdated += handler;
		mode.UpdateMyPVPInfo(info);
		mode.UpdateRank(rank);
		mode.UpdateRankCross(cross);
		mode.UpdateMatch();
		// These two carry no data, so the handler records only their codes.
		mode.UpdateMatchCancel();
		mode.UpdateMathOk(2, "Rival");
		mode.UpdateDragoncard(9);
		// Unsubscribing keeps the shared singleton from calling this handler in later tests.
		mode.dataUpdated -= handler;
		Assert.Equal(new object[] { info, rank.list, cross, PVPDuelMode.UPDATE_MATCH, PVPDuelMode.UPDATE_MATCH_CANCEL, "2Rival", 9u }, seen);
	}

	[Fact]
	public void EntryTipNeedsTheServersOpenAndTheOpenLevel()
	{
		var seen = new List<string>();
		EventHandler<int> updated = (sender, code) => seen.Add("update " + code);
		BaseMode<ExperienceMode>.DataUpdateWithParamHandler tip = (sender, code, param) =>
		{
			var e = (ExperienceActBtnUpdateEvent)param;
			// ShowTips is read at the moment the tip event fires.
			seen.Add("tip " + e.id + " " + e.show + " " + mode.ShowTips);
		};
		mode.dataUpdated += updated;
		Singleton<ExperienceMode>.Instance.dataUpdatedWithParam += tip;
		MeVo.instance.Level = 29;
		mode.UpdateOpen(true);
		MeVo.instance.Level = 30;
		mode.UpdateOpen(true);
		mode.UpdateOpen(false);
		mode.dataUpdated -= updated;
		Singleton<ExperienceMode>.Instance.dataUpdatedWithParam -= tip;
		// Level 29 is below the open level and 30 reaches it. The tip shows only when the server
		// says open and the level suffices. Each tip event comes before the model's own update.
		Assert.Equal(new[] { "tip 61 False False", "update " + PVPDuelMode.UPDATE_ISOPEN, "tip 61 True True", "update " + PVPDuelMode.UPDATE_ISOPEN, "tip 61 False False", "update " + PVPDuelMode.UPDATE_ISOPEN }, seen);
	}

	[Fact]
	public void DuelEndStopsTheFightAndOpensTheResult()
	{
		var effects = new GameObject("effects");
		PVPDuelMode.TimeEffect = new GameObject("timer").AddComponent<EffectControler>();
		// Parented so that Assert.Empty can show the effect was destroyed, because Object.Destroy
		// unparents it.
		PVPDuelMode.TimeEffect.transform.parent = effects.transform;
		var fighter = new PlayerDisplay { Controller = new PlayerControler { AiController = new AiControler() } };
		// The watcher has no AI controller. The test expects its pet AI to stay on while the
		// fighter's turns off.
		var watcher = new PlayerDisplay { Controller = new PlayerControler() };
		AppMap.Instance.playerList.AddRange(new[] { fighter, watcher });
		MapMode.DisableInput = true;
		// Set to the in-duel state, so the asserts show that UpdateResult clears each of them.
		mode.NeedWaiting = true;
		var result = new PvpDuelBattleResultMsg_36_9();

		mode.UpdateResult(result);
		// Cleared before the asserts, so a failing assert cannot leave these players in the shared
		// list.
		AppMap.Instance.playerList.Clear();

		Assert.Null(PVPDuelMode.TimeEffect);
		Assert.Empty(effects.transform.children);
		Assert.False(mode.NeedWaiting);
		Assert.True(Singleton<MapControl>.Instance.uiCameraEnabled);
		Assert.False(MapMode.DisableInput);
		Assert.False(fighter.Controller.AiController.aiEnabled);
		Assert.False(fighter.petAIEnabled);
		Assert.True(watcher.petAIEnabled);
		Assert.Same(result, mode.Result);
		var view = Singleton<PvPDuelResultView>.Instance;
		Assert.True(view.gameObject.activeSelf);
		Click(view.FindInChild<Button>("btn_close"));
		// The result view destroys its tree on close, so gameObject goes back to null.
		Assert.Null(view.gameObject);
	}

	[Theory]
	[InlineData(15, "15", 4)]
	[InlineData(25, "25", 5)]
	[InlineData(0, "unranked", 5)]
	public void RewardTableMarksTheBandOfThePlayersRank(int rank, string shown, int selected)
	{
		string[] rows = { "icon_LVone 1001 50 1002 3 1003 1", "icon_LVtwo 1001 40 1002 2", "icon_LVthree 1001 30 1002 1", "Ranks 4-10 1001 20", "Ranks 11-20 1001 10", "Ranks past 20 and unranked 1001 5" };
		// The "*" comes from the active select node in the marked band's row. Rank 15 marks index
		// 4, and ranks 25 and 0 mark index 5.
		rows[selected] = "* " + rows[selected];
		mode.UpdateMyPVPInfo(new PvpDuelPanelInfoMsg_36_1 { myRank = rank });
		var view = Singleton<PVPDuelRankView>.Instance;

		view.OpenView();

		Assert.Equal("My rank: " + shown, view.FindInChild<UILabel>("lab_myRank").text);
		Assert.Equal(string.Join(" | ", rows), Rows(view.FindChild("panel/grid")));
		Click(view.FindInChild<Button>("btn_close"));
		// With the tree dropped, the next case's OpenView builds it afresh.
		Assert.Null(view.gameObject);
	}

	[Fact]
	public void CrossRankingAddsTheNextPageAfterMore()
	{
		// Page sets roleId equal to rank, so Id 4 makes the rank-4 row this player's own row.
		MeVo.instance.Id = 4;
		// The page lists ranks 2, 1, 3, yet the expected rows come in rank order.
		mode.UpdateRankCross(Page(1, 2, 2, 1, 3));
		var view = Singleton<PVPDuelRankCrossView>.Instance;
		view.OpenView();
		var more = view.FindInChild<UIWidgetContainer>("panel/grid/more");
		Assert.Equal("My rank: 4", view.FindInChild<UILabel>("desclbls/lab_myRank").text);
		Assert.True(more.gameObject.activeSelf);

		Click(more);
		// More asks for page 2, the page after the last one stored.
		Assert.Equal("36/13 02", NextRequest());
		mode.UpdateRankCross(Page(2, 2, 3, 4));
		// A stale page 1 arrives after page 2. Rank 5 is absent from the expected rows, so this
		// page is expected to add nothing.
		mode.UpdateRankCross(Page(1, 2, 5));

		// The first three ranks show sprites in place of numbers.
		Assert.Equal("icon_LVone Player1 1 S1 20403 | icon_LVtwo Player2 2 S2 20404 | icon_LVthree Player3 3 S3 20404 | * 4 Player4 4 S4 20404", Rows(view.FindChild("panel/grid")));
		Assert.False(more.gameObject.activeSelf);
		view.CloseView();
		Assert.Null(view.gameObject);
	}

	[Fact]
	public void CrossRankingOpenedBeforeAnyPageTakesTheFirstOne()
	{
		// Clearing the ranking makes more ask for page 1.
		mode.UpdateRankCross(null);
		var view = Singleton<PVPDuelRankCrossView>.Instance;
		view.OpenView();
		Click(view.FindInChild<UIWidgetContainer>("panel/grid/more"));
		Assert.Equal("36/13 01", NextRequest());

		Application.platform = RuntimePlatform.Android;
		mode.UpdateRankCross(Page(1, 2, 11, 15));
		MySDKManager.SDKType = SDKChannelConstants.SDK_YINGYONGBAO;
		mode.UpdateRankCross(Page(2, 2, 12));
		MySDKManager.SDKType = 0;
		// Restored right away, so other tests see the default platform and channel.
		Application.platform = RuntimePlatform.WindowsPlayer;

		// The expected server texts depend on the platform and channel in force when each page
		// arrived. Rows from both pages merge in rank order.
		Assert.Equal("11 Player11 11 Server 11 20404 | 12 Player12 12 S12 20404 | 15 Player15 15 Zone 4 20404", Rows(view.FindChild("panel/grid")));
		view.CloseView();
	}

	static PvpDuelCrossRankMsg_36_13 Page(byte page, byte pageSum, params int[] ranks)
	{
		// roleId, score and serverId all equal rank, so one number identifies every field of a
		// row.
		var msg = new PvpDuelCrossRankMsg_36_13 { page = page, pageSum = pageSum, myRank = 4 };
		foreach (int rank in ranks)
			msg.list.Add(new PCrossPvpDuelRank { rank = rank, roleId = (ulong)rank, name = "Player" + rank, score = (uint)rank, serverId = rank });
		return msg;
	}

	static string NextRequest()
	{
		var (module, cmd, body) = server.Receive();
		// Hex is upper case, with two digits per byte, so a page byte of 3 reads as "03".
		return module + "/" + cmd + " " + Convert.ToHexString(body);
	}

	static void Click(UIWidgetContainer button)
	{
		// Calls the handler as a tap would. It throws if the view never set onClick.
		button.onClick(button.gameObject);
	}

	// The shown rows of a grid in their order, each with the texts and sprites it shows; * marks a shown select.
	static string Rows(GameObject grid)
	{
		// Inactive rows and the more node, which sits in the grid, are left out.
		return string.Join(" | ", grid.transform.children.Where(row => row.gameObject.activeSelf && row.gameObject.name != "more").Select(row => Shown(row.gameObject).Trim()));
	}

	static string Shown(GameObject node)
	{
		if (!node.activeSelf)
			return "";
		// A select node gives "*" whatever components it has. Otherwise a label's text is used
		// before a sprite's name.
		string text = node.name == "select" ? "*" : node.GetComponent<UILabel>()?.text ?? node.GetComponent<UISprite>()?.spriteName;
		// Hidden subtrees add nothing. Each text is followed by a space, which Rows trims off the
		// end.
		return (text == null ? "" : text + " ") + string.Concat(node.transform.children.Select(child => Shown(child.gameObject)));
	}
}
