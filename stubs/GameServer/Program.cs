// Stand-in for the game's servers (not available): auth (14000), game (14001) and PvP (14003) on 127.0.0.1, answering
// the packets of GameClient and PVPClient (net_common.GamePacketType) from accounts kept in memory until the process ends.
using System;
using System.Threading;

static class Program
{
	static void Main()
	{
		var users = new Users();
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
