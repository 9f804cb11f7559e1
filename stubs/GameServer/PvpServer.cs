// Stand-in for the PvP server: records, weekly ranking, opponents and hero levels.
using System;
using System.Linq;
using Lidgren.Network;
using net_common;

class PvpServer : Server
{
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
				var info = new ST_PvP_Info { win = user.pvp.win, lose = user.pvp.lose, pvp_point = user.pvp.pvp_point };
				info.week_my_rank = new ST_PvP_Info.ST_PvP_Rank {
					ranking = 1 + _users.All.Count(u => u.pvp.pvp_point > user.pvp.pvp_point),
					user_id = user.info.user_id,
					max_level = user.MaxLevel,
					pvp_point = user.pvp.pvp_point };
				NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_PVP_INFO);
				om.Write(info.StructToByte());
				Send(from, om);
				break;
			}

			case GamePacketType.C2S_PVP_ENTER:
				Enter(from, im.ReadInt32(), im.ReadInt32());
				break;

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

			case GamePacketType.C2S_PVP_RESULT:
			{
				bool win = im.ReadBoolean();
				User user = _users.Find(im.ReadInt32());
				im.ReadString();	// user id
				im.ReadInt32();		// hero level
				im.ReadInt32();		// enemy user index
				im.ReadInt32();		// enemy hero level
				int end_time = im.ReadInt32();
				if (user == null) break;
				// MainGame's base points: 300 and a bonus for a win under 30 seconds, 100 for a loss
				if (win) {
					user.pvp.win++;
					user.pvp.pvp_point += 300 + Math.Max(0, 30 - end_time);
				}
				else {
					user.pvp.lose++;
					user.pvp.pvp_point += 100;
				}
				NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_PVP_POINT);
				om.Write(user.pvp.StructToByte());
				Send(from, om);
				break;
			}
		}
	}

	// The opponent is the other account whose best hero is nearest the level; it fights with its highest pet.
	// No answer when there is nobody else: the client times out.
	void Enter(NetConnection from, int user_index, int hero_level)
	{
		User enemy = _users.All.Where(u => u.info.user_index != user_index).OrderBy(u => Math.Abs(u.MaxLevel - hero_level)).FirstOrDefault();
		if (enemy == null) return;

		int[] pet_levels = { enemy.info.pet_1_level, enemy.info.pet_2_level, enemy.info.pet_3_level, enemy.info.pet_4_level };
		int pet_index = Array.IndexOf(pet_levels, pet_levels.Max());

		NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_PVP_ENTER);
		om.Write(enemy.fighter.StructToByte());
		om.Write(enemy.assassin.StructToByte());
		om.Write(enemy.info.user_index);
		om.Write(enemy.MaxLevel);
		om.Write(pet_index);
		om.Write(pet_levels[pet_index] - 1);	// the game counts pet levels from 0
		om.Write(enemy.info.user_id);
		Send(from, om);
	}
}
