/*
 * Game-side client for PVP over a Lidgren UDP connection, exposed as a scene singleton. Connect
 * creates the client and stores a connect callback; Update then drains incoming messages each
 * frame, answering status changes and dispatching data packets by their leading type byte. Every
 * request that expects a reply stores one callback in its own slot, sends a reliable ordered
 * packet, flushes it at once, and starts a 2 second timer. Whichever comes first, reply or timer,
 * invokes the callback and clears the slot, so the other finds null and does nothing. Requests use
 * _net_client and so need Connect to have run first.
 */
using UnityEngine;

using Lidgren.Network;
using System;
using System.Runtime.InteropServices;
using System.Linq;

using net = net_common;


public class PVPClient : MonoBehaviour 
{
    // 싱글톤
	public static PVPClient Inst { get; private set; }
    /// <summary>
    /// Set true on a Connected status and false on Disconnected; nothing else changes it.
    /// </summary>
    public bool Is_Pvp_Connected { get; private set; }

    private NetClient _net_client = null;
    /// <summary>
    /// Message currently being handled, shared by GotMessage with readStatus and readData; it is
    /// valid only until Recycle at the end of each loop pass.
    /// </summary>
    private NetIncomingMessage im;

    /// <summary>
    /// One pending callback per request kind; starting a second request of the same kind overwrites
    /// the slot.
    /// </summary>
    private Action<bool> _callback_connect_Game = null;
    private Action<bool, net_common.ST_PvP_Info> _callback_pvp_info = null;
    private Action<bool, net_common.ST_Hero_Info, net_common.ST_Hero_Info> _callback_pvp_enter = null;
    private Action<bool, net_common.ST_PvP_Result> _callback_pvp_result = null;

    private void Awake()
    {
        Inst = this;
    }

    void OnDestroy()
    {
        // Closes the connection with a goodbye reason before the singleton reference is cleared.
        if (_net_client != null)
            _net_client.Shutdown("bye");

        Inst = null;
    }

	void Start ()
    {
	}

	
    public void Connect( string host, int port, string server_name, Action<bool> callback )
    {
        _callback_connect_Game = callback;

        // The configuration string is the Lidgren application identifier, which must match the
        // server's for the connection to be accepted.
        _net_client = new NetClient(new NetPeerConfiguration(server_name));
        _net_client.Start();
        // Connect only starts the handshake; the result arrives later as a StatusChanged message
        // handled in readStatus.
        _net_client.Connect(host, port);
    }


	// Update is called once per frame
	void Update ()
    {       
        if (_net_client == null)
            return;

        GotMessage();
    }


	// 패킷받은거 처리
	void GotMessage()
	{
		// Reads until the queue is empty, so every message received since the last frame is
		// handled in this frame.
		while ((im = _net_client.ReadMessage()) != null)
		{
			// handle incoming message
			switch (im.MessageType)
			{
				case NetIncomingMessageType.DebugMessage:
				case NetIncomingMessageType.VerboseDebugMessage:
				case NetIncomingMessageType.WarningMessage:
				case NetIncomingMessageType.ErrorMessage:
					string text = im.ReadString();
					Output(text);
				break;

				case NetIncomingMessageType.StatusChanged:
                    readStatus();
				break;

				case NetIncomingMessageType.Data:
					readData();
				break;

				default:
					Output("Unhandled type: " + im.MessageType + " " + im.LengthBytes + " bytes");
				break;
			}
			// Returns the message to Lidgren's pool; im must not be read after this.
			_net_client.Recycle(im);
		}
	}


    private void readStatus()
    {
        // Lidgren status messages hold a status byte followed by a reason string, read in that
        // order below.
        NetConnectionStatus status = (NetConnectionStatus)im.ReadByte();
        if( status == NetConnectionStatus.Connected )
        {
            Output("Connected");
            Is_Pvp_Connected = true;

            if(_callback_connect_Game != null)
            {
                // The connect callback fires once, with true on Connected or false on
                // Disconnected, then is cleared so later status changes do not call it again.
                _callback_connect_Game(true);
                _callback_connect_Game = null;
            }

        }
        else if( status == NetConnectionStatus.Disconnected )
        {
            Is_Pvp_Connected = false;
            Output("Disconnected");

            if(_callback_connect_Game != null)
            {
                _callback_connect_Game(false);
                _callback_connect_Game = null;
            }
        }
        else
        {
            Output( string.Format("status : {0}", status) );
        }



        string reason = im.ReadString();
        Output(status.ToString() + ": " + reason);
    }

