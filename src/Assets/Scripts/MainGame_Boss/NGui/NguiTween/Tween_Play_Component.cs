using UnityEngine;

// Ngui_Tween_Play 가 재생하는 단위: 자신과 자식의 트윈, 라벨, 스프라이트
public class Tween_Play_Component : MonoBehaviour
{
    UITweener[] _arr_tween;
    UILabel[] _arr_label;
    UISprite[] _arr_sprite;

    void find()
    {
        if (_arr_tween != null)
            return;

        _arr_tween = GetComponentsInChildren<UITweener>(true);
        _arr_label = GetComponentsInChildren<UILabel>(true);
        _arr_sprite = GetComponentsInChildren<UISprite>(true);
    }

    public void Reset()
    {
        find();
        for (int i = 0; i < _arr_tween.Length; i++)
        {
            _arr_tween[i].ResetToBeginning();
            _arr_tween[i].enabled = false;
        }
    }

    public void Play()
    {
        find();
        for (int i = 0; i < _arr_tween.Length; i++)
        {
            _arr_tween[i].ResetToBeginning();
            _arr_tween[i].PlayForward();
        }
    }

    public void SetText(string text)
    {
        find();
        for (int i = 0; i < _arr_label.Length; i++)
        {
            _arr_label[i].text = text;
        }
    }

    public void SetSpriteName(string sprite_name)
    {
        find();
        for (int i = 0; i < _arr_sprite.Length; i++)
        {
            _arr_sprite[i].spriteName = sprite_name;
        }
    }
}
