// Stand-in for the analytics service's client: each event is logged with its values; no server.
using UnityEngine;

namespace AMAnalytics
{
	public class EventManager : MonoBehaviour
	{
		/// <summary>The live tracker, kept across level loads.</summary>
		public static EventManager Instance;

		void Awake()
		{
			if (Instance)
			{
				Destroy(gameObject);
				return;
			}
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		static void Track(string name, params object[] values) { Debug.Log("analytics: " + name + " " + string.Join(" ", values)); }

		public static void ButtonClick(string name) { Track("ButtonClick", name); }
		public static void StartLevel(string name, string mode) { Track("StartLevel", name, mode); }
		public static void LevelWin(string name, string mode) { Track("LevelWin", name, mode); }
		public static void LevelLose(string name, string mode) { Track("LevelLose", name, mode); }
		public static void GameOver(string mode) { Track("GameOver", mode); }
		public static void LootAppend(string name, int volume) { Track("LootAppend", name, volume); }
		public static void LootConsume(string name, int volume, string target) { Track("LootConsume", name, volume, target); }
		public static void InappShopButtonClick() { Track("InappShopButtonClick"); }
		public static void InappItemButtonClick(string name, string id) { Track("InappItemButtonClick", name, id); }
		public static void InappPurchaseCompleted(string id) { Track("InappPurchaseCompleted", id); }
		public static void InappPurchaseFailed(string id) { Track("InappPurchaseFailed", id); }
		public static void InappPurchaseCancelled(string id) { Track("InappPurchaseCancelled", id); }
		public static void InappPurchaseRefunded(string id) { Track("InappPurchaseRefunded", id); }
		public static void InappPurchaseRestored(bool result) { Track("InappPurchaseRestored", result); }
	}
}
