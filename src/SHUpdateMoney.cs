/*
 * Keeps coins and golds in PlayerPrefs (defaults 1000 and 8) through static accessors; each setter
 * saves and raises the static moneyChangedEvent. Each enabled instance shows one of these values
 * in its label, formatted to fit length characters. It refreshes on enable and on each event while
 * enabled.
 */
using UnityEngine;

public class SHUpdateMoney : MonoBehaviour {
    public int length = 0;
    public UILabel label;
	public ValueKey valueKey;

    public static event MoneyChanged moneyChangedEvent;
	
    public static float GetCoins() {
        return PlayerPrefs.GetFloat("kCoins", 1000);
    }

    public static void SetCoins(float value) {
        PlayerPrefs.SetFloat("kCoins", value);
        PlayerPrefs.Save();
        SendNotification();
    }

    public static float GetGolds() {
        return PlayerPrefs.GetFloat("kGolds", 8);
    }

    public static void SetGolds(float value) {
        PlayerPrefs.SetFloat("kGolds", value);
        PlayerPrefs.Save();
        SendNotification();
    }

    public static void SendNotification() {
        if (moneyChangedEvent != null) {
            moneyChangedEvent();
        }
    }


	public static string ToCurrencyFormat(double value, int maxLength = 0){
		// A zero value or a length of 0 or less skips the fitting and returns plain ToString.
		if (value == 0 || 0>=maxLength){
			return value.ToString();
		}
		
		// Tries thousands grouping first, then K, M and B, where each trailing comma divides by
		// 1000. For example, 1234567 with maxLength 7 gives "1,234,567" (9 characters), so it
		// falls through to "1,235K" (6 characters).
		string str = value.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
		if (str.Length <= maxLength){
			return str;
		}
		
		str = value.ToString("#,##0,K", System.Globalization.CultureInfo.InvariantCulture);
		if (str.Length <= maxLength){
			return str;
		}
		
		str = value.ToString("#,##0,,M", System.Globalization.CultureInfo.InvariantCulture);
		if (str.Length <= maxLength){
			return str;
		}
		
		str = value.ToString("#,##0,,,B", System.Globalization.CultureInfo.InvariantCulture);
		if (str.Length <= maxLength){
			return str;
		}
		
		// When no form fits, the plain value is returned, even if it is too long.
		return value.ToString();
	}
	
	// Use this for initialization; Awake, so OnEnable's first refresh has the label.
	void Awake () {
	    if (null == label) {
	        label = GetComponent<UILabel>();
	    }
	}
	
    /// <summary>
    /// Refreshes at once, then subscribes; OnDisable removes the same handler, so each enable cycle
    /// adds exactly one.
    /// </summary>
    void OnEnable() {
        UpdateMoney();
        moneyChangedEvent += MoneyChangedCallback;
    }

    void OnDisable() {
        moneyChangedEvent -= MoneyChangedCallback;
    }

    void UpdateMoney(){
		if (null != label){
			float val = 0;
			// Any key other than Coin shows golds.
			if (valueKey == ValueKey.Coin){
				val = GetCoins();
			}
			else{
				val = GetGolds();
			}

			label.text = ToCurrencyFormat(val, length);
		}
	}

    void MoneyChangedCallback() {
        UpdateMoney();
    }
}
