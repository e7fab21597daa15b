using UnityEngine;

/// <summary>
/// Attaching this script to a UILabel will make it animate its text as if someone was typing it.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class SHTypewriterEffect : MonoBehaviour
{
    /// <summary>
    /// Number of characters to print in one second.
    /// </summary>

    public int charsPerSecond = 40;
    public float startDelay = 0;

    /// <summary>
    /// Sound to play every time a character gets revealed.
    /// </summary>

    public AudioClip typeSound;

    // Cached values.
    UILabel mLabel;
    /// <summary>
    /// The full text is read from the label on the first typing frame; mOffset is how much of it is
    /// shown.
    /// </summary>
    string mText;
    int mOffset = 0;
    float mNextChar = 0f;

    void OnEnable()
    {
        // Look for the label
        mLabel = GetComponent<UILabel>();

        // Fade out the texts
        mLabel.enabled = false;

        // Forget what we were doing
        mLabel = null;
    }

    void Start()
    {
    }

    public void FinishTypewriter() {
        // Needs Update to have run once, since mLabel and mText are only set there.
        mLabel.text = mText;
        mOffset = mText.Length;
        Destroy(this);
    }

    /// <summary>
    /// Fill the label with characters over time.
    /// </summary>

    void Update() {
        if (startDelay > 0) {
            startDelay -= Time.deltaTime;
            return;
        }
        if (mLabel == null)
        {
            // Remember the original label text
            mLabel = GetComponent<UILabel>();

            // Fade in the texts
            mLabel.enabled = true;

            // Make the label symbol free
            mLabel.symbolStyle = UIFont.SymbolStyle.None;
            // Read once: after a disable and enable the label holds only the typed part.
            if (mText == null) mText = mLabel.text;
        }

        if (mOffset < mText.Length)
        {
            if (mNextChar <= Time.time)
            {
                // Forced to at least 1, so the delay below never divides by zero.
                charsPerSecond = Mathf.Max(1, charsPerSecond);

                // Periods are longer pauses than other punctuation
                float delay = 1f / charsPerSecond;

                char ch = mText[mOffset];

                // Punctuation and spaces, both Western and full-width, pause four times longer.
                // Example: at 40 characters per second that is 0.1 seconds instead of 0.025.
                if (ch == '.' ||
                    ch == ',' ||
                    ch == '!' ||
                    ch == '?' ||
                    ch == ' ')
                        delay *= 4f;
                else if (ch == '。' || ch == '？' || ch == '！' || ch == '，')
                    delay *= 4f;

                // mOffset moves forward as part of this Substring call.
                string text = mText.Substring(0, mOffset += 1);

                // Don't allow it to end with an incomplete encoding symbol
                if (ch == '[')
                {
                    // Search the rest of the label's text
                    for (int i = 0; i < 20 && mOffset < mText.Length; ++i)
                    {
                        text = mText.Substring(0, mOffset += 1);
                        int closingIndex = text.IndexOf(']', mOffset - 1);
                        if (closingIndex != -1) break;
                    }
                }
                else if (ch == '\\' && mOffset < mText.Length) {
                    // A backslash is shown together with the next character.
                    text = mText.Substring(0, mOffset += 1);
                }



                mLabel.text = text;
                if (typeSound != null) {
                    NGUITools.PlaySound(typeSound);
                }
                mNextChar = Time.time + delay;
            }
        }
        else
        {
            // When all the text is shown the component removes itself.
            Destroy(this);
        }
    }
}
