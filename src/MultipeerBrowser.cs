using UnityEngine;
using U3DXT.iOS.Multipeer;

public class MultipeerBrowser : MonoBehaviour {

	public string displayName = "Browser";
	public string serviceType = "u3dxt-peer";

	void Start () {
		//use the device name from iOS if no name was supplied in the unity inspector
		if (displayName == "Browser") { displayName = SystemInfo.deviceName; } 
		// Browsers only find advertisers that use the same serviceType.
		MultipeerXT.ShowBrowser (displayName, serviceType);
	}
	
}
