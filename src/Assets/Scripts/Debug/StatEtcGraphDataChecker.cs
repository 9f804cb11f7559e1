/*
 * Draws a two-column IMGUI debug screen for checking values from EtcGraphData. The left panel is a
 * scrolling column of buttons, one per ETC_BUTTON_TYPE except NONE; each button stores its type in
 * _btn_type and resets the text inputs to "0". The right panel appears only once a type is chosen.
 * It parses a single integer and shows GetValue for it, and it parses a start and an end and shows
 * the sum of GetValue over that half-open range. All state lives in fields because OnGUI rebuilds
 * both panels on every GUI event.
 */
using System;
using UnityEngine;


public class StatEtcGraphDataChecker : MonoBehaviour
{
    #region Enum
    /// <summary>
    /// Selects which EtcGraphData lookup GetValue performs; NONE is the starting state and keeps
    /// the right panel's inputs hidden. Each non-NONE member has a matching button in Left_Panel
    /// and a branch in GetValue, so adding a member means adding both or it can be neither chosen
    /// nor computed.
    /// </summary>
    public enum ETC_BUTTON_TYPE
    {
        NONE,
        Spirit,
        Level_Exp,
        Stage_Exp,
        Levelup_Stat_Enchant_Count,

        /// <summary>
        /// Eight FIGHTER stat entries; each maps to GetSpiritForStatUpByInput with one STAT_TYPE,
        /// with Criticaldefence going to CRITICAL_DEFENCE_RATIO.
        /// </summary>
        Fighter_Spirit_Attack_Graphelement,
        fighter_spirit_defence_graphelement,
        Fighter_Spirit_hp_Graphelement,
        Fighter_Spirit_Accuracy_Graphelement,
        Fighter_Spirit_Avoid_Graphelement,
        Fighter_Spirit_Criticalprobability_Graphelement,
        Fighter_Spirit_Criticaldefence_Graphelement,
        Fighter_Spirit_Criticalratio_Graphelement,

        /// <summary>
        /// The same eight stats as the fighter block, passed with HERO_TYPE.ASSASSIN instead.
        /// </summary>
        Assassin_Spirit_Attack_Graphelement,
        Assassin_Spirit_Defence_Graphelement,
        Assassin_Spirit_Hp_Graphelement,
        Assassin_Spirit_Accuracy_Graphelement,
        Assassin_Spirit_Avoid_Graphelement,
        Assassin_Spirit_Criticalprobability_Graphelement,
        Assassin_Spirit_Criticaldefence_Graphelement,
        Assassin_Spirit_Criticalratio_Graphelement,

        /// <summary>
        /// Equipment entries: Weapon members call GetSpiritForWeapon and Armor members call
        /// GetSpiritForArmor, for the hero type named in the member.
        /// </summary>
        Fighter_Spirit_Weapon_Graphelement,
        Fighter_Spirit_Armor_Graphelement,
        Assassin_Spirit_Weapon_Graphelement,
        Assassin_Spirit_Armor_Graphelement,
    }
    #endregion

    #region Field
    string _name_to_check = string.Empty;
    /// <summary>
    /// BeginScrollView returns the new offset, and writing it back here keeps each column from
    /// snapping to the top on the next OnGUI call; there is one offset per panel.
    /// </summary>
    Vector2 _scroll_position;
    Vector2 _scroll_position_stat;
    /// <summary>
    /// Raw text of the single-value input, kept as a string so partial or invalid text can be
    /// typed; TryParse decides whether a result is shown.
    /// </summary>
    string _input_string = string.Empty;
    /// <summary>
    /// Out target of TryParse for _input_string, rewritten on every right-panel pass and set to 0
    /// when parsing fails.
    /// </summary>
    int _input_value;
    /// <summary>
    /// Start and end texts of the range input; Reset_String sets both to "0", which fails the end
    /// &gt; start check, so no sum shows until the end is raised.
    /// </summary>
    string _input_range_start_string = string.Empty;
    string _input_range_end_string = string.Empty;
    /// <summary>
    /// Parsed range bounds, overwritten on each pass; _input_range_end is parsed only when the
    /// start parsed, because &amp;&amp; short-circuits.
    /// </summary>
    int _input_range_start;
    int _input_range_end;

