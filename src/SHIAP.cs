/*
 * Data holders for one purchased item's fields and for a user's list of such items.
 */
using UnityEngine;

public class DDIAPItem
{
	public int Type{ get; set;}
	public int GoodsID{ get; set;}
	public string IapKey{get; set;}
	public string Receipt{get; set;}
	public string OrderID{get; set;}
}

public class DDIAPUserHistory
{
	public int uid{ get; set;}
	public DDIAPItem[] items{ get; set;}
}
