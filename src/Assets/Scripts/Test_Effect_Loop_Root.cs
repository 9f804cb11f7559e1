/*
 * Browser for the FxMakerController effects under this object, where only the selected one is
 * active. The selection comes from the arrow keys or from a button list at the right edge of the
 * screen. Each selection hides the previous effect, then activates and plays the new one at
 * Vector3.up. Space replays the current effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test_Effect_Loop_Root : MonoBehaviour
{
    public TextAsset _useful_effect_txt;
    Vector2 scroll_position;
    List<FxMakerController> _list_fx_maker_controller = new List<FxMakerController>();

    FxMakerController _cur_fx_maker_controller;

    int _index = 0;
    void Start()
    {
        // Start needs at least one controller because it reads element 0. That first controller
        // stays inactive until something selects it.
        _list_fx_maker_controller.AddRange(GetComponentsInChildren<FxMakerController>());
        for (int i = 0; i < _list_fx_maker_controller.Count; i++)
        {
            _list_fx_maker_controller[i].gameObject.SetActive( false );
        }

        _cur_fx_maker_controller = _list_fx_maker_controller[0];
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Arrow steps are clamped to the list, so a press at either end replays the same
            // effect.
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
    }

    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(Screen.width - 250, 0, Screen.width, Screen.height));
        scroll_position = GUILayout.BeginScrollView(scroll_position, new GUILayoutOption[2] { GUILayout.Width(250), GUILayout.Height(Screen.height) });
        for (int i = 0; i < this._list_fx_maker_controller.Count; i++)
        {
            GUILayout.BeginHorizontal();
            // A click here leaves _index unchanged, so the next arrow key steps from the last
            // position chosen with the arrows.
            if (GUILayout.Button(string.Format("{0}:{1}", i + 1, _list_fx_maker_controller[i].name), new GUILayoutOption[1] { GUILayout.Width(200) }))
            {
                if(_cur_fx_maker_controller != null)
                _cur_fx_maker_controller.gameObject.SetActive(false);
                _cur_fx_maker_controller = _list_fx_maker_controller[i];

                _cur_fx_maker_controller.gameObject.SetActive(true);
                _cur_fx_maker_controller.Play(Vector3.up);
            }
            // Every row's Stop button acts on the current controller, whichever row it sits in.
            if (GUILayout.Button("Stop", GUILayout.Width(50)))
            {
                _cur_fx_maker_controller.Stop(false);
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }
}
