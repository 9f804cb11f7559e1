/*
 * Singleton toast popup that Open fills with a title and content, optionally blocking input behind
 * it with a back collider. It hides itself after 1.5 s. The hide is a DelayFunCallTimeChange node
 * that Update advances by frame time, so it only counts down while the object is active. A new
 * Open releases the previous node so that its callback cannot hide the newer toast.
 */
using DevelopeCommon;
using UnityEngine;

public class ToastMessage : MonoBehaviour
{
	Transform _transform;
	GameObject _gameobject;
	GameObject _back_collider_go;
	UIPanel _ui_panel;
	UILabel _title;
	UILabel _content;
	float _alpha;
	DelayFunCallTimeChangeNode _delay_node;

	int _default_content_font_size = 25;
	Color _default_content_color = Color.white;

	public static ToastMessage Inst { get; private set; }
	void Awake()
	{
		Inst = this;
		_transform = transform;
		_gameobject = gameObject;
		_back_collider_go = _transform.FindHierachyTmByNameEquals("back_collider").gameObject;
		_ui_panel = GetComponent<UIPanel>();
		_title = _transform.FindHierachyTmByNameEquals("lb_title").GetComponent<UILabel>();
		_content = _transform.FindHierachyTmByNameEquals("lb_contents").GetComponent<UILabel>();

		// Starts centered and inactive until Open is called.
		_transform.localPosition = Vector3.zero;
		_gameobject.SetActive(false);
	}

	void Start()
	{
	}

	void Update()
	{
		float delta_time = Time.deltaTime;
		if (_delay_node != null)
		{
			_delay_node.Process(delta_time);
		}

		_alpha -= Time.deltaTime * 2f;
		_alpha = Mathf.Max(_alpha, 0f);
		_ui_panel.alpha = _alpha;
	}

	/// <summary>
	/// Open resets font size and color to the defaults, so this must be called after Open to take
	/// effect.
	/// </summary>
	public void SetInfo(int content_font_size, Color content_font_color)
	{
		_content.fontSize = content_font_size;
		_content.color = content_font_color;
	}

	public void Open(string title, string content, bool is_back_collider_enable = true)
	{
		if (is_back_collider_enable == true)
		{
			_back_collider_go.SetActive(true);
		}
		else
		{
			_back_collider_go.SetActive(false);
		}

		_gameobject.SetActive(true);
		_title.text = title;
		_content.text = content;
		_content.fontSize = _default_content_font_size;
		_content.color = _default_content_color;

		// Update lowers alpha by 2 per second, so it reaches 1 after one second and 0 at 1.5 s,
		// when the delayed callback deactivates the object.
		_alpha = 3f;
		_ui_panel.alpha = _alpha;

		if (_delay_node != null)
		{
			_delay_node.ReleaseLock();
			_delay_node = null;
		}

		_delay_node = DelayFunCallTimeChange.Inst.CallBack(1.5f, default(DelayParam), (p) =>
		{
			_delay_node.ReleaseLock();
			_delay_node = null;
			_gameobject.SetActive(false);
		});
	}
}
