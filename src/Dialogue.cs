/*
 * Shows a single modal popup reached through the static Inst, which the last Awake sets. Awake
 * finds the title, content label and three buttons by name, sends every child button click to
 * OnButtonUp, and starts hidden. Open shows either an OK button or a yes/no pair, restores default
 * content style and button labels, stores the callback and fades the panel in. A click fades the
 * panel out and deactivates it, tells MainGame to remove a popup, and passes true for ok or yes
 * and false for no.
 */
using DevelopeCommon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dialogue : MonoBehaviour
{
	Transform _transform;
	GameObject _gameobject;
	UIPanel _ui_panel;
	UILabel _title;
	UILabel _content;
	UIButton _btn_ok;
	UIButton _btn_yes;
	UIButton _btn_no;
	System.Action<bool> _call_back;
	float _alpha;

	/// <summary>
	/// Reapplied on every Open, so a style set through SetInfo lasts only for the current dialogue.
	/// </summary>
	int _default_content_font_size = 25;
	Color _default_content_color = Color.white;

	public static Dialogue Inst { get; private set; }
	void Awake()
	{
		Inst = this;
		_transform = transform;
		_gameobject = gameObject;
		_ui_panel = GetComponent<UIPanel>();
		_title = _transform.FindHierachyTmByNameEquals("lb_title").GetComponent<UILabel>();
		_content = _transform.FindHierachyTmByNameEquals("lb_contents").GetComponent<UILabel>();
		_btn_ok = _transform.FindHierachyTmByNameEquals("btn_ok").GetComponent<UIButton>();
		_btn_yes = _transform.FindHierachyTmByNameEquals("btn_yes").GetComponent<UIButton>();
		_btn_no = _transform.FindHierachyTmByNameEquals("btn_no").GetComponent<UIButton>();

		foreach (var ele in _transform.GetComponentsInChildren<UIButton>())
		{
			// Any child button not named ok, yes or no still closes the dialogue but never invokes
			// the callback.
			UIEventListener.Get(ele.gameObject).onClick = OnButtonUp;
		}

		_gameobject.SetActive(false);
	}

	void OnButtonUp(GameObject go)
	{
		// The fade-out starts before the callback runs, so a callback that calls Open again
		// cancels it through StopAllCoroutines and the new dialogue stays active.
		close();

		if (go.name.Equals("btn_ok"))
		{
			MainGame.Inst.RemovePopup();
			_call_back(true);
		}

		if (go.name.Equals("btn_yes"))
		{
			MainGame.Inst.RemovePopup();
			_call_back(true);
		}

		if (go.name.Equals("btn_no"))
		{
			MainGame.Inst.RemovePopup();
			_call_back(false);
		}
	}

	public void Open(string title, string content, DIALOGUE_TYPE dialogue_type, System.Action<bool> call_back, string ok_btn_str = "", string yes_btn_str = "", string no_btn_str = "")
	{
		_gameobject.SetActive(true);
		_ui_panel.alpha = _alpha;
		_title.text = title;
		_content.text = content;
		_content.fontSize = _default_content_font_size;
		_content.color = _default_content_color;

		//버튼 세팅
		_btn_ok.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "ok";
		// Labels go back to their defaults on every open. Custom text replaces them only when a
		// non-empty string is passed.
		_btn_yes.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "yes";
		_btn_no.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "no";

		if (dialogue_type == DIALOGUE_TYPE.OK)
		{
			_btn_ok.gameObject.SetActive(true);
			_btn_yes.gameObject.SetActive(false);
			_btn_no.gameObject.SetActive(false);

			if (ok_btn_str != string.Empty)
			{
				_btn_ok.transform.Find("Label").gameObject.GetComponent<UILabel>().text = ok_btn_str;
			}
		}
		else if (dialogue_type == DIALOGUE_TYPE.YES_NO)
		{
			_btn_ok.gameObject.SetActive(false);
			_btn_yes.gameObject.SetActive(true);
			_btn_no.gameObject.SetActive(true);

			if (yes_btn_str != string.Empty)
			{
				_btn_yes.transform.Find("Label").gameObject.GetComponent<UILabel>().text = yes_btn_str;
			}

			if (no_btn_str != string.Empty)
			{
				_btn_no.transform.Find("Label").gameObject.GetComponent<UILabel>().text = no_btn_str;
			}
		}

		_call_back = call_back;

		_alpha = 0f;
		_ui_panel.alpha = _alpha;
		// Cancels a fade-in or fade-out still running, so reopening during a close does not get
		// deactivated.
		StopAllCoroutines();
		StartCoroutine(Coroutine_Open());
	}

	IEnumerator Coroutine_Open()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			// At 5 alpha per second a full fade takes 0.2 seconds, about 12 frames at 60 fps.
			_alpha += Time.deltaTime * 5f;
			_alpha = Mathf.Min(_alpha, 1f);
			_ui_panel.alpha = _alpha;

			if (_alpha >= 1f)
			{
				yield break;
			}
		}
	}

	/// <summary>
	/// Open resets the content style, so this only takes effect when called after Open.
	/// </summary>
	public void SetInfo(int content_font_size, Color content_font_color)
	{
		_content.fontSize = content_font_size;
		_content.color = content_font_color;
	}

	void close()
	{
		StartCoroutine(Coroutine_Stop());
	}

	IEnumerator Coroutine_Stop()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			_alpha -= Time.deltaTime * 5f;
			_alpha = Mathf.Max(_alpha, 0f);
			_ui_panel.alpha = _alpha;

			if (_alpha <= 0f)
			{
				_gameobject.SetActive(false);
				yield break;
			}
		}
	}

	void Start()
	{
	}
}
