/*
 * Keeps debuff icons placed over characters' heads on screen. SetDebuffUITransform must run first:
 * it takes the "debuff" child under the given object as the template and disables it. GetAvailable
 * clones that template under the same parent on every call and binds the clone to a head
 * transform. Each frame, Update projects every bound head through Camera.main to screen space. It
 * adds the horizontal pixel offset and converts the point back through MainGame's NGUI camera to
 * place the icon.
 */
using UnityEngine;
using System.Collections.Generic;

using DevelopeCommon;

/// <summary>
/// Holds one debuff icon sprite, the head transform it follows and its two offsets, which start at
/// zero.
/// </summary>
public class DebuffUIObj
{
    private UISprite _sprite;
    private Transform _head_transform;
    private Transform _debuff_transform;

    /// <summary>
    /// The vertical offset is in world units above the head, while the X offset is added in screen
    /// pixels after projection.
    /// </summary>
    private float _offset;
    private float _offset_x;

    public DebuffUIObj(bool is_using, UISprite sprite, Transform head_transform)
    {
        _sprite = (new System.WeakReference(sprite)).Target as UISprite;
        _head_transform = (new System.WeakReference(head_transform)).Target as Transform;
        _debuff_transform = (new System.WeakReference(_sprite.transform)).Target as Transform;

        _offset = 0;
        _offset_x = 0;
    }

    public float DebuffUI_Offset
    {
        get { return _offset; }
        set { _offset = value; }
    }
     
    public float DebuffUI_Offset_X
    {
        get { return _offset_x; }
        set { _offset_x = value; }
    }
   
    public Transform Head_Transform
    {
        get { return _head_transform; }
        set { _head_transform = value; }
    }

    public Transform Debuff_Transform
    {
        get { return _debuff_transform; }
        set { _debuff_transform = value; }
    }

    public void SetDebuffActive(bool is_active)
    {
        // The sprite is null-checked only here; SetDebuffSprite assumes it exists.
        if (_sprite != null)
            _sprite.enabled = is_active;
    }

    public void SetDebuffSprite(string name)
    {
        _sprite.spriteName = name;
    }


}

public class DebuffUI : MonoBehaviour
{
    public static DebuffUI Inst;

    private Transform _debuff_ui_transform;
    private UISprite _origin_debuff_ui;
    private List<DebuffUIObj> _list_debuff_ui_obj = new List<DebuffUIObj>();

    void Awake()
    {
        Inst = this;
    }

    public void SetDebuffUITransform(GameObject debuff_ui_go)
    {
        _debuff_ui_transform = debuff_ui_go.transform;
        UISprite debuff_sprite = DevCommon.GetChild(_debuff_ui_transform, "debuff").GetComponent<UISprite>();
        _origin_debuff_ui = debuff_sprite;
        _origin_debuff_ui.enabled = false;
    }

	public DebuffUIObj GetAvailable(Transform head_transform)
    {
        // No pooled entry is searched, so each call creates and registers a new icon.
        DebuffUIObj avl_debuff_ui = null;
        if (avl_debuff_ui == null)
        {
            avl_debuff_ui = createDebuffUI();
        }

        avl_debuff_ui.Head_Transform = (new System.WeakReference(head_transform)).Target as Transform;
        return avl_debuff_ui;
    }

    private DebuffUIObj createDebuffUI()
    {
        // The clone is parented under the object given to SetDebuffUITransform and reset to a
        // local zero position and unit scale.
        UISprite debuff_ui = DevCommon.InstantiateFromMemory<UISprite>(_origin_debuff_ui, "debuff_inst", Vector3.zero, Quaternion.identity, _debuff_ui_transform);
        debuff_ui.transform.localPosition = Vector3.zero;
        debuff_ui.transform.localScale = Vector3.one;

        DebuffUIObj debuff_ui_obj = new DebuffUIObj(false, debuff_ui, null);
        _list_debuff_ui_obj.Add(debuff_ui_obj);

        return debuff_ui_obj;
    }

    void Update()
    {
        for (int i = 0; i < _list_debuff_ui_obj.Count; ++i)
        {
            var debuff_ui_obj = _list_debuff_ui_obj[i];

            // Icons with no head bound are skipped and keep their last position.
            if (debuff_ui_obj.Head_Transform == null)
            {
                continue;
            }

            // Example: a head at world height 2 with offset 1.5 projects the point at height 3.5.
            // If that lands at screen (400,300), an X offset of 20 gives (420,300), and z is set
            // to 0 before converting back through the NGUI camera.
            Vector3 temp_pos = Camera.main.WorldToScreenPoint(debuff_ui_obj.Head_Transform.position + Vector3.up * debuff_ui_obj.DebuffUI_Offset) + new Vector3(debuff_ui_obj.DebuffUI_Offset_X, 0f, 0f);
            debuff_ui_obj.Debuff_Transform.position = MainGame.Inst.NguiCameera.ScreenToWorldPoint(new Vector3(temp_pos.x, temp_pos.y, 0));
        }
    }
}
