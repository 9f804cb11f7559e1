using UnityEngine;

public class OptionToggle : MonoBehaviour {

	public UIToggle	_togglle_kor;		// 한국어.
	public UIToggle	_togglle_eng;		// 영어.
	public UIToggle	_togglle_jpn;		// 일본어.
	public UIToggle _togglle_cn;		// 중국어 간체.
	public UIToggle _togglle_tw;		// 중국어 번체.
	public UIToggle	_togglle_thai;		// 태국어.

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
