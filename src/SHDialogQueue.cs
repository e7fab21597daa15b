/*
 * Keeps NGUI dialogs in a queue in which only the first entry is active and parented under the UI
 * anchor; the rest wait inactive. Queue instances subscribe to two static events, so any code can
 * ask for one dialog to close or for all to be cleared without holding an instance. Adding to an
 * empty queue, inserting, bringing forward and removing the front all re-show whatever now sits at
 * index 0 through PopNextDialog.
 */
using System.Collections;
using UnityEngine;

public class SHDialogQueue {
    #region delegates
    private delegate void ClearupQueueRequest();
    private delegate void CloseDialogRequest(GameObject dialog);
    
    private static event CloseDialogRequest closeEvent;
    private static event ClearupQueueRequest clearEvent;
    #endregion

    public static void SendClearUpDialogNotification() {
        if (clearEvent != null) {
            clearEvent();
        }
    }

    public static void SendDialogCloseNotification(GameObject dialog) {
        if (closeEvent != null) {
            closeEvent(dialog);
        }
    }

    /// <summary>
    /// Every constructed queue subscribes, so each event reaches every live instance, not only the
    /// shared one.
    /// </summary>
    public SHDialogQueue() {
        clearEvent += ClearUp;
        closeEvent += RemoveDialog;
    }

    ~SHDialogQueue() {
        clearEvent -= ClearUp;
        closeEvent -= RemoveDialog;
    }

    private static SHDialogQueue m_shareQueue;

    public static SHDialogQueue ShareQueue {
        get {
            if (m_shareQueue == null) {
                m_shareQueue = new SHDialogQueue();
            }
            return m_shareQueue;
        }
    }
    
    private ArrayList m_queue = new ArrayList();
    
    /// <summary>
    /// Depth is applied before queuing. The dialog starts inactive and is shown at once only if it
    /// is the sole entry; otherwise it waits for those ahead of it to be removed.
    /// </summary>
    public void AddDialog(GameObject dialog, int depth) {
        UIPanel panel = dialog.GetComponent<UIPanel>();
        if (null != panel) {
            panel.depth = depth;
        }
        
        dialog.SetActive(false);

        m_queue.Add(dialog);
        if (m_queue.Count == 1) {
            PopNextDialog(0);
        }
    }

    public void InsertDialogToFront(GameObject dialog, int depth)
    {
        UIPanel panel = dialog.GetComponent<UIPanel>();
        if (null != panel) {
            panel.depth = depth;
        }
        dialog.SetActive(false);

        // The current front is hidden and unparented but stays in the queue at index 1, so it
        // comes back when the new front is removed.
        if (m_queue.Count > 0) {
            GameObject gameObject = (GameObject)m_queue[0];
            gameObject.SetActive(false);
            gameObject.transform.parent = null;
        }

        m_queue.Insert(0, dialog);
        PopNextDialog(0);
    }

    public void BringDialogToFront(GameObject dialog) {
        int index = m_queue.IndexOf(dialog);
        // Index 0 is already the front and -1 means the dialog is not queued; both cases do
        // nothing.
        if (index > 0) {
            GameObject gameObject = (GameObject)m_queue[0];
            gameObject.SetActive(false);
            gameObject.transform.parent = null;

            m_queue.RemoveAt(index);
            m_queue.Insert(0, dialog);

            PopNextDialog(0);
        }
    }

    public void RemoveDialog(GameObject dialog) {
        int index = m_queue.IndexOf(dialog);
        if (index != -1) {
            dialog.SetActive(false);
            m_queue.RemoveAt(index);
            // Only removing the front shows the next dialog. Example: with queue A,B,C, removing A
            // shows B, while removing B leaves A shown.
            if (index == 0 && m_queue.Count > 0) {
                PopNextDialog(0);
            }
            // The dialog is destroyed whether or not it was the front, so a removed dialog cannot
            // be queued again.
            GameObject.Destroy(dialog);
        }
    }

    public void ClearUp() {
        foreach (GameObject item in m_queue) {
            if (null != item) {
                GameObject.Destroy(item);
            }
        }
        m_queue.Clear();
    }

    private void PopNextDialog(int index) {
        GameObject newDialog = (GameObject)m_queue[index];

        // The anchor is looked up by its fixed scene path each time a dialog is shown.
        GameObject anchor_root = GameObject.Find("/UI Root (2D)/Camera/Anchor");
        Transform anchor_rootTransform = (null != anchor_root) ? anchor_root.transform : null;
        if (null != anchor_rootTransform) {
            newDialog.SetActive(true);
            Transform newDialogTransfrom = newDialog.transform;

            if (anchor_rootTransform.gameObject.layer != newDialog.layer) {
                NGUITools.SetLayer(newDialog, anchor_rootTransform.gameObject.layer);
            }

            newDialogTransfrom.parent = anchor_rootTransform;
            // Scale and position are reset after reparenting, so the dialog sits at the anchor's
            // origin at unit scale whatever it had before.
            newDialogTransfrom.localScale = Vector3.one;
            newDialogTransfrom.localPosition = Vector3.zero;
        } else {
            // Without the anchor nothing can be shown, so the whole queue is destroyed instead of
            // left waiting.
            Debug.LogError("NGUI Anchor root not found!");
            ClearUp();
        }
    }
}
