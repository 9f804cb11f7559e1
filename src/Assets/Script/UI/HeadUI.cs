/*
 * Pools on-screen head widgets (hp, damage, nickname, status) that follow characters.
 * SetHeadUITransform clears the pool, adds the "gauge" child as the first free entry and keeps
 * that sprite as the template for clones. GetAvailable takes the first entry not in use or clones
 * a new one; hp widgets are cloned only for boss or semiboss heads, so otherwise it can return
 * null. Each frame, Update moves every bound entry over its head through Camera.main and the NGUI
 * camera. Recycle and RecycleAll free entries but keep their head binding, so Update keeps moving
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

using DevelopeCommon;

/// <summary>
/// Wraps one pooled gauge sprite, its "back" child sprite and its "label_3d" label with that
/// label's alpha and scale tweens; all of these must exist.
/// </summary>
public class HeadUIObj
{
    public HeadUI_Type type;
    /// <summary>
    /// This is the pool's free flag: GetAvailable reuses only entries where it is false.
    /// </summary>
    private bool _is_using;
    public bool Is_Using
    {
        get { return _is_using; }
        set { _is_using = value; }
    }

    private UISprite _sprite;
    private UISprite _sprite_back;
    private UILabel _label;
    public UILabel Label
    {
        get { return _label; }
        set { _label = value; }
    }

    private Transform _head_transform;
    public Transform Head_Transform
    {
        get { return _head_transform; }
        set { _head_transform = value; }
    }

    private Transform _label_transform;
    /// <summary>
    /// This holds the gauge sprite's transform, not the label's, and it is what Update positions.
    /// </summary>
    public Transform Label_Transform
    {
        get { return _label_transform; }
        set { _label_transform = value; }
    }

    private TweenAlpha _tween_alpha;
    private TweenScale _tween_scale;

    private float _offset;
    private int _depth_sprite;
    private int _depth_sprite_back;
    private int _depth_label;

    public HeadUIObj(bool is_using, UISprite sprite, Transform head_transform)
    {
        _is_using = is_using;
        _sprite = (new System.WeakReference(sprite)).Target as UISprite;
        _sprite_back = (new System.WeakReference(DevCommon.GetChild(_sprite.transform, "back").GetComponent<UISprite>())).Target as UISprite;
        _label = (new System.WeakReference(DevCommon.GetChild(_sprite.transform, "label_3d").GetComponent<UILabel>())).Target as UILabel;
        _tween_alpha = (new System.WeakReference(_label.GetComponent<TweenAlpha>())).Target as TweenAlpha;
        _tween_scale = (new System.WeakReference(_label.GetComponent<TweenScale>())).Target as TweenScale;

        _head_transform = (new System.WeakReference(head_transform)).Target as Transform;
        _label_transform = (new System.WeakReference(_sprite.transform)).Target as Transform;

        _offset = 0;
        _depth_sprite = 0;
        _depth_sprite_back = 1;
        _depth_label = 0;
    }

    public bool IsUsing()
    {
        return Is_Using;
    }

    public float HeadUI_Offset
    {
        get { return _offset; }
        set { _offset = value; }
    }

    public bool IsLabelVisible()
    {
        return _label.enabled;
    }

    public void SetLabelVisible(bool visible)
    {
        if (visible)
            _label.enabled = true;
        else
            _label.enabled = false;

    }

    public void SetText(string str, HeadUI_Type type)
    {
        _label.text = str;
        // Only the nickname type turns the sprite and label GameObjects back on if the sprite's
        // object is inactive; other types just set the text.
        if (null != _sprite.transform && type==HeadUI_Type.nickname)
        {
            if (!_sprite.gameObject.activeSelf)
            {
                _sprite.gameObject.SetActive(true);
                _label.gameObject.SetActive(true);
            }
        }
    }

    public void SetLabelActive(bool is_active)
    {
        if (_label != null){
            _label.enabled = is_active;
        }
    }

    public void SetGaugeActive(bool is_active)
    {
        if (_sprite != null)
        {
            // The back sprite is switched together with the gauge.
            _sprite.enabled = is_active;
            _sprite_back.enabled = is_active;
        }
    }

    /// <summary>
    /// Sets how much of the gauge sprite is filled, for example 0.5 for half.
    /// </summary>
    public void SetFillAmount(float fill_amount)
    {
        _sprite.fillAmount = fill_amount;
    }

    public void SetAddedDepth(int added_depth)
    {
    }

    public void SetFontSize(int font_size)
    {
        _label.fontSize = font_size;
    }

    public void Fadeout()
    {
        // Each tween is rewound before playing, so repeated calls restart the fade and scale from
        // the start.
        _tween_alpha.ResetToBeginning();
        _tween_alpha.PlayForward();

        _tween_scale.ResetToBeginning();
        _tween_scale.PlayForward();
    }

    /// <summary>
    /// Frees the entry and hides its label and gauge, but keeps Head_Transform.
    /// </summary>
    public void Recycle()
    {
        Is_Using = false;
        SetLabelActive(false);
        SetGaugeActive(false);
    }
}

public class HeadUI : MonoBehaviour
{
    public static HeadUI Inst;
    public const int DEFAULT_FONT_SIZE = 20;
    public const int BOSS_DAMAGE_FONT_SIZE = 100;
    public const int CRITICAL_DAMAGE_FONT_SIZE = 90;
    public const int MONSTER_DAMAGE_FONT_SIZE = 50;

    private Transform _head_ui_transform;
    private UISprite _origin_head_ui;
    private List<HeadUIObj> _list_head_ui_obj = new List<HeadUIObj>();

    void Awake()
    {
        Inst = this;
    }

    public void SetHeadUITransform(GameObject head_ui_go)
    {
        // Entries from an earlier call are dropped from the list; their GameObjects are not
        // destroyed here.
        _list_head_ui_obj.Clear();
        _head_ui_transform = head_ui_go.transform;
        UISprite sprite_tmp = DevCommon.GetChild(_head_ui_transform, "gauge").GetComponent<UISprite>();
        HeadUIObj headuiobjtemp = new HeadUIObj(false, sprite_tmp, null);
        // The template entry itself is recycled into the pool, so the first GetAvailable call
        // reuses the template sprite before any clone is made.
        headuiobjtemp.Recycle();
        _list_head_ui_obj.Add(headuiobjtemp);
        _origin_head_ui = sprite_tmp;
        _origin_head_ui.enabled = false;
    }

    void Update()
    {
        for (int i = 0; i < _list_head_ui_obj.Count; ++i)
        {
            var head_ui_obj = _list_head_ui_obj[i];

            if (head_ui_obj.Head_Transform == null)
            {
                continue;
            }

            // Unlike the debuff icons, there is no horizontal offset, only the upward world
            // offset.
            Vector3 temp_pos = Camera.main.WorldToScreenPoint(head_ui_obj.Head_Transform.position + Vector3.up * head_ui_obj.HeadUI_Offset);
            head_ui_obj.Label_Transform.position = MainGame.Inst.NguiCameera.ScreenToWorldPoint(new Vector3(temp_pos.x, temp_pos.y, 0));
        }
    }

    public HeadUIObj GetAvailable(Transform head_transform, HeadUI_Type type)
    {
        HeadUIObj avl_head_ui = null;
        // A linear scan where the first free entry wins.
        for (int i = 0, icount = _list_head_ui_obj.Count; i < icount; ++i)
        {
            if (!_list_head_ui_obj[i].Is_Using)
            {
                avl_head_ui = _list_head_ui_obj[i];
                break;
            }
        }

        if (avl_head_ui == null)
        {
            if (type == HeadUI_Type.hp)
            {
                // When no free entry exists, an hp widget is created only for heads on the boss or
                // semiboss layer. For any other head the result is null, but a free entry is
                // reused for hp regardless of layer.
                if (head_transform.gameObject.layer == LayerMask.NameToLayer("boss") || head_transform.gameObject.layer == LayerMask.NameToLayer("semiboss"))
                {
                    avl_head_ui = createHeadUI(type);
                }
            }
            else
            {
                avl_head_ui = createHeadUI(type);
            }
        }


        if (avl_head_ui != null)
        {
            avl_head_ui.type = type;
            avl_head_ui.Head_Transform = (new System.WeakReference(head_transform)).Target as Transform;
            avl_head_ui.Is_Using = true;
            avl_head_ui.Label.enabled = true;
            // With an empty string and the nickname type, SetText also turns the hidden sprite and
            // label objects back on.
            avl_head_ui.SetText(string.Empty, type);
            avl_head_ui.SetGaugeActive(false);
            avl_head_ui.SetAddedDepth(0);
        }
        return avl_head_ui;
    }

    private HeadUIObj createHeadUI(HeadUI_Type type)
    {
        UISprite head_ui = DevCommon.InstantiateFromMemory<UISprite>(_origin_head_ui, "gauge_inst", Vector3.zero, Quaternion.identity, _head_ui_transform);


        // Names the clone by its type; any other type keeps the name gauge_inst.
        if (type == HeadUI_Type.hp)
           head_ui.gameObject.name = "gauge_inst_hp";
        else if (type == HeadUI_Type.damage)
           head_ui.gameObject.name = "gauge_inst_damage";
        else if (type == HeadUI_Type.nickname)
           head_ui.gameObject.name = "gauge_inst_nickname";
        else if (type == HeadUI_Type.status)
           head_ui.gameObject.name = "gauge_inst_status";


        head_ui.transform.localPosition = Vector3.zero;
        head_ui.transform.localScale = Vector3.one;

        // New entries start not in use; GetAvailable marks them in use after binding.
        HeadUIObj head_ui_obj = new HeadUIObj(false, head_ui, null);
        _list_head_ui_obj.Add(head_ui_obj);

        return head_ui_obj;
    }

    public void RecycleAll()
    {
        for (int i = 0, icount = _list_head_ui_obj.Count; i < icount; ++i)
        {
            var head_ui_obj = _list_head_ui_obj[i];
            head_ui_obj.Recycle();
        }
    }
}
