/*
 * Counts a UILabel up to value over duration seconds after a delay, writing each step as a time or
 * a currency string. Update waits out the delay, then advances the elapsed time each frame and
 * rewrites the label through UpdateLabel, which clamps to the full duration. Once the elapsed time
 * reaches duration, the next Update writes the final value, disables the component and raises
 * animationEvent. A duration of zero or less skips the count: Start writes the final value,
 * disables the component and raises the event at once.
 */
using UnityEngine;

public class SHAnimationDigital : MonoBehaviour {

    public float delay = 0.0f;
    public int value = 0;
    public int labelLength = 0;
    public float duration = 1.2f;
    public SHDigitalType type;
    public UILabel label;

    public event AnimaionDidFinished animationEvent;

    private float pastDelay;
    private float pastDuration;

    void Start()
    {
        if (null == this.label)
        {
            this.label = this.GetComponent<UILabel>();
        }

        if (0.0f >= this.duration)
        {
            if (SHDigitalType.time == this.type)
            {
                this.label.text = SHFormatter.TimeFormat(this.value);
            }
            else
            {
                this.label.text = SHFormatter.CurrencyFormat(this.value, this.labelLength);
            }
            this.enabled = false;

            if (null != this.animationEvent)
            {
                this.animationEvent(this);
            }
        }
    }

    void Update() {
        if (this.pastDuration >= this.duration){
            this.UpdateLabel();
            this.enabled = false;
            if (null != this.animationEvent){
                this.animationEvent(this);
            }
            return;
        }

        if (this.pastDelay < this.delay){
            this.pastDelay += Time.deltaTime;
            if (this.pastDelay >= this.delay){
                // The frame that ends the delay carries its overshoot into the count: delay 0.5
                // reached at 0.6 starts the count at 0.1 seconds.
                this.pastDuration += this.pastDelay - this.delay;
                this.UpdateLabel();
            }
            return;
        }
        
        this.pastDuration += Time.deltaTime;
        this.UpdateLabel();
    }

    private void UpdateLabel() {
        if(this.pastDuration > this.duration){
            this.pastDuration = this.duration;
        }
    
        // Example: value 500, 0.6 of 1.2 seconds gives 250; the product is computed in double
        // before truncating.
        int num = (int)((double)this.value * this.pastDuration / this.duration);
        if (SHDigitalType.time == this.type){
            this.label.text = SHFormatter.TimeFormat(num);
        }else{
            this.label.text = SHFormatter.CurrencyFormat(num, this.labelLength);
        }
    }
}
