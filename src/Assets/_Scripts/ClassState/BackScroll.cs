using UnityEngine;

public class BackScroll : MonoBehaviour
{
	Transform _transform;
	Transform _target_tm;

	void Awake()
	{
		_transform = transform;
	}

	public void SetTargetTm(Transform target_tm)
	{
		_target_tm = target_tm;
	}

	// 현재 맵의 배경(background_1 ~ 6)만 켠다
	public void ChangeTexture()
	{
		string back_name = string.Format("background_{0}", StaticClass_InGame.MAP_INDEX + 1);
		for (int i = 0; i < _transform.childCount; i++)
		{
			Transform child = _transform.GetChild(i);
			if (child.name.StartsWith("background_"))
				child.gameObject.SetActive(child.name.Equals(back_name));
		}
	}

	void LateUpdate()
	{
		if (_target_tm == null)
			return;

		Vector3 pos = _transform.position;
		pos.x = _target_tm.position.x;
		_transform.position = pos;
	}
}
