/*
 * Loads three embedded resources from the executing assembly into byte arrays and caches them in
 * static fields. Each field has its own lock object and uses a double-checked null test, so each
 * resource is read at most once even with concurrent callers. The resources are independent, so
 * the getters can be called in any order. Only the headered payload is transformed: its 8-byte
 * prefix is kept, the rest is decompressed, and the combined bytes are then sliced.
 */
using System.IO;
using System.Reflection;
using System.Threading;

internal static class EmbeddedResources
{
	/// <summary>
	/// Written once, under its own lock; null means the resource has not been loaded yet.
	/// </summary>
	private static byte[] headeredPayload;
	private static byte[] payloadData;
	private static byte[] auxiliaryData;
	private static object headeredPayloadLock = new object();
	private static object payloadDataLock = new object();
	private static object auxiliaryDataLock = new object();
	/// <summary>
	/// Builds a buffer of the 8 raw prefix bytes followed by the decompressed body, then returns a
	/// slice starting at offset 38 of that buffer. For example, a 100-byte decompressed body gives
	/// a 108-byte buffer, and the slice is 66 bytes long, covering offsets 38 to 103.
	/// </summary>
	public static byte[] GetHeaderedPayload()
	{
		// This unlocked check is the fast path once the field is filled; the second check under
		// the lock stops a second thread from loading again after waiting.
		if (headeredPayload == null)
		{
			object obj = headeredPayloadLock;
			bool lockTaken = false;
			try
			{
				// The ref flag makes the finally block release the lock only if it was actually
				// taken.
				Monitor.Enter(obj, ref lockTaken);
				if (headeredPayload == null)
				{
					using Stream stream = Environment2.OpenResource("common.data.aifc.fcinfo", "DraneZo", Assembly.GetExecutingAssembly());
					using MemoryStream memoryStream = new MemoryStream();
					using BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
					byte[] array = new byte[8];
					stream.Read(array, 0, 8);
					binaryWriter.Write(array);
					// stream.Length - 8 is the count of bytes left after the prefix, which is the
					// compressed part.
					byte[] value = CompressionHelper2.Decompress(UtilityHelpers.PeekBytes(stream, (int)(stream.Length - 8)), 0, (CompressionAlgorithm)1);
					binaryWriter.Write(value);
					binaryWriter.BaseStream.Position = 38L;
					// Length - 42 is the 38 bytes skipped at the front plus 4 bytes dropped from
					// the end.
					headeredPayload = UtilityHelpers.PeekBytes(memoryStream, (int)(memoryStream.Length - 42));
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}
		return headeredPayload;
	}
	public static byte[] GetPayloadData()
	{
		if (payloadData == null)
		{
			object obj = payloadDataLock;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(obj, ref lockTaken);
				if (payloadData == null)
				{
					using Stream stream = Environment2.OpenResource("common.data.aifc.fcids", "DraneZo", Assembly.GetExecutingAssembly());
					// This resource is returned whole, with no header or decompression step.
					payloadData = UtilityHelpers.ReadAllBytes(stream);
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}
		return payloadData;
	}
	public static byte[] GetAuxiliaryData()
	{
		if (auxiliaryData == null)
		{
			object obj = auxiliaryDataLock;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(obj, ref lockTaken);
				if (auxiliaryData == null)
				{
					using Stream stream = Environment2.OpenResource("common.data.aifc.fcvl", "DraneZo", Assembly.GetExecutingAssembly());
					// This resource is loaded the same way as the payload data.
					auxiliaryData = UtilityHelpers.ReadAllBytes(stream);
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}
		return auxiliaryData;
	}
}
