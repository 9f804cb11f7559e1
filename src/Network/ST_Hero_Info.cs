using System.Runtime.InteropServices;

namespace net_common
{
	// One hero of a user as the servers keep it (client copy: HeroStat).
	[StructLayout(LayoutKind.Sequential)]
	public struct ST_Hero_Info
	{
		public int		user_index;
		public int		hero_type;
		public int		stat_enchant_count;
		public int		level_index;
		public int		exp;

		public int		hp_stat_point;
		public int		attack_stat_point;
		public int		defence_stat_point;
		public int		critical_ratio_stat_point;
		public int		critical_probability_stat_point;
		public int		avoid_stat_point;
		public int		accuracy_stat_point;
		public int		critical_defence_ratio_point;
		public int		weapon_stat_point;
		public int		armor_stat_point;

		public int		raid_1_challenge;
		public int		raid_1_clear;
		public int		raid_2_challenge;
		public int		raid_2_clear;
		public int		raid_3_challenge;
		public int		raid_3_clear;
		public int		raid_4_challenge;
		public int		raid_4_clear;
		public int		raid_5_challenge;
		public int		raid_5_clear;
		public int		raid_6_challenge;
		public int		raid_6_clear;
	}
}
