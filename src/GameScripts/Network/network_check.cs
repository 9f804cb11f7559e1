/*
 * Keeps the child sprite named "Sprite" in step with the device's reachability. It shows wifi_off
 * when there is no connection, wifi_on for a local network and data_on for a carrier network.
 * Start sets the sprite once and records the time. Update checks again only after more than 1.5
 * seconds have passed.
 */
using UnityEngine;

public class network_check : MonoBehaviour
{
	UISprite network_icon;
	NetworkReachability network;

	float check_time;

	// Use this for initialization
	void Start ()
	{
		network_icon = transform.Find ("Sprite").GetComponent<UISprite> ();

		switch (Application.internetReachability) {


		case NetworkReachability.NotReachable:
			network_icon.spriteName = "wifi_off";
			break;

		case NetworkReachability.ReachableViaLocalAreaNetwork:
			network_icon.spriteName = "wifi_on";
			break;

		case NetworkReachability.ReachableViaCarrierDataNetwork:
			network_icon.spriteName = "data_on";
			break;

		}

		check_time = Time.time;

	
	}
	
	// Update is called once per frame
	void Update ()
	{

		// For example, a check at 10.0 s means the next one happens on the first frame after 11.5
		// s. The timer restarts from that frame's time.
		if (check_time + 1.5f < Time.time) {

			switch (Application.internetReachability) {


			case NetworkReachability.NotReachable:
				network_icon.spriteName = "wifi_off";
				break;

			case NetworkReachability.ReachableViaLocalAreaNetwork:
				network_icon.spriteName = "wifi_on";
				break;

			case NetworkReachability.ReachableViaCarrierDataNetwork:
				network_icon.spriteName = "data_on";
				break;

			}

			check_time = Time.time;
		}
	
	}
}
