/*
 * Boss patrol state. On init it loads the boss and its skill entries and turns attack weights into
 * cumulative thresholds. Each entry picks the next action, either a skill or a weighted normal
 * attack, along with the range that triggers it. It records that pick as the boss's
 * Pre_Attack_State and schedules moveToTarget. Each frame the boss walks left or right and re-aims
 * on a random interval. It switches to the chosen state once the target is within range on the x
 * axis.
 */
using UnityEngine;

//--------------------------------------------------------------------------//
public class MonsterStatePatrolBoss : MonsterStatePatrol
{
	private Scriptable_Boss_Element boss_element;

	/// <summary>
	/// Looked up once in DoInit; setNextBossSkill reads attack_range from the entry matching the
	/// chosen skill.
	/// </summary>
	private Scriptable_BossSkill_Element skill_element_1;
	private Scriptable_BossSkill_Element skill_element_2;
	private Scriptable_BossSkill_Element skill_element_3;
	private Scriptable_BossSkill_Element skill_element_4;
	private Scriptable_BossSkill_Element skill_element_5;

	/// <summary>
	/// Upper bound of the ATTACK_3 band on the roll; the ATTACK_1 and ATTACK_2 bounds are inherited
	/// fields.
	/// </summary>
	private float _next_attack_probability_3;
	private float _attack_3_range = 1;

	MONSTER_STATE _next_attack_state = MONSTER_STATE.ATTACK_1;

	/// <summary>
	/// Boss Monster Data 초기화
	/// </summary>
	protected override void DoInit(string obj_id)
	{
		Scriptable_Boss scriptable_monster = MainGame.Inst.GetScriptableObject("boss") as Scriptable_Boss;
		boss_element = scriptable_monster.GetElement(obj_id);
		
		Scriptable_BossSkill boss_skill = MainGame.Inst.GetScriptableObject("boss_skill") as Scriptable_BossSkill;
		skill_element_1 = boss_skill.GetElement(boss_element.skill_1);
		skill_element_2 = boss_skill.GetElement(boss_element.skill_2);
		skill_element_3 = boss_skill.GetElement(boss_element.skill_3);
		skill_element_4 = boss_skill.GetElement(boss_element.skill_4);
		skill_element_5 = boss_skill.GetElement(boss_element.skill_5);

		this._move_speed = boss_element.ani_walk_speed;

		this._next_attack_probability_1 = boss_element.attack_1_probability;
		this._attack_1_range = boss_element.attack_1_range;

		// Thresholds are cumulative: with weights 30 and 30, rolls 0–29 give ATTACK_1 and 30–59
		// give ATTACK_2.
		this._next_attack_probability_2 = boss_element.attack_2_probability + _next_attack_probability_1;
		this._attack_2_range = boss_element.attack_2_range;

		// _next_attack_probability_2 already holds the first two weights, so attack_1_probability
		// is counted twice here; with weights 30, 30 and 40 the bound is 130, and every roll from
		// 60 up gives ATTACK_3.
		this._next_attack_probability_3 = boss_element.attack_3_probability + _next_attack_probability_2 + _next_attack_probability_1;
		this._attack_3_range = boss_element.attack_3_range;
	}

	protected override void DoEnter()
	{
		// The int overload returns 0–99, so this is an even split between a skill and a normal
		// attack.
		float next_boss_slill_or_attack = UnityEngine.Random.Range (0, 100);
				
		if (next_boss_slill_or_attack < 50) 
		{
			setNextBossSkill ();
		} 
		else 
		{
			float next_boss_attack = UnityEngine.Random.Range (0, 100);
			setNextBossAttack (next_boss_attack);
			if (MainGame.Inst.Boss_Monster_Ref != null) 
			{
				// Re-rolls while the pick repeats the previous attack, but only if some roll can
				// give another one, so the loop can end; skill picks are never re-rolled.
				while (_next_attack_state == MainGame.Inst.Boss_Monster_Ref.Pre_Attack_State && canPickOtherBossAttack(MainGame.Inst.Boss_Monster_Ref.Pre_Attack_State)) {
					next_boss_attack = UnityEngine.Random.Range(0, 100);
					setNextBossAttack(next_boss_attack);
				}
			}
		}
		// Read on the next entry so the same normal attack is not chosen twice in a row.
		if (MainGame.Inst.Boss_Monster_Ref != null)
			MainGame.Inst.Boss_Monster_Ref.Pre_Attack_State = _next_attack_state;


		_monster_base.ChangeAni(this._default_animation_type_enum, false);
		
		this._time_accum_next_action = Random.Range(1.0f, 2.0f);

		this._time_accum_dir_to_hero = 0.0f;
		// DoProcess calls moveToTarget again after this many scaled seconds.
		this._time_dir_to_hero_random = Random.Range(1.0f, 2.0f);

		DevelopeCommon.DelayFunCallScale.Inst.CallBack(0.05f, new DevelopeCommon.DelayParam(), (param) =>
        {
			moveToTarget();
		});
	}
	//--------------------------------------------------------------------------//

