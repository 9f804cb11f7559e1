/*
 * Menu subclass whose constructor, DoAwake and ClearDatas all have empty bodies.
 */
using UnityEngine;
using DevelopeCommon;

public class Popup_Skill : Menu
{
    public Popup_Skill()
    {
      
    }

    protected override void DoAwake()
    {
        
    }

    public void ClearDatas()
    {
    
    }
}
