/*
 * Makes the object swell and shrink forever: iTween scales it by scales in a ping-pong loop, and
 * the tween is named so enabling or disabling this component resumes or pauses only that tween
 * among the object's iTweens.
 */
using UnityEngine;

public class SHAnimationBreath : MonoBehaviour
{
    public const string _name = "SHAnimationBreath";

    public Vector3 scales = new Vector3(1.1f, 1.1f, 1.1f);

    void Start()
    {
        iTween.ScaleBy(gameObject, iTween.Hash(
            "name", SHAnimationBreath._name,

            "x", scales.x, 
            "y", scales.y, 
            "z", scales.z,
            "easeType", "easeInOutSine",
            "loopType", "pingPong"));
    }

    /// <summary>
    /// OnEnable runs before Start, so on the first enable no tween exists yet and nothing changes.
    /// </summary>
    void OnEnable()
    {
        iTween[] tweens = gameObject.GetComponents<iTween>();

        foreach (iTween _tween in tweens) {
            if (SHAnimationBreath._name == _tween._name) {
                _tween.enabled = true;
            }
        }
    }


    void OnDisable() {
        iTween[] tweens = gameObject.GetComponents<iTween>();

        foreach (iTween _tween in tweens) {
            if (SHAnimationBreath._name == _tween._name) {
                _tween.enabled = false;
            }
        }
    }

}
