/*
 * Maintains one Lidgren client connection to an auth or game server, sends typed requests and
 * dispatches the server's replies to one-shot callbacks, saved data and UI. Update polls the
 * connection each frame: GotMessage drains the queue, storing each message in the shared field im,
 * and readStatus or readData routes it to an Ack method that reads the payload from im. Each
 * request writes a leading GamePacketType byte and then its fields; the matching Ack method must
 * read them in the same order and sizes. Connect, Disconnect and ReqGameServer also schedule a
 * delayed call that reports false if no reply has consumed the callback first.
 */
using System.Runtime.InteropServices;
using Lidgren.Network;
using net_common;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;
using System;
using LitJson;
using DevelopeCommon;
using UnityEngine.SceneManagement;

public class GameClient : MonoBehaviour
{
    private static Action<bool> sc;
    private static Action<bool> se;
    private static Action<string> sf;
    NetClient _net_client;
    /// <summary>
    /// Message currently being handled; the read helpers take their data from here, so it is only
    /// valid inside the GotMessage loop before Recycle.
    /// </summary>
    NetIncomingMessage im;

    Action< bool >		_callback_connect_Auth;
	Action< bool >		_callback_connect_Game;
	Action< bool >		_callback_disconnect;

	Action< bool >	_callback_game_server_ip;

    Action< ST_User_Info , string > _callback_login;

    Action<bool,ST_Hero_Info,ST_Hero_Info>	_callback_hero_info;

    Action< string >	_callback_mail;

	Action< string >	_callback_mail_accept;


    ST_User_Info local_user_info;
    
    /// <summary>
    /// Points at the instance whose Awake ran last; OnDestroy sets it back to null.
    /// </summary>
    public static GameClient Inst { get; private set; }

    void Awake(){
    	Inst	= this;
    }

    void OnDestroy(){
    	if ( _net_client != null ) {
			_net_client.Shutdown( "bye" );
		}

		Inst = null;
    }

	// Use this for initialization
	void Start ()
    {
	}

	/// <summary>
	/// Either ConnectAuth or ConnectGame must run before any request method, since those use
	/// _net_client without a null check. After a delay of 2.0, the callback gets false unless a
	/// Connected status already called it and cleared the field. Whichever fires first nulls the
	/// field, so the callback runs once.
	/// </summary>
	public void ConnectAuth( string host , int port ,  string server_name, System.Action< bool > callback  ) {
		_callback_connect_Auth = callback;

		Connect( host , port , server_name );

		DelayFunCallScale.Inst.CallBack(
			2.0f ,
			new DelayParam() ,
			(param)=>
			{
				if ( _callback_connect_Auth != null ) {
					_callback_connect_Auth( false );
					_callback_connect_Auth = null;
				}
			} );
	}

	public void ConnectGame( string host , int port ,  string server_name, System.Action< bool > callback  )
	{
		_callback_connect_Game = callback;

		Connect( host , port , server_name );

		DelayFunCallScale.Inst.CallBack(
			2.0f ,
			new DelayParam() ,
			(param)=>
			{
				if ( _callback_connect_Game != null ) {
					_callback_connect_Game( false );
					_callback_connect_Game = null;
				}
			} );
	}

	/// <summary>
	/// Shuts down any earlier client before replacing it, so only one connection exists.
	/// server_name becomes the Lidgren application identifier, which has to match the server's for
	/// the handshake to succeed.
	/// </summary>
	void Connect( string host , int port , string server_name ) {
		if ( _net_client != null ) {
			_net_client.Shutdown( "bye" );
		}

		_net_client = new NetClient( new NetPeerConfiguration( server_name ) );
		_net_client.Start();
		_net_client.Connect( host , port );
	}

	/// <summary>
	/// The callback gets true when a Disconnected status arrives. If that has not happened after a
	/// delay of 1.0, it gets false instead. Either path clears the field, so the callback runs only
	/// once.
	/// </summary>
	public void Disconnect( System.Action< bool > callback ) {
		_net_client.Disconnect( "bye" );
		_callback_disconnect = callback;

		DelayFunCallScale.Inst.CallBack(
			1.0f ,
			new DelayParam() ,
			(param)=>
			{
				if ( _callback_disconnect != null ) {
					_callback_disconnect( false );
					_callback_disconnect = null;
				}
			} );
	}

	void Update() {
    	if ( _net_client == null ) {
    		return;
    	}

    	GotMessage();
	}
    
