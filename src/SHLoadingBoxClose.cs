/*
 * Passes an NGUI click on to its callback as SHButton.Close.
 */
using UnityEngine;

public class SHLoadingBoxClose : MonoBehaviour {
    [HideInInspector]
    public SHMessageBoxDelegate callback;

    void OnClick() {
        if (callback != null) {
            callback(SHButton.Close);
        }
    }
}
