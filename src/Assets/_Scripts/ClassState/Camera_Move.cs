using UnityEngine;

public class Camera_Move : MonoBehaviour
{
	public static Camera_Move Inst { get; private set; }

	public float _follow_speed = 5.0f;
	public float _zoom_ratio = 0.6f;		// 줌 상태에서 영웅과의 거리 비율
	public float _size_effect_ratio = 0.8f;	// SIZE 효과 순간의 거리 비율
	public float _size_effect_time = 0.5f;

	public bool Is_PVP_Camera_Move_Completed { get; set; }

	Transform _transform;
	Transform _hero_tm;
	Vector3 _normal_offset;
	bool _is_zoom;
	float _size_effect_time_remain;

	void Awake()
	{
		Inst = this;
		_transform = transform;
		_normal_offset = _transform.position;
	}

	public void SetHeroTm_Me(Transform hero_tm)
	{
		_hero_tm = hero_tm;
	}

	public void SetCameraZoom(bool is_zoom, CAMERA_EFFECT camera_effect)
	{
		_is_zoom = is_zoom;
		if (camera_effect == CAMERA_EFFECT.NONE && _hero_tm != null)
			_transform.position = getTargetPos();
	}

	public void SetEffect(CAMERA_EFFECT camera_effect)
	{
		if (camera_effect == CAMERA_EFFECT.SIZE)
			_size_effect_time_remain = _size_effect_time;
	}

	public void SetNormalCamera()
	{
		_is_zoom = false;
		_size_effect_time_remain = 0;
		if (_hero_tm != null)
			_transform.position = getTargetPos();
	}

	void LateUpdate()
	{
		if (_hero_tm == null)
			return;

		if (_size_effect_time_remain > 0)
			_size_effect_time_remain = Mathf.Max(0, _size_effect_time_remain - Time.unscaledDeltaTime);

		_transform.position = Vector3.Lerp(_transform.position, getTargetPos(), Mathf.Min(1.0f, Time.deltaTime * _follow_speed));
	}

	Vector3 getTargetPos()
	{
		Vector3 offset = _is_zoom ? _normal_offset * _zoom_ratio : _normal_offset;
		if (_size_effect_time_remain > 0)
			offset *= Mathf.Lerp(1.0f, _size_effect_ratio, _size_effect_time_remain / _size_effect_time);

		return new Vector3(_hero_tm.position.x + offset.x, offset.y, offset.z);
	}
}
