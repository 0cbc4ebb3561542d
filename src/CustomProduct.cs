/*
 * Inspector-set purchase data: product ID, coins granted, price label, and a Price string filled
 * at runtime.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System;

[System.Serializable]
public class CustomProduct 
{
	[Header("CONFIG")]
	public string ID;

	public int GiveCoins;

	public Text txtPrice;

	[Header("REALTIME")]
	public string Price;


}
