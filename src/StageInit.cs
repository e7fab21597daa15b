using UnityEngine;


public class StageInit : MonoBehaviour {
    public bool forTest = false;

    void Awake() {
	    //if for test mode, need init archive data for test 
	    if (forTest)
	    {
		    // This is in Awake so archive data is ready before any Start runs.
		    SHUtility.initArchiveData();
	    }
    }

	// Use this for initialization
	void Start () {
        //if back from selectlevel page
        int controlStageType = SHDataShare.Instance.controlStageType;

        switch (controlStageType)
        {
	        case 1:
		        SHUtility.PopSelectLevelDlg();
		        // Reset so the dialog reopens only once.
		        SHDataShare.Instance.controlStageType = 0;
		        break;
	        default:
		        break;
        }
    }
}
