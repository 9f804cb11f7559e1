// Stand-in for the PvP server: the ranking rewards and hero levels.
using System.Linq;
using Lidgren.Network;
using net_common;

class PvpServer : Server
{
	// The weekly reward of each ranking tier: 1st, 2nd, 3rd, then the top 5, 10, 15, 20 and 30 %.
	static readonly int[] REWARDS = { 500, 300, 200, 100, 80, 60, 40, 20 };

	readonly Users _users;

	public PvpServer(Users users) : base("sos_pvp_server", 14003) => _users = users;

	protected override void OnPacket(NetConnection from, GamePacketType type, NetIncomingMessage im)
	{
		switch (type)
		{
			case GamePacketType.C2S_PVP_INFO:
			{
				User user = _users.Find(im.ReadInt32());
				im.ReadString();	// user id
				if (user == null) break;
				var info = new ST_PvP_Info { list_reward = REWARDS.Select(count => new ST_PvP_Info.ST_PvP_Reward { reward_count = count }).ToArray() };
				NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_PVP_INFO);
				om.Write(info.StructToByte());
				Send(from, om);
				break;
			}

			case GamePacketType.C2S_PVP_LEVELUP:
			{
				User user = _users.Find(im.ReadInt32());
				int hero_type = im.ReadInt32();
				int hero_level = im.ReadInt32();
				if (user == null) break;
				if (hero_type == User.FIGHTER) user.fighter.level_index = hero_level;
				else if (hero_type == User.ASSASSIN) user.assassin.level_index = hero_level;
				break;
			}
		}
	}
}
