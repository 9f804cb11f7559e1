/*
 * Draws an immediate-mode debug panel that looks up stat graph values from StatGraphData.Inst. On
 * each GUI pass the left column lists heroes, the two heroes' weapons and armors, and monsters as
 * buttons. A click stores the selected name and two nullable flags. The right column then calls
 * one of the getStat overloads. For each stat it keeps a text field, parses the entry when its
 * button is pressed, and stores the value returned for that point count. Input text and results
 * live in fields shared by every selection, so they persist across frames and when switching
 * entries.
 */
using UnityEngine;

public class StatGraphDataChecker : MonoBehaviour
{

	/// <summary>
	/// Scroll offset of the left selection list; BeginScrollView returns the new offset each pass,
	/// so it must be stored here to survive between frames.
	/// </summary>
	Vector2 _scroll_position;
	/// <summary>
	/// Scroll offset of the right stat panel, shared by the hero, equipment and monster views.
	/// </summary>
	Vector2 _scroll_position_stat;
		
	/// <summary>
	/// Name of the selected entry, used as the lookup key in every GetGraphValue call; empty until
	/// a button is clicked.
	/// </summary>
	string _name_to_check = string.Empty;
		
	/// <summary>
	/// Null until the first selection, and while null no stat panel is drawn; true for a hero or
	/// either hero's weapon or armor, false for a monster.
	/// </summary>
	bool? _is_hero_or_monster;
	/// <summary>
	/// For hero selections: null for the hero itself (full stat list), true for a weapon, false for
	/// an armor. Monster clicks leave it as it was, and the monster path never reads it.
	/// </summary>
	bool? _is_weapon_or_armor;


	/// <summary>
	/// Each stat keeps three fields: the text typed by the user, the integer point count last
	/// parsed from it, and the float returned for that count. The same three fields serve every
	/// selection and both getStat overloads.
	/// </summary>
	string _move_speed_input_value_str = string.Empty;
	int _move_speed_x_value;
	float _move_speed_y_value;
	
	string _attack_input_value_str = string.Empty;
	int _attack_x_value;
	float _attack_y_value;
	
	string _defence_input_value_str = string.Empty;
	int _defence_x_value;
	float _defence_y_value;
		
	string _hp_input_value_str = string.Empty;
	int _hp_x_value;
	float _hp_y_value;
	
	string _accuracy_input_value_str = string.Empty;
	int _accuracy_x_value;
	float _accuracy_y_value;

	string _avoid_input_value_str = string.Empty;
	int _avoid_x_value;
	float _avoid_y_value;
		
	string _critical_probability_input_value_str = string.Empty;
	int _critical_probability_x_value;
	float _critical_probability_y_value;
		
	string _critical_defence_ratio_input_value_str = string.Empty;
	int _critical_defence_ratio_x_value;
	float _critical_defence_ratio_y_value;
		