    /// <summary>
    /// Currently chosen lookup, set only by the Left_Panel buttons; NONE keeps the right panel
    /// empty.
    /// </summary>
    ETC_BUTTON_TYPE _btn_type = ETC_BUTTON_TYPE.NONE;
    #endregion

    #region MonoBehaviour
    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Left_Panel runs first so that, on the event where a button is clicked, _btn_type is already
    /// updated when Right_Panel draws its inputs in the same pass.
    /// </summary>
    void OnGUI()
    {
        Left_Panel();
        Right_Panel();
    }
    #endregion

    /// <summary>
    /// Maps the selected type to one EtcGraphData.Inst call with input_value as the argument,
    /// testing the types in order and returning the first match; for example, Level_Exp with 5
    /// returns GetExpForLevelUp(5).
    /// </summary>
    float GetValue(ETC_BUTTON_TYPE btn_type, int input_value)
    {
        if (_btn_type == ETC_BUTTON_TYPE.Spirit)                                { return EtcGraphData.Inst.GetSpririt(input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Level_Exp)                             { return EtcGraphData.Inst.GetExpForLevelUp(input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Stage_Exp)                             { return EtcGraphData.Inst.GetExpForStageclear(input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Levelup_Stat_Enchant_Count)            { return EtcGraphData.Inst.GetLevelUpStatEnchantCount(input_value); }

        if (_btn_type == ETC_BUTTON_TYPE.Fighter_Spirit_Attack_Graphelement)                    { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.FIGHTER, STAT_TYPE.ATTACK, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.fighter_spirit_defence_graphelement)                   { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.FIGHTER, STAT_TYPE.DEFENCE, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Fighter_Spirit_hp_Graphelement)                        { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.FIGHTER, STAT_TYPE.HP, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Fighter_Spirit_Accuracy_Graphelement)                  { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.FIGHTER, STAT_TYPE.ACCURACY, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Fighter_Spirit_Avoid_Graphelement)                     { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.FIGHTER, STAT_TYPE.AVOID, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Fighter_Spirit_Criticalprobability_Graphelement)       { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.FIGHTER, STAT_TYPE.CRITICAL_PROBABILITY, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Fighter_Spirit_Criticaldefence_Graphelement)           { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.FIGHTER, STAT_TYPE.CRITICAL_DEFENCE_RATIO, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Fighter_Spirit_Criticalratio_Graphelement)             { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.FIGHTER, STAT_TYPE.CRITICAL_RATIO, input_value); }

        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Attack_Graphelement)                   { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.ASSASSIN, STAT_TYPE.ATTACK, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Defence_Graphelement)                  { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.ASSASSIN, STAT_TYPE.DEFENCE, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Hp_Graphelement)                       { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.ASSASSIN, STAT_TYPE.HP, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Accuracy_Graphelement)                 { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.ASSASSIN, STAT_TYPE.ACCURACY, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Avoid_Graphelement)                    { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.ASSASSIN, STAT_TYPE.AVOID, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Criticalprobability_Graphelement)      { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.ASSASSIN, STAT_TYPE.CRITICAL_PROBABILITY, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Criticaldefence_Graphelement)          { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.ASSASSIN, STAT_TYPE.CRITICAL_DEFENCE_RATIO, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Criticalratio_Graphelement)            { return EtcGraphData.Inst.GetSpiritForStatUpByInput(HERO_TYPE.ASSASSIN, STAT_TYPE.CRITICAL_RATIO, input_value); }

        if (_btn_type == ETC_BUTTON_TYPE.Fighter_Spirit_Weapon_Graphelement)       { return EtcGraphData.Inst.GetSpiritForWeapon(HERO_TYPE.FIGHTER, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Fighter_Spirit_Armor_Graphelement)        { return EtcGraphData.Inst.GetSpiritForArmor(HERO_TYPE.FIGHTER, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Weapon_Graphelement)      { return EtcGraphData.Inst.GetSpiritForWeapon(HERO_TYPE.ASSASSIN, input_value); }
        if (_btn_type == ETC_BUTTON_TYPE.Assassin_Spirit_Armor_Graphelement)       { return EtcGraphData.Inst.GetSpiritForArmor(HERO_TYPE.ASSASSIN, input_value); }

        // Reached for NONE, where no branch matches.
        return 0f;
    }

    /// <summary>
    /// The area starts at x = 400 and is 405 wide, and the scroll view inside it is 400 wide and as
    /// tall as the screen.
    /// </summary>
    void Right_Panel()
    {
        int width = 400;

        GUILayout.BeginArea(new Rect(width, 0, width + 5, Screen.height));
        _scroll_position_stat = GUILayout.BeginScrollView(_scroll_position_stat, GUILayout.Width(width), GUILayout.Height(Screen.height));
        
        if (_btn_type != ETC_BUTTON_TYPE.NONE)
        {
            // The first label and text field take the single value; its result appears only while
            // the text parses as an int.
            GUILayout.Label(string.Format("{0} Input", _btn_type));
            _input_string = GUILayout.TextField(_input_string);

            float value = 0;
            if (int.TryParse(_input_string, out _input_value))
            {
                value = GetValue(_btn_type, _input_value);

                // The float result is cast to int, which truncates toward zero, so 12.7 shows as
                // 12 and -3.9 as -3.
                GUILayout.Label(string.Format("{0} = {1}", _btn_type, (int)value));
            }

            GUILayout.Space(10);
            
            GUILayout.Label(string.Format("{0} Input Range", _btn_type));
            _input_range_start_string = GUILayout.TextField(_input_range_start_string);
            _input_range_end_string = GUILayout.TextField(_input_range_end_string);

            // The sum is shown only when both bounds parse, end is strictly greater than start and
            // start is not negative; the single input has no such sign check.
            if (int.TryParse(_input_range_start_string, out _input_range_start) && int.TryParse(_input_range_end_string, out _input_range_end) &&
                _input_range_end > _input_range_start && _input_range_start >= 0)
            {
                float temp_sum_value = 0;

                // Half-open loop: start 2 and end 5 sum GetValue(2) + GetValue(3) + GetValue(4),
                // and end itself is excluded.
                for (int i = _input_range_start; i < _input_range_end; ++i)
                {
                    temp_sum_value += GetValue(_btn_type, i);
                }

                // The sum stays in float and only the total is truncated, so three values of 0.5
                // show as 1 rather than 0.
                GUILayout.Label(string.Format("{0} = {1}", _btn_type, (int)temp_sum_value));
            }
        }

        // EndScrollView and EndArea run on every pass, including NONE, to balance the Begin calls
        // above.
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Draws the 24 type buttons in a 400-wide scroll column at the screen's left edge; a click
    /// stores the type and calls Reset_String, so text typed for the previous type does not carry
    /// over.
    /// </summary>
    void Left_Panel()
    {
        int width = 400;

        GUILayout.BeginArea(new Rect(0, 0, width + 5, Screen.height));
        _scroll_position = GUILayout.BeginScrollView(_scroll_position, GUILayout.Width(width), GUILayout.Height(Screen.height));
        
        if (GUILayout.Button("Spirit", GUILayout.Width(width)))                                         { _btn_type = ETC_BUTTON_TYPE.Spirit; Reset_String(); }
        if (GUILayout.Button("Level_Exp", GUILayout.Width(width)))                                      { _btn_type = ETC_BUTTON_TYPE.Level_Exp; Reset_String(); }
        if (GUILayout.Button("Stage_Exp", GUILayout.Width(width)))                                      { _btn_type = ETC_BUTTON_TYPE.Stage_Exp; Reset_String(); }
        if (GUILayout.Button("Levelup_Stat_Enchant_Count", GUILayout.Width(width)))                     { _btn_type = ETC_BUTTON_TYPE.Levelup_Stat_Enchant_Count; Reset_String(); }

        if (GUILayout.Button("Fighter_Spirit_Attack_Graphelement", GUILayout.Width(width)))             { _btn_type = ETC_BUTTON_TYPE.Fighter_Spirit_Attack_Graphelement; Reset_String(); }
        if (GUILayout.Button("fighter_spirit_defence_graphelement", GUILayout.Width(width)))            { _btn_type = ETC_BUTTON_TYPE.fighter_spirit_defence_graphelement; Reset_String(); }
        if (GUILayout.Button("Fighter_Spirit_hp_Graphelement", GUILayout.Width(width)))                 { _btn_type = ETC_BUTTON_TYPE.Fighter_Spirit_hp_Graphelement; Reset_String(); }
        if (GUILayout.Button("Fighter_Spirit_Accuracy_Graphelement", GUILayout.Width(width)))           { _btn_type = ETC_BUTTON_TYPE.Fighter_Spirit_Accuracy_Graphelement; Reset_String(); }
        if (GUILayout.Button("Fighter_Spirit_Avoid_Graphelement", GUILayout.Width(width)))              { _btn_type = ETC_BUTTON_TYPE.Fighter_Spirit_Avoid_Graphelement; Reset_String(); }
        if (GUILayout.Button("Fighter_Spirit_Criticalprobability_Graphelement", GUILayout.Width(width))){ _btn_type = ETC_BUTTON_TYPE.Fighter_Spirit_Criticalprobability_Graphelement; Reset_String(); }
        if (GUILayout.Button("Fighter_Spirit_Criticaldefence_Graphelement", GUILayout.Width(width)))    { _btn_type = ETC_BUTTON_TYPE.Fighter_Spirit_Criticaldefence_Graphelement; Reset_String(); }
        if (GUILayout.Button("Fighter_Spirit_Criticalratio_Graphelement", GUILayout.Width(width)))      { _btn_type = ETC_BUTTON_TYPE.Fighter_Spirit_Criticalratio_Graphelement; Reset_String(); }

        if (GUILayout.Button("Assassin_Spirit_Attack_Graphelement", GUILayout.Width(width)))            { _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Attack_Graphelement; Reset_String(); }
        if (GUILayout.Button("Assassin_Spirit_Defence_Graphelement", GUILayout.Width(width)))           { _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Defence_Graphelement; Reset_String(); }
        if (GUILayout.Button("Assassin_Spirit_Hp_Graphelement", GUILayout.Width(width)))                { _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Hp_Graphelement; Reset_String(); }
        if (GUILayout.Button("Assassin_Spirit_Accuracy_Graphelement", GUILayout.Width(width)))          { _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Accuracy_Graphelement; Reset_String(); }
        if (GUILayout.Button("Assassin_Spirit_Avoid_Graphelement", GUILayout.Width(width)))             { _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Avoid_Graphelement; Reset_String(); }
        if (GUILayout.Button("Assassin_Spirit_Criticalprobability_Graphelement", GUILayout.Width(width))){ _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Criticalprobability_Graphelement; Reset_String(); }
        if (GUILayout.Button("Assassin_Spirit_Criticaldefence_Graphelement", GUILayout.Width(width)))   { _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Criticaldefence_Graphelement; Reset_String(); }
        if (GUILayout.Button("Assassin_Spirit_Criticalratio_Graphelement", GUILayout.Width(width)))     { _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Criticalratio_Graphelement; Reset_String(); }

        if (GUILayout.Button("Fighter_Spirit_Weapon_Graphelement", GUILayout.Width(width)))             { _btn_type = ETC_BUTTON_TYPE.Fighter_Spirit_Weapon_Graphelement; Reset_String(); }
        if (GUILayout.Button("Fighter_Spirit_Armor_Graphelement", GUILayout.Width(width)))              { _btn_type = ETC_BUTTON_TYPE.Fighter_Spirit_Armor_Graphelement; Reset_String(); }
        if (GUILayout.Button("Assassin_Spirit_Weapon_Graphelement", GUILayout.Width(width)))            { _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Weapon_Graphelement; Reset_String(); }
        if (GUILayout.Button("Assassin_Spirit_Armor_Graphelement", GUILayout.Width(width)))             { _btn_type = ETC_BUTTON_TYPE.Assassin_Spirit_Armor_Graphelement; Reset_String(); }

        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Sets all three input texts to "0": the single input then shows the value at 0 at once, while
    /// the range sum stays hidden because 0 is not greater than 0.
    /// </summary>
    void Reset_String()
    {
        _input_string = "0";
        _input_range_start_string = "0";
        _input_range_end_string = "0";
    }
}
