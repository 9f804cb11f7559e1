using UnityEngine;

public class ButtonNumber : MonoBehaviour
{
    /// <summary>
    /// Set per button in the inspector; this script never reads it.
    /// </summary>
    public int Btn_Num;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
