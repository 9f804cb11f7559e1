using UnityEngine;

public class TextBox : MonoBehaviour
{
    public Transform desc;

    public Transform result_desc;

    public UISprite result_back;
    public UILabel result_text;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
