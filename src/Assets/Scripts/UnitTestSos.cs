/*
 * Logs the index returned by HelperClass whenever F9 is pressed, and keeps a static handle to the
 * live component.
 */
using DevelopeCommon;
using UnityEngine;

public class UnitTestSos : MonoBehaviour
{
    [ShowOnly]
    public string help = "로그인에서 F9를 눌러서 체크";
    public static UnitTestSos Inst { get; private set; }
    void Awake()
    {
        // The last instance to wake wins; OnDestroy clears Inst so no destroyed component stays
        // reachable.
        Inst = this;
    }


    void OnDestroy()
    {
        Inst = null;
    }


    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F9))
            Test();
    }

    public void Test()
    {
        int cur_index = HelperClass.GetCurrentStageToConvertedToalStageIndex();
        DevDebug.LogDevice("UnitTestSos : total stage index = {0}", cur_index);
    }
}
