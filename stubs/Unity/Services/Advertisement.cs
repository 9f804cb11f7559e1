// Stand-in for the ad service's SDK, UnityEngine.Advertisements (not available): a rewarded ad plays for a second on
// the unscaled clock (it plays on while the game is paused) and always ends watched to the end; one ad at a time.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		const string Player = "[advertisement]";

		public static void Show(Action finished)
		{
			if (GameObject.Find(Player) != null) return;
			var player = new GameObject(Player).AddComponent<AdPlayer>();
			player.StartCoroutine(Play(player.gameObject, finished));
		}

		static IEnumerator Play(GameObject player, Action finished)
		{
			for (float time = 0f; time < 1f; time += Time.unscaledDeltaTime) yield return null;
			Object.Destroy(player);
			finished();
		}

		class AdPlayer : MonoBehaviour { }
	}
}
