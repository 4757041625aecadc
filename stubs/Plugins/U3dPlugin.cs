// Stand-in for the Android ad-and-billing service, Java class com.obritra.sdk.U3dPlugin.
// The game reaches it through AndroidJavaClass("com.obritra.sdk.U3dPlugin").CallStatic(name, id, a, b).
// Replies go to the "UnityCallSDK" object on a later frame than the call, never inside it.
using System.Collections.Generic;
using UnityEngine;

namespace com.obritra.sdk
{
	public class U3dPlugin
	{
		// State table for queries: id -> "state,interval,x,closeDelay".
		public static Dictionary<string, string> replies = new Dictionary<string, string>();

		// Every request the game made, as "id,a,b".
		public static List<string> requests = new List<string>();

		// Purchases and rewards answer only while this is true. Only a test's own code sets it.
		public static bool paid;

		// Ids whose "id|0" reply means a purchase or a reward was granted.
		static readonly string[] paidIds = { "1", "2", "3", "4", "5", "55", "50", "0", "56", "57" };

		class Pending
		{
			public int frame;
			public string method;
			public string arg;
		}

		static List<Pending> queue = new List<Pending>();
		static GameObject pumpObject;

		// Synchronous state query.
		public static string U3dCallIOSBackString(string id, string a, string b)
		{
			string reply;
			if (id != null && replies.TryGetValue(id, out reply) && reply != null)
			{
				return reply;
			}
			return "0";
		}

		// Asynchronous state query: answered a frame later through UnityCallSDK.ThreadGetState.
		public static string getAndRe(string id, string a, string b)
		{
			string[] fields = U3dCallIOSBackString(id, a, b).Split(',');
			string state = fields.Length > 0 && fields[0] != "" ? fields[0] : "0";
			string interval = fields.Length > 1 && fields[1] != "" ? fields[1] : "0";
			string json = "{\"id\":\"" + Escape(id) + "\",\"state\":\"" + Escape(state) + "\",\"timeInterval\":\"" + Escape(interval) + "\"}";
			Send("ThreadGetState", json);
			return "";
		}

		// A request: recorded and logged; some ids answer back through UnityCallSDK.SDKCallU3D.
		public static void U3dCallIOS(string id, string a, string b)
		{
			requests.Add(id + "," + a + "," + b);
			Debug.Log("[service] request " + id);
			if (id == "106" || id == "113")
			{
				// Interstitial shown and closed / loading ad done.
				Send("SDKCallU3D", id + "|0");
			}
			else if (id == "111")
			{
				Application.Quit();
			}
			else if (System.Array.IndexOf(paidIds, id) >= 0)
			{
				if (paid)
				{
					Send("SDKCallU3D", id + "|0");
				}
				else
				{
					Debug.Log("[service] " + id + " not paid, no reply");
				}
			}
		}

		// For tests: forgets the table, the requests, the pending replies and the paid flag.
		public static void Reset()
		{
			replies.Clear();
			requests.Clear();
			queue.Clear();
			paid = false;
		}

		static void Send(string method, string arg)
		{
			Pending p = new Pending();
			p.frame = Time.frameCount;
			p.method = method;
			p.arg = arg;
			queue.Add(p);
			if (pumpObject == null)
			{
				pumpObject = new GameObject("U3dPlugin service");
				Object.DontDestroyOnLoad(pumpObject);
				pumpObject.AddComponent<U3dPluginPump>();
			}
		}

		// Called by the pump each frame: delivers the replies queued on an earlier frame.
		internal static void DeliverDue()
		{
			int now = Time.frameCount;
			List<Pending> due = new List<Pending>();
			for (int i = 0; i < queue.Count; i++)
			{
				if (queue[i].frame < now)
				{
					due.Add(queue[i]);
				}
			}
			if (due.Count == 0)
			{
				return;
			}
			queue.RemoveAll(p => p.frame < now);
			for (int i = 0; i < due.Count; i++)
			{
				GameObject target = GameObject.Find("UnityCallSDK");
				if (target == null)
				{
					Debug.Log("[service] no UnityCallSDK object, dropped " + due[i].method + " " + due[i].arg);
					continue;
				}
				Debug.Log("[service] reply " + due[i].method + " " + due[i].arg);
				try
				{
					target.SendMessage(due[i].method, due[i].arg);
				}
				catch (System.Exception e)
				{
					// One failing reply must not drop the others of this frame.
					Debug.LogError("[service] reply failed: " + e);
				}
			}
		}

		static string Escape(string s)
		{
			if (s == null)
			{
				return "";
			}
			return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}
	}
}
