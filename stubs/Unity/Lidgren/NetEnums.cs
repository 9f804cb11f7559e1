// Stand-in for Lidgren.Network's enums (library not available): the values the game's clients read and pass.
namespace Lidgren.Network
{
	public enum NetIncomingMessageType
	{
		StatusChanged,
		Data,
		VerboseDebugMessage,
		DebugMessage,
		WarningMessage,
		ErrorMessage,
	}

	public enum NetConnectionStatus
	{
		None,
		Connected,
		Disconnected,
	}

	// Every frame goes over one TCP stream, so every delivery is reliable and ordered.
	public enum NetDeliveryMethod
	{
		ReliableOrdered,
	}

	public class NetPeerConfiguration
	{
		public string AppIdentifier { get; }
		public int Port { get; set; }

		public NetPeerConfiguration(string appIdentifier) => AppIdentifier = appIdentifier;
	}
}
