namespace DevelopeCommon
{
	// 주인이 Process 로 시간을 흘려주고, 다 쓰면 ReleaseLock 으로 풀에 돌려준다
	public class DelayFunCallTimeChangeNode
	{
		public bool is_lock;

		float _remain_time;
		DelayParam _param;
		System.Action<DelayParam> _callback;

		public void Set(int index, float delay_time, DelayParam param, System.Action<DelayParam> callback)
		{
			is_lock = true;
			_remain_time = delay_time;
			_param = param;
			_callback = callback;
		}

		public void Process(float delta_time)
		{
			if (!is_lock || _callback == null)
				return;

			_remain_time -= delta_time;
			if (_remain_time > 0f)
				return;

			System.Action<DelayParam> callback = _callback;
			_callback = null;
			callback(_param);
		}

		public void ReleaseLock()
		{
			is_lock = false;
			_param = null;
			_callback = null;
		}
	}
}
