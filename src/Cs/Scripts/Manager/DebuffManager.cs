/*
 * Shows status icons above the hero for a fixed set of effect types and lays the active ones out
 * in a centred row. PreActive creates one hidden UI object per type, takes it from DebuffUI and
 * gives it that type's sprite. AddDebuff and RemoveDebuff then toggle that object, recount the
 * active entries, recompute each active icon's horizontal offset and update the game menu's
 * warning. Reset hides every icon but keeps the entries, so later AddDebuff calls reuse them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DebuffManager : MonoBehaviour
{
    public enum debuff_type
    {
        invinc,
        poison,
        silence,
        slow,
        stun,
        fire,
    }

    private class DebuffInfo
    {
        public debuff_type _type;
        public DebuffUIObj _debuff;
        public bool _active;
    }

    /// <summary>
    /// Horizontal spacing between neighbouring active icons.
    /// </summary>
    private const float UI_OFFSET = 42.0f;

    public static DebuffManager Inst { get; private set; }

    void Awake()
    {
        Inst = this;
    }

    /// <summary>
    /// Holds at most one entry per type, because PreActive returns early for a type that is already
    /// present.
    /// </summary>
    private List<DebuffInfo> debuff_list = new List<DebuffInfo>();

    public void Reset()
    {
        for (int i = 0 ; i < debuff_list.Count ; i++)
        {
            debuff_list[i]._active = false;
            debuff_list[i]._debuff.SetDebuffActive(false);
        }
    }

    /// <summary>
    /// Must run for a type before AddDebuff can show it. AddDebuff on a type with no entry
    /// activates nothing, but it still raises the warning and redoes the layout.
    /// </summary>
    public void PreActive(debuff_type type)
    {
        for (int i = 0 ; i < debuff_list.Count ; i++)
        {
            if (debuff_list[i]._type == type)
            {
                return;
            }
        }

        WeakReference reference = new WeakReference(DebuffUI.Inst.GetAvailable(MainGame.Inst.HeroMain.gameObject.transform));
        DebuffUIObj debuff_ui   = reference.Target as DebuffUIObj;
       
        DebuffInfo info = new DebuffInfo();
        info._type = type;
        info._debuff = debuff_ui;
        info._active = false;
        info._debuff.SetDebuffActive(false);

        // Each of the six enum values has a case, so every entry gets a sprite name.
        switch (type)
        {
            case debuff_type.invinc:
            {
                debuff_ui.SetDebuffSprite("debuff_invinc");
                break;
            }

            case debuff_type.poison:
            {
                debuff_ui.SetDebuffSprite("debuff_poison");
                break;
            }

            case debuff_type.slow:
            {
                debuff_ui.SetDebuffSprite("debuff_slow");
                break;
            }

            case debuff_type.stun :
            {
                debuff_ui.SetDebuffSprite("debuff_stun");
                break;
            }

            case debuff_type.silence :
            {
                debuff_ui.SetDebuffSprite("debuff_silence");
                break;
            }

            case debuff_type.fire:
            {
                debuff_ui.SetDebuffSprite("debuff_fire");
                break;
            }
        }

        info._debuff.DebuffUI_Offset = -0.3f;

        debuff_list.Add(info);
    }

    public void AddDebuff(debuff_type type)
    {
        Debug.Log("AddDebuff : " + type);

        // Stops at the first match, which is the only match because entries are unique per type.
        // Head_Transform is pointed at the current hero each time.
        for (int i = 0 ; i < debuff_list.Count ; i++)
        {
            if (debuff_list[i]._type == type)
            {
                debuff_list[i]._debuff.Head_Transform = MainGame.Inst.HeroMain.gameObject.transform;
                debuff_list[i]._debuff.SetDebuffActive(true);
                debuff_list[i]._active = true;
                break;
            }
        }

        int active_idx = 0;

        for (int i = 0 ; i < debuff_list.Count ; i++)
        {
            if (debuff_list[i]._active == true)
            {
                active_idx ++;
            }
        }

        Debug.Log("active_count" + active_idx);

        // The warning is raised for the added type on every call, whatever the active count is.
        MainGame.Inst._state_game.GetMenuGame().Debuff_Warning(type, true);

        int index = 0;
        for (int i = 0 ; i < debuff_list.Count ; i++)
        {
            if (debuff_list[i]._active == true)
            {
                Debug.Log("DebuffUI_Offset_X : " + debuff_list[i]._type + " " + (index * UI_OFFSET - ((active_idx - 1) * (UI_OFFSET * 0.5f))));
                // Offsets centre the row around zero. With three active icons, index 0, 1 and 2
                // give -42, 0 and 42; with two they give -21 and 21; a single icon sits at 0.
                // Order follows list order, not activation order.
                debuff_list[i]._debuff.DebuffUI_Offset_X = index * UI_OFFSET - ((active_idx - 1) * (UI_OFFSET * 0.5f));
                index++;
            }
        }
    }

    public void RemoveDebuff(debuff_type type)
    {
        for (int i = 0 ; i < debuff_list.Count ; i++)
        {
            if (debuff_list[i]._type == type)
            {
                debuff_list[i]._debuff.SetDebuffActive(false);
                debuff_list[i]._active = false;
                break;
            }
        }

        int active_idx = 0;

        for (int i = 0 ; i < debuff_list.Count ; i++)
        {
            if (debuff_list[i]._active == true)
            {
                active_idx++;
            }
        }

        Debug.Log("active_count" + active_idx);

        // The warning is cleared only when no effect remains active, and it is cleared for the
        // type just removed.
        if (active_idx <= 0)
        {
            MainGame.Inst._state_game.GetMenuGame().Debuff_Warning(type, false);
        }

        int index = 0;
        for (int i = 0 ; i < debuff_list.Count ; i++)
        {
            if (debuff_list[i]._active == true)
            {
                debuff_list[i]._debuff.DebuffUI_Offset_X = index * UI_OFFSET - ((active_idx - 1) * (UI_OFFSET * 0.5f));
                index++;
            }
        }
    }
}
