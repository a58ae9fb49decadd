/*
 * Adds money to the coin count saved under Money, starting from 0.
 */
using UnityEngine;

public static class Profile {
	public static void MoneyCheat(int money) {
		PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) + money);
	}
}