    private void readData()
    {
        // The first byte selects the packet type; unlisted types are ignored.
        net.GamePacketType packet_type = (net.GamePacketType)im.ReadByte();
        switch (packet_type)
        {
            case net.GamePacketType.S2C_PVP_INFO:
                if(_callback_pvp_info != null)
                {
                    // Each struct payload is read as exactly Marshal.SizeOf bytes of its type and
                    // then converted by ByteToStruct, so client and server layouts must match.
                    byte[] ret = im.ReadBytes(System.Runtime.InteropServices.Marshal.SizeOf(typeof(net.ST_PvP_Info)));                    
                    net.ST_PvP_Info ret_pvp_info = default(net.ST_PvP_Info);
                    ret_pvp_info = ret.ByteToStruct<net.ST_PvP_Info>();
                    _callback_pvp_info(true, ret_pvp_info);

                    _callback_pvp_info = null;
                }
                break;

            case net.GamePacketType.S2C_PVP_ENTER:
                // Without a pending callback the payload is left unread; the message is recycled
                // anyway.
                if(_callback_pvp_enter != null)
                {
                    // Field order must match the server: two hero info blocks, then user index,
                    // hero level, pet index and pet level as Int32, then the user id string.
                    byte[] ret1 = im.ReadBytes(System.Runtime.InteropServices.Marshal.SizeOf(typeof(net.ST_Hero_Info)));
                    byte[] ret2 = im.ReadBytes(System.Runtime.InteropServices.Marshal.SizeOf(typeof(net.ST_Hero_Info)));

                    var ret_user_index = im.ReadInt32();
                    var ret_hero_level = im.ReadInt32();
                    var ret_pet_index = im.ReadInt32();
                    var ret_pet_level = im.ReadInt32();
                    var ret_user_id = im.ReadString();

                    net_common.ST_Hero_Info ret_hero_info_front = default(net.ST_Hero_Info);
                    ret_hero_info_front = ret1.ByteToStruct<net.ST_Hero_Info>();
                    net_common.ST_Hero_Info ret_hero_info_rear = default(net.ST_Hero_Info);
                    ret_hero_info_rear = ret2.ByteToStruct<net.ST_Hero_Info>();

                    // 펫레벨, 인덱스 받아서 저장
                    StaticClass_InGame.PVP_PET_INDEX = ret_pet_index;
                    StaticClass_InGame.PVP_PET_LEVEL = ret_pet_level;

                    // 상대 유저 인덱스 받아서 저장
                    StaticClass_InGame.PVP_ENEMY_USER_INDEX = ret_user_index;
                    StaticClass_InGame.PVP_ENEMY_USER_ID = ret_user_id;
                    StaticClass_InGame.PVP_ENEMY_HERO_LEVEL = ret_hero_level;

                    _callback_pvp_enter(true, ret_hero_info_front, ret_hero_info_rear);
                    _callback_pvp_enter = null;
                }
                break;

            case net.GamePacketType.S2C_PVP_POINT:
                if(_callback_pvp_result != null)
                {
                    byte[] ret = im.ReadBytes(System.Runtime.InteropServices.Marshal.SizeOf(typeof(net.ST_PvP_Result)));
                    net.ST_PvP_Result ret_pvp_result = default(net.ST_PvP_Result);
                    ret_pvp_result = ret.ByteToStruct<net.ST_PvP_Result>();
                    _callback_pvp_result(true, ret_pvp_result);
                    _callback_pvp_result = null;
                }
                break;
        }
    }

    private void Output(string text)
    {
    }



