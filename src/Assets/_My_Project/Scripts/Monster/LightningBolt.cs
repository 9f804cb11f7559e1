using UnityEngine;

// 번개 효과 (MonsterBase 가 오브젝트를 켜고 끈다)
public class LightningBolt : MonoBehaviour
{
}
