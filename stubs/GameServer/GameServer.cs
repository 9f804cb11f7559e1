// Stand-in for the game server: login, mail, heroes, Google account check and purchase receipts.
using Lidgren.Network;
using net_common;

class GameServer : Server
{
	// The client compares it with its own build (StateLogin).
	const string GAME_VERSION = "2017021016";

	readonly Users _users;

	public GameServer(Users users) : base("sos_game_server", 14001) => _users = users;

	protected override void OnPacket(NetConnection from, GamePacketType type, NetIncomingMessage im)
	{
		switch (type)
		{
			case GamePacketType.C2S_LOGIN:
				Login(from, ReadStruct<ST_User_Info>(im), ReadStruct<ST_Hero_Info>(im), ReadStruct<ST_Hero_Info>(im));
				break;

			case GamePacketType.C2S_MAIL:
			{
				User user = _users.FindById(im.ReadString());
				NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_MAIL);
				om.Write(user == null ? string.Empty : user.info.mail);
				Send(from, om);
				break;
			}

			case GamePacketType.C2S_MAIL_ACCEPT:
			{
				User user = _users.FindById(im.ReadString());
				string mail_left = im.ReadString();
				if (user != null) user.info.mail = mail_left;
				NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_MAIL_ACCEPT);
				om.Write(mail_left);
				Send(from, om);
				break;
			}

			case GamePacketType.C2S_HERO_INFO:
			{
				User user = _users.Find(im.ReadInt32());
				NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_HERO_INFO);
				om.Write((user == null ? default(ST_Hero_Info) : user.fighter).StructToByte());
				om.Write((user == null ? default(ST_Hero_Info) : user.assassin).StructToByte());
				Send(from, om);
				break;
			}

			case GamePacketType.C2S_CUR_HERO_INFO:
			{
				ST_Hero_Info fighter = ReadStruct<ST_Hero_Info>(im);
				ST_Hero_Info assassin = ReadStruct<ST_Hero_Info>(im);
				User user = _users.Find(fighter.user_index);
				if (user == null) break;
				user.fighter = fighter;
				user.assassin = assassin;
				break;
			}

			case GamePacketType.C2S_UPDATE_GCM_ID:
			{
				User user = _users.FindById(im.ReadString());
				string gcm_id = im.ReadString();
				if (user != null) user.info.gcm_id = gcm_id;
				break;
			}

			case GamePacketType.C2S_CHECK_GOOGLE_ID:
			{
				bool linked = _users.FindByGoogleId(im.ReadString()) != null;
				NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_CHECK_GOOGLE_ID);
				om.Write(linked);
				Send(from, om);
				break;
			}

			case GamePacketType.C2S_CHECK_GOOGLE_RECEIPT:
			{
				string product_id = im.ReadString();
				string purchase_token = im.ReadString();
				im.ReadString();	// package name
				NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_CHECK_GOOGLE_RECEIPT);
				om.Write(string.IsNullOrEmpty(purchase_token) ? "error" : product_id);
				Send(from, om);
				break;
			}
		}
	}

	// The account is found by index, else by id, else made. A client at least as new as the server's copy
	// replaces it and its heroes, but for the server's index, guest id and mail.
	void Login(NetConnection from, ST_User_Info info, ST_Hero_Info fighter, ST_Hero_Info assassin)
	{
		User user = _users.Find(info.user_index) ?? _users.FindById(info.user_id) ?? _users.Create(info);
		if (info.version >= user.info.version)
		{
			info.user_index = user.info.user_index;
			info.guest_id = user.info.guest_id;
			info.mail = user.info.mail;
			user.info = info;
			fighter.user_index = assassin.user_index = info.user_index;
			user.fighter = fighter;
			user.assassin = assassin;
		}

		NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_LOGIN);
		om.Write(GAME_VERSION);
		om.Write(user.info.StructToByte());
		Send(from, om);
	}
}
