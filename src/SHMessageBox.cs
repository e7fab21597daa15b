/*
 * Builds a message box from a prefab, with up to three buttons (close, yes and no) selected by a
 * bit mask. ShowMessageBox instantiates the prefab, copies the texts, callback and mask onto its
 * component, and passes the object to a shared SHDialogQueue that is created lazily. Start applies
 * those fields. Each button whose bit is set gets the shared callback; each whose bit is clear is
 * destroyed along with its label. A lone yes button is centred. The fields must be set before
 * Start runs, which ShowMessageBox does right after instantiation.
 */
using UnityEngine;

public class SHMessageBox : MonoBehaviour {
	
	/// <summary>
	/// Bit flags combined with OR; for example, maskYES_NO is 0x4 | 0x2 = 0x6 and maskALL is 0x7.
	/// </summary>
	public const int maskNO = 0x2;
	public const int maskYES = 0x4;
	public const int maskCLOSE = 0x1;
	public const int maskYES_CLOSE = maskYES | maskCLOSE;
	public const int maskYES_NO = maskYES | maskNO;
    public const int maskALL = maskYES_NO | maskCLOSE;
	
	public SHButtonClose closeButton;
	public SHButtonClose okButton;
	public SHButtonClose cancelButton;
	public UILabel okLabel;
	public UILabel cancelLabel;
	public UILabel titleLabel;
	public UILabel contentLabel;
	
	[HideInInspector]
	public int mask = 0;
    [HideInInspector]
    public string title;
    [HideInInspector]
    public string content;
    [HideInInspector]
    public string yes;
    [HideInInspector]
    public string no;
    [HideInInspector]
    public SHMessageBoxDelegate callback;
	
    
    #region Static
    static private SHDialogQueue m_shareQueue;
    static public SHDialogQueue ShareQueue
    {
        get 
        { 
            // Created on first access, then shared by every message box.
            if (m_shareQueue == null)
            {
                m_shareQueue = new SHDialogQueue();
            }
            return m_shareQueue;
        }
    }
	
	static private bool MaskTest(int mask, int test) {
		// True when any bit of test is set in mask; mask 0x5 tests true for 0x4 and false for 0x2.
		return (mask & test) != 0;
	}
    #endregion
    
    #region Private
	// Use this for initialization
	void Start () {
		if (null != titleLabel) {
			titleLabel.text = title;
		}
        if (null != contentLabel) {
            contentLabel.text = content;
        }
        // Every button that stays visible gets the same callback.
        if (null != closeButton) {
            if (MaskTest(mask, maskCLOSE)) {
                closeButton.callback = callback;
            }
            else {
                Destroy(closeButton.gameObject);
            }
        }
        if (MaskTest(mask, maskYES)) {
            if (null != okLabel) {
                okLabel.text = yes;
            }
            if (null != okButton) {
                okButton.callback = callback;
            }
        }
        else {
            if (null != okLabel) {
                Destroy(okLabel.gameObject);
            }
            if (null != okButton) {
                Destroy(okButton.gameObject);
            }
        }
        if (MaskTest(mask, maskNO)) {
            if (null != cancelLabel) {
                cancelLabel.text = no;
            }
            if (null != cancelButton) {
                cancelButton.callback = callback;
            }
        }
        else {
            if (null != cancelLabel) {
                Destroy(cancelLabel.gameObject);
            }
            if (null != cancelButton) {
                Destroy(cancelButton.gameObject);
            }
        }
        // With yes but not no (for example mask 0x5), the ok button and its label move to x = 0 so
        // the single button is centred; y and z are kept.
        if (MaskTest(mask, maskYES) && !MaskTest(mask, maskNO)) {
            if (null != okButton) {
                Vector3 position = okButton.transform.localPosition;
                position.x = 0;
                okButton.transform.localPosition = position;
            }
            if (null != okLabel) {
                Vector3 position = okLabel.transform.localPosition;
                position.x = 0;
                okLabel.transform.localPosition = position;
            }
        }
	}
    #endregion

	
    #region Static
	/// <summary>
	/// The default mask shows yes and close; no is read only when maskNO is set.
	/// </summary>
	static public void ShowMessageBox(
        string title, 
		string content, 
		string yes, 
        string no = null,
		SHMessageBoxDelegate callback = null,
		int mask = maskYES_CLOSE)
	{
		
		GameObject msg = Instantiate(Resources.Load("Prefabs/UI/MessageBox")) as GameObject;
		
		SHMessageBox messageScript = msg.GetComponent<SHMessageBox>();
		// If the prefab has no SHMessageBox, the object is still queued, with the prefab's own
		// defaults.
		if (null != messageScript) {
			messageScript.title = title;
			messageScript.content = content;
		    messageScript.yes = yes;
            messageScript.no = no;
		    messageScript.callback = callback;
            messageScript.mask = mask;
		}
        ShareQueue.InsertDialogToFront(msg, 100);
	}
    #endregion

}
