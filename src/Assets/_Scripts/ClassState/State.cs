using UnityEngine;

// MainGame 이 돌리는 상태 (로그인, 메인메뉴, 게임)
public abstract class State : MonoBehaviour
{
	private string _state_str = string.Empty;

	public void Init()
	{
		DoInit();
	}

	public void Enter()
	{
		DoEnter();
	}

	public void Exit()
	{
		DoExit();
	}

	public void Process()
	{
		DoProcess();
	}

	public void OnButtonUp(GameObject go)
	{
		DoOnButtonUp(go);
	}

	public void OnInputSubmit(GameObject go, string str_input)
	{
		DoOnInputSubmit(go, str_input);
	}

	public void OnInputChanged(GameObject go)
	{
		DoOnInputChanged(go);
	}

	public void LinkMenu(Menu menu)
	{
		DoLinkMenu(menu);
	}

	public string GetStateStr()
	{
		return _state_str;
	}

	protected void SetStateStr(string state_str)
	{
		_state_str = state_str;
	}

	protected abstract void DoInit();
	protected abstract void DoEnter();
	protected abstract void DoExit();
	protected abstract void DoProcess();
	protected abstract void DoOnButtonUp(GameObject go);
	protected abstract void DoOnInputSubmit(GameObject go, string str_input);
	protected abstract void DoOnInputChanged(GameObject go);
	protected virtual void DoLinkMenu(Menu menu) {}
}
