using UnityEngine;

public class AutoIdle : AutoBase
{
    private int _delay_index;

    public AutoIdle() : base()
    {
    }

    protected override void DoInit()
    {

    }

    protected override void DoEnter()
    {
        if (MainGame.Inst.Game_Mode == GAME_MODE.STAGE || MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID || MainGame.Inst.Game_Mode == GAME_MODE.INFINITE)
        {
            MainGame.Inst.HeroMain.Auto_MoveCenter();
        }

        _delay_index = DelayCallbackManager.DelayCallback(0.8f, () => { _parent_auto_controller.ChageMoveState(); });
    }

    protected override void DoProcess()
    {

    }

    protected override void DoExit()
    {
        DelayCallbackManager.CancelDelayCallback(_delay_index);
    }

    protected override void DoOnScripttDisable()
    {
        DelayCallbackManager.CancelDelayCallback(_delay_index);
    }
}
