/*
 * Fills a label from SHLabelDataSource.GetData() and refreshes it whenever the static
 * dataChangedEvent fires while enabled.
 */
using UnityEngine;

public class SHUpldateLabel : MonoBehaviour
{
    public UILabel label;
    public SHLabelDataSource dataSource;

    // Use this for initialization; Awake, so OnEnable already has the data source.
    void Awake()
    {
        if (null == label) {
            label = GetComponent<UILabel>();    
        }

        if (null == dataSource) {
            dataSource = GetComponent<SHLabelDataSource>();
        }
    }

    void OnEnable() {
        // Without a data source, the label is neither filled nor subscribed.
        if (null != dataSource) {
            UpdateLabelData();
            SHLabelDataSource.dataChangedEvent += DataChangedCallback;
        }
    }

    void OnDisable() {
        if (null != dataSource) {
            SHLabelDataSource.dataChangedEvent -= DataChangedCallback;
        }
    }

    /// <summary>
    /// The data source ID is ignored, so any source's change refreshes this label.
    /// </summary>
    void DataChangedCallback(string datasourceID) {
        UpdateLabelData();
    }

    void UpdateLabelData() {
        if (null != label && null != dataSource) {
            label.text = dataSource.GetData();
        }
    }
}
