/*
 * Shows a chain of up to five key icons and checks the player's skill presses against it in order.
 * Awake wraps the children combo_<index> for 1 to 5 as ComboElements and finds the time gauge and
 * the combo panel tween. SetComboInfo fills the first N elements with key letters and
 * hero-specific icons and hides the rest. InputComboKey compares each press with the next expected
 * element, turns its label blue and advances on a match. IsAllComboSuccess then checks that every
 * shown element is blue. Reset whitens the labels and rewinds the index; SetComboInfo is what
 * restores the icons.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;

/// <summary>
/// Wraps one chain slot: its GameObject, the UISprite on the slot itself and the UILabel on a
/// descendant named Label, which must exist.
/// </summary>
[System.Serializable]
public class ComboElement
{
    private GameObject _gameobject;
    public UISprite _sprite;
    public UILabel _label;

    public ComboElement(Transform self)
    {
        _gameobject = self.gameObject;
        _sprite = self.GetComponent<UISprite>();
        _label = DevCommon.FindHierachyTmByNameEquals(self, "Label").GetComponent<UILabel>();
    }

    public void Show(bool is_show)
    {
        _gameobject.SetActive(is_show);
    }
}

public class ComboChainUI : MonoBehaviour
{
    private Transform _transform;
    /// <summary>
    /// The number of slots Awake looks up, so the UI needs children for indexes 1 through 5.
    /// </summary>
    private int COMBO_MAX = 5;

    private TweenPosition _tw_combo_panel;

    private UISprite _time_gauge;

    /// <summary>
    /// Each slot's label text holds its expected key, and its label color records whether it was
    /// hit.
    /// </summary>
    private List<ComboElement> _list_comboe_element = new List<ComboElement>();

    private int _combo_key_index;
    public int Cur_Combo_Max { set; get; }

    void Awake()
    {
        _transform = this.transform;
        for (int i = 1; i <= COMBO_MAX; ++i)
        {
            string temp = string.Format("combo_{0}", DevCommon.GetIndexString(i));
            _list_comboe_element.Add(new ComboElement(DevCommon.FindHierachyTmByNameEquals(_transform, temp)));
        }

        _time_gauge = DevCommon.FindHierachyTmByNameEquals(_transform, "time_gauge").GetComponent<UISprite>();
        _tw_combo_panel = DevCommon.FindHierachyTmByNameEquals(_transform, "combo_panel").GetComponent<TweenPosition>();
    }

    void Start()
    {

    }


    /// <summary>
    /// Rewinds and disables the panel tween, hides the time gauge and clears progress. Reset_Exit
    /// does the same but leaves the gauge as it is.
    /// </summary>
    public void Reset_Start()
    {
        _tw_combo_panel.ResetToBeginning();
        _tw_combo_panel.enabled = false;
        ShowTimeGauge(false);
        Reset();
    }

    public void Reset_Exit()
    {
        _tw_combo_panel.ResetToBeginning();
        _tw_combo_panel.enabled = false;
        Reset();
    }



    public void Reset()
    {
        for (int i = 0; i < _list_comboe_element.Count; ++i)
        {
            _list_comboe_element[i]._label.color = Color.white;
        }
        _combo_key_index = 0;
    }

    public void Set_Time_Gauge(float fill_amount)
    {
        _time_gauge.fillAmount = fill_amount;
    }

    public void ShowComboChainPanel(bool is_show)
    {
        // The tween must be enabled here because both Reset methods disable it.
        _tw_combo_panel.enabled = true;
        if (is_show)
        {
            _tw_combo_panel.PlayForward();
        }
        else
        {
            _tw_combo_panel.PlayReverse();
        }
    }

    public void ShowTimeGauge(bool is_show)
    {
        // The fill is zeroed whenever the gauge is shown or hidden, so a shown gauge starts empty.
        _time_gauge.fillAmount = 0f;
        if (is_show)
        {
            _time_gauge.enabled = true;
        }
        else
        {
            _time_gauge.enabled = false;
        }
        _time_gauge.gameObject.SetActive(is_show);
    }

    public void ChangeComboGauge(COMBO_STATE combo_state)
    {
        if (combo_state == COMBO_STATE.TIME_GAUGE_UP)
        {
            _time_gauge.color = Color.white;
        }
        else if (combo_state == COMBO_STATE.COMBO_MINUS_TIME)
        {
            _time_gauge.color = Color.red;
        }
    }

    public void SetComboInfo(params string[] combo_letter)
    {
        int combo_cnt = combo_letter.Length;
        Cur_Combo_Max = combo_cnt;
        // The loop runs over the slots, not the letters, so any letters past the fifth are never
        // shown.
        DevDebug.Assert(combo_cnt <= _list_comboe_element.Count, "콤보 숫자가 넘어감 : {0}", combo_cnt);
        for (int i = 0; i < _list_comboe_element.Count; ++i)
        {
            if (i < combo_cnt)
            {
                _list_comboe_element[i].Show(true);
                _list_comboe_element[i]._label.text = combo_letter[i];

                // The icon name joins the hero type with the letter, so MainGame.Inst.HeroMain
                // must be set before this is called.
                if (MainGame.Inst.HeroMain.Hero_type == HERO_TYPE.FIGHTER)
                {
                    _list_comboe_element[i]._sprite.spriteName = "skill_fighter_icon_" + combo_letter[i];
                }
                else
                {
                    _list_comboe_element[i]._sprite.spriteName = "skill_assassin_icon_" + combo_letter[i];
                }

                // The label is hidden, but its text still serves as the expected key for
                // InputComboKey.
                _list_comboe_element[i]._label.enabled = false;
            }
            else
            {
                _list_comboe_element[i].Show(false);
            }
        }
    }

    public bool InputComboKey(SKILL_BTN_TYPE key)
    {
        // An index equal to the slot count (five) means every slot has been matched, and any
        // further key is accepted.
        if (_combo_key_index == _list_comboe_element.Count)
        {
            return true;
        }

        // Labels "1" to "4" match SKILL_1 to SKILL_4. Example with labels "2","1": SKILL_2 marks
        // slot 0 and moves to slot 1; SKILL_3 then returns false and the index stays at 1.
        if (
            ((_list_comboe_element[_combo_key_index]._label.text == "1") && key == SKILL_BTN_TYPE.SKILL_1) ||
            ((_list_comboe_element[_combo_key_index]._label.text == "2") && key == SKILL_BTN_TYPE.SKILL_2) ||
            ((_list_comboe_element[_combo_key_index]._label.text == "3") && key == SKILL_BTN_TYPE.SKILL_3) ||
            ((_list_comboe_element[_combo_key_index]._label.text == "4") && key == SKILL_BTN_TYPE.SKILL_4)
           )
        {
            // Blue is the success mark that IsAllComboSuccess reads. The icon changes to the hit
            // effect until the next SetComboInfo call.
            _list_comboe_element[_combo_key_index]._label.color = Color.blue;
            _list_comboe_element[_combo_key_index]._sprite.spriteName = "quick_boss_effect";
            _combo_key_index++;
            return true;
        }

        return false;
    }

    public bool IsAllComboSuccess()
    {
        bool is_complete = true;
        // Only the slots set by the last SetComboInfo are checked; with zero letters the result is
        // true.
        for (int i = 0; i < Cur_Combo_Max; ++i)
        {
            if (_list_comboe_element[i]._label.color != Color.blue)
            {
                is_complete = false;
                break;
            }
        }
        return is_complete;
    }
}
