/*
 * Wraps in-app purchases. Static methods register a callback and start a purchase or restore
 * through DDIAPAndroid, and the result arrives as a JSON string at one of the private handlers on
 * this component. A result with no error sets the kNoAD preference to 1 and removes ads, then the
 * callback fires and is cleared. Separately, a per-user purchase history is kept as JSON in
 * PlayerPrefs, with add, query and remove by order id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// Receives the error text and restored items; a cancel passes null for both.
/// </summary>
public delegate void restoreDidFinished(string error, DDIAPItem[] itemArray);
/// <summary>
/// On a finished purchase, the second argument carries the code made by validateCode; a cancel
/// passes all three arguments as null.
/// </summary>
public delegate void purchaseDidFinished(string error, string receipt, string order);

public class DDIAP : MonoBehaviour
{
    private const string KERROR = "error";
    private const string KORDER = "order";
    private const string KRECEIPT = "receipt";
    private const string KITEMS = "items";
    
    /// <summary>
    /// This PlayerPrefs key holds a JSON array of DDIAPUserHistory entries, each a uid with its
    /// item array.
    /// </summary>
    private const string KEY_HISTORY = "DDIAP_HISTORY";

    /// <summary>
    /// Callbacks stay in these events only until the next result, because each handler sets its
    /// event back to null after firing.
    /// </summary>
    private static event restoreDidFinished restoreEvent;
    private static event purchaseDidFinished purchaseEvent;

    #region Private

    /// <summary>
    /// A null array gives null JSON and false; otherwise LitJson serializes the array.
    /// </summary>
    private static bool historyArray2Json(DDIAPUserHistory[] array, out string json)
    {
        json = (array != null)?LitJson.JsonMapper.ToJson(array) : null;
        return (json != null);
    }
    
    private static bool json2historyArray(string json, out DDIAPUserHistory[] history)
    {
        history = (json != null)?LitJson.JsonMapper.ToObject<DDIAPUserHistory[]>(json) : null;
        return (history != null);
    }

    /// <summary>
    /// Expects JSON with "error" and "items", each item carrying IapKey and Receipt; only those two
    /// fields are filled. When no callback is registered, nothing happens, not even the kNoAD
    /// change.
    /// </summary>
    private void restoreDidFinishedMsg(String message)
    {
        if(restoreEvent != null) {
            JsonData json = JsonMapper.ToObject(message);
            JsonData items = json[KITEMS];
            string error = (string)json[KERROR];
            List<DDIAPItem> dditems = new List<DDIAPItem>();
            if(items != null && items.IsArray) {
                for(int i=0;i<items.Count;i++) {
                    DDIAPItem dditem = new DDIAPItem();
                    dditem.IapKey = (string)items[i]["IapKey"];
                    dditem.Receipt = (string)items[i]["Receipt"];
                    dditems.Add(dditem);
                }
            }
            // A restore counts as success only with an empty error and at least one item; an empty
            // item list leaves ads on.
            if(string.IsNullOrEmpty(error) && dditems.Count > 0) {
                PlayerPrefs.SetInt("kNoAD", 1);
                PlayerPrefs.Save();
                DDAD.removeAD();
            }
            restoreEvent(error, dditems.ToArray());
            restoreEvent = null;
        }
    }
    
    private void restoreDidCanceledMsg(String message)
    {
        if(restoreEvent != null) {
            restoreEvent(null, null);
            restoreEvent = null;
        }
    }

    private void purchaseDidFinishedMsg(String message)
    {
        if(purchaseEvent != null) {
            JsonData json = JsonMapper.ToObject(message);
            string error = (string)json[KERROR];
            // An empty or missing error counts as a successful purchase.
            if(string.IsNullOrEmpty(error)) {
                PlayerPrefs.SetInt("kNoAD", 1);
                PlayerPrefs.Save();
                DDAD.removeAD();
            }
            string order = (string)json[KORDER];
            string code = DDIAP.validateCode();
            purchaseEvent(error, code, order);
            purchaseEvent = null;
        }
    }
    
    private void purchaseDidCanceledMsg(String message)
    {
        if(purchaseEvent != null) {
            purchaseEvent(null, null, null);
            purchaseEvent = null;
        }
    }
    #endregion

    /// <summary>
    /// Builds a 38-character digit string: 14 digits of local year, month, day, hour, minute and
    /// second, then two 12-digit blocks. Each block alternates a random digit 0-9 with, in turn,
    /// the minute's tens, a divisor r from 2-9, the minute's units, (minute*100+second) mod r, the
    /// second's tens and the second's units. Example at minute 7, second 35 with r = 4: 735 mod 4 =
    /// 3, so the block reads x0x4x7x3x3x5, with x random.
    /// </summary>
    public static string validateCode(){
        System.DateTime time=System.DateTime.Now;
        int doubleSize=time.Minute*100+time.Second;
        string resultCode=string.Format("{0:0000}{1:00}{2:00}{3:00}{4:00}{5:00}",time.Year,time.Month,time.Day,time.Hour,time.Minute,time.Second);
        
        for(int i=0;i<2;++i){
            int randomVal=UnityEngine.Random.Range(2,10);
            // The remainder is below r, so at most 8; it always takes one digit and the block
            // stays 12 characters.
            int secondValue=doubleSize%randomVal;
            string secondStr=string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}", UnityEngine.Random.Range(0,10),time.Minute/10,UnityEngine.Random.Range(0,10),randomVal,UnityEngine.Random.Range(0,10),time.Minute%10,UnityEngine.Random.Range(0,10),secondValue,UnityEngine.Random.Range(0,10),time.Second/10,UnityEngine.Random.Range(0,10),time.Second%10);
            resultCode+=secondStr;
        }
        return resultCode;
    }

    /// <summary>
    /// Returns the first stored item for uid, not a specific order. It returns false when nothing
    /// is stored, the uid is absent or it has no items.
    /// </summary>
    public static bool queryHistory(int uid, out DDIAPItem item)
    {
        item = null;
        string json = PlayerPrefs.GetString(KEY_HISTORY);
        if(!string.IsNullOrEmpty(json)) {
            DDIAPUserHistory[] history = null;
            if(DDIAP.json2historyArray(json, out history)) {
                foreach(DDIAPUserHistory h in history) {
                    if(h.uid == uid) {
                        if(h.items != null && h.items.Length>0) {
                            item = h.items[0];
                        }
                        break;
                    }
                }
            }
        }
        return item != null;
    }
    
    /// <summary>
    /// Removes only the first item under that uid whose OrderID matches, then saves. An unknown uid
    /// or order leaves the stored JSON untouched.
    /// </summary>
    public static void removeHistory(int uid, string orderID)
    {
        string json = PlayerPrefs.GetString(KEY_HISTORY);
        if(!string.IsNullOrEmpty(json)) {
            DDIAPUserHistory[] history = null;
            if(DDIAP.json2historyArray(json, out history)) {
                foreach(DDIAPUserHistory h in history) {
                    if(h.uid == uid) {
                        if(h.items != null && h.items.Length>0) {
                            List<DDIAPItem> items = new List<DDIAPItem>(h.items);
                            for(int i=0;i<items.Count;i++) {
                                DDIAPItem item = items[i];
                                if(item.OrderID == orderID) {
                                    items.RemoveAt(i);
                                    h.items = items.ToArray();
                                    string json2 = null;
                                    if(DDIAP.historyArray2Json(history, out json2)) {
                                        PlayerPrefs.SetString(KEY_HISTORY, json2);
                                        PlayerPrefs.Save();
                                    }
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Appends item under uid, creating the user entry when missing. Example: stored [{uid 5, items
    /// A}]. Adding B for 5 gives A,B; adding another item with A's OrderID returns without saving;
    /// adding C for 7 appends {uid 7, items C}.
    /// </summary>
    public static void addHistory(int uid, DDIAPItem item)
    {
        bool found = false;
        DDIAPUserHistory[] webHistory = null;
        string json = PlayerPrefs.GetString(KEY_HISTORY);
        if(!string.IsNullOrEmpty(json)) {
            if(DDIAP.json2historyArray(json, out webHistory)) {
                foreach(DDIAPUserHistory h in webHistory) {
                    if(h.uid == uid) {
                        List<DDIAPItem> items = null;
                        if(h.items != null) {
                            items = new List<DDIAPItem>(h.items);
                            int i=0;
                            for(;i<items.Count;i++) {
                                if(items[i].OrderID == item.OrderID) {
                                    break;
                                }
                            }
                            // i reaching the count means no duplicate OrderID; a match returns and
                            // leaves the history unchanged.
                            if(i != items.Count) {
                                return;
                            }
                        } else {
                            items = new List<DDIAPItem>();
                        }
                        found = true;
                        items.Add(item);
                        h.items = items.ToArray();
                        break;
                    }
                }
            }
        }
        
        if(!found) {
            DDIAPUserHistory h = new DDIAPUserHistory();
            h.uid = uid;
            h.items = new DDIAPItem[]{item};
            // With nothing stored, a new one-entry array is written.
            List<DDIAPUserHistory> hs = webHistory==null?new List<DDIAPUserHistory>():new List<DDIAPUserHistory>(webHistory);
            hs.Add(h);
            webHistory = hs.ToArray();
        }
        DDIAP.historyArray2Json(webHistory, out json);
        PlayerPrefs.SetString(KEY_HISTORY, json);
        PlayerPrefs.Save();
    }
    
    public static void addHistory(int uid, int type, int goodsID, string iapKey, string receipt, string orderID)
    {
        DDIAPItem item = new DDIAPItem();
        item.Type = type;
        item.GoodsID = goodsID;
        item.IapKey = iapKey;
        item.Receipt = receipt;
        item.OrderID = orderID;
        addHistory(uid, item);
    }

    public static void restore(restoreDidFinished callback)
    {
        // Removing before adding keeps a single registration when the same callback is passed
        // twice, so it fires once.
        restoreEvent -= callback;
        restoreEvent += callback;
        DDIAPAndroid.restore();
    }

    public static void startPurchase(string iapKey, purchaseDidFinished callback){
        // Purchases and consumption purchases share purchaseEvent, so the first result fires every
        // callback registered by either and then clears them all.
        purchaseEvent -= callback;
        purchaseEvent += callback;
        DDIAPAndroid.startPurchase(iapKey);
    }
    
    public static void startConsumptionPurchase(string iapKey, purchaseDidFinished callback){
        purchaseEvent -= callback;
        purchaseEvent += callback;
        DDIAPAndroid.startConsumptionPurchase(iapKey);
    }
}
