// Part of the stand-in for the Android ad-and-billing service (com.obritra.sdk.U3dPlugin):
// the hidden behaviour whose Update hands the service's queued replies to the game on a later frame.
using UnityEngine;

namespace com.obritra.sdk
{
	internal class U3dPluginPump : MonoBehaviour
	{
		void Update()
		{
			U3dPlugin.DeliverDue();
		}
	}
}
