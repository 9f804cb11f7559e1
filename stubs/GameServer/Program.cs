// Stand-in for the game's servers (not available): auth (14000), game (14001) and PvP (14003) on 127.0.0.1, answering
// the packets of GameClient and PVPClient (net_common.GamePacketType) from accounts kept in memory until the process ends.
// Argument: the mail every new account starts with ("<post_info id>,<ITEM_TYPE>,<count>[,<ITEM_TYPE>,<count>...]/...").
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		var users = new Users(args.Length > 0 ? args[0] : string.Empty);
		Server[] servers = { new AuthServer(), new GameServer(users), new PvpServer(users) };
		foreach (var server in servers) server.Start();
		Console.WriteLine("ready");

		while (true)
		{
			bool busy = false;
			foreach (var server in servers) busy |= server.Poll();
			if (!busy) Thread.Sleep(1);
		}
	}
}
