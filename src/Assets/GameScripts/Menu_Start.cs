/*
 * Menu subclass whose only member is a public UILabel field.
 */
using DevelopeCommon;
using UnityEngine;

public class Menu_Start : Menu
{
    public UILabel local_lb_msg_connect_server;

    
}
