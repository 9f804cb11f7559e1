using System.Runtime.InteropServices;

namespace net_common
{
	// A user's account as the game server keeps it (client copy: UserStat and GameStat).
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct ST_User_Info
	{
		public int		user_index;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string	user_id;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string	nick_name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string	guest_id;
		public int		version;

		public int		spirit;
		public int		crown;
		public int		heart;
		public int		fire_elemental;
		public int		wind_elemental;
		public int		earth_elemental;
		public int		consume_spirit;
		public int		consume_exp;
		public int		consume_grinder;
		public int		consume_refine_kit;

		public int		pet_1_level;
		public int		pet_2_level;
		public int		pet_3_level;
		public int		pet_4_level;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		public string	mail;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string	gcm_id;

		public int		ABC_count;
		public int		ABC_win;

		public int		clear_stage_n;
		public int		clear_map_n;
		public int		clear_stage_d;
		public int		clear_map_d;
		public int		clear_stage_h;
		public int		clear_map_h;

		public float	infinity_time;
		public int		infinity_combo;
		public int		infinity_stage;
	}
}
