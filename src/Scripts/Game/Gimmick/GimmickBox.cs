using UnityEngine;

public class GimmickBox : GimmickBase
{
    protected override void DoSetInstanceStaus()
    {
        if (_instance_status == INSTANCE_STATUS.ACTIVE)
        {
            _status_effect_property = null;
        }
    }
}
