/*
 * Drives one inventory slot prefab. The constructor finds the icon, count label, glow and touch
 * sprites by child name and hides the icon and touch. SetIcon then fills them from the "item"
 * scriptable table. The touch overlay appears only when glow is off and the count is below 1.
 */
using UnityEngine;

using DevelopeCommon;

public class ItemIcon {

	private GameObject _gameobject = null; //프리팹 gameobject

	private UISprite _item_icon = null; //아이템 ui sprite
	private UIButton _item_btn = null; //아이템 버튼
	private UILabel _item_count = null; //아이템 수량

	private UISprite _glow = null; //빛나는부분
	private UISprite _touch = null; //계속 체크부분

	
	public ItemIcon( Transform parent)
	{
		_gameobject = parent.gameObject;
		_item_icon = parent.FindHierachyTmByNameEquals("icon").GetComponent<UISprite>();
		// The sprite and the button both come from the same "icon" child, so the button's state
		// sprites below repaint that one widget.
		_item_btn = parent.FindHierachyTmByNameEquals("icon").GetComponent<UIButton>();
		_item_count = parent.FindHierachyTmByNameEquals("lb_count").GetComponent<UILabel>();
		_glow = parent.FindHierachyTmByNameEquals("glow").GetComponent<UISprite>();
		_touch = parent.FindHierachyTmByNameEquals("touch").GetComponent<UISprite>();

		_touch.enabled = false;

		this.Reset();
	}

	void Reset()
	{
		_item_icon.enabled = false;
		_touch.enabled = false;
	}

	public void SetIcon( string item_id , int count , bool glow)
	{
		// This branch returns before the item table is read, so the lookup for this id never runs
		// in that mode.
		if (MainGame.Inst.Game_Mode == GAME_MODE.INFINITE && item_id == "STIGMA_1")
		{
			//무한모험일 경우 아이템 획득하면 계속 꽝 표시되므로 안보이게 한다.
			
			_item_icon.enabled = false;
			_touch.enabled = false;
			_glow.enabled = false;
			
			_item_count.text = string.Empty;
			
			return;
		}

		_item_icon.enabled = true;

		Scriptable_Item scriptable = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
		Scriptable_Item_Element element = scriptable.GetElement(item_id);

		_glow.enabled = glow;

		_item_icon.spriteName = element.icon;

		// All four button states use the item icon, so hover, press or disable never swaps the
		// picture.
		_item_btn.normalSprite = element.icon;
		_item_btn.disabledSprite = element.icon;
		_item_btn.hoverSprite = element.icon;
		_item_btn.pressedSprite = element.icon;

		_item_count.text = count.ToString();

		// Worked cases: glow true gives touch off whatever the count; glow false with count 0
		// gives touch on; glow false with count 3 gives touch off.
		if( glow == false )
		{
			if( count < 1 )
			{
				_touch.enabled = true;
			}else{
				_touch.enabled = false;
			}
		}else{
			_touch.enabled = false;
		}
	}
}