	string _critical_ratio_input_value_str = string.Empty;
	int _critical_ratio_x_value;
	float _critical_ratio_y_value;
		

	
	// Use this for initialization
	void Start ()
	{
	}
		
		
	// Update is called once per frame
	void Update ()
	{
	}
		
		
	/// <summary>
	/// Unity can call this several times per frame for layout, repaint and input events, so every
	/// Begin call below must be matched by its End on each pass or GUILayout reports mismatched
	/// groups.
	/// </summary>
	void OnGUI ()
	{
		// Constant true, used only for comparison with the nullable flags; comparing a bool? with
		// true yields false when the flag is null.
		bool bIsHero = true;
		GUILayout.BeginArea (new Rect (0, 0, 190, Screen.height));
		// Fixed 190-pixel column at the left edge, as tall as the screen.
		_scroll_position = GUILayout.BeginScrollView (_scroll_position, false, false, GUILayout.Width (190), GUILayout.Height  (Screen.height));

		// Both lists are re-read from StatGraphData on every GUI pass.
		var heroes = StatGraphData.Inst.GetHeroList ();
		var monsters = StatGraphData.Inst.GetMonsterList ();
		for (int i = 0; i < heroes.Count; i++) {
			// Hero buttons are numbered from 1 by list index. A click selects the hero itself and
			// clears the equipment flag so the full stat list is shown.
			if (GUILayout.Button (string.Format ("{0} : {1}", i + 1, heroes [i].name))) {
				_is_hero_or_monster = true;				
				_is_weapon_or_armor = null;
				_name_to_check = heroes [i].name;
			}
		}
		// Equipment buttons carry the hero number (1 or 2), not a running index, so each number
		// labels one weapon and one armor.
		if (GUILayout.Button (string.Format ("{0} : {1}", 1, StatGraphData.Inst.GetHero1Weapon ().name))) {
			_is_hero_or_monster = true;
			_is_weapon_or_armor = true;
			_name_to_check = StatGraphData.Inst.GetHero1Weapon ().name;
		}
		if (GUILayout.Button (string.Format ("{0} : {1}", 1, StatGraphData.Inst.GetHero1Armor ().name))) {
			_is_hero_or_monster = true;
			_is_weapon_or_armor = false;
			_name_to_check = StatGraphData.Inst.GetHero1Armor ().name;
		}
		if (GUILayout.Button (string.Format ("{0} : {1}", 2, StatGraphData.Inst.GetHero2Weapon ().name))) {
			_is_hero_or_monster = true;
			_is_weapon_or_armor = true;
			_name_to_check = StatGraphData.Inst.GetHero2Weapon ().name;
		}
		if (GUILayout.Button (string.Format ("{0} : {1}", 2, StatGraphData.Inst.GetHero2Armor ().name))) {
			_is_hero_or_monster = true;
			_is_weapon_or_armor = false;
			_name_to_check = StatGraphData.Inst.GetHero2Armor ().name;
		}

		for (int i = 0; i < monsters.Count; i++) {
			// Monster numbering restarts at 1, so a monster can share a label number with a hero.
			if (GUILayout.Button (string.Format ("{0} : {1}", i + 1, monsters [i].name))) {
				_is_hero_or_monster = false;
				_name_to_check = monsters [i].name;
			}
		}
		

	
		// Closing the list's scroll view and area here lets the stat panel below be placed at its
		// own absolute Rect instead of inside the left column.
		GUILayout.EndScrollView ();
		GUILayout.EndArea ();
		

		// Nothing selected yet, so only the list is drawn.
		if (_is_hero_or_monster == null)
			return;



		// Heroes and hero equipment share one panel; the return at the end of this branch keeps
		// the monster panel from also being drawn.
		if (_is_hero_or_monster == bIsHero) {
			// The area is 400 wide starting at x = 200, just right of the 190-wide list, while the
			// scroll view inside is 300 wide.
			GUILayout.BeginArea (new Rect (200, 0, 400, Screen.height));
			_scroll_position_stat = GUILayout.BeginScrollView (_scroll_position_stat, false, false, GUILayout.Width (300), GUILayout.Height (Screen.height));

			if (_is_weapon_or_armor == null) { //doesn't matter

				// Hero itself: all eight stats, queried with ATTDEF_TYPE.NONE.
				getStat (CREATURE_TYPE.HERO);
			
			} else if (_is_weapon_or_armor == bIsHero) { //weapon			
				// Weapon: only attack, accuracy, critical probability and critical ratio.
				getStat (CREATURE_TYPE.HERO, ATTDEF_TYPE.WEAPON);
			} else if (_is_weapon_or_armor == false) { //armor
				// Armor: only defence, HP, avoid and critical defence ratio.
				getStat (CREATURE_TYPE.HERO, ATTDEF_TYPE.ARMOR);
			}
			GUILayout.EndScrollView ();
			GUILayout.EndArea ();

			return;
		}

		//monster다
		GUILayout.BeginArea (new Rect (200, 0, 400, Screen.height));
		_scroll_position_stat = GUILayout.BeginScrollView (_scroll_position_stat, false, false, GUILayout.Width (300), GUILayout.Height (Screen.height));

		
		// Monsters always get the full eight-stat list with ATTDEF_TYPE.NONE.
		getStat (CREATURE_TYPE.MONSTER);
		
		
		GUILayout.EndScrollView ();
		GUILayout.EndArea ();
	}


