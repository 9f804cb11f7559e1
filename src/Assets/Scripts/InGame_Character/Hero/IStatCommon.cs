public interface IStatCommon
{
    CREATURE_TYPE GetCreatureType();
    OBJECT_TYPE GetObjectType();
    string GetName();
    float GetFloatStat(STAT_TYPE stat_type);
    void SetFloatStat(STAT_TYPE stat_type, float val, bool is_first_set = false);
    void AddFloatStat(STAT_TYPE stat_type, float val);
    float GetAttackMultiplyRatio();
    bool SetDamage(float damage);
}
