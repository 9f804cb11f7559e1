[System.Serializable]
public class SpiritGraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "스피릿";
}

[System.Serializable]
public class LevelExpGraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "레벨업 필요 경험치";
}

[System.Serializable]
public class StageExpGraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "스테이지 클리어 경험치";
}

[System.Serializable]
public class LevelUpStatEnchantCountGraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "레벨업 스탯 강화 횟수";
}

[System.Serializable]
public class Fighter_Spirit_Attack_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 공격 강화시 필요 스피릿";
}

[System.Serializable]
public class Fighter_Spirit_Defence_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 방어율 강화시 필요 스피릿";
}

[System.Serializable]
public class Fighter_Spirit_HP_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 체력 강화시 필요 스피릿";
}

[System.Serializable]
public class Fighter_Spirit_Accuracy_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 명중 강화시 필요 스피릿";
}

[System.Serializable]
public class Fighter_Spirit_Avoid_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 회피 강화시 필요 스피릿";
}

[System.Serializable]
public class Fighter_Spirit_CriticalProbability_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 치명확률 강화시 필요 스피릿";
}

[System.Serializable]
public class Fighter_Spirit_CriticalDefence_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 치명방어율 강화시 필요 스피릿";
}

[System.Serializable]
public class Fighter_Spirit_CriticalRatio_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 치명배율 강화시 필요 스피릿";
}

[System.Serializable]
public class Assassin_Spirit_Attack_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 공격 강화시 필요 스피릿";
}

[System.Serializable]
public class Assassin_Spirit_Defence_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 방어율 강화시 필요 스피릿";
}

[System.Serializable]
public class Assassin_Spirit_HP_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 체력 강화시 필요 스피릿";
}

[System.Serializable]
public class Assassin_Spirit_Accuracy_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 명중 강화시 필요 스피릿";
}

[System.Serializable]
public class Assassin_Spirit_Avoid_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 회피 강화시 필요 스피릿";
}

[System.Serializable]
public class Assassin_Spirit_CriticalProbability_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 치명확률 강화시 필요 스피릿";
}

[System.Serializable]
public class Assassin_Spirit_CriticalDefence_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 치명방어율 강화시 필요 스피릿";
}

[System.Serializable]
public class Assassin_Spirit_CriticalRatio_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 치명배율 강화시 필요 스피릿";
}
