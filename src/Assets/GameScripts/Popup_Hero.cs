/*
 * Menu subclass whose constructor, DoAwake and ClearDatas all have empty bodies.
 */
using UnityEngine;
using DevelopeCommon;

public class Popup_Hero : Menu
{
    public Popup_Hero()
    {
      
	}

    protected override void DoAwake()
    {
        
    }

    public void ClearDatas()
    {
    

    }
   

}
