namespace net_common
{
	// First byte of every packet between the game's clients and its auth, game and PvP servers.
	// Payloads after it (Lidgren writes): struct = StructByte bytes of the net_common struct.
	public enum GamePacketType : byte
	{
		// auth server
		C2S_AUTH_GAME_SERVER,		// string country_code
		S2C_AUTH_GAME_SERVER,		// string game server host

		// game server
		C2S_LOGIN,					// ST_User_Info, ST_Hero_Info fighter, ST_Hero_Info assassin
		S2C_LOGIN,					// string server game version, ST_User_Info
		C2S_MAIL,					// string user_id
		S2C_MAIL,					// string mail
		C2S_MAIL_ACCEPT,			// string user_id, string mail left after the accepted one
		S2C_MAIL_ACCEPT,			// string mail
		S2C_MAIL_NOTI,				// string sender nick name, string message
		S2C_NOTIFY_MSG,				// string message
		C2S_HERO_INFO,				// int user_index
		S2C_HERO_INFO,				// ST_Hero_Info fighter, ST_Hero_Info assassin
		C2S_CUR_HERO_INFO,			// ST_Hero_Info fighter, ST_Hero_Info assassin
		C2S_UPDATE_GCM_ID,			// string user_id, string gcm_id
		C2S_CHECK_GOOGLE_ID,		// string google_id
		S2C_CHECK_GOOGLE_ID,		// bool an account is linked to it
		C2S_LINK_GOOGLE_ID,			// bool over_write, string google_id
		S2C_LINK_GOOGLE_ID,			// ST_User_Info
		C2S_CHECK_GOOGLE_RECEIPT,	// string productId, string purchaseToken, string packageName
		S2C_CHECK_GOOGLE_RECEIPT,	// string productId, or "error"

		// pvp server
		C2S_PVP_INFO,				// int user_index, string user_id
		S2C_PVP_INFO,				// ST_PvP_Info
		C2S_PVP_ENTER,				// int user_index, int hero_level
		S2C_PVP_ENTER,				// ST_Hero_Info front, ST_Hero_Info rear, int user_index, int hero_level, int pet_index, int pet_level, string user_id
		C2S_PVP_LEVELUP,			// int user_index, int hero_type, int hero_level
		C2S_PVP_RESULT,				// bool win, int user_index, string user_id, int hero_level, int enemy_user_index, int enemy_hero_level, int end_time
		S2C_PVP_POINT,				// ST_PvP_Result
	}
}