    public void ReqPVPInfo( Action<bool, net_common.ST_PvP_Info> callback )
    {
        int user_index = SavedData.Inst._user_stat.user_index;
        string user_id = SavedData.Inst._user_stat.user_id;

		// 패킷 전송
		NetOutgoingMessage om = _net_client.CreateMessage();
		om.Write( (byte)net_common.GamePacketType.C2S_PVP_INFO );            
        om.Write(user_index);   // 유저 인덱스
        om.Write(user_id);      // 유저 아이디
		_net_client.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
		_net_client.FlushSendQueue();


        _callback_pvp_info = callback;


        // Timeout: if no S2C_PVP_INFO reply cleared the slot within 2 seconds, the callback gets
        // false and a default struct.
        DelayCallbackManager.DelayCallback(2f, ()=>
        {
            if(_callback_pvp_info != null)
            {
                _callback_pvp_info(false, default(net.ST_PvP_Info));
                _callback_pvp_info = null;
            }
        });
    }

    public void ReqPVPEnter( Action<bool, net_common.ST_Hero_Info, net_common.ST_Hero_Info> callback )
    {
        int user_index = SavedData.Inst._user_stat.user_index;
        // Sends the higher of the two heroes' level_index; e.g. 12 and 7 send 12.
        int hero_level = Mathf.Max( SavedData.Inst._hero_stat_1.level_index, SavedData.Inst._hero_stat_2.level_index );

		// 패킷 전송
		NetOutgoingMessage om = _net_client.CreateMessage();
		om.Write( (byte)net_common.GamePacketType.C2S_PVP_ENTER );            
        om.Write( user_index );     // 유저 index
        om.Write( hero_level );     // 영웅 레벨
		_net_client.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
		_net_client.FlushSendQueue();


        _callback_pvp_enter = callback;

        DelayCallbackManager.DelayCallback(2f, ()=>
        {
            if(_callback_pvp_enter != null)
            {
                _callback_pvp_enter(false, default(net.ST_Hero_Info), default(net.ST_Hero_Info));
                _callback_pvp_enter = null;
            }
        });
    }


    /// <summary>
    /// Fire-and-forget request: no callback slot and no timeout.
    /// </summary>
    public void ReqPVPLevelup( int user_index, HERO_TYPE hero_type, int hero_level )
    {
		// 패킷 전송
		NetOutgoingMessage om = _net_client.CreateMessage();
		om.Write( (byte)net_common.GamePacketType.C2S_PVP_LEVELUP );            
        om.Write( user_index );     // 유저 index
        om.Write( (int)hero_type ); // 영웅 타입
        om.Write( hero_level );     // 영웅 레벨
		_net_client.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
		_net_client.FlushSendQueue();
    }


    public void ReqPVPGameResult( bool is_pvp_win, Action<bool, net_common.ST_PvP_Result> callback )
    {
        // An index of -1 shows a toast and returns without sending or calling the callback.
        if(SavedData.Inst._user_stat.user_index == -1)
        {
            ToastMessage.Inst.Open("정보", "정상적인 유저가 아닙니다.", true);
            return;
        }

        // Elapsed match time clamped to zero and truncated; e.g. start 10.0 and end 73.6 send 63.
        int end_time = (int)Mathf.Max(0f, StaticClass_InGame.PVP_END_TIME - StaticClass_InGame.PVP_START_TIME);
		// 패킷 전송
		NetOutgoingMessage om = _net_client.CreateMessage();
		// Field order: win flag, user index, user id, max hero level, enemy index, enemy hero
		// level, elapsed time.
		om.Write( (byte)net_common.GamePacketType.C2S_PVP_RESULT );            
        om.Write( is_pvp_win );     // 승리 여부
        om.Write( SavedData.Inst._user_stat.user_index );
        om.Write( SavedData.Inst._user_stat.user_id );
        om.Write( Mathf.Max(SavedData.Inst._hero_stat_1.level_index, SavedData.Inst._hero_stat_2.level_index) );

        om.Write( StaticClass_InGame.PVP_ENEMY_USER_INDEX );
        om.Write( StaticClass_InGame.PVP_ENEMY_HERO_LEVEL );
        om.Write( end_time );
		_net_client.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
		_net_client.FlushSendQueue();


        _callback_pvp_result = callback;

        // Same 2 second timeout pattern as the other requests, reporting false with a default
        // result.
        DelayCallbackManager.DelayCallback(2f, ()=>
        {
            if(_callback_pvp_result != null)
            {
                _callback_pvp_result(false, default(net.ST_PvP_Result));
                _callback_pvp_result = null;
            }
        });
    }

}
