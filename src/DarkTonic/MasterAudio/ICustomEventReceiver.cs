/*
 * Declares what a custom event receiver must do: accept named events with an origin point, report
 * its subscriptions, register and unregister itself, and list its event groups.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
	public interface ICustomEventReceiver
	{
		void CheckForIllegalCustomEvents();
		void ReceiveEvent(string customEventName, Vector3 originPoint);
		bool SubscribesToEvent(string customEventName);
		void RegisterReceiver();
		void UnregisterReceiver();
		IList<AudioEventGroup> GetAllEvents();
	}
}
