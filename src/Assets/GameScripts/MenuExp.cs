/*
 * Shows the selected hero's experience as a fill gauge and a percentage label, and triggers a
 * level-up when the gauge is full. Awake stores the instance in the static Inst and caches the
 * label and gauge children. OnDestroy clears Inst again. RefreshUI reads the exp table and
 * computes the fill ratio. When the ratio reaches 1 it levels the hero up and sends the new level
 * to the PvP server, connecting first if needed. After one second it also shows a toast, resets
 * the gauge, adds stat enchant counts, saves, and asks the game server for hero info.
 */
using DevelopeCommon;
using UnityEngine;


public class MenuExp : MonoBehaviour
{
    public static MenuExp Inst { get; private set; }
    public Transform TransformRef { get; private set; }

	UILabel _lb_exp;
	UISprite _gauge_exp;

    void Awake()
    {
        Inst = this;
        TransformRef = transform;
		_lb_exp = DevCommon.FindHierachyTmByNameEquals (TransformRef, "lb_exp").GetComponent<UILabel>();
		_gauge_exp = DevCommon.FindHierachyTmByNameEquals (TransformRef, "gague").GetComponent<UISprite>();
    }

    void OnDestroy()
    {
        Inst = null;
    }

	// Use this for initialization
	void Start () {
	
	}

	public void RefreshUI(){

		Scriptable_Exp _scriptable= MainGame.Inst.GetScriptableObject ("exp") as Scriptable_Exp;
		// The table key is one above level_index, so level_index 0 reads element 1. With no
		// element the method returns and the gauge keeps its old value.
		Scriptable_Exp_Element _element = _scriptable.GetElement (SavedData.Inst._cur_selected_hero.level_index+1);//+1은 인수로 주는 레벨 -1사용으로 인한 예외처리
		if (_element == null) {

			return;
		}
		float max_exp = _element.exp;

		// max_exp is a float, so this division is in floating point. For example, exp 150 with max
		// 100 gives 1.5, which the next check clamps to 1, and the label shows 100.
		_gauge_exp.fillAmount = SavedData.Inst._cur_selected_hero.exp / max_exp;

		if (_gauge_exp.fillAmount > 1) {
			_gauge_exp.fillAmount = 1;
		}

		_lb_exp.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_expwindow_exp), _gauge_exp.fillAmount*100);

		if (_gauge_exp.fillAmount >= 1) {

			SavedData.Inst.LevelUp ();

			// These values are read after LevelUp and copied into locals, so the PvP request
			// carries the post-level-up stats even though it may be sent later from a callback.
			HeroStat _hero_stat = SavedData.Inst.GetCurSelectedHeroStat ();
			int user_index = SavedData.Inst._user_stat.user_index;
			HERO_TYPE hero_type = _hero_stat.hero_type;
			int hero_level = _hero_stat.level_index;//-1 사용제거

			// The body runs one second later and reads level_index again at that time, both for
			// the toast text (level_index + 1) and for the enchant count.
			DelayFunCallScale.Inst.CallBack(1f, new DelayParam(), param =>
			{
				ToastMessage.Inst.Open(HelperClass.GetText(ENUM_TEXT.id_text_msg_levelup_title), string.Format(HelperClass.GetText(ENUM_TEXT.id_text_msg_levelup), SavedData.Inst._cur_selected_hero.level_index + 1), true);

				_gauge_exp.fillAmount = 0;
				_lb_exp.text = "0%";

				int add = EtcGraphData.Inst.GetLevelUpStatEnchantCount(SavedData.Inst.GetCurSelectedHeroStat().level_index);
				SavedData.Inst.AddStatEnchantCount(add);

				SavedData.Inst.SaveAll();

				GameClient.Inst.ReqCurHeroInfoToServer();
			});


			// If the connect callback reports failure, no level-up request is sent.
			if (!PVPClient.Inst.Is_Pvp_Connected) {

				PVPClient.Inst.Connect (MainGame.Inst.GetServerAddr(), 14003, "sos_pvp_server", (bool ret_bool) => {

					if(ret_bool){
						PVPClient.Inst.ReqPVPLevelup(user_index, hero_type, hero_level);
					}

				});

			} else {

				PVPClient.Inst.ReqPVPLevelup(user_index, hero_type, hero_level);

			}


		}

	}

}
