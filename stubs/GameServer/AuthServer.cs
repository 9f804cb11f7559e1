// Stand-in for the auth server: tells the client where the game server is.
using Lidgren.Network;
using net_common;

class AuthServer : Server
{
	public AuthServer() : base("sos_auth_server", 14000) { }

	protected override void OnPacket(NetConnection from, GamePacketType type, NetIncomingMessage im)
	{
		if (type != GamePacketType.C2S_AUTH_GAME_SERVER) return;

		im.ReadString();	// country code: one game server serves every country
		NetOutgoingMessage om = CreatePacket(GamePacketType.S2C_AUTH_GAME_SERVER);
		om.Write(HOST);
		Send(from, om);
	}
}