    /// <summary>
    /// Drains every queued message in one frame instead of one per frame. Each message is recycled
    /// after its handler returns, so handlers must not keep im.
    /// </summary>
    void GotMessage()
    {
		while ((im = _net_client.ReadMessage()) != null)
        {
            switch (im.MessageType)
            {
                // handle custom messages
                case NetIncomingMessageType.VerboseDebugMessage:
                case NetIncomingMessageType.DebugMessage:
                case NetIncomingMessageType.WarningMessage:
                case NetIncomingMessageType.ErrorMessage:
                    string text = im.ReadString();
                    Output(text);
                    break;

                // handle status changed messages
                case NetIncomingMessageType.StatusChanged:
                	readStatus();
                    break;

                /// handle incomming data
                case NetIncomingMessageType.Data:
					readData();
                    break;

                // handle other messages
                default:
                    Output("Unhandled type: " + im.MessageType + " " + im.LengthBytes + " bytes");
                    break;
            }
            _net_client.Recycle(im);
        }
    }

	void readStatus() {
		// Lidgren status messages carry the status byte first and a reason string after it. Both
		// are read in that order below.
		NetConnectionStatus status = (NetConnectionStatus) im.ReadByte();

		// On Connected, both pending connect callbacks are invoked, whichever Connect method set
		// them.
		if ( status == NetConnectionStatus.Connected ) {
			Output( "Connected" );

			if ( _callback_connect_Auth != null ) {
				_callback_connect_Auth( true );
				_callback_connect_Auth = null;
			}

			if ( _callback_connect_Game != null ) {
				_callback_connect_Game( true );
				_callback_connect_Game = null;
			}
		}

		else if ( status == NetConnectionStatus.Disconnected ) {
			if ( StaticClass.IS_GAME_SERVER_CONNECTED ) {
			}

			Output( "Disconnected" );

			if ( _callback_disconnect != null ) {
				_callback_disconnect( true );
				_callback_disconnect = null;
			}
		}

		else {
			Output( string.Format( "status : {0}" , status ) );
		}
            
		string reason = im.ReadString();

		Output( status.ToString() + ": " + reason );
	}

	void readData() {
		// The first byte selects the handler, matching the byte that each request writes first.
		// Types not listed here are skipped with their payload unread.
		GamePacketType messageType = (GamePacketType) im.ReadByte();

		switch ( messageType ) {
			case GamePacketType.S2C_LOGIN :
				AckLogin();
				break;

			case GamePacketType.S2C_NOTIFY_MSG :
				AckNotifyMsg();
				break;

			case GamePacketType.S2C_HERO_INFO :
				AckHeroInfo();
				break;

			case GamePacketType.S2C_MAIL :
				AckMail();
				break;

			case GamePacketType.S2C_MAIL_ACCEPT :
				AckMailAccept();
				break;

			case GamePacketType.S2C_MAIL_NOTI :
				AckMailNoti();
				break;

			case GamePacketType.S2C_LINK_GOOGLE_ID:
				AckLinkGoogleID();
				break;

			case GamePacketType.S2C_CHECK_GOOGLE_ID:
				AckCheckGoogleID();
				break;

			case GamePacketType.S2C_CHECK_GOOGLE_RECEIPT :
				AckCheckGoogleReceipt();
				break;

			case GamePacketType.S2C_AUTH_GAME_SERVER:
				AckGameServer();
				break;	
		}
	}
    
    void Output(string text)
    {
    }
    
	void AckGameServer() {
		// The address is stored in StaticClass before the callback runs, so the callback can read
		// it.
		string ip	= im.ReadString();

		StaticClass.GAME_SERVER_ADDRESS = ip;

		if ( _callback_game_server_ip != null ) {
			_callback_game_server_ip( true );
			_callback_game_server_ip = null;
		}
	}

    void AckLogin() {
        // Layout is a result string followed by exactly Marshal.SizeOf(ST_User_Info) bytes. The
        // server must send the struct in that same marshalled size and layout for ByteToStruct to
        // decode it.
        string login_result = im.ReadString();

        byte[] bytes = im.ReadBytes( Marshal.SizeOf(typeof(ST_User_Info )) );

        ST_User_Info user_info = new ST_User_Info();

        user_info = StructByte.ByteToStruct<ST_User_Info>( bytes );

        // The login callback fires once and is cleared. A later S2C_LOGIN with no new ReqLogin is
        // read but not delivered.
        if ( _callback_login != null ) {
            _callback_login( user_info , login_result );
            _callback_login = null;
        }
    }

