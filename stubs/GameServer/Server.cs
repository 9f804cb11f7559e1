// Stand-in server plumbing: one Lidgren-style NetServer, its packets read on the main thread.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Lidgren.Network;
using net_common;

abstract class Server
{
	public const string HOST = "127.0.0.1";

	readonly NetServer _net_server;

	protected Server(string app_id, int port)
	{
		_net_server = new NetServer(new NetPeerConfiguration(app_id) { Port = port });
	}

	public void Start() => _net_server.Start();

	// Handles every queued message; false when there was none.
	public bool Poll()
	{
		bool any = false;
		NetIncomingMessage im;
		while ((im = _net_server.ReadMessage()) != null)
		{
			any = true;
			if (im.MessageType == NetIncomingMessageType.Data)
			{
				var type = (GamePacketType)im.ReadByte();
				Console.WriteLine(_net_server.Configuration.AppIdentifier + ": " + type);
				try { OnPacket(im.SenderConnection, type, im); }
				catch (EndOfStreamException) { Console.WriteLine("  short packet, dropped"); }
			}
			_net_server.Recycle(im);
		}
		return any;
	}

	protected abstract void OnPacket(NetConnection from, GamePacketType type, NetIncomingMessage im);

	protected NetOutgoingMessage CreatePacket(GamePacketType type)
	{
		NetOutgoingMessage om = _net_server.CreateMessage();
		om.Write((byte)type);
		return om;
	}

	protected void Send(NetConnection to, NetOutgoingMessage om) => _net_server.SendMessage(om, to, NetDeliveryMethod.ReliableOrdered);

	protected static T ReadStruct<T>(NetIncomingMessage im) where T : struct => im.ReadBytes(Marshal.SizeOf<T>()).ByteToStruct<T>();
}
