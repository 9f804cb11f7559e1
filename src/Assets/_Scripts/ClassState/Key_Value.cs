// 에셋번들 이름(key) 과 에셋 이름(value) 한 쌍. 값으로 비교된다 (List.Remove 에 쓰임)
public struct Key_Value
{
	private string _key;
	private string _value;

	public Key_Value(string key, string value)
	{
		_key = key;
		_value = value;
	}

	public string GetKey()
	{
		return _key;
	}

	public string GetValue()
	{
		return _value;
	}
}