	void AckCheckGoogleReceipt() {
		string receipt_result	= im.ReadString();

		// The receipt result is dropped when the main menu has no shop open.
		if( MainGame.Inst._state_main_menu.GetShop() != null ){
			MainGame.Inst._state_main_menu.GetShop().ReceiptResult(receipt_result);
		}
	}

	void AckCheckGoogleID() {
		bool result	= im.ReadBoolean();

		// false shows a single OK dialogue and always continues the Google connect with true. true
		// asks yes/no and passes the player's choice on.
		if ( result == false ) {
            Dialogue.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_msg_login_option), DIALOGUE_TYPE.OK, (bool p) =>
            {
                PluginManager.Inst.GoogleConnectAfterProcess(true);
            }, HelperClass.GetText(ENUM_TEXT.id_text_connectbutton), string.Empty,string.Empty);
        }
        else if (result == true) {
            Dialogue.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_login_load_old_date_message),  DIALOGUE_TYPE.YES_NO, (bool ret_bool)=>
            {
                if( ret_bool ==true){
                    PluginManager.Inst.GoogleConnectAfterProcess(true);
                }else{
                     PluginManager.Inst.GoogleConnectAfterProcess(false);
                }  
            }, string.Empty,HelperClass.GetText(ENUM_TEXT.id_text_game_continue) , HelperClass.GetText(ENUM_TEXT.id_text_load_button));
        }
	}
    
    void AckLinkGoogleID() {
		byte[] bytes = im.ReadBytes( Marshal.SizeOf(typeof(ST_User_Info )) );

		ST_User_Info user_info = new ST_User_Info();

		user_info = StructByte.ByteToStruct<ST_User_Info>( bytes );

		// The linked account replaces the locally saved user info. Loading the launcher scene then
		// restarts the app's flow under the new id.
		HelperClass.UpdateLocalSavedUserIinfoFromServer( user_info );

		// app 재시작
		{
			DevDebug.LogDevice( "guest id change -> app reset" );

			SceneManager.LoadScene( "launcher" );
		}
	}

	void AckHeroInfo() {
        // Two fixed-size hero blocks arrive back to back: first the player's, then the other one.
        // Their order must match the server's.
        byte[] bytes_my		= im.ReadBytes( Marshal.SizeOf(typeof(ST_Hero_Info )) );

        byte[] bytes_other	= im.ReadBytes( Marshal.SizeOf(typeof(ST_Hero_Info )) );

		ST_Hero_Info	my_hero_info	= new ST_Hero_Info();

		ST_Hero_Info	other_hero_info = new ST_Hero_Info();

		my_hero_info = StructByte.ByteToStruct<ST_Hero_Info>( bytes_my );

		other_hero_info = StructByte.ByteToStruct<ST_Hero_Info>( bytes_other );

        if ( _callback_hero_info != null ) {
            _callback_hero_info( true , my_hero_info, other_hero_info );
            _callback_hero_info = null;
        }
	}

    void AckNotifyMsg() {
		string msg	= im.ReadString();

		ToastMessage.Inst.Open( string.Empty , msg , true );
	}

	void AckMailNoti() {
		string sender_nickname	= im.ReadString();

		string message_str		= im.ReadString();

		ToastMessage.Inst.Open( string.Empty , HelperClass.GetText( ENUM_TEXT.id_text_post_toast_message ) , false );

		// A new-mail notice shows a toast, then asks the server for the full mail list with a
		// fresh request.
		ReqMail( SavedData.Inst._user_stat.user_id , (mail_str) => {
			SavedData.Inst._user_stat.mail = mail_str;

			SavedData.Inst.SaveAll();
		} );
	 }

	/// <summary>
	/// Overwrites the saved mail string with the server's copy and persists it immediately.
	/// </summary>
	void AckMail() {
		string mail_str		= im.ReadString();

		SavedData.Inst._user_stat.mail = mail_str;

		SavedData.Inst.SaveAll();
	}

	void AckMailAccept() {
		string mail_str		= im.ReadString();

		// This callback is not cleared after use, so it runs for every S2C_MAIL_ACCEPT until a
		// later ReqMailAccept replaces it.
		if ( _callback_mail_accept != null ) {
			_callback_mail_accept( mail_str );
		}
	}

    public void ReqLogin(ST_User_Info user_info , System.Action< ST_User_Info , string > callback )
    {
		_callback_login = callback;

		var outmsg = _net_client.CreateMessage();
		// Payload order: type byte, user struct bytes, fighter hero bytes, assassin hero bytes.
		// The server reads them in this order.
		outmsg.Write( (byte) GamePacketType.C2S_LOGIN );
		outmsg.Write( user_info.StructToByte() );
		outmsg.Write( HelperClass.GetHeroInfoStruct( HERO_TYPE.FIGHTER ).StructToByte() );
		outmsg.Write( HelperClass.GetHeroInfoStruct( HERO_TYPE.ASSASSIN ).StructToByte() );

		// ReliableOrdered keeps requests in send order. FlushSendQueue pushes the message out now
		// instead of waiting for the library's next send cycle.
		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
    }

	public void ReqMail( string user_id , System.Action< string > callback ) {
		var outmsg = _net_client.CreateMessage();
		outmsg.Write( (byte) GamePacketType.C2S_MAIL );
		outmsg.Write( user_id );

		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
	}

	public void ReqMailAccept( string user_id , string mail_str , System.Action< string > callback ) {
		_callback_mail_accept = callback;

		var outmsg = _net_client.CreateMessage();
		outmsg.Write( (byte) GamePacketType.C2S_MAIL_ACCEPT );
		outmsg.Write( user_id );
		outmsg.Write( mail_str );

		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
	}
    
    void ReqLoginTest()
    {
  
    }
    
	public void ReqHeroInfo( int user_index , System.Action< bool , ST_Hero_Info , ST_Hero_Info > callback ) {
		_callback_hero_info = callback;

		var outmsg = _net_client.CreateMessage();
		outmsg.Write( (byte) GamePacketType.C2S_HERO_INFO );
		outmsg.Write( user_index );

		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
    }

    public void ReqCurHeroInfoToServer()
    {
		// This is the only request that returns quietly when no connection has been created yet.
		if ( _net_client == null ) {
			return;
		}

		var outmsg = _net_client.CreateMessage();
		outmsg.Write( (byte) GamePacketType.C2S_CUR_HERO_INFO );
		outmsg.Write( HelperClass.GetHeroInfoStruct( HERO_TYPE.FIGHTER ).StructToByte() );
		outmsg.Write( HelperClass.GetHeroInfoStruct( HERO_TYPE.ASSASSIN ).StructToByte() );

		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
    }
    
    public void Update_GCM_ID(string user_id, string gcm_registration_id)
    {
		var outmsg = _net_client.CreateMessage();
		outmsg.Write( (byte) GamePacketType.C2S_UPDATE_GCM_ID );
		outmsg.Write( user_id );
		outmsg.Write( gcm_registration_id );

		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
    }

	public void Link_Google_ID(bool over_write,  string google_id )
    {
		var outmsg = _net_client.CreateMessage();
		outmsg.Write((byte) GamePacketType.C2S_LINK_GOOGLE_ID );
		outmsg.Write( over_write );
		outmsg.Write( google_id);

		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
    }

	public void Check_Google_ID( string google_id ) {
		var outmsg = _net_client.CreateMessage();
		outmsg.Write( (byte) GamePacketType.C2S_CHECK_GOOGLE_ID );
		outmsg.Write( google_id);
		
		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
	}

	public void Check_Google_Receipt( string productId , string purchaseToken , string packageName ) {
		var outmsg = _net_client.CreateMessage();
		outmsg.Write( (byte) GamePacketType.C2S_CHECK_GOOGLE_RECEIPT );
		outmsg.Write( productId);
		outmsg.Write( purchaseToken);
		outmsg.Write( packageName);
		
		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
	}

	public void ReqGameServer( string country_code , System.Action< bool > callback ) {
		// Same timeout pattern as connecting: after a delay of 2.0, the callback gets false unless
		// AckGameServer has already answered and cleared it.
		_callback_game_server_ip = callback;

		var outmsg = _net_client.CreateMessage();
		outmsg.Write( (byte) GamePacketType.C2S_AUTH_GAME_SERVER );
		outmsg.Write( country_code );
		
		_net_client.SendMessage( outmsg , NetDeliveryMethod.ReliableOrdered );

		_net_client.FlushSendQueue();
		
		DelayFunCallScale.Inst.CallBack( 
			2.0f , 
			new DelayParam() , 
			( param ) => {
				if ( _callback_game_server_ip != null ) {
					_callback_game_server_ip( false );
					_callback_game_server_ip = null;
				}
			} );
	}

}
