/*
 * Browser for the FxMakerController effects under this object, with a Y-axis rotation applied
 * whenever an effect is selected. The first controller is active from Start. The arrows and a
 * right-hand button list switch the active controller, and Space replays it. Left-hand buttons
 * change the rotation in steps of 90 degrees. GetCurFx exposes the current controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test_Effect_Root : MonoBehaviour
{
    public TextAsset _useful_effect_txt;
    Vector2 scroll_position;
    List<FxMakerController> _list_fx_maker_controller = new List<FxMakerController>();

    FxMakerController _cur_fx_maker_controller;

    int _index = 0;

    /// <summary>
    /// In degrees, accumulating without wrapping: for example, two counterclockwise presses give
    /// 180 and a third gives 270. A press only changes this value, and an effect picks it up when
    /// it is next selected.
    /// </summary>
    float _fx_rotation = 0;
    void Start()
    {
        _list_fx_maker_controller.AddRange(GetComponentsInChildren<FxMakerController>());
        for (int i = 0; i < _list_fx_maker_controller.Count; i++)
        {
            _list_fx_maker_controller[i].gameObject.SetActive( false );
        }

        // Element 0 must exist, and it is the only controller left active after Start.
        _list_fx_maker_controller[0].gameObject.SetActive( true ); ;
        _cur_fx_maker_controller = _list_fx_maker_controller[0];
    }

    public FxMakerController GetCurFx()
    {
        return _cur_fx_maker_controller;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if(_index > 0)
            _index--;
            PlayFx();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (_index < _list_fx_maker_controller.Count - 1)
                _index++;

            PlayFx();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            this._cur_fx_maker_controller.Play(Vector3.up);
        }
    }

    void PlayFx()
    {
        this._cur_fx_maker_controller.gameObject.SetActive(false);
        this._cur_fx_maker_controller = this._list_fx_maker_controller[_index];
        this._cur_fx_maker_controller.gameObject.SetActive(true);
        this._cur_fx_maker_controller.Play( Vector3.up );

        // Rotation follows Play, so each arrow selection takes the angle current at that moment.
        this._cur_fx_maker_controller.Rotation(new Vector3(0, _fx_rotation, 0));
    }

    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 0, 300, Screen.height));
        GUILayout.Label("fx y 축 회전 = " + _fx_rotation);
        if (GUILayout.Button("90 반시계방향 회전"))
        {
            this._fx_rotation += 90;
        }

        if (GUILayout.Button("90 시계방향 회전"))
        {
            this._fx_rotation -= 90;
        }
        
        GUILayout.EndArea();
        GUILayout.BeginArea(new Rect(Screen.width - 300, 0, Screen.width, Screen.height));
        scroll_position = GUILayout.BeginScrollView(scroll_position, new GUILayoutOption[2] { GUILayout.Width(300), GUILayout.Height(Screen.height) });
        for (int i = 0; i < this._list_fx_maker_controller.Count; i++)
        {
            if (GUILayout.Button(string.Format("{0} : {1}", i + 1, _list_fx_maker_controller[i].name)))
            {
                this._cur_fx_maker_controller.gameObject.SetActive(false);
                _cur_fx_maker_controller = _list_fx_maker_controller[i];

                _cur_fx_maker_controller.gameObject.SetActive(true);
                // A list click plays relative to this object's transform with a zero offset, while
                // the arrow path passes Vector3.up.
                _cur_fx_maker_controller.Play(this.transform, Vector3.zero);

                this._cur_fx_maker_controller.Rotation(new Vector3(0, _fx_rotation, 0));

                // Keeping _index in step lets the arrow keys continue from the clicked entry.
                this._index = i;
            }
        }
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }
}
