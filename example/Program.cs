// Plays the hosts' part, as Unity and the game server would, so that the duel module starts and runs.
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.PvpDuel;
using PCustomDataType;
using Proto;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Port 0 lets the listener take a free loopback port. As a static field, it is already
	/// listening when Main connects to server.Port.
	/// </summary>
	static readonly GameServer server = new GameServer(0);

	public static void Main()
	{
		// The socket must be open before the mode's requests below, which each PrintRequest then
		// reads on the server side.
		AppNet.gameNet.connect("localhost", server.Port);
		MeVo.instance.Id = 7;
		MeVo.instance.Level = 35;
		PVPDuelMode mode = Singleton<PVPDuelMode>.Instance;

		mode.ApplyMyPVPInfo();
		PrintRequest();
		// The tests expect rank 15 to mark the 11-20 band in the reward table opened next.
		mode.UpdateMyPVPInfo(new PvpDuelPanelInfoMsg_36_1 { myRank = 15 });
		Singleton<PVPDuelRankView>.Instance.OpenView();
		// Printed while open, because the tests expect this view's gameObject to be null after
		// CloseView.
		Print("Local reward table", Singleton<PVPDuelRankView>.Instance.gameObject);
		Singleton<PVPDuelRankView>.Instance.CloseView();

		mode.GetCrossRank();
		PrintRequest();
		// Page 1 of 2 with ranks 1, 2 and 3, so the more button stays shown.
		mode.UpdateRankCross(Page(1, 2, 1, 2, 3));
		PVPDuelRankCrossView cross = Singleton<PVPDuelRankCrossView>.Instance;
		cross.OpenView();
		Print("Cross-server ranking, page 1 of 2", cross.gameObject);
		UIWidgetContainer more = cross.FindInChild<UIWidgetContainer>("panel/grid/more");
		// The click is made by calling onClick directly. The tests expect it to request page 2, so
		// PrintRequest shows body [2].
		more.onClick(more.gameObject);
		PrintRequest();
		// The last page arrives. Once page equals pageSum, the tests expect the more button to be
		// hidden.
		mode.UpdateRankCross(Page(2, 2, 4, 5));
		Print("After more: page 2 of 2", cross.gameObject);
		cross.CloseView();

		mode.ApplyMatch(true);
		PrintRequest();
		mode.UpdateResult(new PvpDuelBattleResultMsg_36_9());
		Print("Duel over", Singleton<PvPDuelResultView>.Instance.gameObject);
	}

	/// <summary>
	/// Builds a fake server reply. roleId is rank plus 3, so the rank-4 row carries roleId 7, the
	/// Id set in Main, which matches myRank 4.
	/// </summary>
	static PvpDuelCrossRankMsg_36_13 Page(byte page, byte pageSum, params int[] ranks)
	{
		var msg = new PvpDuelCrossRankMsg_36_13 { page = page, pageSum = pageSum, myRank = 4 };
		foreach (int rank in ranks)
			msg.list.Add(new PCrossPvpDuelRank { rank = rank, roleId = (ulong)rank + 3, name = "Player" + rank, score = (uint)(1000 - rank), serverId = rank + 10 });
		return msg;
	}

	/// <summary>
	/// Blocks until the next frame arrives, so each call pairs with one request sent before it. The
	/// body is printed as decimal bytes.
	/// </summary>
	static void PrintRequest()
	{
		var (module, cmd, body) = server.Receive();
		Console.WriteLine("server got request {0}/{1}, body [{2}]", module, cmd, string.Join(",", body));
	}

	static void Print(string title, GameObject view)
	{
		Console.WriteLine("== " + title);
		PrintNode(view, "");
	}

	// Prints each shown node in grid order, with its label's text and its sprite's name.
	static void PrintNode(GameObject node, string indent)
	{
		// A hidden node is skipped with its whole subtree, so hidden rows and a hidden more button
		// never print.
		if (!node.activeSelf)
			return;
		UILabel label = node.GetComponent<UILabel>();
		UISprite sprite = node.GetComponent<UISprite>();
		Console.WriteLine(indent + node.name + (label == null ? "" : " \"" + label.text + "\"") + (sprite == null ? "" : " [" + sprite.spriteName + "]"));
		// Children print in list order, the order that UIGrid.Reposition sorts by name.
		foreach (Transform child in node.transform.children)
			PrintNode(child.gameObject, indent + "  ");
	}
}
