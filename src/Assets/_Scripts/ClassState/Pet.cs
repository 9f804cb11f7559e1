using UnityEngine;

public class Pet : MonoBehaviour
{
	public Transform TransformRef { get; private set; }

	public Vector3 _offset = new Vector3(-1.5f, 2.0f, 0.5f);	// 영웅 뒤쪽 위
	public float _follow_speed = 3.0f;

	Transform _target_tm;

	void Awake()
	{
		TransformRef = transform;
	}

	public void SetTargetTm(Transform target_tm)
	{
		_target_tm = target_tm;
		if (_target_tm != null)
			TransformRef.position = getFollowPos();
	}

	void Update()
	{
		if (_target_tm == null)
			return;

		TransformRef.position = Vector3.Lerp(TransformRef.position, getFollowPos(), Mathf.Min(1.0f, Time.deltaTime * _follow_speed));
		TransformRef.forward = _target_tm.forward;
	}

	Vector3 getFollowPos()
	{
		float dir = _target_tm.forward.x < 0 ? -1.0f : 1.0f;
		return _target_tm.position + new Vector3(_offset.x * dir, _offset.y, _offset.z);
	}
}
