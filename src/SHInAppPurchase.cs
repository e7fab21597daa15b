using UnityEngine;

/// <summary>
/// The game's purchases over DDIAP. A purchase or restore of SHConstant.keyIAPUnLock sets
/// "kUnLock" to 1 (DDIAP itself sets "kNoAD"); listeners then get the result through the static
/// events.
/// </summary>
public class SHIap
{
	public static event restoreDidFinished restoreEvent;
	public static event purchaseDidFinished purchaseEvent;

	static SHIap m_instance;
	public static SHIap Instance {
		get {
			if(m_instance == null){
				m_instance = new SHIap();
			}
			return m_instance;
		}
	}

	private string m_purchaseKey;

	public void Restore()
	{
		DDIAP.restore(restoreDidFinishedCallback);
	}

	public void StartPurchase(string iapKey, bool consumable)
	{
		// Kept before the call, since the store may answer at once.
		m_purchaseKey = iapKey;
		if(consumable){
			DDIAP.startConsumptionPurchase(iapKey, purchaseDidFinishedCallback);
		}else{
			DDIAP.startPurchase(iapKey, purchaseDidFinishedCallback);
		}
	}

	private void restoreDidFinishedCallback(string error, DDIAPItem[] items)
	{
		if(string.IsNullOrEmpty(error) && items != null){
			foreach(DDIAPItem item in items){
				if(item.IapKey == SHConstant.keyIAPUnLock){
					unlock();
				}
			}
		}
		if(restoreEvent != null){
			restoreEvent(error, items);
		}
	}

	private void purchaseDidFinishedCallback(string error, string receipt, string order)
	{
		// A cancel comes with every argument null.
		if(string.IsNullOrEmpty(error) && receipt != null && m_purchaseKey == SHConstant.keyIAPUnLock){
			unlock();
		}
		m_purchaseKey = null;
		if(purchaseEvent != null){
			purchaseEvent(error, receipt, order);
		}
	}

	static void unlock()
	{
		PlayerPrefs.SetInt(SHConstant.kUnLock, 1);
		PlayerPrefs.Save();
	}
}
