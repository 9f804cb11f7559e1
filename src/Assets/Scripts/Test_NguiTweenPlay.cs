/*
 * Pressing key 1 calls Wait and then Play, with an empty callback, on the linked Ngui_Tween_Play.
 */
using UnityEngine;

public class Test_NguiTweenPlay : MonoBehaviour
{
    public Ngui_Tween_Play ngui_tween_play;

    [ShowOnly]
    public string help = "원하는 오브젝트를 링크 한 후 1번키를 누르면 된다.";
    static System.Action tb;
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            this.ngui_tween_play.Wait();
            this.ngui_tween_play.Play(() =>
            {
                
            });
        }
    }
}
