/*
 * Menu subclass whose constructor, DoAwake and ClearDatas all have empty bodies.
 */
using UnityEngine;
using DevelopeCommon;

public class Popup_Relic : Menu
{
    public Popup_Relic()
    {
      
    }

    protected override void DoAwake()
    {
        
    }

    public void ClearDatas()
    {
    
    }
}
