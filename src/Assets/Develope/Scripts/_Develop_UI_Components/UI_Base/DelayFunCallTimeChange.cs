/*
 * Keeps a pool of 100 delay nodes, built in Awake, and gives each delayed-callback request the
 * first node whose is_lock is false, set up with that slot's index, the delay, the parameter and
 * the callback. The static Inst is assigned in Awake and cleared in OnDestroy, so callers can
 * reach the pool only while this component exists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DevelopeCommon
{
	public class DelayFunCallTimeChange : MonoBehaviour
	{
		/// <summary>
		/// The pool never grows past this size.
		/// </summary>
		const int capacity = 100;
		List<DelayFunCallTimeChangeNode> delayedDelegateList = new List<DelayFunCallTimeChangeNode>();

		public static DelayFunCallTimeChange Inst { get; private set; }

		void Awake()
		{
			Inst = this;

			for (int i = 0; i < capacity; i++)
			{
				delayedDelegateList.Add(new DelayFunCallTimeChangeNode());
			}
		}

		void OnDestroy()
		{
			Inst = null;
		}

		// Start is called before the first frame update
		void Start()
		{

		}

		public void ReleaseLockAll()
		{
			for(int i = (delayedDelegateList.Count - 1); i >=0 ;i--)
			{
				delayedDelegateList[i].ReleaseLock();
			}
		}

		/// <summary>
		/// Scans for a free node in the same way as CallBack, so the first unlocked slot wins; if
		/// all 100 are locked, it logs an error and returns null.
		/// </summary>
		public DelayFunCallTimeChangeNode CallBackHero(float delay_time, DelayParam param, System.Action<DelayParam> callback)
		{
			for (int i = 0; i < delayedDelegateList.Count; i++)
			{
				if (!delayedDelegateList[i].is_lock)
				{
					delayedDelegateList[i].Set(i, delay_time, param, callback);
					return delayedDelegateList[i];
				}
			}

			Debug.LogError("DelayFunCallScale is Full");
			return null;
		}
		public DelayFunCallTimeChangeNode CallBack(float delay_time, DelayParam param, System.Action<DelayParam> callback)
		{
			for (int i = 0; i < delayedDelegateList.Count; i++)
			{
				if (!delayedDelegateList[i].is_lock)
				{
					delayedDelegateList[i].Set(i, delay_time, param, callback);
					return delayedDelegateList[i];
				}
			}

			Debug.LogError("DelayFunCallScale is Full");
			return null;
		}
	}
}
