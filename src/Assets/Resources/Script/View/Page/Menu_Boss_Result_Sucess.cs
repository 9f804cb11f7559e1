using UnityEngine;

using DevelopeCommon;

public class Menu_Boss_Result_Sucess : Menu {

	public UILabel clearTime = null;
	public UILabel maxCombo = null;

	public UISprite elemental1 = null;
	public UILabel count1 = null;

	public UISprite elemental2 = null;
	public UILabel count2 = null;


	protected override void DoAwake ()
	{
		// These paths must match the prefab hierarchy under "content" exactly.
		clearTime = this.transform.Find("content/label_clear_time").gameObject.GetComponent<UILabel>();
		maxCombo = this.transform.Find("content/label_nujeok_combo").gameObject.GetComponent<UILabel>();

		elemental1 = this.transform.Find("content/sprite_reward_element1/icon").gameObject.GetComponent<UISprite>();
		count1 = this.transform.Find("content/sprite_reward_element1/Label").gameObject.GetComponent<UILabel>();

		elemental2 = this.transform.Find("content/sprite_reward_element2/icon").gameObject.GetComponent<UISprite>();
		count2 = this.transform.Find("content/sprite_reward_element2/Label").gameObject.GetComponent<UILabel>();
	}

	protected override void DoStart ()
	{

	}

	protected override void DoUpdate ()
	{
		
	}

	protected override void DoOnButtonUp(GameObject go)
	{
		// The lobby button removes the popup, fades this page out over 0.3 s, and passes
		// Delayed_GameOver with a delay argument of 1.
		if (go.name.Equals("btn_to_lobby"))
		{
			MainGame.Inst.RemovePopup();
			
			// The 0.3 s fade deactivates the page after about 0.33 s, before the one-second
			// callback time.
			Show(false, 0.3f);
			
			DelayFunCallScale.Inst.CallBack(MainGame.Inst.Delayed_GameOver, 1f);
		}
	}
}
