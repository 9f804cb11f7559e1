using UnityEngine;

[System.Serializable]
public class AnimationChangeTimeInfo
{
    public MONSTER_STATE state;
    public float ChangeTimeValue;     // 0 이 아니면 해당 상태의 공격 시간을 이 값으로 바꾼다
}

public class AnimationTimeChanger : MonoBehaviour
{
    public AnimationChangeTimeInfo[] change_time_info = new AnimationChangeTimeInfo[0];

    public float CurAccumTime { get; set; }
    public MONSTER_STATE CurState { get; set; }
}
