// Stand-in for Lidgren.Network's NetPeer, NetClient and NetServer (library not available): TCP on loopback instead of UDP.
// Each frame is an int32 length and its bytes. A connection opens with one frame each way: the client's app identifier,
// then the server's refusal reason ("" when accepted). Messages arrive on background threads and wait in a queue
// that ReadMessage empties, one message per call. A client's frames run faster than real time, so while its connect
// or sends owe answers, a read waits for them (at most ANSWER_WAIT_MS of real time after the last one).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
	public abstract class NetPeer
	{
		const int ANSWER_WAIT_MS = 1000;

		readonly Queue<NetIncomingMessage> _incoming = new Queue<NetIncomingMessage>();
		readonly List<NetConnection> _connections = new List<NetConnection>();
		bool _started;
		int _owed;
		long _owed_until;

		public NetPeerConfiguration Configuration { get; }

		protected NetPeer(NetPeerConfiguration config) => Configuration = config;

		public virtual void Start() => _started = true;

		public NetOutgoingMessage CreateMessage() => new NetOutgoingMessage();

		public NetIncomingMessage ReadMessage()
		{
			lock (_incoming)
			{
				long left;
				while (_incoming.Count == 0 && _owed > 0 && (left = _owed_until - Environment.TickCount64) > 0)
					Monitor.Wait(_incoming, (int)left);
				if (_incoming.Count == 0) _owed = 0;     // nothing came in time: no longer waited for
				return _incoming.Count > 0 ? _incoming.Dequeue() : null;
			}
		}

		// Nothing is pooled: a read message is left to the garbage collector.
		public void Recycle(NetIncomingMessage msg) { }

		// Sends are written to the socket at once: nothing waits in a queue.
		public void FlushSendQueue() { }

		public List<NetConnection> Connections
		{
			get { lock (_connections) return new List<NetConnection>(_connections); }
		}

		public virtual void Shutdown(string bye)
		{
			foreach (var connection in Connections) connection.Disconnect(bye);
		}

		internal void CheckStarted()
		{
			if (!_started) throw new InvalidOperationException("Must call Start() first");
		}

		internal void Enqueue(NetIncomingMessage msg)
		{
			lock (_incoming)
			{
				_incoming.Enqueue(msg);
				if (_owed > 0) _owed--;
				Monitor.Pulse(_incoming);
			}
		}

		// Client side: a connect or a send now owes an answer.
		internal void Owe()
		{
			lock (_incoming)
			{
				_owed++;
				_owed_until = Environment.TickCount64 + ANSWER_WAIT_MS;
			}
		}

		internal void Track(NetConnection connection, bool open)
		{
			lock (_connections)
			{
				if (open) _connections.Add(connection);
				else _connections.Remove(connection);
			}
		}

		internal static void RunInBackground(ThreadStart work) => new Thread(work) { IsBackground = true }.Start();
	}

	public class NetClient : NetPeer
	{
		NetConnection _server_connection;

		public NetClient(NetPeerConfiguration config) : base(config) { }

		// Returns at once; the outcome arrives later as a StatusChanged message (Connected, or Disconnected with the reason).
		public NetConnection Connect(string host, int port)
		{
			CheckStarted();
			var connection = new NetConnection(this);
			_server_connection = connection;
			Owe();
			RunInBackground(() => connection.ConnectTo(host, port, Configuration.AppIdentifier));
			return connection;
		}

		public void SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method)
		{
			if (_server_connection?.Status == NetConnectionStatus.Connected) Owe();
			_server_connection?.Send(msg.Data);
		}

		public void Disconnect(string bye) => _server_connection?.Disconnect(bye);

		public override void Shutdown(string bye) => Disconnect(bye);
	}

	public class NetServer : NetPeer
	{
		TcpListener _listener;

		public NetServer(NetPeerConfiguration config) : base(config) { }

		public override void Start()
		{
			base.Start();
			_listener = new TcpListener(IPAddress.Loopback, Configuration.Port);
			_listener.Start();
			RunInBackground(AcceptLoop);
		}

		void AcceptLoop()
		{
			while (true)
			{
				TcpClient tcp;
				try { tcp = _listener.AcceptTcpClient(); }
				catch (SocketException) { return; }     // listener stopped
				catch (ObjectDisposedException) { return; }
				var connection = new NetConnection(this);
				RunInBackground(() => connection.Accept(tcp, Configuration.AppIdentifier));
			}
		}

		public void SendMessage(NetOutgoingMessage msg, NetConnection recipient, NetDeliveryMethod method) => recipient.Send(msg.Data);

		public override void Shutdown(string bye)
		{
			_listener?.Stop();
			base.Shutdown(bye);
		}
	}
}
