// MonoBehaviour 가 아닌 상태/제어 클래스의 표시
public interface INoBehaviour
{
}
