/*
 * Plain data holders: an item's fields, and an exchange entry wrapping one Prop with totals.
 */
using UnityEngine;

public class Prop{
	public int iPropID;
	public GlobalDef.PROPSTATUS emPropStatus;
	public int iPropPos;
	public int iPropCount;
	public bool bCanOverDate;
	public string sOverData;
	public int iOverTimes;
	public int iDefaultPara;
	public string sDefaultPara;
	public string sName;
	public string sExplain;
	public int iPriceDiamondBuy;
	public int iPriceGoldSell;
	public int iStarLevel;
	public Prop() {
	}
	public Prop Clone() {
		// MemberwiseClone makes a shallow copy of every field, so the int, bool and string fields
		// of the clone can change without touching the original.
		return (Prop)this.MemberwiseClone();
	}
}
public class SCExchangeProp
{
	public int iGivingGold;
	public int iTotalPriceDiamondBuy;
	public int iTotalCount;
	public Prop prop;

	public SCExchangeProp() {
	}
	public SCExchangeProp(int iGivingGold,int iTotalPriceDiamondBuy,int iTotalCount,Prop prop) 
	{
		this.iGivingGold = iGivingGold;
		this.iTotalPriceDiamondBuy = iTotalPriceDiamondBuy;
		this.iTotalCount = iTotalCount;
		// Keeps the Prop reference itself; pass a Clone for an independent copy.
		this.prop = prop;
	}
}
