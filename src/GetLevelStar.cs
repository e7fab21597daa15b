/*
 * Shows a scene's earned stars as "earned/30" on a label, taken from the same object when none is
 * assigned.
 */
using UnityEngine;

public class GetLevelStar : MonoBehaviour
{
    public int sceneIndex = 0;
    public UILabel label;
    void Start()
    {
        if (null == label)
        {
            label = GetComponent<UILabel>();
        }

        if (null != label)
        {
            label.text = string.Format("{0}/{1}", SHUtility.getSceneStars(sceneIndex), 30);
        }
    }
}
