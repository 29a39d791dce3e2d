/*
 * Shows the saved coins and the shortfall for a cost; for example, a cost of 500 with 320 coins
 * shows 320 and 180.
 */
using UnityEngine;
using UnityEngine.UI;
public class LowBalanceAlert : MonoBehaviour {
	public Text BalanceSheet;
	public int TotalCash;
	public int balanceCash;


	public void UpdateBalanceSheet(int CurrentCost = 0){
		TotalCash = PlayerPrefs.GetInt ("Coin");
		balanceCash = CurrentCost - TotalCash;
		BalanceSheet.text = TotalCash.ToString () + "\n\n" +  balanceCash.ToString();
	}
}