	/// <summary>
	/// Draws only the stat blocks that belong to attdef_type. WEAPON and ARMOR each select four of
	/// the eight stats, and any other value draws no block at all. Each block binds a text field to
	/// its stored string, then on a button press parses it and calls GetGraphValue with the
	/// selection, the stat and both type arguments.
	/// </summary>
	void getStat (CREATURE_TYPE creature_type, ATTDEF_TYPE attdef_type)
	{
		if (attdef_type == ATTDEF_TYPE.WEAPON) {
			GUILayout.BeginHorizontal ();
			GUILayout.Label ("공격 스텟 포인트 입력");
			// TextField returns the edited string on each pass; assigning it back is what keeps
			// typed characters between frames.
			_attack_input_value_str = GUILayout.TextField (_attack_input_value_str);
			GUILayout.EndHorizontal ();
			if (GUILayout.Button ("공격")) {			
				// int.TryParse writes 0 to the x field when the text is not an integer (for
				// example "abc" or "1.5") and the lookup is skipped. The label then shows 0 points
				// next to the previous value.
				if (int.TryParse (_attack_input_value_str, out _attack_x_value)) {
					// The returned value is kept in the field until the next successful press,
					// even after the selection changes.
					_attack_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.ATTACK, _attack_x_value, creature_type, attdef_type);
				}
			}
			// Drawn on every pass, so it shows the last parsed count and last result, both 0
			// before any press.
			GUILayout.Label (string.Format ("{0}스탯 포인트 : 공격 값 = {1}", _attack_x_value, _attack_y_value.ToString ()));
		}
		// Spacing is emitted whether or not the preceding block was drawn, so gaps accumulate
		// where the other equipment type's blocks would be.
		GUILayout.Space (10);
		if (attdef_type == ATTDEF_TYPE.ARMOR) {
			GUILayout.BeginHorizontal ();
			GUILayout.Label ("방어율 스텟 포인트 입력");
			_defence_input_value_str = GUILayout.TextField (_defence_input_value_str);
			GUILayout.EndHorizontal ();
			if (GUILayout.Button ("방어율")) {			
				if (int.TryParse (_defence_input_value_str, out _defence_x_value)) {
					_defence_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.DEFENCE, _defence_x_value, creature_type, attdef_type);
				}
			}
			GUILayout.Label (string.Format ("{0}스탯 포인트 : 방어율 값 = {1}", _defence_x_value, _defence_y_value.ToString ()));
		}
		GUILayout.Space (10);
		if (attdef_type == ATTDEF_TYPE.ARMOR) {			
			GUILayout.BeginHorizontal ();
			GUILayout.Label ("체력 스텟 포인트 입력");
			_hp_input_value_str = GUILayout.TextField (_hp_input_value_str);
			GUILayout.EndHorizontal ();
			if (GUILayout.Button ("체력")) {			
				if (int.TryParse (_hp_input_value_str, out _hp_x_value)) {
					_hp_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.HP, _hp_x_value, creature_type, attdef_type);
				}
			}
			GUILayout.Label (string.Format ("{0}스탯 포인트 : 체력 값 = {1}", _hp_x_value, _hp_y_value.ToString ()));
		}	
		GUILayout.Space (10);
		if (attdef_type == ATTDEF_TYPE.WEAPON) {	
			GUILayout.BeginHorizontal ();
			GUILayout.Label ("명중 스텟 포인트 입력");
			_accuracy_input_value_str = GUILayout.TextField (_accuracy_input_value_str);
			GUILayout.EndHorizontal ();
			if (GUILayout.Button ("명중")) {			
				if (int.TryParse (_accuracy_input_value_str, out _accuracy_x_value)) {
					_accuracy_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.ACCURACY, _accuracy_x_value, creature_type, attdef_type);
				}
			}
			GUILayout.Label (string.Format ("{0}스탯 포인트 : 명중 값 = {1}", _accuracy_x_value, _accuracy_y_value.ToString ()));
		}
		GUILayout.Space (10);
		if (attdef_type == ATTDEF_TYPE.ARMOR) {			
			GUILayout.BeginHorizontal ();
			GUILayout.Label ("회피 스텟 포인트 입력");
			_avoid_input_value_str = GUILayout.TextField (_avoid_input_value_str);
			GUILayout.EndHorizontal ();
			if (GUILayout.Button ("회피")) {			
				if (int.TryParse (_avoid_input_value_str, out _avoid_x_value)) {
					_avoid_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.AVOID, _avoid_x_value, creature_type, attdef_type);
				}
			}
			GUILayout.Label (string.Format ("{0}스탯 포인트 : 회피 값 = {1}", _avoid_x_value, _avoid_y_value.ToString ()));
		}
		GUILayout.Space (10);
		if (attdef_type == ATTDEF_TYPE.WEAPON) {			
			GUILayout.BeginHorizontal ();
			GUILayout.Label ("치명확율 스텟 포인트 입력");
			_critical_probability_input_value_str = GUILayout.TextField (_critical_probability_input_value_str);
			GUILayout.EndHorizontal ();
			if (GUILayout.Button ("치명확율")) {			
				if (int.TryParse (_critical_probability_input_value_str, out _critical_probability_x_value)) {
					_critical_probability_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.CRITICAL_PROBABILITY, _critical_probability_x_value, creature_type, attdef_type);
				}
			}
			GUILayout.Label (string.Format ("{0}스탯 포인트 : 치명확율 값 = {1}", _critical_probability_x_value, _critical_probability_y_value.ToString ()));
		}
		GUILayout.Space (10);
		if (attdef_type == ATTDEF_TYPE.ARMOR) {			
			GUILayout.BeginHorizontal ();
			GUILayout.Label ("치명 방어율 스텟 포인트 입력");
			_critical_defence_ratio_input_value_str = GUILayout.TextField (_critical_defence_ratio_input_value_str);
			GUILayout.EndHorizontal ();
			if (GUILayout.Button ("치명 방어율")) {			
				if (int.TryParse (_critical_defence_ratio_input_value_str, out _critical_defence_ratio_x_value)) {
					_critical_defence_ratio_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.CRITICAL_DEFENCE_RATIO, _critical_defence_ratio_x_value, creature_type, attdef_type);
				}
			}
			GUILayout.Label (string.Format ("{0}치명 방어율 값 = {1}", _critical_defence_ratio_x_value, _critical_defence_ratio_y_value.ToString ()));
		}
		GUILayout.Space (10);
		if (attdef_type == ATTDEF_TYPE.WEAPON) {			
			GUILayout.BeginHorizontal ();
			GUILayout.Label ("치명배율 스텟 포인트 입력");
			_critical_ratio_input_value_str = GUILayout.TextField (_critical_ratio_input_value_str);
			GUILayout.EndHorizontal ();
			if (GUILayout.Button ("치명배율")) {			
				if (int.TryParse (_critical_ratio_input_value_str, out _critical_ratio_x_value)) {
					_critical_ratio_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.CRITICAL_RATIO, _critical_ratio_x_value, creature_type, attdef_type);
				}
			}
			GUILayout.Label (string.Format ("{0}스탯 포인트 : 치명배율 값 = {1}", _critical_ratio_x_value, _critical_ratio_y_value.ToString ()));
		}
		GUILayout.Space (10);
	}
	


	/// <summary>
	/// Full stat panel for a hero itself or a monster: all eight blocks in a fixed order, each
	/// queried with ATTDEF_TYPE.NONE. It writes the same input and result fields as the equipment
	/// overload, so text entered in one view reappears in the other.
	/// </summary>
	void getStat (CREATURE_TYPE creature_type)
	{
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("공격 스텟 포인트 입력");
		_attack_input_value_str = GUILayout.TextField (_attack_input_value_str);
		GUILayout.EndHorizontal ();
		if (GUILayout.Button ("공격")) {			
			// Same parse rule as the equipment view: a non-integer entry sets the point count to 0
			// and leaves the old result in place.
			if (int.TryParse (_attack_input_value_str, out _attack_x_value)) {
				_attack_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.ATTACK, _attack_x_value, creature_type, ATTDEF_TYPE.NONE);
			}
		}
		GUILayout.Label (string.Format ("{0}스탯 포인트 : 공격 값 = {1}", _attack_x_value, _attack_y_value.ToString ()));
		GUILayout.Space (10);
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("방어율 스텟 포인트 입력");
		_defence_input_value_str = GUILayout.TextField (_defence_input_value_str);
		GUILayout.EndHorizontal ();
		if (GUILayout.Button ("방어율")) {			
			if (int.TryParse (_defence_input_value_str, out _defence_x_value)) {
				_defence_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.DEFENCE, _defence_x_value, creature_type, ATTDEF_TYPE.NONE);
			}
		}
		GUILayout.Label (string.Format ("{0}스탯 포인트 : 방어율 값 = {1}", _defence_x_value, _defence_y_value.ToString ()));
		GUILayout.Space (10);
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("체력 스텟 포인트 입력");
		_hp_input_value_str = GUILayout.TextField (_hp_input_value_str);
		GUILayout.EndHorizontal ();
		if (GUILayout.Button ("체력")) {			
			if (int.TryParse (_hp_input_value_str, out _hp_x_value)) {
				_hp_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.HP, _hp_x_value, creature_type, ATTDEF_TYPE.NONE);
			}
		}
		GUILayout.Label (string.Format ("{0}스탯 포인트 : 체력 값 = {1}", _hp_x_value, _hp_y_value.ToString ()));		
		GUILayout.Space (10);
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("명중 스텟 포인트 입력");
		_accuracy_input_value_str = GUILayout.TextField (_accuracy_input_value_str);
		GUILayout.EndHorizontal ();
		if (GUILayout.Button ("명중")) {			
			if (int.TryParse (_accuracy_input_value_str, out _accuracy_x_value)) {
				_accuracy_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.ACCURACY, _accuracy_x_value, creature_type, ATTDEF_TYPE.NONE);
			}
		}
		GUILayout.Label (string.Format ("{0}스탯 포인트 : 명중 값 = {1}", _accuracy_x_value, _accuracy_y_value.ToString ()));
		GUILayout.Space (10);
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("회피 스텟 포인트 입력");
		_avoid_input_value_str = GUILayout.TextField (_avoid_input_value_str);
		GUILayout.EndHorizontal ();
		if (GUILayout.Button ("회피")) {			
			if (int.TryParse (_avoid_input_value_str, out _avoid_x_value)) {
				_avoid_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.AVOID, _avoid_x_value, creature_type, ATTDEF_TYPE.NONE);
			}
		}
		GUILayout.Label (string.Format ("{0}스탯 포인트 : 회피 값 = {1}", _avoid_x_value, _avoid_y_value.ToString ()));	
		GUILayout.Space (10);
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("치명확율 스텟 포인트 입력");
		_critical_probability_input_value_str = GUILayout.TextField (_critical_probability_input_value_str);
		GUILayout.EndHorizontal ();
		if (GUILayout.Button ("치명확율")) {			
			if (int.TryParse (_critical_probability_input_value_str, out _critical_probability_x_value)) {
				_critical_probability_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.CRITICAL_PROBABILITY, _critical_probability_x_value, creature_type, ATTDEF_TYPE.NONE);
			}
		}
		GUILayout.Label (string.Format ("{0}스탯 포인트 : 치명확율 값 = {1}", _critical_probability_x_value, _critical_probability_y_value.ToString ()));
		// No spacing precedes this block or the next one, so the three critical-stat blocks sit
		// closer together than the others.
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("치명 방어율 스텟 포인트 입력");
		_critical_defence_ratio_input_value_str = GUILayout.TextField (_critical_defence_ratio_input_value_str);
		GUILayout.EndHorizontal ();
		if (GUILayout.Button ("치명 방어율")) {			
			if (int.TryParse (_critical_defence_ratio_input_value_str, out _critical_defence_ratio_x_value)) {
				_critical_defence_ratio_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.CRITICAL_DEFENCE_RATIO, _critical_defence_ratio_x_value, creature_type, ATTDEF_TYPE.NONE);
			}
		}
		GUILayout.Label (string.Format ("{0}치명 방어율 값 = {1}", _critical_defence_ratio_x_value, _critical_defence_ratio_y_value.ToString ()));		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("치명배율 스텟 포인트 입력");
		_critical_ratio_input_value_str = GUILayout.TextField (_critical_ratio_input_value_str);
		GUILayout.EndHorizontal ();
		if (GUILayout.Button ("치명배율")) {			
			if (int.TryParse (_critical_ratio_input_value_str, out _critical_ratio_x_value)) {
				_critical_ratio_y_value = StatGraphData.Inst.GetGraphValue (_name_to_check, STAT_TYPE.CRITICAL_RATIO, _critical_ratio_x_value, creature_type, ATTDEF_TYPE.NONE);
			}
		}
		GUILayout.Label (string.Format ("{0}스탯 포인트 : 치명배율 값 = {1}", _critical_ratio_x_value, _critical_ratio_y_value.ToString ()));
		GUILayout.Space (10);
	}
}
