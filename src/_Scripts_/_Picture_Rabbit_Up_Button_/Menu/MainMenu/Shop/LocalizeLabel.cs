using UnityEngine;
using System;
using DevelopeCommon;

// UILabel 의 글자를 텍스트 테이블(ENUM_TEXT 키)로 바꿔준다. 언어가 바뀌면(REFRESH_UI_ALL) 다시 적용.
public class LocalizeLabel : MonoBehaviour
{
    public string _text_key = string.Empty;

    UILabel _label;

    void Awake()
    {
        _label = GetComponent<UILabel>();
        if (string.IsNullOrEmpty(_text_key) && _label != null && string.IsNullOrEmpty(_label.text) == false && Enum.IsDefined(typeof(ENUM_TEXT), _label.text))
            _text_key = _label.text;
    }

    void OnEnable()
    {
        Broadcaster<string>.EnableListener(GAME_EVENT.REFRESH_UI_ALL, OnRefreshUIAll);
        localize();
    }

    void OnDisable()
    {
        Broadcaster<string>.DisableListener(GAME_EVENT.REFRESH_UI_ALL, OnRefreshUIAll);
    }

    void OnRefreshUIAll(string event_name)
    {
        localize();
    }

    void localize()
    {
        if (_label == null || string.IsNullOrEmpty(_text_key))
            return;

        _label.text = HelperClass.GetText(_text_key);
    }
}
