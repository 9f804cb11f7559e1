// Stand-in for Lidgren.Network's NetConnection (library not available): one TCP socket, its handshake, frames and status.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;

namespace Lidgren.Network
{
	public class NetConnection
	{
		readonly NetPeer _peer;
		readonly object _lock = new object();
		TcpClient _tcp;
		NetworkStream _stream;

		public NetConnectionStatus Status { get; private set; }

		internal NetConnection(NetPeer peer) => _peer = peer;

		// Client side, on a background thread.
		internal void ConnectTo(string host, int port, string app_id)
		{
			string refusal;
			try
			{
				var tcp = new TcpClient();
				lock (_lock) _tcp = tcp;
				tcp.Connect(host, port);
				_stream = tcp.GetStream();
				WriteFrame(EncodeString(app_id));
				byte[] answer = ReadFrame();
				refusal = answer == null ? "connection closed" : DecodeString(answer);
			}
			catch (Exception e) when (IsNetError(e)) { refusal = e.Message; }
			Open(refusal);
		}

		// Server side, on a background thread.
		internal void Accept(TcpClient tcp, string app_id)
		{
			_tcp = tcp;
			string refusal;
			try
			{
				_stream = tcp.GetStream();
				byte[] hail = ReadFrame();
				refusal = hail == null ? "connection closed" : DecodeString(hail) == app_id ? "" : "Wrong application identifier!";
				WriteFrame(EncodeString(refusal));
			}
			catch (Exception e) when (IsNetError(e)) { refusal = e.Message; }
			Open(refusal);
		}

		void Open(string refusal)
		{
			if (refusal != "")
			{
				Disconnect(refusal);
				return;
			}
			if (!SetStatus(NetConnectionStatus.Connected, "Connected"))
			{
				_tcp.Close();       // disconnected while the handshake ran
				return;
			}
			string reason = "connection closed";
			try
			{
				byte[] frame;
				while ((frame = ReadFrame()) != null)
					_peer.Enqueue(new NetIncomingMessage(NetIncomingMessageType.Data, frame, this));
			}
			catch (Exception e) when (IsNetError(e)) { reason = e.Message; }
			Disconnect(reason);
		}

		public void Disconnect(string bye)
		{
			SetStatus(NetConnectionStatus.Disconnected, bye);
			lock (_lock) _tcp?.Close();
		}

		// Dropped unless connected, as Lidgren drops a send on an unconnected peer.
		internal void Send(byte[] payload)
		{
			if (Status != NetConnectionStatus.Connected) return;
			try { WriteFrame(payload); }
			catch (Exception e) when (IsNetError(e)) { }   // the receiving side reports the disconnect
		}

		// A status only moves forward, and Disconnected is final; each change is queued as a StatusChanged message.
		bool SetStatus(NetConnectionStatus status, string reason)
		{
			lock (_lock)
			{
				if (Status == status || Status == NetConnectionStatus.Disconnected) return false;
				Status = status;
			}
			_peer.Track(this, status == NetConnectionStatus.Connected);
			_peer.Enqueue(NetIncomingMessage.Status(status, reason, this));
			return true;
		}

		void WriteFrame(byte[] payload)
		{
			var frame = new byte[4 + payload.Length];
			BinaryPrimitives.WriteInt32LittleEndian(frame, payload.Length);
			payload.CopyTo(frame, 4);
			lock (_lock) _stream.Write(frame);
		}

		// null when the other side closed the socket between frames.
		byte[] ReadFrame()
		{
			var header = new byte[4];
			if (_stream.ReadAtLeast(header, 4, throwOnEndOfStream: false) < 4) return null;
			var frame = new byte[BinaryPrimitives.ReadInt32LittleEndian(header)];
			_stream.ReadExactly(frame);
			return frame;
		}

		static byte[] EncodeString(string value)
		{
			var om = new NetOutgoingMessage();
			om.Write(value);
			return om.Data;
		}

		string DecodeString(byte[] data) => new NetIncomingMessage(NetIncomingMessageType.Data, data, this).ReadString();

		static bool IsNetError(Exception e) =>
			e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidOperationException;
	}
}
