/*
 * On tap, zeroes Score's noti value and saves it to the device.
 */
using UnityEngine;

public class btnActivateNotifications : MonoBehaviour
{
	void OnTap ()
	{
	Score.Instance.noti = 0;
	Score.Instance.saveOnDevice();
	}
}
