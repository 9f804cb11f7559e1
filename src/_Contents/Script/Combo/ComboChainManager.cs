using UnityEngine;
using System.Collections;

public class ComboChainManager : MonoBehaviour
{
    private COMBO_STATE _combo_state;
    private float _comboe_gauge;
    private IEnumerator _coroutine;

    private bool is_combochain_check = true;
    private float start_hp;
    private int combochain_count = 1;

    public static ComboChainManager Inst { get; private set; }

    public Menu_Game Menu_Game_Ref { get; set; }
    public ComboChainUI Combo_Chain_UI_Ref { get; set; }
    public MonsterBase Boss_Monster_Ref { get; set; }

    public bool Is_Combo_Success { get; private set; }

    private void Awake()
    {
        Inst = this;
    }

    private void Start()
    {
        DevelopeCommon.Broadcaster.EnableListener(GAME_EVENT.BOSS_DEAD, OnGameEvent_BossDead);
    }

    public void Reset_Start()
    {
        Combo_Chain_UI_Ref.Reset_Start();
        start_hp = MainGame.Inst.HeroMain._cur_hp / MainGame.Inst.HeroMain._hp;
        is_combochain_check = true;
        combochain_count = 1;
    }

    public void Reset_Exit()
    {

        if (Combo_Chain_UI_Ref == null)
        {
            return;
        }

        Combo_Chain_UI_Ref.gameObject.SetActive(false);
        Combo_Chain_UI_Ref.Reset_Exit();
        Combo_Chain_UI_Ref.ShowComboChainPanel(false);
        Combo_Chain_UI_Ref.ShowTimeGauge(false);
    }

    public void Play()
    {
        if (MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID)
        {
            Combo_Chain_UI_Ref.gameObject.SetActive(true);
        }

        _comboe_gauge = 0;
        _combo_state = COMBO_STATE.TIME_GAUGE_UP;
        Combo_Chain_UI_Ref.ShowTimeGauge(true);
        Is_Combo_Success = false;

        SetComboKey();
    }

    private void SetComboKey()
    {
        int key_code_1 = UnityEngine.Random.Range(1, 5);
        int key_code_2 = UnityEngine.Random.Range(1, 5);
        int key_code_3 = UnityEngine.Random.Range(1, 5);
        Combo_Chain_UI_Ref.SetComboInfo(new string[]{key_code_1.ToString(), key_code_2.ToString(), key_code_3.ToString()});
    }

    private void OnGameEvent_BossDead()
    {
        Stop();
        Combo_Chain_UI_Ref.ShowTimeGauge(false);
    }

    public void Stop()
    {
        IStatCommon boss_stat = Boss_Monster_Ref;

        if (boss_stat.GetFloatStat(STAT_TYPE.HP) > 0)
        {
            _combo_state = COMBO_STATE.TIME_GAUGE_UP;
        }

        _comboe_gauge = 0;
        Is_Combo_Success = false;
        Combo_Chain_UI_Ref.Reset();
        Combo_Chain_UI_Ref.ShowComboChainPanel(false);

        SetComboKey();
    }

    private void setVariablesInitAfterSuccess()
    {
        _combo_state = COMBO_STATE.TIME_GAUGE_UP;
        _comboe_gauge = 0;
        Is_Combo_Success = false;

        Combo_Chain_UI_Ref.Reset();

        if (combochain_count < 4)
        {
            is_combochain_check = true;
            combochain_count += 1;
        }

        SetComboKey();
    }

    public void SetComboKey(SKILL_BTN_TYPE key)
    {
        if (_combo_state != COMBO_STATE.COMBO_MINUS_TIME)
        {
            return;
        }

        if (Combo_Chain_UI_Ref.InputComboKey(key) == false)
        {
            Stop();

            if (combochain_count < 4)
            {
                is_combochain_check = true;
                combochain_count += 1;
            }
        }
        else
        {
            DevelopeCommon.DelayFunCallScale.Inst.CallBack(0.5f, default(DevelopeCommon.DelayParam), new System.Action<DevelopeCommon.DelayParam>(
                (DevelopeCommon.DelayParam param) =>
                {
                    if (Combo_Chain_UI_Ref.IsAllComboSuccess())
                    {
                        successCombo();
                    }
                }
            ));
        }
    }

    public bool IsAllComboSuccess()
    {
        return Combo_Chain_UI_Ref.IsAllComboSuccess();
    }

    private void successCombo()
    {
        var fx = FxEffectManager.Inst.GetFx("fx_43_dopc_skill14_dmg");
        fx.Play(Boss_Monster_Ref.TransformRef.position - Vector3.forward * 2.0f);

        Is_Combo_Success = true;
        Combo_Chain_UI_Ref.ShowComboChainPanel(false);
        Camera_Move.Inst.SetEffect(CAMERA_EFFECT.SIZE);
        MainGame.Inst.HeroMain.Reset_Skill_Input();
        MainGame.Inst.HeroMain.ChangeState(HERO_STATE.COMBO_SUCCESS);

        float boss_hp = MainGame.Inst.Boss_Monster_Ref.GetFloatStat(STAT_TYPE.HP);
        float damage = boss_hp * 0.05f;
        int damage_int = (int)damage;
        MainGame.Inst.Boss_Monster_Ref.AddFloatStat(STAT_TYPE.HP, -damage_int);
        MainGame.Inst.Boss_Monster_Ref.ChangeState(MONSTER_STATE.DAMAGED_BACK);
    }

    private void Update()
    {
        if (Combo_Chain_UI_Ref == null)
        {
            return;
        }

        if (MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID == false)
        {
            return;
        }

        if (_combo_state == COMBO_STATE.TIME_GAUGE_UP)
        {
            if (is_combochain_check)
            {
                float cur_per = MainGame.Inst.HeroMain._cur_hp / MainGame.Inst.HeroMain._hp;
                float per = start_hp;
                switch (combochain_count)
                {
                    case 1:
                        per = start_hp * 0.75f;
                        break;
                    case 2:
                        per = start_hp * 0.5f;
                        break;
                    case 3:
                        per = start_hp * 0.25f;
                        break;
                    case 4:
                        per = start_hp * 0.1f;
                        break;
                }

                if (per > cur_per)
                {
                    _combo_state = COMBO_STATE.COMBO_MINUS_TIME;
                    Combo_Chain_UI_Ref.ChangeComboGauge(_combo_state);

                    _comboe_gauge = 1f;
                    Combo_Chain_UI_Ref.ShowComboChainPanel(true);
                    is_combochain_check = false;
                }
            }
        }
        else if (_combo_state == COMBO_STATE.COMBO_MINUS_TIME)
        {
            _comboe_gauge -= Time.deltaTime * 0.2f;
            Combo_Chain_UI_Ref.Set_Time_Gauge(_comboe_gauge);

            if (_comboe_gauge < 0 && combochain_count < 4)
            {
                Combo_Chain_UI_Ref.ShowComboChainPanel(false);

                Stop();

                is_combochain_check = true;
                combochain_count += 1;
            }
        }
    }

    private void LateUpdate()
    {
        if (Is_Combo_Success)
        {
            setVariablesInitAfterSuccess();
        }
    }
}
