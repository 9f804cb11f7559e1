// Stand-in for the game server: login, mail, heroes, Google account link and purchase receipts.
using System.Collections.Generic;
using Lidgren.Network;
using net_common;

class GameServer : Server
{
	// The client compares it with its own build (StateLogin).
	const string GAME_VERSION = "2017021016";

	readonly Users _users;
	readonly Dictionary<NetConnection, User> _sessions = new Dictionary<NetConnection, User>();
	readonly HashSet<string> _used_purchase_tokens = new HashSet<string>();

	public GameServer(Users users) : base("sos_game_server", 14001) => _users = users;

	protected override void OnDisconnected(NetConnection connection) => _sessions.Remove(connection);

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

			case GamePacketType.C2S_LINK_GOOGLE_ID:
				LinkGoogleId(from, im.ReadBoolean(), im.ReadString());
				break;

			case GamePacketType.C2S_CHECK_GOOGLE_RECEIPT:
			{
				string product_id = im.ReadString();
				string purchase_token = im.ReadString();
				im.ReadString();	// package name
				// a token pays once
				bool valid = !string.IsNullOrEmpty(purchase_token) && _used_purchase_tokens.Add(purchase_token);
				NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_CHECK_GOOGLE_RECEIPT);
				om.Write(valid ? product_id : "error");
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
		_sessions[from] = user;

		NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_LOGIN);
		om.Write(GAME_VERSION);
		om.Write(user.info.StructToByte());
		Send(from, om);
	}

	// Links the logged-in account to the Google id, taking it from another account when over_write;
	// otherwise an account already linked to it becomes the connection's account.
	void LinkGoogleId(NetConnection from, bool over_write, string google_id)
	{
		User user = _users.FindByGoogleId(google_id);
		User current;
		_sessions.TryGetValue(from, out current);
		if (current != null && (over_write || user == null))
		{
			if (user != null) user.info.gcm_id = string.Empty;
			current.info.gcm_id = google_id;
			user = current;
		}
		if (user == null) return;
		_sessions[from] = user;

		NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_LINK_GOOGLE_ID);
		om.Write(user.info.StructToByte());
		Send(from, om);
	}
}
