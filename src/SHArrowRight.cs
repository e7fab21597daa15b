using UnityEngine;

/// <summary>
/// Forwards a click to the controller, which moves right when possible.
/// </summary>
public class SHArrowRight : MonoBehaviour {

    public SHArrowControlIer controller;

    void OnClick() {
        this.controller.ShitRight();
    }
}
