/*
 * Test harness that plays one selected animation on a test object while moving that object along
 * the X and Y curves that AnimationCurveData returns for the same animation key. Start packs the
 * elements assigned in the inspector into a list, and Update takes the element at _test_index from
 * that list every frame. S starts playback and curve sampling together. A stops sampling and puts
 * the object back at the origin with its idle clip. The computed position is written to the object
 * every frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so each element can be filled in from the inspector. It holds the object to move,
/// the state name that is both played and used to look up curves, and the clip played on reset.
/// </summary>
[System.Serializable]
public class AnimationCurveTestElement
{
    public Transform _test_obj;
    public string _animation_curve_ani_key = string.Empty;
    public string _idle_ani = string.Empty;
}


public class Test_AnimationCurveData_Main : MonoBehaviour
{
    /// <summary>
    /// Indexes the list built in Start, whose order matches the declaration order here. The 59
    /// entries give valid values 0 to 58: for example, 0 selects m_mu_mb_skill03_2 and 58 selects
    /// f_gu_fb_hit_loop. A value outside that range makes the lookup in Update throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public int _test_index;
    public AnimationCurveTestElement m_mu_mb_skill03_2;
    public AnimationCurveTestElement m_mu_mb_skill02;
    public AnimationCurveTestElement m_mu_mb_skill03_1;
    public AnimationCurveTestElement m_mu_mb_skill04_3;
    public AnimationCurveTestElement m_mu_mb_skill01;
    public AnimationCurveTestElement m_mu_mb_skill03_3;
    public AnimationCurveTestElement m_mu_mb_skill04_2;


    public AnimationCurveTestElement _mon_1_attack_2;
    public AnimationCurveTestElement _mon_1_dead;

    public AnimationCurveTestElement f_gu_fb_attack01;
    public AnimationCurveTestElement f_gu_fb_attack02;
    public AnimationCurveTestElement f_gu_fb_skill03_1;
    public AnimationCurveTestElement f_gu_fb_skill04_2;
    public AnimationCurveTestElement f_gu_fb_skill01;
    public AnimationCurveTestElement f_gu_fb_skill03_2;
    public AnimationCurveTestElement f_gu_fb_skill03_3;
    public AnimationCurveTestElement f_gu_fb_skill04_3;
    public AnimationCurveTestElement f_gu_fb_skill04_1;

    public AnimationCurveTestElement mon_1000_attack01;
    public AnimationCurveTestElement mon_1003_attack02;
    public AnimationCurveTestElement mon_1020_attack02;
    public AnimationCurveTestElement mon_1021_attack01;
    public AnimationCurveTestElement mon_1021_attack02;
    public AnimationCurveTestElement mon_1032_attack01;
    public AnimationCurveTestElement mon_1053_attack02;
    public AnimationCurveTestElement mon_1054_attack02;
    public AnimationCurveTestElement mon_1060_attack02;
    public AnimationCurveTestElement mon_1063_attack02;
    public AnimationCurveTestElement mon_1072_attack02;
    public AnimationCurveTestElement mon_1092_attack02;
    public AnimationCurveTestElement mon_1111_attack02;
    public AnimationCurveTestElement mon_1132_attack02;
    public AnimationCurveTestElement mon_1150_attack02;
    public AnimationCurveTestElement mon_1160_attack01;
    public AnimationCurveTestElement mon_1160_attack02;
    public AnimationCurveTestElement mon_1190_attack02;
    public AnimationCurveTestElement mon_1210_attack02;
    public AnimationCurveTestElement mon_1220_attack02;
    public AnimationCurveTestElement mon_1222_attack02;
    public AnimationCurveTestElement mon_1230_attack02;
    public AnimationCurveTestElement mon_1240_attack02;
    public AnimationCurveTestElement mon_1243_attack02;
    public AnimationCurveTestElement mon_1252_attack02;
    public AnimationCurveTestElement mon_1280_attack02;
    public AnimationCurveTestElement mon_1290_attack02;
    public AnimationCurveTestElement mon_1320_attack02;

    public AnimationCurveTestElement mon_6000_skill01;
    public AnimationCurveTestElement mon_6000_skill02;
    public AnimationCurveTestElement mon_6000_skill04;
    public AnimationCurveTestElement mon_6010_skill03;
    public AnimationCurveTestElement mon_6010_skill04;
    public AnimationCurveTestElement mon_6040_skill04;
    public AnimationCurveTestElement mon_6030_skill02;
    public AnimationCurveTestElement mon_6030_skill03;
    public AnimationCurveTestElement mon_6030_skill04;
    public AnimationCurveTestElement mon_6020_skill04;
    public AnimationCurveTestElement mon_6050_skill04;

    public AnimationCurveTestElement m_mu_mb_hit_loop;
    public AnimationCurveTestElement f_gu_fb_hit_loop;

    /// <summary>
    /// Filled once in Start, and the order of the Add calls decides what each _test_index selects.
    /// </summary>
    List<AnimationCurveTestElement> _list_animation_curve_test_element = new List<AnimationCurveTestElement>();

    /// <summary>
    /// Written to the test object every frame, so whatever position the object had is replaced by
    /// this value each frame.
    /// </summary>
    Vector3 _pos = Vector3.zero;
    /// <summary>
    /// Curve sampling time. It advances by deltaTime scaled by _ani_speed so it keeps pace with the
    /// animation's playback speed.
    /// </summary>
    float _time_accum = 0;

    /// <summary>
    /// True from an S press until the next A press, and only then does the curve time advance.
    /// </summary>
    bool _is_simulate = false;

    /// <summary>
    /// Inspector hint describing the S and A keys that Update handles.
    /// </summary>
    [ShowOnly]
    public string tuto = "S : 동작, A : 리셋";

    /// <summary>
    /// Set on the animation state only when S is pressed, but read by the curve timer every frame.
    /// A change made after pressing S therefore alters curve time at once and the animation speed
    /// only on the next S press. At zero or below, sampling stops and the object holds its last
    /// position.
    /// </summary>
    public float _ani_speed = 1.0f;
    /// <summary>
    /// Every element is added here before the first Update, which indexes this list immediately.
    /// </summary>
    void Start()
    {
        _list_animation_curve_test_element.Add(m_mu_mb_skill03_2);
        _list_animation_curve_test_element.Add(m_mu_mb_skill02);
        _list_animation_curve_test_element.Add(m_mu_mb_skill03_1);
        _list_animation_curve_test_element.Add(m_mu_mb_skill04_3);
        _list_animation_curve_test_element.Add(m_mu_mb_skill01);
        _list_animation_curve_test_element.Add(m_mu_mb_skill03_3);
        _list_animation_curve_test_element.Add(m_mu_mb_skill04_2);

        _list_animation_curve_test_element.Add(_mon_1_attack_2);
        _list_animation_curve_test_element.Add(_mon_1_dead);

        _list_animation_curve_test_element.Add(f_gu_fb_attack01);
        _list_animation_curve_test_element.Add(f_gu_fb_attack02);
        _list_animation_curve_test_element.Add(f_gu_fb_skill03_1);
        _list_animation_curve_test_element.Add(f_gu_fb_skill04_2);
        _list_animation_curve_test_element.Add(f_gu_fb_skill01);
        _list_animation_curve_test_element.Add(f_gu_fb_skill03_2);
        _list_animation_curve_test_element.Add(f_gu_fb_skill03_3);
        _list_animation_curve_test_element.Add(f_gu_fb_skill04_3);
        _list_animation_curve_test_element.Add(f_gu_fb_skill04_1);

        _list_animation_curve_test_element.Add(mon_1000_attack01);
        _list_animation_curve_test_element.Add(mon_1003_attack02);
        _list_animation_curve_test_element.Add(mon_1020_attack02);
        _list_animation_curve_test_element.Add(mon_1021_attack01);
        _list_animation_curve_test_element.Add(mon_1021_attack02);
        _list_animation_curve_test_element.Add(mon_1032_attack01);
        _list_animation_curve_test_element.Add(mon_1053_attack02);
        _list_animation_curve_test_element.Add(mon_1054_attack02);
        _list_animation_curve_test_element.Add(mon_1060_attack02);
        _list_animation_curve_test_element.Add(mon_1063_attack02);
        _list_animation_curve_test_element.Add(mon_1072_attack02);
        _list_animation_curve_test_element.Add(mon_1092_attack02);
        _list_animation_curve_test_element.Add(mon_1111_attack02);
        _list_animation_curve_test_element.Add(mon_1132_attack02);
        _list_animation_curve_test_element.Add(mon_1150_attack02);
        _list_animation_curve_test_element.Add(mon_1160_attack01);
        _list_animation_curve_test_element.Add(mon_1160_attack02);
        _list_animation_curve_test_element.Add(mon_1190_attack02);
        _list_animation_curve_test_element.Add(mon_1210_attack02);
        _list_animation_curve_test_element.Add(mon_1220_attack02);
        _list_animation_curve_test_element.Add(mon_1222_attack02);
        _list_animation_curve_test_element.Add(mon_1230_attack02);
        _list_animation_curve_test_element.Add(mon_1240_attack02);
        _list_animation_curve_test_element.Add(mon_1243_attack02);
        _list_animation_curve_test_element.Add(mon_1252_attack02);
        _list_animation_curve_test_element.Add(mon_1280_attack02);
        _list_animation_curve_test_element.Add(mon_1290_attack02);
        _list_animation_curve_test_element.Add(mon_1320_attack02);

        _list_animation_curve_test_element.Add(mon_6000_skill01);
        _list_animation_curve_test_element.Add(mon_6000_skill02);
        _list_animation_curve_test_element.Add(mon_6000_skill04);
        _list_animation_curve_test_element.Add(mon_6010_skill03);
        _list_animation_curve_test_element.Add(mon_6010_skill04);
        _list_animation_curve_test_element.Add(mon_6040_skill04);
        _list_animation_curve_test_element.Add(mon_6030_skill02);
        _list_animation_curve_test_element.Add(mon_6030_skill03);
        _list_animation_curve_test_element.Add(mon_6030_skill04);
        _list_animation_curve_test_element.Add(mon_6020_skill04);
        _list_animation_curve_test_element.Add(mon_6050_skill04);

        _list_animation_curve_test_element.Add(m_mu_mb_hit_loop);
        _list_animation_curve_test_element.Add(f_gu_fb_hit_loop);
    }

    void Update()
    {
        // Chosen again each frame, so changing _test_index during play switches to another object
        // at once and leaves the previous one where it was.
        var select = _list_animation_curve_test_element[this._test_index];
        if (Input.GetKeyDown(KeyCode.A))
        {
            this._time_accum = 0;
            this._is_simulate = false;
            this._pos = Vector3.zero;
            // Reset plays the idle clip directly rather than crossfading, so the pose snaps back
            // together with the position.
            select._test_obj.GetComponent<Animation>().Play(select._idle_ani);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            this._is_simulate = true;
            var animation = select._test_obj.GetComponent<Animation>();
            // The state's speed comes from _ani_speed before the crossfade, so the clip and the
            // curve sampling below run at the same rate.
            animation[select._animation_curve_ani_key].speed = _ani_speed;
            animation.CrossFade(select._animation_curve_ani_key);
            // Restarting at zero on every S press replays the curve from its start, even if an
            // earlier run is still going.
            this._time_accum = 0;
        }

        if (this._is_simulate && _ani_speed > 0)
        {
            // Example: at _ani_speed 2 with a 0.016 s frame, the sample time grows by 0.032,
            // matching a clip playing at double speed.
            this._time_accum += Time.deltaTime * _ani_speed;
            // X and Y are looked up by the same key that was played, and Z of _pos stays zero
            // throughout.
            this._pos.x = AnimationCurveData.Inst.GetX(select._animation_curve_ani_key, this._time_accum);
            this._pos.y = AnimationCurveData.Inst.GetY(select._animation_curve_ani_key, this._time_accum);
        }

        select._test_obj.position = this._pos;
    }
}
