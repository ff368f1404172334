using UnityEngine;
using U3DXT.iOS.Multipeer;

public class MultipeerAdvertiser : MonoBehaviour {

	public string displayName = "Advertiser";
	public string serviceType = "u3dxt-peer";

	void Start () {
		//use the device name from iOS if no name was supplied in the unity inspector
		if (displayName == "Advertiser") { displayName = SystemInfo.deviceName; } 
		MultipeerXT.StartAdvertiserAssistant (displayName, serviceType);
	}
	
}
