/*
 * Pulses a widget by moving its alpha one unit per second between 1 and 0.1, first downwards;
 * without any UIWidget the component disables itself.
 */
using UnityEngine;

public class SHBlink : MonoBehaviour
{
    public UIWidget wiget;

    int forwards = -1;
	// Use this for initialization
	void Start () {
        if (null == this.wiget)
        {
            this.wiget = this.GetComponent<UIWidget>();
        }
        
        if(null == this.wiget)
        {
            this.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (null == this.wiget)
        {
            return;
        }

        this.wiget.alpha = this.wiget.alpha + forwards * Time.deltaTime;
        if (this.wiget.alpha >= 1)
        {
            forwards = -1;
        }
        else if(this.wiget.alpha <= 0.1f)
        {
            forwards = 1;
        }
	}
}
