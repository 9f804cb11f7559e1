using System.Collections.Generic;

namespace DevelopeCommon
{
	public static class Broadcaster
	{
		static Dictionary<string, List<Call>> _dic_listener = new Dictionary<string, List<Call>>();

		public static void EnableListener(string event_name, Call listener)
		{
			List<Call> list;
			if (!_dic_listener.TryGetValue(event_name, out list))
			{
				list = new List<Call>();
				_dic_listener.Add(event_name, list);
			}

			if (!list.Contains(listener))
				list.Add(listener);
		}

		public static void EnableListener<T>(string event_name, Call listener)
		{
			EnableListener(event_name, listener);
		}

		public static void DisableListener(string event_name, Call listener)
		{
			List<Call> list;
			if (_dic_listener.TryGetValue(event_name, out list))
				list.Remove(listener);
		}

		public static void SendEvent(string event_name)
		{
			List<Call> list;
			if (!_dic_listener.TryGetValue(event_name, out list))
				return;

			// 보내는 도중에 등록/해제되어도 안전하게, 해제된 리스너는 건너뛴다
			Call[] listeners = list.ToArray();
			for (int i = 0; i < listeners.Length; i++)
			{
				if (list.Contains(listeners[i]))
					listeners[i]();
			}
		}
	}

	public static class Broadcaster<T>
	{
		static Dictionary<string, List<System.Action<T>>> _dic_listener = new Dictionary<string, List<System.Action<T>>>();

		public static void EnableListener(string event_name, System.Action<T> listener)
		{
			List<System.Action<T>> list;
			if (!_dic_listener.TryGetValue(event_name, out list))
			{
				list = new List<System.Action<T>>();
				_dic_listener.Add(event_name, list);
			}

			if (!list.Contains(listener))
				list.Add(listener);
		}

		public static void DisableListener(string event_name, System.Action<T> listener)
		{
			List<System.Action<T>> list;
			if (_dic_listener.TryGetValue(event_name, out list))
				list.Remove(listener);
		}

		public static void SendEvent(string event_name, T arg)
		{
			List<System.Action<T>> list;
			if (!_dic_listener.TryGetValue(event_name, out list))
				return;

			System.Action<T>[] listeners = list.ToArray();
			for (int i = 0; i < listeners.Length; i++)
			{
				if (list.Contains(listeners[i]))
					listeners[i](arg);
			}
		}
	}
}
