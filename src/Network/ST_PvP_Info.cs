using System.Runtime.InteropServices;

namespace net_common
{
	// A user's PvP record, this week's ranking and the ranking rewards.
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct ST_PvP_Info
	{
		public int			win;
		public int			lose;
		public int			pvp_point;
		public ST_PvP_Rank	week_my_rank;
		// the weekly reward of each ranking tier (RankReward_Item shows 8)
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public ST_PvP_Reward[]	list_reward;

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
