/*
 * Forwards a click to the controller, which moves left when possible.
 */
using UnityEngine;

public class SHArrowLeft : MonoBehaviour {

    public SHArrowControlIer controller;

    void OnClick() {
        this.controller.ShitLeft();
    }
}
