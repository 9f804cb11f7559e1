/*
 * Singleton error panel that starts hidden. Show enables the panel and its back object, and
 * OnQuitByError quits the application only while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using DevelopeCommon;

public class ErrorUI : MonoBehaviour
{
	Transform _transform;
	UIPanel _ui_panel;
	GameObject _back;

	//싱글톤
	public static ErrorUI Inst { get; protected set; }

	//Unity - Awake
	void Awake()
	{
		Inst = this;
		_transform = transform;
		_ui_panel = GetComponent<UIPanel>();
		_back = _transform.FindHierachyTmByNameEquals("back").gameObject;
	}

	//커스텀 - 소멸자
	public void OnDestroy()
	{
		Inst = null;
	}

	//Unity - Start
	void Start()
	{
		_ui_panel.enabled = false;
		_back.SetActive(false);
	}

	public void Show(string error_msg)
	{
		_ui_panel.enabled = true;
		_back.SetActive(true);
	}

	//치명적인 문제 게임 강제 종료
	public void OnQuitByError()
	{
		// Quitting is refused unless Show has enabled the panel first.
		if (_ui_panel.enabled == false)
		{
			return;
		}

		Application.Quit();
	}
}
