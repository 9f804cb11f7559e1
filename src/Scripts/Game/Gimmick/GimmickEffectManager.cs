using UnityEngine;

public class GimmickEffectManager : MonoBehaviour
{
    public static GimmickEffectManager Inst { get; private set; }

    void Awake()
    {
        Inst = this;
    }

    // case_index (1~) 번째 기믹오브젝트 효과를 상자 위치에서 발동
    public void RandomEffect(GimmickBox gimmick_box, int case_index)
    {
        Scriptable_Gimmick_object scriptable_gimmick_object = MainGame.Inst.GetScriptableObject("gimmick_object") as Scriptable_Gimmick_object;
        if (scriptable_gimmick_object._arr_data == null || scriptable_gimmick_object._arr_data.Length == 0)
            return;

        Scriptable_Gimmick_object_Element element = scriptable_gimmick_object._arr_data[(case_index - 1) % scriptable_gimmick_object._arr_data.Length];
        Vector3 pos = gimmick_box.TransformRef.position;

        if (string.IsNullOrEmpty(element.effect_name) == false)
        {
            FxMakerController fx = FxEffectManager.Inst.GetFx(element.effect_name);
            if (fx != null)
                fx.Play(pos);
        }

        if (string.IsNullOrEmpty(element.status_effect_id) == false)
        {
            Scriptable_StatusEffect_Property scriptable_status_effect_property = MainGame.Inst.GetScriptableObject("status_effect_property") as Scriptable_StatusEffect_Property;
            gimmick_box.SetStatusEffectSenderProperty(scriptable_status_effect_property.GetElement(element.status_effect_id), OBJECT_TYPE.MONSTER);
            MainGame.Inst.HeroMain.ApplyGimmickProperty(gimmick_box, STATUS_EFFECT_TRIGGER.COLLIDER, 0.0f);
        }

        if (string.IsNullOrEmpty(element.sprit_fountain_value) == false)
        {
            int spirit_count = int.Parse(element.sprit_fountain_value);
            StaticClass_InGame.SPIRIT_COUNT += spirit_count;
            CoinCreator.Inst.SpawnCoin(pos, spirit_count, true, 1.45f);
        }

        if (string.IsNullOrEmpty(element.goblin_value) == false)
        {
            MonsterBase goblin = MonsterManager.Inst.GetMonster(MONSTER_SCRIPT_TYPE.MONSTER_ETC, element.goblin_value);
            if (goblin != null)
            {
                goblin.Is_Gimmick_Monster = true;
                goblin.SetInstanceStaus(INSTANCE_STATUS.ACTIVE);
                goblin.SetPos(pos);
            }
        }
    }
}
