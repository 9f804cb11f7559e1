[System.Serializable]
public class SpiritGraphElement : EtcGraphBase
{
}

[System.Serializable]
public class LevelExpGraphElement : EtcGraphBase
{
}

[System.Serializable]
public class StageExpGraphElement : EtcGraphBase
{
}

[System.Serializable]
public class LevelUpStatEnchantCountGraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Fighter_Spirit_Attack_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Fighter_Spirit_Defence_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Fighter_Spirit_HP_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Fighter_Spirit_Accuracy_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Fighter_Spirit_Avoid_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Fighter_Spirit_CriticalProbability_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Fighter_Spirit_CriticalDefence_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Fighter_Spirit_CriticalRatio_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Assassin_Spirit_Attack_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Assassin_Spirit_Defence_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Assassin_Spirit_HP_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Assassin_Spirit_Accuracy_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Assassin_Spirit_Avoid_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Assassin_Spirit_CriticalProbability_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Assassin_Spirit_CriticalDefence_GraphElement : EtcGraphBase
{
}

[System.Serializable]
public class Assassin_Spirit_CriticalRatio_GraphElement : EtcGraphBase
{
}
