/*
 * Shows a hero model on the main menu and loops its animations. Awake caches the transform and
 * Animation, runs the weapon trail through Activate then Deactivate, and hides the line renderer
 * child. The Start coroutine waits until Character_Parts reports its setup is complete. It then
 * places, rotates and scales the model, moves it to the NGUI layer, and loads the clip names and
 * lengths for HeroType before setting _is_loading_complete. Update does nothing until that flag is
 * set. It calls stateMain's select method for the hero type once, waits for any LoadingUI to
 * finish, plays the select clip, and then alternates a stand clip with a random idle clip.
 */
using UnityEngine;
using System.Collections;

public class HeroOnMainMenu : MonoBehaviour
{
    private Transform _transform;
    private Animation _animation;

    private Xft.XWeaponTrail _local_weapon_trail;
    private GameObject _local_weapon_trail_obj;
    private GameObject _local_line_renderer_effect;

    public HERO_TYPE HeroType { private get; set; }

    private const float _y_rot_speed = 0.3f;
    private string _stand_ani = string.Empty;
    private string _idle_ani1 = string.Empty;
    private string _idle_ani2 = string.Empty;

    private float _ani_length_select = 0f;
    private float _ani_length_stand = 0f;
    private float _ani_length_idle1 = 0f;
    private float _ani_length_idle2 = 0f;

    private float _time_accum = 0f;
    private float _ani_length = 0f;

    private bool _is_loading_complete = false;

    float fadewait = 0.1f;
    float startTime;
    public StateMainMenu stateMain;

    private bool toggle;
    private bool once;

    /// <summary>
    /// These are static, so all instances share them: after one instance sets a flag, no instance
    /// calls that select method again for the rest of the run.
    /// </summary>
    private static bool once_fighter = false;
    private static bool once_assassin = false;

    void Awake()
    {
        _transform = (new System.WeakReference(this.transform)).Target as Transform;
        _animation = (new System.WeakReference(this.GetComponent<Animation>())).Target as Animation;
        
        Transform weapon_trail_tm = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "X-WeaponTrail");
        _local_weapon_trail_obj = weapon_trail_tm != null ? weapon_trail_tm.gameObject : null;
        if (_local_weapon_trail_obj != null)
        {
            _local_weapon_trail = (new System.WeakReference(_local_weapon_trail_obj.GetComponent<Xft.XWeaponTrail>())).Target as Xft.XWeaponTrail;
            if (_local_weapon_trail != null)
            {
                // Calling Activate then Deactivate leaves the trail deactivated.
                _local_weapon_trail.Activate();
                _local_weapon_trail.Deactivate();
            }
        }

        // Reading .gameObject needs a descendant named test_line_renderer to be found.
        _local_line_renderer_effect = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "test_line_renderer").gameObject;
        _local_line_renderer_effect.SetActive(false);

        DevelopeCommon.DevCommon.ResetSahder(this.gameObject);
    }

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        var charater_parts = (new System.WeakReference(this.GetComponent<Character_Parts>())).Target as Character_Parts;

        // Polls every 0.1 s until the parts component reports Is_Setting_Completed, so the model
        // is placed only after it has been assembled.
        while (charater_parts == null || !charater_parts.Is_Setting_Completed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        _transform.localPosition = new Vector3(-320f, -335f, -500f);
        _transform.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, 0f));
        DevelopeCommon.DevCommon.ChangeAllLayers(this.gameObject, LayerMask.NameToLayer("NGUI"));
        
        if (HeroType == HERO_TYPE.FIGHTER)
        {
            _ani_length_select = _animation["m@m_mu_mb_select"].length;
            // The fighter takes its select and idle lengths from the clips, but the stand length
            // is a fixed 5.4 s.
            _ani_length_stand = 5.4f;
            _ani_length_idle1 = _animation["m@m_mu_mg_idle01"].length;
            _ani_length_idle2 = _animation["m@m_mu_mg_idle02"].length;
            _stand_ani = "m@m_mu_mg_stand";
            _idle_ani1 = "m@m_mu_mg_idle01";
            _idle_ani2 = "m@m_mu_mg_idle02";

            _transform.localScale = Vector3.one * 250f;
        }
        else if (HeroType == HERO_TYPE.ASSASSIN)
        {
            // The assassin uses fixed select and stand lengths; only the idle lengths come from
            // the clips.
            _ani_length_select = 2.567f;
            _ani_length_stand = 5.334f;
            _ani_length_idle1 = _animation["f@f_gu_fg_idle01"].length;
            _ani_length_idle2 = _animation["f@f_gu_fg_idle02"].length;
            _stand_ani = "f@f_gu_fg_stand";
            _idle_ani1 = "f@f_gu_fg_idle01";
            _idle_ani2 = "f@f_gu_fg_idle02";
            _transform.localScale = Vector3.one * 290f;
        }

        _ani_length = _ani_length_select + 10f;
        _time_accum = 0f;
        _is_loading_complete = true;

        // Marks the start of the fadewait delay that Update checks before calling the select
        // method on stateMain.
        startTime = Time.time;
    }

    void Update()
    {
        if (!_is_loading_complete)
            return;

        // Runs once 0.1 s have passed after Start finished. Any HeroType other than FIGHTER takes
        // the assassin branch.
        if(startTime+ fadewait < Time.time)
        {
            if (HeroType == HERO_TYPE.FIGHTER)
            {
                if (!once_fighter)
                {
                    stateMain.SelectFighter();
                    once_fighter = true;
                }
            }
            else
            {
                if (!once_assassin)
                {
                    stateMain.SelectAssassin();
                    once_assassin = true;
                }
            }
        }

        // Looks up LoadingUI by name every frame. While it exists and isn't COMPLETE, the
        // animation loop stays on hold, but the select call above still runs.
        if (GameObject.Find("LoadingUI") != null)
            if (LoadingUI.Inst.GetLoadingStatus() != LOADING_STATUS.COMPLETE)
                return;

        // On the first frame after loading, plays the select clip and times it with the select
        // length, so the stand clip follows once that length has passed.
        if (!once)
		{
			Debug.Log("시작 동작");
			if (HeroType == HERO_TYPE.FIGHTER)
	        {
	            _animation.Play("m@m_mu_mb_select");
	        }
	        else if (HeroType == HERO_TYPE.ASSASSIN)
	        {
	            _animation.Play("f@f_gu_fb_select");
	        }

	        _time_accum = 0f;
	        _ani_length = _ani_length_select;
	
			once = true;
		}

        _time_accum += Time.deltaTime;

        // toggle picks the next clip, so the order is select, stand, idle, stand, idle and so on.
        // Example for the fighter: after the select clip, stand runs for 5.4 s, then idle01 or
        // idle02 runs for that clip's length.
        if (_time_accum > _ani_length)
        {
            if (!toggle)
            {
                _ani_length = _ani_length_stand;
                _animation.Play(_stand_ani);
                toggle = true;
            }
            else
            {
                // The integer Random.Range excludes its maximum, so the roll is 1 to 100; values 1
                // to 75 give idle1 (75%) and 76 to 100 give idle2 (25%).
                int temp_roll = Random.Range(1, 101);
                if (temp_roll < 76)
                {
                    _ani_length = _ani_length_idle1;
                    _animation.Play(_idle_ani1);
                }
                else
                {
                    _ani_length = _ani_length_idle2;
                    _animation.Play(_idle_ani2);
                }
                toggle = false;
            }


            // The timer is reset to zero rather than reduced by _ani_length, so any time past the
            // clip end in this frame is dropped.
            _time_accum = 0f;
        }
    }
}
