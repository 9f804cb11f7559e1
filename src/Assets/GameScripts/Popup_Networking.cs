/*
 * Menu subclass that adds nothing beyond an empty public constructor.
 */
using UnityEngine;
using DevelopeCommon;


public class Popup_Networking : Menu
{
	public Popup_Networking()
    {

    }
}
