/*
 * Drives one regular monster: it builds its stats, head-up labels, animation names and state
 * objects from the "monster" table entry for its id, then runs one state and any active status
 * effects each frame. ApplyStatusEffect checks each effect kind a sender carries and starts it on
 * its own effect object. It records the effect as a bit in _cur_status_effect_property.
 * OnStatusEffectExit flips that bit back and undoes the state or animation-speed changes.
 * initialize must run before the update, state-change, position and damage paths, since they use
 * the current state, the state dictionary and the head UI objects it fills in. DoChangeState
 * always calls Exit on the old state before Enter on the new one, and a death also stops the slow,
 * poison and stun visuals.
 */
using DevelopeCommon;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// A status-effect receiver. Each effect kind has one effect object, and that object's Is_Operation
/// flag blocks a second start of that kind while it runs.
/// </summary>
public class MonsterNormal : MonsterBase , IStatusEffectReceiver
 {
        public MonsterNormal()
        {
            }

        /// <summary>
        /// Buffs are accepted only from the monster itself: the sender's transform must be this
        /// monster's own transform.
        /// </summary>
        public bool IsBuff_Possible(IStatusEffectSender sender)
        {
               if (sender.GetTransform() == this._transform)
               {
                      return true;
                  }
               return false;
          }

        /// <summary>
        /// The opposite of IsBuff_Possible for debuffs. They are refused while SELF_INVINCIBILITY
        /// is active or when the sender is the monster itself.
        /// </summary>
        public bool IsDebuff_Possible(IStatusEffectSender sender)
        {
               // The invincibility check comes first, so even a self-sent debuff is refused while
               // invincible. Either way the result is false.
               if (this.IsStatusEffect(STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY))
               {
                      return false;
                  }
               if (sender.GetTransform() == this._transform)
               {
                      return false;
                  }
               return true;
        }

        /// <summary>
        /// Returns false only when the monster has no HP left or the sender has no property
        /// element. In every other case it returns true, even if no effect was started. Each effect
        /// kind starts only when its field holds that kind's flag, the sender passes the buff or
        /// debuff check, its trigger equals the given trigger, and its effect object is not already
        /// running. Stun, stiff and slow also need a target that is neither a boss nor on the
        /// "semiboss" layer, or one whose id is one of three listed ids.
        /// </summary>
        bool IStatusEffectReceiver.ApplyStatusEffect(IStatusEffectSender i_status_effect_sender, STATUS_EFFECT_TRIGGER trigger, float delay_time)
        {
               // A monster at or below zero HP takes no effects. Checking this first avoids
               // starting states such as STUN on a dying monster.
               if (this._cur_hp <= 0f)
               {
                      return false;
                  }
               Scriptable_StatusEffect_Property_Element sender_status_effect_property = i_status_effect_sender.GetStatusEffectSenderProperty();
               if (sender_status_effect_property == null)
               {
                      return false;
                  }
               // Knockback is a debuff and is not gated by boss status. Only the trigger match and
               // the running flag limit it.
               if ((((sender_status_effect_property.knock_back == STATUS_EFFECT_PROPERTY.KNOCK_BACK) && this.IsDebuff_Possible(i_status_effect_sender)) && (sender_status_effect_property.knock_back_trigger == trigger)) && !this._status_effect_knockback.Is_Operation)
               {
                      this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.KNOCK_BACK;
                      this._status_effect_knockback.Affect(this._transform, this, this, sender_status_effect_property);
                  }
               if ((((sender_status_effect_property.poison == STATUS_EFFECT_PROPERTY.POISON) && this.IsDebuff_Possible(i_status_effect_sender)) && (sender_status_effect_property.poison_trigger == trigger)) && !this._status_effect_poison.Is_Operation)
               {
                      this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.POISON;
                      // The poison effect is given the sender before Affect, so it can use that
                      // sender while it runs.
                      this._status_effect_poison.SetSender(i_status_effect_sender);
                      this._status_effect_poison.Affect(this._transform, this, this, sender_status_effect_property);
                      // Expects Affect to have placed an effect object with this child name under
                      // the monster. The reference is kept so DoChangeState can stop the poison
                      // visual when the monster dies.
                      this._poison = this._transform.Find("fx_bg_mushroom_poison(Clone)").gameObject;
                  }
               // The stun, stiff and slow blocks share one gate. Ordinary monsters pass the first
               // branch. A boss or "semiboss" monster gets the effect only through the else-if
               // branch, when its id matches one of the three listed ids.
               if (sender_status_effect_property.stun == STATUS_EFFECT_PROPERTY.STUN)
               {
                      if (!this.Is_Boss && (this._gameobject.layer != LayerMask.NameToLayer("semiboss")))
                      {
                             if ((this.IsDebuff_Possible(i_status_effect_sender) && (sender_status_effect_property.stun_trigger == trigger)) && !this._status_effect_stun.Is_Operation)
                             {
                                    // The state changes to STUN before the flag is set and the
                                    // effect starts. OnStatusEffectExit later returns the monster
                                    // to MOVE.
                                    this.ChangeState(MONSTER_STATE.STUN);
                                    this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.STUN;
                                    this._status_effect_stun.Affect(this._transform, this, this, sender_status_effect_property);
                                    // Keeps the spawned stun visual, found by child name, so
                                    // DoChangeState can stop it if the monster dies while stunned.
                                    this._stun = base.transform.Find("stun_large(Clone)").gameObject;
                                }
                          }
                      else if (((this._obj_id == "mon_elite_1320") || (this._obj_id == "mon_elite_1330")) || (this._obj_id == "mon_elite_1340"))
                      {
                             if ((this.IsDebuff_Possible(i_status_effect_sender) && (sender_status_effect_property.stun_trigger == trigger)) && !this._status_effect_stun.Is_Operation)
                             {
                                    this.ChangeState(MONSTER_STATE.STUN);
                                    this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.STUN;
                                    this._status_effect_stun.Affect(this._transform, this, this, sender_status_effect_property);
                                    this._stun = base.transform.Find("stun_large(Clone)").gameObject;
                                }
                          }
                      }
               if (sender_status_effect_property.stiff == STATUS_EFFECT_PROPERTY.STIFF)
               {
                      if (!this.Is_Boss && (this._gameobject.layer != LayerMask.NameToLayer("semiboss")))
                      {
                             if ((this.IsDebuff_Possible(i_status_effect_sender) && (sender_status_effect_property.stiff_trigger == trigger)) && !this._status_effect_stiff.Is_Operation)
                             {
                                    this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.STIFF;
                                    this._status_effect_stiff.Affect(this._transform, this, this, sender_status_effect_property);
                                    // While already in DAMAGED_BACK, the state is left alone and
                                    // only the animation speeds change. Otherwise the monster is
                                    // first moved into HIT.
                                    if (this._cur_monster_state_enum == MONSTER_STATE.DAMAGED_BACK)
                                    {
                                           float aniLength = this.GetAniLength(MONSTER_ANIMATION_TYPE.HIT);
                                           // The ratio is the HIT clip length divided by the stiff
                                           // duration. For example, 0.5 s / 2 s = 0.25 and 1 s /
                                           // 0.5 s = 2. It goes to every registered state, not
                                           // just the current one. A stiff_time of 0 gives an
                                           // infinite or NaN ratio under float division.
                                           this.setAllAnimationSpeedByRatio(aniLength / sender_status_effect_property.stiff_time);
                                       }
                                    else
                                    {
                                           // HIT is entered before the speed change, so the state
                                           // that plays the hit clip is already current when the
                                           // ratio is applied.
                                           this.ChangeState(MONSTER_STATE.HIT);
                                           float len = this.GetAniLength(MONSTER_ANIMATION_TYPE.HIT);
                                           this.setAllAnimationSpeedByRatio(len / sender_status_effect_property.stiff_time);
                                       }
                                }
                          }
                      else if (((this._obj_id == "mon_elite_1320") || (this._obj_id == "mon_elite_1330")) || (this._obj_id == "mon_elite_1340"))
                      {
                             if ((this.IsDebuff_Possible(i_status_effect_sender) && (sender_status_effect_property.stiff_trigger == trigger)) && !this._status_effect_stiff.Is_Operation)
                             {
                                    this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.STIFF;
                                    this._status_effect_stiff.Affect(this._transform, this, this, sender_status_effect_property);
                                    if (this._cur_monster_state_enum == MONSTER_STATE.DAMAGED_BACK)
                                    {
                                           float aniLength = this.GetAniLength(MONSTER_ANIMATION_TYPE.HIT);
                                           this.setAllAnimationSpeedByRatio(aniLength / sender_status_effect_property.stiff_time);
                                       }
                                    else
                                    {
                                           this.ChangeState(MONSTER_STATE.HIT);
                                           float len = this.GetAniLength(MONSTER_ANIMATION_TYPE.HIT);
                                           this.setAllAnimationSpeedByRatio(len / sender_status_effect_property.stiff_time);
                                       }
                                }
                          }
                      }
               // Disarm runs on the silence effect object, so the DISARM flag and the silence
               // effect start and stop together.
               if (((sender_status_effect_property.disarm == STATUS_EFFECT_PROPERTY.DISARM) && this.IsDebuff_Possible(i_status_effect_sender)) && ((sender_status_effect_property.disarm_trigger == trigger) && !this._status_effect_silence.Is_Operation))
               {
                      this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.DISARM;
                      this._status_effect_silence.Affect(this._transform, this, this, sender_status_effect_property);
                  }
               // Hold is a debuff with no boss exemption, like knockback and disarm.
               if (((sender_status_effect_property.hold == STATUS_EFFECT_PROPERTY.HOLD) && this.IsDebuff_Possible(i_status_effect_sender)) && ((sender_status_effect_property.hold_trigger == trigger) && !this._status_effect_hold.Is_Operation))
               {
                      this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.HOLD;
                      this._status_effect_hold.Affect(this._transform, this, this, sender_status_effect_property);
                  }
               if (sender_status_effect_property.slow == STATUS_EFFECT_PROPERTY.SLOW)
               {
                      if (!this.Is_Boss && (this._gameobject.layer != LayerMask.NameToLayer("semiboss")))
                      {
                             if ((this.IsDebuff_Possible(i_status_effect_sender) && (sender_status_effect_property.slow_trigger == trigger)) && !this._status_effect_slow.Is_Operation)
                             {
                                    this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.SLOW;
                                    // Unlike stiff, slow passes slow_value straight through as the
                                    // animation speed ratio for all states, before the effect
                                    // object starts.
                                    this.setAllAnimationSpeedByRatio(sender_status_effect_property.slow_value);
                                    this._status_effect_slow.Affect(this._transform, this, this, sender_status_effect_property);
                                    // Keeps the slow visual so a death during the slow can stop it
                                    // in DoChangeState.
                                    this._slow = this._transform.Find("fx_dot_slow(Clone)").gameObject;
                                }
                          }
                      else if (((this._obj_id == "mon_elite_1320") || (this._obj_id == "mon_elite_1330")) || (this._obj_id == "mon_elite_1340"))
                      {
                             // The same slow handling, for the three listed boss or semiboss ids.
                             if ((this.IsDebuff_Possible(i_status_effect_sender) && (sender_status_effect_property.slow_trigger == trigger)) && !this._status_effect_slow.Is_Operation)
                             {
                                    this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.SLOW;
                                    this.setAllAnimationSpeedByRatio(sender_status_effect_property.slow_value);
                                    this._status_effect_slow.Affect(this._transform, this, this, sender_status_effect_property);
                                    this._slow = this._transform.Find("fx_dot_slow(Clone)").gameObject;
                                }
                          }
                      }
               // Attack power up has no trigger check and is not blocked when already running.
               // Only a self-sent property passes IsBuff_Possible.
               if ((sender_status_effect_property.ack_pow == STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP) && this.IsBuff_Possible(i_status_effect_sender))
               {
                      // The buff is applied after damage_delay through a scaled delayed callback.
                      // So the running check below is made when the callback fires, not when the
                      // effect was received.
                      DelayFunCallScale.Inst.CallBack(sender_status_effect_property.damage_delay, default(DelayParam), param =>
                      {
                             // If the buff is still running when a new one arrives, the effect
                             // object is Reset and started again. This restarts its duration
                             // rather than stacking a second copy.
                             if (!this._status_effect_damage.Is_Operation)
                             {
                                    this._cur_status_effect_property |= STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP;
                                    this._status_effect_damage.Affect(this._transform, this, this, sender_status_effect_property);
                                }
                             else
                             {
                                    this._status_effect_damage.Reset();
                                    this._status_effect_damage.Affect(this._transform, this, this, sender_status_effect_property);
                                }
                          });
                  }
               // Range damage starts only when the caller's delay_time equals range_damage_delay
               // exactly, as a float comparison. A caller must pass the same value stored in the
               // property for it to fire. No flag bit is set here, and there is no running check.
               if (((sender_status_effect_property.range_damage == STATUS_EFFECT_PROPERTY.RANGE_DAMAGE) && this.IsBuff_Possible(i_status_effect_sender)) && ((sender_status_effect_property.range_damage_trigger == trigger) && (sender_status_effect_property.range_damage_delay == delay_time)))
               {
                      this._status_rannge_damage.Affect(this._transform, this, this, sender_status_effect_property);
                  }
               return true;
        }

        /// <summary>
        /// Bone lookups are delegated to DevCommon, starting from this monster's root transform.
        /// </summary>
        Transform IStatusEffectReceiver.GetBoneTm(BONE_TYPE bone_type)
        {
               return DevCommon.GetBoneTransform(this._transform, bone_type);
          }

        Transform IStatusEffectReceiver.GetTm()
        {
               return this._transform;
          }

        /// <summary>
        /// Each branch flips, with XOR, the flag bit that ApplyStatusEffect set with OR, and undoes
        /// that effect's side effects. The branches are independent, so only the one matching the
        /// exiting property runs.
        /// </summary>
        void IStatusEffectReceiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY status_effect_property)
        {
               if (status_effect_property == STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP)
               {
                      this._cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP;
                  }
               if (status_effect_property == STATUS_EFFECT_PROPERTY.POISON)
               {
                      this._cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.POISON;
                  }
               // Leaving stun puts the monster back into MOVE, the same state initialize starts it
               // in.
               if (status_effect_property == STATUS_EFFECT_PROPERTY.STUN)
               {
                      this._cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.STUN;
                      this.ChangeState(MONSTER_STATE.MOVE);
                  }
               // Stiff changed every state's animation speed, so all of them go back to default
               // before returning to MOVE.
               if (status_effect_property == STATUS_EFFECT_PROPERTY.STIFF)
               {
                      this._cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.STIFF;
                      this.setAllDefaultAnimationSpeed();
                      this.ChangeState(MONSTER_STATE.MOVE);
                  }
               if (status_effect_property == STATUS_EFFECT_PROPERTY.DISARM)
               {
                      this._cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.DISARM;
                  }
               // A slow that ends during ATTACK_1, ATTACK_2 or ATTACK_CHAIN skips this branch
               // entirely. The SLOW bit stays set and the slowed animation speeds are not restored
               // here.
               if ((status_effect_property == STATUS_EFFECT_PROPERTY.SLOW) && !this.IsAttackState())
               {
                      this._cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.SLOW;
                      this.setAllDefaultAnimationSpeed();
                  }
               if (status_effect_property == STATUS_EFFECT_PROPERTY.HOLD)
               {
                      this._cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.HOLD;
                  }
               if (status_effect_property == STATUS_EFFECT_PROPERTY.RANGE_DAMAGE)
               {
                      this._cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.RANGE_DAMAGE;
                  }
               if (status_effect_property == STATUS_EFFECT_PROPERTY.HEAL)
               {
                      this._cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.HEAL;
                  }
          }

        /// <summary>
        /// Applies one speed ratio to every state registered by addState. A state entered later
        /// keeps the ratio too, until setAllDefaultAnimationSpeed restores the defaults.
        /// </summary>
        protected void setAllAnimationSpeedByRatio(float ani_speed_ratio)
        {
               for (int i = 0; i < this._list_monster_state.Count; i++)
               {
                      this._list_monster_state[i].ApplyAnimationSpeedByRatio(ani_speed_ratio);
                  }
          }

        protected void setAllDefaultAnimationSpeed()
        {
               for (int i = 0; i < this._list_monster_state.Count; i++)
               {
                      this._list_monster_state[i].ApplyDefaultAnimationSpeed();
                  }
          }

        /// <summary>
        /// Reads the stored state enum rather than the state object. It returns false before
        /// initialize has set any state.
        /// </summary>
        public bool IsAttackState()
        {
               if (this._cur_state == null)
               {
                      return false;
                  }
               if (((this._cur_monster_state_enum == MONSTER_STATE.ATTACK_1) || (this._cur_monster_state_enum == MONSTER_STATE.ATTACK_2)) || (this._cur_monster_state_enum == MONSTER_STATE.ATTACK_CHAIN))
               {
                      return true;
                  }
               return false;
          }

        /// <summary>
        /// Stores the id before initialize, because initialize reads _obj_id to fetch the table
        /// entry and the animation names. Each effect object is then added to _list_status_effect,
        /// which is the list DoUpdate walks to process running effects.
        /// </summary>
        protected override void DoInit(string obj_id)
        {
               this._obj_id = obj_id;
               this.initialize();
               this._head_tm = DevCommon.GetHeadTransform(this._transform);
               this._pelvis_tm = DevCommon.GetPelvisTransform(this._transform);
               // This list is not cleared here, so each DoInit call appends these nine effect
               // objects again.
               this._list_status_effect.Add(this._status_effect_damage);
               this._list_status_effect.Add(this._status_effect_poison);
               this._list_status_effect.Add(this._status_effect_stun);
               this._list_status_effect.Add(this._status_effect_stiff);
               this._list_status_effect.Add(this._status_effect_silence);
               this._list_status_effect.Add(this._status_effect_hold);
               this._list_status_effect.Add(this._status_effect_slow);
               this._list_status_effect.Add(this._status_effect_knockback);
               this._list_status_effect.Add(this._status_rannge_damage);
          }

        /// <summary>
        /// Runs when the instance status changes. ACTIVE clears the hero attack that last hit the
        /// monster and shows the head labels. Any other status hides them. _head_ui_obj_damaged is
        /// used without a null check, so initialize must have created it first.
        /// </summary>
        protected override void DoSetInstanceStaus()
        {
               if (this._instance_status == INSTANCE_STATUS.ACTIVE)
               {
                      this._damaged_by_hero_attack_enum = HERO_STATE.NONE;
                      if (this._head_ui_obj_status != null)
                      {
                             this._head_ui_obj_status.SetLabelActive(true);
                         }
                      // Only boss and semiboss layers get the HP gauge shown and refilled to 1
                      // when activated. Ordinary monsters keep the gauge that initialize turned
                      // off.
                      if (((base._transform.gameObject.layer == LayerMask.NameToLayer("boss")) || (base._transform.gameObject.layer == LayerMask.NameToLayer("semiboss"))) && (this._head_ui_obj_hp != null))
                      {
                             this._head_ui_obj_hp.SetLabelActive(true);
                             this._head_ui_obj_hp.SetFillAmount(1f);
                             this._head_ui_obj_hp.SetGaugeActive(true);
                             this._head_ui_obj_hp.SetAddedDepth(0);
                         }
                      this._head_ui_obj_damaged.SetLabelActive(true);
                  }
               else
               {
                      if (this._head_ui_obj_status != null)
                      {
                             this._head_ui_obj_status.SetLabelActive(false);
                         }
                      if (this._head_ui_obj_hp != null)
                      {
                             this._head_ui_obj_hp.SetLabelActive(false);
                         }
                      this._head_ui_obj_damaged.SetLabelActive(false);
                  }
          }

        /// <summary>
        /// Rebuilds everything from the table entry: stats, head UI objects, the animation name map
        /// and the state objects. It ends in MOVE. It runs from DoInit and again from DoOnEnable,
        /// which is why the map, list and dictionary are cleared before refilling.
        /// </summary>
        private void initialize()
        {
               int index = SavedData.Inst._user_stat.infinite_index;
               // In infinite mode the shared static stage index becomes the saved infinite index
               // times 14. For example, index 3 gives stage 42. All later graph lookups, including
               // those of other monsters, read this shared value.
               if (MainGame.Inst.Game_Mode == GAME_MODE.INFINITE)
               {
                      StaticClass_InGame.STAGE_INDEX = index * 14;
                  }
               Scriptable_Monster scriptableObject = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
               // GetElement is used without a null check here. An id missing from the table will
               // fail on the first stat lookup below.
               Scriptable_Monster_Element element = scriptableObject.GetElement(this._obj_id);
               this._scriptable_monster_element = element;
               // Each stat is read from the stat graph using the entry's graph key, the current
               // stage index and the monster creature type. HP is the only call made with the
               // final flag set to true.
               base.i_stat_common_me.SetFloatStat(STAT_TYPE.HP, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.HP, StaticClass_InGame.STAGE_INDEX, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), true);
               base.i_stat_common_me.SetFloatStat(STAT_TYPE.CRITICAL_RATIO, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.CRITICAL_RATIO, StaticClass_InGame.STAGE_INDEX, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
               base.i_stat_common_me.SetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.CRITICAL_PROBABILITY, StaticClass_InGame.STAGE_INDEX, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
               base.i_stat_common_me.SetFloatStat(STAT_TYPE.AVOID, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.AVOID, StaticClass_InGame.STAGE_INDEX, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
               base.i_stat_common_me.SetFloatStat(STAT_TYPE.DEFENCE, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.DEFENCE, StaticClass_InGame.STAGE_INDEX, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
               base.i_stat_common_me.SetFloatStat(STAT_TYPE.ATTACK, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.ATTACK, StaticClass_InGame.STAGE_INDEX, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
               base.i_stat_common_me.SetFloatStat(STAT_TYPE.ACCURACY, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.ACCURACY, StaticClass_InGame.STAGE_INDEX, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
               base.i_stat_common_me.SetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.CRITICAL_DEFENCE_RATIO, StaticClass_InGame.STAGE_INDEX, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
               float floatStat = base.i_stat_common_me.GetFloatStat(STAT_TYPE.HP);
               float criticalRatio = base.i_stat_common_me.GetFloatStat(STAT_TYPE.CRITICAL_RATIO);
               float criticalProbability = base.i_stat_common_me.GetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY);
               float avoid = base.i_stat_common_me.GetFloatStat(STAT_TYPE.AVOID);
               float defence = base.i_stat_common_me.GetFloatStat(STAT_TYPE.DEFENCE);
               float attack = base.i_stat_common_me.GetFloatStat(STAT_TYPE.ATTACK);
               float accuracy = base.i_stat_common_me.GetFloatStat(STAT_TYPE.ACCURACY);
               float criticalDefenceRatio = base.i_stat_common_me.GetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO);
               // Both branches fetch a nickname head UI at the head transform. An empty nickname
               // only clears its text, so a status UI object exists whether or not a name is set.
               if (!string.IsNullOrEmpty(element.nick_name))
               {
                      this._head_ui_obj_status = HeadUI.Inst.GetAvailable(DevCommon.GetHeadTransform(this._transform), HeadUI_Type.nickname);
                  }
               else
               {
                      this._head_ui_obj_status = HeadUI.Inst.GetAvailable(DevCommon.GetHeadTransform(this._transform), HeadUI_Type.nickname);
                      this._head_ui_obj_status.SetText(string.Empty, HeadUI_Type.nickname);
                  }
               if (this._head_ui_obj_status != null)
               {
                      this._head_ui_obj_status.HeadUI_Offset = 1f;
                  }
               // The HP UI hangs below the root (offset -0.3) with its label hidden. Its gauge
               // shows only for boss and semiboss layers, matching DoSetInstanceStaus.
               this._head_ui_obj_hp = HeadUI.Inst.GetAvailable(this._transform, HeadUI_Type.hp);
               if (this._head_ui_obj_hp != null)
               {
                      this._head_ui_obj_hp.HeadUI_Offset = -0.3f;
                      this._head_ui_obj_hp.SetLabelActive(false);
                      if ((this._gameobject.layer == LayerMask.NameToLayer("semiboss")) || (this._gameobject.layer == LayerMask.NameToLayer("boss")))
                      {
                             this._head_ui_obj_hp.SetGaugeActive(true);
                         }
                      else
                      {
                             this._head_ui_obj_hp.SetGaugeActive(false);
                         }
                  }
               // The damage-number UI sits highest, at offset 2. It has no gauge and no null
               // check, and DoDamaged and DoSetInstanceStaus both use it directly.
               this._head_ui_obj_damaged = HeadUI.Inst.GetAvailable(this._transform, HeadUI_Type.damage);
               this._head_ui_obj_damaged.HeadUI_Offset = 2f;
               this._head_ui_obj_damaged.SetGaugeActive(false);
               // The nickname text comes from HelperClass.GetText using the entry's nickname key,
               // and only when a nickname is set.
               if ((this._head_ui_obj_status != null) && !string.IsNullOrEmpty(element.nick_name))
               {
                      this._head_ui_obj_status.SetText(HelperClass.GetText(element.nick_name), HeadUI_Type.nickname);
                  }
               // The map is cleared first because Dictionary.Add throws on a duplicate key, and
               // initialize runs again on re-enable. Only these eight animation types get names,
               // so DoChangeAni can look up only these eight.
               this._dic_animation_name.Clear();
               this._dic_animation_name.Add(MONSTER_ANIMATION_TYPE.IDLE_1, element.ani_idle_1);
               this._dic_animation_name.Add(MONSTER_ANIMATION_TYPE.IDLE_2, element.ani_idle_2);
               this._dic_animation_name.Add(MONSTER_ANIMATION_TYPE.HIT, element.ani_hit);
               this._dic_animation_name.Add(MONSTER_ANIMATION_TYPE.WALK, element.ani_walk);
               this._dic_animation_name.Add(MONSTER_ANIMATION_TYPE.ATTACK_1, element.ani_attack_1);
               this._dic_animation_name.Add(MONSTER_ANIMATION_TYPE.ATTACK_2, element.ani_attack_2);
               this._dic_animation_name.Add(MONSTER_ANIMATION_TYPE.DEAD, element.ani_dead);
               this._dic_animation_name.Add(MONSTER_ANIMATION_TYPE.STUN, element.ani_stun);
               // The list and dictionary are cleared for the same reason as the animation map,
               // since addState adds to both.
               this._list_monster_state.Clear();
               this._dic_monster_state.Clear();
               this.addState(MONSTER_STATE.MOVE, MONSTER_ANIMATION_TYPE.WALK, this._state_patrol);
               this.addState(MONSTER_STATE.DEAD, MONSTER_ANIMATION_TYPE.DEAD, this._state_deade);
               // DAMAGED_BACK, DAMAGED and HIT all play the HIT clip. Stiff relies on this when it
               // scales the HIT length.
               this.addState(MONSTER_STATE.DAMAGED_BACK, MONSTER_ANIMATION_TYPE.HIT, this._state_damaged_back);
               this.addState(MONSTER_STATE.DAMAGED, MONSTER_ANIMATION_TYPE.HIT, this._state_damaged);
               this.addState(MONSTER_STATE.ATTACK_1, MONSTER_ANIMATION_TYPE.ATTACK_1, this._state_attack_1);
               this.addState(MONSTER_STATE.ATTACK_2, MONSTER_ANIMATION_TYPE.ATTACK_2, this._state_attack_2);
               this.addState(MONSTER_STATE.STUN, MONSTER_ANIMATION_TYPE.STUN, this._state_stun);
               this.addState(MONSTER_STATE.HIT, MONSTER_ANIMATION_TYPE.HIT, this._state_hit);
               this.addState(MONSTER_STATE.STAND, MONSTER_ANIMATION_TYPE.IDLE_1, this._state_stand);
               if (MainGame.Inst != null)
               {
                      // The hero's transform becomes the target whenever the game instance exists.
                      // If it does not, any earlier target is kept.
                      base.TargetTm = MainGame.Inst.HeroMain.TransformRef;
                  }
               // States are initialized with the monster's game object and id only after all of
               // them are registered. The final ChangeState(MOVE) then enters a fully set-up
               // state.
               for (int i = 0; i < this._list_monster_state.Count; i++)
               {
                      this._list_monster_state[i].Init(base.gameObject, this._obj_id);
                  }
               this.ChangeState(MONSTER_STATE.MOVE);
        }

        /// <summary>
        /// Positioning goes through the current state, so a state must already be set by
        /// initialize.
        /// </summary>
        protected override void DoSetPos(Vector3 pos)
        {
               this._cur_state.SetPos(pos);
        }

        /// <summary>
        /// Registers a state twice: in the list, so bulk operations like speed changes and disable
        /// reach every state, and in the dictionary, so DoChangeState can look it up by enum.
        /// Adding the same enum twice throws from the dictionary.
        /// </summary>
        private void addState(MONSTER_STATE monster_state_enum, MONSTER_ANIMATION_TYPE default_animation_type, MonsterStateBase state)
        {
               state.SetEnum(monster_state_enum, default_animation_type);
               this._list_monster_state.Add(state);
               this._dic_monster_state.Add(monster_state_enum, state);
        }

        protected override void DoAwake()
        {
        }

        protected override void DoStart()
        {
        }

        /// <summary>
        /// A non-null current state means initialize has already run once. Only then does
        /// re-enabling rebuild the monster. The first enable before DoInit skips it.
        /// </summary>
        protected override void DoOnEnable()
        {
               if (this._cur_state != null)
               {
                      this.initialize();
                  }
               // The nickname text is set again after a re-enable. This path uses
               // _head_ui_obj_status without a null check, so a status UI must exist when a named
               // entry is found.
               Scriptable_Monster scriptableObject = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
               Scriptable_Monster_Element element = scriptableObject.GetElement(this._obj_id);
               this._scriptable_monster_element = element;
               if ((element != null) && !string.IsNullOrEmpty(element.nick_name))
               {
                      this._head_ui_obj_status.SetText(HelperClass.GetText(element.nick_name), HeadUI_Type.nickname);
                  }
        }

        /// <summary>
        /// Each frame runs the current state, then each status effect whose running flag is set,
        /// then syncs the nickname label's visibility.
        /// </summary>
        protected override void DoUpdate()
        {
               if (this._cur_state != null)
               {
                      this._cur_state.Process();
                      if (this._head_ui_obj_status != null)
                      {
                      }
                  }
               for (int i = 0; i < this._list_status_effect.Count; i++)
               {
                      if (this._list_status_effect[i].Is_Operation)
                      {
                             this._list_status_effect[i].Process();
                         }
                  }
               // The table entry is fetched again every frame just to read its nickname.
               Scriptable_Monster scriptableObject = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
               Scriptable_Monster_Element element = scriptableObject.GetElement(this._obj_id);
               if (element != null)
               {
                      // A status UI that is no longer in use gets its label hidden. One still in
                      // use shows its label only when the entry has a nickname and the label is
                      // not already visible.
                      if (!this._head_ui_obj_status.IsUsing())
                      {
                             if (this._head_ui_obj_status.IsLabelVisible())
                             {
                                    this._head_ui_obj_status.SetLabelVisible(false);
                                }
                          }
                      else if (!(string.IsNullOrEmpty(element.nick_name) || this._head_ui_obj_status.IsLabelVisible()))
                      {
                             this._head_ui_obj_status.SetLabelVisible(true);
                         }
                  }
        }

        /// <summary>
        /// Exit is called on the old state before the lookup. If the enum is not registered, the
        /// error is logged and the method returns. _cur_state then still points to the state that
        /// was just exited, and no Enter follows.
        /// </summary>
        protected override void DoChangeState(MONSTER_STATE monster_state)
        {
               if (this._cur_state != null)
               {
                      this._cur_state.Exit();
                  }
               try
               {
                      this._cur_state = this._dic_monster_state[monster_state];
                  }
               catch (Exception)
               {
                      Debug.LogError("MonsterNormal DoChangeState Exception : " + monster_state);
                      return;
                  }
               // On death the HP label is hidden. Visuals of still-running slow, poison and stun
               // effects are stopped through their FxMakerController, using the objects found when
               // those effects started.
               if (monster_state == MONSTER_STATE.DEAD)
               {
                      if (this._head_ui_obj_hp != null)
                      {
                             this._head_ui_obj_hp.SetLabelActive(false);
                         }
                      if (this._status_effect_slow.Is_Operation && (this._slow != null))
                      {
                             this._slow.GetComponent<FxMakerController>().Stop(true);
                         }
                      if (this._status_effect_poison.Is_Operation && (this._poison != null))
                      {
                             this._poison.GetComponent<FxMakerController>().Stop(true);
                         }
                      if (this._status_effect_stun.Is_Operation && (this._stun != null))
                      {
                             this._stun.GetComponent<FxMakerController>().Stop(true);
                         }
                  }
               // Enter runs last, after any death cleanup, so the new state starts with the
               // visuals already stopped.
               this._cur_state.Enter();
        }

        /// <summary>
        /// Schedules the sounds for an animation through delayed callbacks. The boss table is used
        /// when _scriptable_boss_element is set, otherwise the monster table. Animation types with
        /// no case here play no sound.
        /// </summary>
        private void Sound(MONSTER_ANIMATION_TYPE animation_type)
        {
               if (this._scriptable_boss_element != null)
               {
                      // The first sound of each case is always scheduled. The count only decides
                      // whether the second or third is added. For example, a skill_1_sound_count
                      // of 3 schedules three sounds at their three delays, while a count of 1
                      // schedules only the first.
                      int temp = 1;
                      switch (animation_type)
                      {
                             case MONSTER_ANIMATION_TYPE.ATTACK_1:
                                    temp = this._scriptable_boss_element.attack_1_sound_count;
                                    DelayCallbackManager.DelayCallback(this._scriptable_boss_element.attack_1_delay_1, () => AudioController.Play(this._scriptable_boss_element.attack_1_sound_1));
                                    if (temp > 1)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.attack_1_delay_2, () => AudioController.Play(this._scriptable_boss_element.attack_1_sound_2));
                                       }
                                    break;

                             case MONSTER_ANIMATION_TYPE.ATTACK_2:
                                    temp = this._scriptable_boss_element.attack_2_sound_count;
                                    DelayCallbackManager.DelayCallback(this._scriptable_boss_element.attack_2_delay_1, () => AudioController.Play(this._scriptable_boss_element.attack_2_sound_1));
                                    if (temp > 1)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.attack_2_delay_2, () => AudioController.Play(this._scriptable_boss_element.attack_2_sound_2));
                                       }
                                    break;

                             case MONSTER_ANIMATION_TYPE.ATTACK_3:
                                    temp = this._scriptable_boss_element.attack_3_sound_count;
                                    DelayCallbackManager.DelayCallback(this._scriptable_boss_element.attack_3_delay_1, () => AudioController.Play(this._scriptable_boss_element.attack_3_sound_1));
                                    if (temp > 1)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.attack_3_delay_2, () => AudioController.Play(this._scriptable_boss_element.attack_3_sound_2));
                                       }
                                    break;

                             case MONSTER_ANIMATION_TYPE.SKILL_1:
                                    temp = this._scriptable_boss_element.skill_1_sound_count;
                                    DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_1_delay_1, () => AudioController.Play(this._scriptable_boss_element.skill_1_sound_1));
                                    if (temp > 1)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_1_delay_2, () => AudioController.Play(this._scriptable_boss_element.skill_1_sound_2));
                                       }
                                    if (temp > 2)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_1_delay_3, () => AudioController.Play(this._scriptable_boss_element.skill_1_sound_3));
                                       }
                                    break;

                             case MONSTER_ANIMATION_TYPE.SKILL_2:
                                    temp = this._scriptable_boss_element.skill_2_sound_count;
                                    DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_2_delay_1, () => AudioController.Play(this._scriptable_boss_element.skill_2_sound_1));
                                    if (temp > 1)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_2_delay_2, () => AudioController.Play(this._scriptable_boss_element.skill_2_sound_2));
                                       }
                                    if (temp > 2)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_2_delay_3, () => AudioController.Play(this._scriptable_boss_element.skill_2_sound_3));
                                       }
                                    break;

                             case MONSTER_ANIMATION_TYPE.SKILL_3:
                                    temp = this._scriptable_boss_element.skill_3_sound_count;
                                    DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_3_delay_1, () => AudioController.Play(this._scriptable_boss_element.skill_3_sound_1));
                                    if (temp > 1)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_3_delay_2, () => AudioController.Play(this._scriptable_boss_element.skill_3_sound_2));
                                       }
                                    if (temp > 2)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_3_delay_3, () => AudioController.Play(this._scriptable_boss_element.skill_3_sound_3));
                                       }
                                    break;

                             case MONSTER_ANIMATION_TYPE.SKILL_4:
                                    temp = this._scriptable_boss_element.skill_4_sound_count;
                                    DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_4_delay_1, () => AudioController.Play(this._scriptable_boss_element.skill_4_sound_1));
                                    if (temp > 1)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_4_delay_2, () => AudioController.Play(this._scriptable_boss_element.skill_4_sound_2));
                                       }
                                    if (temp > 2)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_boss_element.skill_4_delay_3, () => AudioController.Play(this._scriptable_boss_element.skill_4_sound_3));
                                       }
                                    break;

                             // The boss death sound is a single scheduled sound, with no count.
                             case MONSTER_ANIMATION_TYPE.DEAD:
                                    DelayCallbackManager.DelayCallback(this._scriptable_boss_element.dead_delay, () => AudioController.Play(this._scriptable_boss_element.dead_sound));
                                    break;
                         }
                  }
               else
               {
                      // The monster table has a count only for ATTACK_1. ATTACK_2, HIT and DEAD
                      // each schedule exactly one sound at their own delay.
                      switch (animation_type)
                      {
                             case MONSTER_ANIMATION_TYPE.ATTACK_1:
                                    int temp = this._scriptable_monster_element.attack_1_sound_count;
                                    DelayCallbackManager.DelayCallback(this._scriptable_monster_element.attack_1_delay_1, () => AudioController.Play(this._scriptable_monster_element.attack_1_sound_1));
                                    if (temp > 1)
                                    {
                                           DelayCallbackManager.DelayCallback(this._scriptable_monster_element.attack_1_delay_2, () => AudioController.Play(this._scriptable_monster_element.attack_1_sound_2));
                                       }
                                    break;

                             case MONSTER_ANIMATION_TYPE.ATTACK_2:
                                    DelayCallbackManager.DelayCallback(this._scriptable_monster_element.attack_2_delay, () => AudioController.Play(this._scriptable_monster_element.attack_2_sound));
                                    break;

                             case MONSTER_ANIMATION_TYPE.HIT:
                                    DelayCallbackManager.DelayCallback(this._scriptable_monster_element.hit_delay, () => AudioController.Play(this._scriptable_monster_element.hit_sound));
                                    break;

                             case MONSTER_ANIMATION_TYPE.DEAD:
                                    DelayCallbackManager.DelayCallback(this._scriptable_monster_element.dead_delay, () => AudioController.Play(this._scriptable_monster_element.dead_sound));
                                    break;
                         }
                  }
        }

        /// <summary>
        /// animation_type must be one of the eight types named in initialize, or the dictionary
        /// indexer throws. The sound is scheduled before the animation starts.
        /// </summary>
        protected override void DoChangeAni(MONSTER_ANIMATION_TYPE animation_type, bool is_force_play)
        {
               string name = this._dic_animation_name[animation_type];
               DevDebug.Assert(!string.IsNullOrEmpty(name), "{0} : animation_name is null or empty", new object[] { base.name });
               this.Sound(animation_type);
               // A forced play or a clip that is already playing gets a hard Stop and Play, so it
               // restarts from the beginning. Any other clip is blended in with CrossFade.
               if (is_force_play)
               {
                      this._animation.Stop();
                      this._animation.Play(name);
                  }
               else if (this._animation.IsPlaying(name))
               {
                      this._animation.Stop();
                      this._animation.Play(name);
                  }
               else
               {
                      this._animation.CrossFade(name);
                  }
        }

        /// <summary>
        /// Called after the HP change has already been applied. It clamps HP at 0 for display,
        /// updates the HP gauge to current over max (for example 30 / 120 = 0.25), and shows the
        /// damage number. Critical hits use the red tag at size 90. Normal hits use white at 100
        /// for bosses and 50 otherwise.
        /// </summary>
        protected override void DoDamaged(float damage_value)
        {
               Hero main = MainGame.Inst.HeroMain;
               this._cur_hp = Mathf.Max(this._cur_hp, 0f);
               if (this._head_ui_obj_hp != null)
               {
                      this._head_ui_obj_hp.SetFillAmount(((float)this._cur_hp) / ((float)this._hp));
                  }
               if (base.Is_Critical_Damaged)
               {
                      this._head_ui_obj_damaged.SetText($"[ff0000]{damage_value}[-]", HeadUI_Type.damage);
                      this._head_ui_obj_damaged.SetFontSize(90);
                  }
               else
               {
                      this._head_ui_obj_damaged.SetText($"[ffffff]{damage_value}[-]", HeadUI_Type.damage);
                      if (base.Is_Boss)
                      {
                             this._head_ui_obj_damaged.SetFontSize(100);
                         }
                      else
                      {
                             this._head_ui_obj_damaged.SetFontSize(50);
                         }
                  }
               this._head_ui_obj_damaged.Fadeout();

               // Each hit takes a new sequence number. Only the callback from the latest hit acts
               // after its 1.5 s wait. For example, hits at 0 s and 1 s get sequences 1 and 2. The
               // callback at 1.5 s sees 1 != 2 and returns, and the one at 2.5 s clears the text.
               int seq = ++this._damaged_callback_seq;
               DelayFunCallScale.Inst.CallBack(1.5f, default(DelayParam), param =>
               {
                      if (seq != this._damaged_callback_seq)
                      {
                             return;
                         }
                      this._head_ui_obj_damaged.SetText(string.Empty, HeadUI_Type.damage);
                      // If the monster is dead when the last damage text clears, its HP, damage
                      // and status head UI objects are returned through Recycle.
                      if (this._cur_hp <= 0f)
                      {
                             if (this._head_ui_obj_hp != null)
                             {
                                    this._head_ui_obj_hp.Recycle();
                                }
                             this._head_ui_obj_damaged.Recycle();
                             if (this._head_ui_obj_status != null)
                             {
                                    this._head_ui_obj_status.Recycle();
                                }
                         }
                  });
        }

        /// <summary>
        /// Passes the disable on to every registered state, not just the current one.
        /// </summary>
        protected override void DoOnDisable()
        {
               for (int i = 0; i < this._list_monster_state.Count; i++)
               {
                      this._list_monster_state[i].OnScriptDisable();
                  }
        }

        /// <summary>
        /// Effect visuals found by child name when slow, poison and stun start. DoChangeState uses
        /// them to stop those visuals on death.
        /// </summary>
        private GameObject _slow;
        private GameObject _poison;
        private GameObject _stun;
        /// <summary>
        /// When set, Sound reads the boss sound table instead of the monster one.
        /// </summary>
        protected Scriptable_Boss_Element _scriptable_boss_element;
        protected string _obj_id = string.Empty;

        /// <summary>
        /// One state object per state enum, registered by initialize through addState. Each keeps
        /// its enum and default animation from SetEnum.
        /// </summary>
        private MonsterStatePatrol _state_patrol = new MonsterStatePatrol();
        private MonsterStateDead _state_deade = new MonsterStateDead();
        private MonsterStateDamagedBack _state_damaged_back = new MonsterStateDamagedBack();
        private MonsterStateDamaged _state_damaged = new MonsterStateDamaged();
        /// <summary>
        /// Two separate attack instances, so ATTACK_1 and ATTACK_2 each keep their own enum and
        /// animation.
        /// </summary>
        private MonsterStateAttack _state_attack_1 = new MonsterStateAttack();
        private MonsterStateAttack _state_attack_2 = new MonsterStateAttack();
        private MonsterStateStun _state_stun = new MonsterStateStun();
        private MonsterStateHit _state_hit = new MonsterStateHit();
        private MonsterStateStand _state_stand = new MonsterStateStand();

        /// <summary>
        /// The status effects that DoUpdate processes while they run, filled by DoInit. Each kind
        /// below has a single instance, so only one of each kind can run at a time.
        /// </summary>
        protected List<StatusEffectBase> _list_status_effect = new List<StatusEffectBase>();
        protected StatusEffectAttackPowerUp _status_effect_damage = new StatusEffectAttackPowerUp();
        protected StatusEffectPoison _status_effect_poison = new StatusEffectPoison();
        protected StatusEffectStun _status_effect_stun = new StatusEffectStun();
        protected StatusEffectStiff _status_effect_stiff = new StatusEffectStiff();
        protected StatusEffectSilence _status_effect_silence = new StatusEffectSilence();
        protected StatusEffectHold _status_effect_hold = new StatusEffectHold();
        protected StatusEffectSlow _status_effect_slow = new StatusEffectSlow();
        protected StatusEffectKnockback _status_effect_knockback = new StatusEffectKnockback();
        protected StatusEffectRangeDamage _status_rannge_damage = new StatusEffectRangeDamage();

        private bool IsName;
        /// <summary>
        /// Counter for damage-text callbacks. Only the callback holding the latest value clears the
        /// text and recycles the head UI.
        /// </summary>
        private int _damaged_callback_seq;
        /// <summary>
        /// The table entry set in initialize and DoOnEnable. Sound reads it whenever no boss entry
        /// is set.
        /// </summary>
        protected Scriptable_Monster_Element _scriptable_monster_element;
 }