	private bool canPickOtherBossAttack(MONSTER_STATE pre_state)
	{
		// Feeds every roll 0–99 that setNextBossAttack can receive, then restores the current pick
		// and range, so the check changes nothing.
		MONSTER_STATE saved_state = this._next_attack_state;
		float saved_range = this._attack_range;
		bool found = false;
		for (int i = 0; i < 100 && !found; ++i)
		{
			setNextBossAttack(i);
			found = this._next_attack_state != pre_state;
		}
		this._next_attack_state = saved_state;
		this._attack_range = saved_range;
		return found;
	}
	//--------------------------------------------------------------------------//

	void setNextBossAttack (float random_value)
	{		
		// A roll at or above _next_attack_probability_3 matches no band and leaves the previous
		// state and range unchanged.
		if (random_value < _next_attack_probability_1)
		{
			this._next_attack_state = MONSTER_STATE.ATTACK_1;
			this._attack_range = this._attack_1_range;
		}
		else if(random_value < _next_attack_probability_2)
		{
			this._next_attack_state = MONSTER_STATE.ATTACK_2;
			this._attack_range = this._attack_2_range;
		}
		else if(random_value < _next_attack_probability_3)
		{
			this._next_attack_state = MONSTER_STATE.ATTACK_3;
			this._attack_range = this._attack_3_range;
		}
	}
	//--------------------------------------------------------------------------//

	void setNextBossSkill ()
	{
		// Int overload, 0–99: four bands of 25 give SKILL_1 through SKILL_4.
		float rm_value = Random.Range (0, 100);

		if (rm_value < 25) 
		{
			_next_attack_state = MONSTER_STATE.SKILL_1;
		} 
		else if(rm_value < 50)
		{
			_next_attack_state = MONSTER_STATE.SKILL_2;
		}
		else if(rm_value < 75)
		{
			_next_attack_state = MONSTER_STATE.SKILL_3;
		}
		else if(rm_value < 100)
		{
			_next_attack_state = MONSTER_STATE.SKILL_4;
		}

		if (_next_attack_state == MONSTER_STATE.SKILL_1)
		{
			this._attack_range = this.skill_element_1.attack_range;
		}
		else if(_next_attack_state == MONSTER_STATE.SKILL_2)
		{
			this._attack_range = this.skill_element_2.attack_range;
		}
		else if(_next_attack_state == MONSTER_STATE.SKILL_3)
		{
			this._attack_range = this.skill_element_3.attack_range;
		}
		else if(_next_attack_state == MONSTER_STATE.SKILL_4)
		{
			this._attack_range = this.skill_element_4.attack_range;
		}
		else if(_next_attack_state == MONSTER_STATE.SKILL_5)
		{
			this._attack_range = this.skill_element_5.attack_range;
		}
	}
	//--------------------------------------------------------------------------//

	/// <summary>
	/// 순찰 위치 값 세팅
	/// </summary>
	protected override void DoSetPos(Vector3 pos)
	{
		base.DoSetPos(pos);
	}
	//--------------------------------------------------------------------------//

	protected override void DoProcess()
	{
		// Scaling by _ani_speed makes walking and the re-aim timer follow animation speed.
		float elapsed_time = Time.deltaTime * this._ani_speed;

		this._time_accum_dir_to_hero += elapsed_time;
		if (this._time_accum_dir_to_hero > this._time_dir_to_hero_random)
		{
			this._time_accum_dir_to_hero = 0.0f;
			this.moveToTarget();
		}

		// Only LEFT or RIGHT moves the boss; any other _dir leaves _cur_pos unchanged.
		if (this._dir == DIR.LEFT)
		{
			this._cur_pos += Vector3.left * elapsed_time * this._move_speed;
			this._transform.forward = Vector3.left;
		}
		else if (this._dir == DIR.RIGHT)
		{
			this._cur_pos += Vector3.right * elapsed_time * this._move_speed;
			this._transform.forward = Vector3.right;
		}
		this._transform.position = this._cur_pos;

		// Without a target the boss keeps walking and never switches state.
		if (this._monster_base.TargetTm == null)
			return;
		
		Vector3 cur_tm_pos = this._transform.position;
		// Only the x gap counts: with _attack_range 2, a target 1.5 units away on x triggers the
		// action whatever the y gap.
		if (Mathf.Abs(cur_tm_pos.x - this._monster_base.TargetTm.position.x) <= this._attack_range)
		{
			this._monster_base.ChangeState(this._next_attack_state);
		}
	}
	//--------------------------------------------------------------------------//

	protected override void DoExit()
	{
		base.DoExit();
	}
	//--------------------------------------------------------------------------//
}
