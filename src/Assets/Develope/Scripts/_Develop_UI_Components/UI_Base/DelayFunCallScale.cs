using System.Collections.Generic;
using UnityEngine;

namespace DevelopeCommon
{
	// Time.deltaTime 으로 흐르는 지연 호출 (timeScale 0 이면 멈춘다)
	public class DelayFunCallScale : MonoBehaviour
	{
		class Node
		{
			public float call_time;
			public DelayParam param;
			public System.Action<DelayParam> callback;
		}

		List<Node> _list_node = new List<Node>();	// call_time 순서
		float _time_accum = 0f;

		public static DelayFunCallScale Inst { get; private set; }

		void Awake()
		{
			Inst = this;
		}

		void OnDestroy()
		{
			Inst = null;
		}

		void Update()
		{
			_time_accum += Time.deltaTime;

			while (_list_node.Count > 0 && _list_node[0].call_time <= _time_accum)
			{
				Node node = _list_node[0];
				_list_node.RemoveAt(0);
				node.callback(node.param);
			}
		}

		public void CallBack(float delay_time, DelayParam param, System.Action<DelayParam> callback)
		{
			Node node = new Node();
			node.call_time = _time_accum + delay_time;
			node.param = param;
			node.callback = callback;

			int index = _list_node.Count;
			while (index > 0 && _list_node[index - 1].call_time > node.call_time)
			{
				index--;
			}
			_list_node.Insert(index, node);
		}

		public void CallBack(System.Action<DelayParam> callback, float delay_time)
		{
			CallBack(delay_time, null, callback);
		}

		public void CallBack(float delay_time, System.Action<DelayParam> callback)
		{
			CallBack(delay_time, null, callback);
		}

		public void Cancel(System.Action<DelayParam> callback)
		{
			_list_node.RemoveAll(node => node.callback == callback);
		}

		public void ClearAll()
		{
			_list_node.Clear();
		}
	}
}
