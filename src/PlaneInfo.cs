/*
 * Shows one plane's card on the selection screen. Start fills the stat labels and bars from
 * SHConstant tables, then locks the plane either by a star threshold against the player's stars or
 * by the purchase flag kUnLock in PlayerPrefs. Clicking an unlocked card calls SendNotification,
 * which saves the id as kSelectPlane and raises a static event so each listening card moves its
 * check mark. Clicking a purchase-locked card starts a store purchase, and the purchase and
 * restore callbacks then re-read the flag through Refresh. OnDestroy drops the three subscriptions
 * made in Start.
 */
using UnityEngine;

public class PlaneInfo : MonoBehaviour {

    public int planeId;
    /// <summary>
    /// Nonzero only from the click that starts a purchase until the next purchase callback; every
    /// card hears every purchase result, so this marks the card that asked.
    /// </summary>
    private int buyId = 0;
    public UILabel LablePriceOrStarNum;
    public UISprite LockSprite;
    public UISprite duihaoSprite;

    public UILabel VolumeLabele;
    public UILabel SpeedLabele;
    public UILabel ControlLabele;

    public UISlider VolumeBar;
    public UISlider SpeedBar;
    public UISlider ControlBar;
    public UISprite PlaneSprite;
    public UISprite NeedStarSprite;

    /// <summary>
    /// Starts true; Start clears it for a locked plane and Refresh sets it again once a bought
    /// plane is found unlocked.
    /// </summary>
    bool isCarUnlock = true;

    public static event CheckStateChanged stateChangedEvent;
    public static void SendNotification(int id){
            
        // The id is stored only when at least one card is listening; the read-back below just logs
        // what was saved.
        if (stateChangedEvent != null) {
            stateChangedEvent(id);
            PlayerPrefs.SetInt("kSelectPlane", id);
            PlayerPrefs.Save();
            int index = PlayerPrefs.GetInt("kSelectPlane", 0);
            Debug.Log(">>>index()" + index);
        }
    }

	// Use this for initialization
	void Start () {
        stateChangedEvent += new CheckStateChanged(CheckStateChangedCallback);
        SHIap.restoreEvent += new restoreDidFinished(RestoreDidFinishedCallback);
        SHIap.purchaseEvent += new purchaseDidFinished(PurchaseDidFinishedCallBack);

        // planeId counts from 1, so plane 1 reads entry 0 of every SHConstant table.
        int index = this.planeId - 1;

        if (VolumeLabele != null) {
            VolumeLabele.text = Localization.instance.Get(SHConstant.varibleName[0]);
        }
        if (SpeedLabele != null) {
            SpeedLabele.text = Localization.instance.Get(SHConstant.varibleName[1]);
        }
        if (ControlLabele != null) {
            ControlLabele.text = Localization.instance.Get(SHConstant.varibleName[2]);
        }
        if (VolumeBar != null) {
            VolumeBar.value = SHConstant.VloumeValue[index];
        }
        if (SpeedBar != null) {
            SpeedBar.value = SHConstant.SpeedValue[index];
        }
        if (ControlBar != null) {
            ControlBar.value = SHConstant.ControlValue[index];
        }
        // Above 1 is a star count to reach, -1 is the bought unlock, and other values leave the
        // plane unlocked. Example: type 30 with 12 stars locks it and shows 12/30.
        int unLockType = SHConstant.unLockType[index];

        int starNum = SHUtility.getGameStars();
      
        Debug.Log("22222222" + starNum);
        if (unLockType > 1) {
            if (starNum < unLockType) {
                isCarUnlock = false;
            }

        } else if (unLockType == -1) {
            if (PlayerPrefs.GetInt("kUnLock") == 0) {
                isCarUnlock = false;
            }
        }

        if (isCarUnlock) {

            // Destroy on a component removes just that widget, not its GameObject.
            if (LockSprite != null) {
                Destroy(LockSprite);
            }

            if (LablePriceOrStarNum != null) {
                Destroy(LablePriceOrStarNum);

            }

            if (NeedStarSprite != null) {
                Destroy(NeedStarSprite);

            }
            if (PlaneSprite != null) {
                PlaneSprite.spriteName = SHConstant.planePicName2[index];

            }
        } else {
            // Purchase-locked planes show a fixed price; star-locked ones show stars earned over
            // stars needed.
            if (unLockType == -1) {
                LablePriceOrStarNum.text = "6.99$";
            } else {
                LablePriceOrStarNum.text = string.Format("{0}/{1}", starNum, unLockType);

            }
            if (PlaneSprite != null) {
                PlaneSprite.spriteName = SHConstant.planePicName1[index];

            }
           

        }

        // With nothing stored, plane 1 counts as selected and every other card hides its check
        // mark.
        if (duihaoSprite != null) {
            int num = PlayerPrefs.GetInt("kSelectPlane", 1);
            if (planeId != num) {
               
                duihaoSprite.gameObject.SetActive(false);
            }
        }
        
	}

    void OnClick(){
        int index = this.planeId - 1;
        if (isCarUnlock) {
            SendNotification(planeId);
        } else {
            int unLockType = SHConstant.unLockType[index];

            // Every purchase-type plane starts the same product; Refresh later reads kUnLock to
            // see whether it went through.
            if (unLockType == -1) {

                this.buyId = this.planeId;
                SHIap.Instance.StartPurchase("baby3d.uall", false);
            } else {
                string s = string.Format(Localization.instance.Get("At least {0} stars are needed to unlock this helicopter!"), unLockType);

                SHMessageBox.ShowMessageBox(null, s, null, null, null, 5);
            }
                                                
        }
         
    }

    private void RestoreDidFinishedCallback(string error, DDIAPItem[] items) {
        Refresh();
    }

    /// <summary>
    /// Refreshes whatever the answer, then selects this plane only if this card started the buy
    /// and the purchase unlocked it; the buy is over after any answer.
    /// </summary>
    private void PurchaseDidFinishedCallBack(string error, string receipt, string order) {
        Refresh();
        if (buyId != 0 && isCarUnlock) {
            SendNotification(planeId);
        }
        buyId = 0;
    }

    void Refresh() {
        // Only purchase-type cards change here, and only when kUnLock is 1; the card counts as
        // unlocked just when its lock sprite was still present.
        int index = this.planeId - 1;
        int unLockType = SHConstant.unLockType[index];

        if (unLockType == -1 && PlayerPrefs.GetInt("kUnLock") == 1) {
            if (LockSprite != null) {
                Destroy(LockSprite);
                isCarUnlock = true;

            }
            if (LablePriceOrStarNum != null) {
                Destroy(LablePriceOrStarNum);

            }
        }
    }

    void OnDestroy() {
        stateChangedEvent -= new CheckStateChanged(CheckStateChangedCallback);
        SHIap.restoreEvent -= new restoreDidFinished(RestoreDidFinishedCallback);
        SHIap.purchaseEvent -= new purchaseDidFinished(PurchaseDidFinishedCallBack);
    }

    /// <summary>
    /// Locked cards ignore selection changes, so their check mark stays as Start left it.
    /// </summary>
    private void CheckStateChangedCallback(int id) {
        if (isCarUnlock) {
            duihaoSprite.gameObject.SetActive(id == planeId);
        }
    }
}
