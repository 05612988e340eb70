/*
 * Collects one named stream in memory and later emits it to another BinaryPropertyWriter. The
 * constructor encodes the name, points the inherited writer at a MemoryStream and writes the
 * header at once, so the buffered data always begins with it. WriteStreamRecords then sends, in
 * this order, a begin record carrying the name, a record with the byte length, the raw bytes and
 * an end record.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class OleStreamWriter : BinaryPropertyWriter
{
	private MemoryStream buffer;

	private byte[] streamName;

	internal OleStreamWriter(string name)
	{
		streamName = AsciiEncoder.ToBytes(name);
		buffer = new MemoryStream();
		writer = new BinaryWriter(buffer);
		WriteStreamHeader();
	}

	private void WriteStreamHeader()
	{
		HeaderWriter headerWriter = new HeaderWriter();
		headerWriter.WriteHeader(this);
	}

	internal byte[] GetStreamName()
	{
		return streamName;
	}

	internal void WriteStreamRecords(BinaryPropertyWriter target)
	{
		// ToArray snapshots what has been written so far; later writes are not included.
		byte[] data = buffer.ToArray();
		DeferredItems startItems = new DeferredItems(CommandKind.BeginStream, new List<CommandArgument>());
		startItems.AddItem(new CommandArgument(ArgumentKind.StreamName, streamName));
		startItems.ApplyTo(target);
		DeferredItems lengthItems = new DeferredItems(CommandKind.StreamData, new List<CommandArgument>());
		lengthItems.AddItem(new CommandArgument(ArgumentKind.StreamDataLength, data.Length));
		lengthItems.ApplyTo(target);
		DataBlock2 block = new DataBlock2(data);
		block.botm(target);
		DeferredItems endItems = new DeferredItems(CommandKind.EndStream, null);
		endItems.ApplyTo(target);
	}
}
