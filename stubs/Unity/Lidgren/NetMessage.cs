// Stand-in for Lidgren.Network's NetOutgoingMessage and NetIncomingMessage (library not available):
// byte, bool (one byte), little-endian int32, length-prefixed UTF-8 string and raw bytes.
using System.IO;
using System.Text;

namespace Lidgren.Network
{
	public class NetOutgoingMessage
	{
		readonly MemoryStream _stream = new MemoryStream();
		readonly BinaryWriter _writer;

		internal NetOutgoingMessage() => _writer = new BinaryWriter(_stream, Encoding.UTF8);

		public void Write(byte value) => _writer.Write(value);
		public void Write(bool value) => _writer.Write(value);
		public void Write(int value) => _writer.Write(value);
		public void Write(string value) => _writer.Write(value ?? string.Empty);
		public void Write(byte[] value) => _writer.Write(value);

		internal byte[] Data => _stream.ToArray();
	}

	public class NetIncomingMessage
	{
		readonly BinaryReader _reader;

		public NetIncomingMessageType MessageType { get; }
		public NetConnection SenderConnection { get; }
		public int LengthBytes { get; }

		internal NetIncomingMessage(NetIncomingMessageType type, byte[] data, NetConnection sender)
		{
			MessageType = type;
			SenderConnection = sender;
			LengthBytes = data.Length;
			_reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8);
		}

		internal static NetIncomingMessage Status(NetConnectionStatus status, string reason, NetConnection sender)
		{
			var om = new NetOutgoingMessage();
			om.Write((byte)status);
			om.Write(reason);
			return new NetIncomingMessage(NetIncomingMessageType.StatusChanged, om.Data, sender);
		}

		public byte ReadByte() => _reader.ReadByte();
		public bool ReadBoolean() => _reader.ReadBoolean();
		public int ReadInt32() => _reader.ReadInt32();
		public string ReadString() => _reader.ReadString();

		// Reading past the end throws, as in Lidgren: a short read would hand garbage to the struct marshaller.
		public byte[] ReadBytes(int count)
		{
			byte[] bytes = _reader.ReadBytes(count);
			if (bytes.Length < count) throw new EndOfStreamException("ReadBytes past the end of the message");
			return bytes;
		}
	}
}
