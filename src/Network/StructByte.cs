using System.Runtime.InteropServices;

// Copies a net_common struct to and from the bytes of a packet (its marshalled layout).
public static class StructByte
{
	public static T ByteToStruct<T>(this byte[] bytes) where T : struct
	{
		GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
		try {
			return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
		}
		finally {
			handle.Free();
		}
	}

	public static byte[] StructToByte<T>(this T value) where T : struct
	{
		byte[] bytes = new byte[Marshal.SizeOf(typeof(T))];
		GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
		try {
			Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
		}
		finally {
			handle.Free();
		}
		return bytes;
	}
}
