using System.Runtime.InteropServices;

namespace net_common
{
	// A user's PvP record and this week's ranking.
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct ST_PvP_Info
	{
		public int			win;
		public int			lose;
		public int			pvp_point;
		public ST_PvP_Rank	week_my_rank;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct ST_PvP_Rank
		{
			public int		ranking;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string	user_id;
			public int		max_level;
			public int		pvp_point;
		}

		// The reward of one ranking tier.
		[StructLayout(LayoutKind.Sequential)]
		public struct ST_PvP_Reward
		{
			public int		reward_count;
		}
	}
}
