using UnityEngine;
using System;

// UILabel 의 글자(ENUM_TEXT 키)를 텍스트 테이블의 글로 바꿔준다. 복사본은 이미 바뀐 글을 가진다. (Item_Heart 는 이것을 끄고 제 글을 쓴다)
public class LocalizeLabel : MonoBehaviour
{
    void Awake()
    {
        UILabel label = GetComponent<UILabel>();
        if (Enum.IsDefined(typeof(ENUM_TEXT), label.text))
            label.text = HelperClass.GetText(label.text);
    }
}
