using UnityEngine;

/// <summary>A goods slot: shows the goods' icon, the sprite named by its id, and its count.</summary>
public class ItemContainer : MonoBehaviour
{
	private UISprite icon;
	private UILabel countLabel;
	private uint goodsId;

	public ItemContainer initContainer()
	{
		icon = gameObject.FindInChild<UISprite>("icon");
		countLabel = gameObject.FindInChild<UILabel>("count");
		return this;
	}

	public void setGoods(uint goodsId, int n)
	{
		this.goodsId = goodsId;
	}

	public void setItemCount(uint count, bool showCount, bool n)
	{
		countLabel.text = count.ToString();
		NGUITools.SetActive(countLabel, showCount);
	}

	public void updateGoodsSprite()
	{
		icon.spriteName = goodsId.ToString();
	}
}
