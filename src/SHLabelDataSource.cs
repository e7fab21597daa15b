/*
 * Base for objects that supply label text under an id; subclasses set datasourceID and override
 * GetData, and SendNotification raises the static event so listeners can fetch data for that id
 * again.
 */
using UnityEngine;

public class SHLabelDataSource : MonoBehaviour
{
    protected string datasourceID;

    public string DatasourceID
    {
        get
        {
            return this.datasourceID;
        }
    }


    public static event DataChanged dataChangedEvent;

    public virtual string GetData()
    {
        return string.Empty;
    }

    public static void SendNotification(string datasourceID)
    {
        if (null != dataChangedEvent)
        {
            dataChangedEvent(datasourceID);
        }
    }
}
