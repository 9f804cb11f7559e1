using System.Runtime.InteropServices;

namespace net_common
{
	// A user's PvP record after a match result was counted.
	[StructLayout(LayoutKind.Sequential)]
	public struct ST_PvP_Result
	{
		public int		win;
		public int		lose;
		public int		pvp_point;
	}
}
