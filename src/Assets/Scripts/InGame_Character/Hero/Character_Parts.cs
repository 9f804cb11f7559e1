using UnityEngine;
using System.Collections;

public class Character_Parts : MonoBehaviour
{
    public string _asset_bundle_name = string.Empty;
    public string _ab_name_weapon = string.Empty;
    public string _ab_weapon_effect_name = string.Empty;
    public string _ab_name_up = string.Empty;
    public string _ab_name_down = string.Empty;
    public string _ab_name_hair = string.Empty;

    public bool Is_Setting_Completed { get; private set; }

    Transform _transform;
    IHero _hero_interface;
    FxMakerController _weapon_fx;

    void Awake()
    {
        _transform = transform;
    }

    public void SetHeroInterface(IHero hero_interface)
    {
        _hero_interface = hero_interface;
    }

    // 이름들은 AddComponent 직후에 채워지므로 Start 에서 로딩
    IEnumerator Start()
    {
        string[] part_names = { _ab_name_weapon, _ab_name_up, _ab_name_down, _ab_name_hair };
        for (int i = 0; i < part_names.Length; i++)
        {
            if (string.IsNullOrEmpty(part_names[i]))
                continue;

            yield return AssetBundleInstance.Inst.InstantiateGameObjectAsync(_asset_bundle_name, part_names[i], OnPartsInstanceCallback);
        }

        Is_Setting_Completed = true;
    }

    void OnPartsInstanceCallback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        obj.transform.parent = _transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;

        if (asset_name.Equals(_ab_name_weapon))
        {
            Collider[] cols = obj.GetComponentsInChildren<Collider>();
            for (int i = 0; i < cols.Length; i++)
            {
                HeroWeapon hero_weapon = cols[i].gameObject.AddComponent<HeroWeapon>();
                hero_weapon.SetHeroInterface(_hero_interface);
            }

            if (string.IsNullOrEmpty(_ab_weapon_effect_name) == false)
            {
                _weapon_fx = FxEffectManager.Inst.GetFx(_ab_weapon_effect_name);
                if (_weapon_fx != null)
                    _weapon_fx.Play(obj.transform, Vector3.zero);
            }
        }
    }

    public void RecycleEffect()
    {
        if (_weapon_fx != null)
        {
            _weapon_fx.Recycle(true);
            _weapon_fx = null;
        }
    }
}
