/*
 * Lays out a string cell record as an optional index, an int value, then the text, with type 6
 * when there is an index and 17 without. It also writes a fixed-size header for the same two
 * layouts directly to a stream.
 */
using System.IO;

internal sealed class StringCellRecord : RecordBase {
	internal StringCellRecord(bool hasIndex, int index, int value, string text) {
		int size = (hasIndex ? 4 : 0) + 4 + 4 + (text == null ? 0 : text.Length * 2);
		Data = new byte[size];
		RecordType = hasIndex ? 6 : 17;
		int offset = 0;
		if (hasIndex) {
			offset += ValueConverter.WriteInt32(Data, offset, index);
		}
		offset += ValueConverter.WriteInt32(Data, offset, value);
		BinaryRecordCodec.WriteEmptyableString(Data, offset, text);
	}

	internal static void WriteHeader(Stream stream, bool hasIndex, int index, int first, int second) {
		// Header bytes 0 and 1 are fixed and the ints follow from offset 2, so 14 bytes are
		// written with an index and 10 without.
		int offset = 2;
		byte[] header;
		if (hasIndex) {
			header = new byte[14];
			header[0] = 7;
			header[1] = 12;
			offset += ValueConverter.WriteInt32(header, offset, index);
		} else {
			header = new byte[10];
			header[0] = 18;
			header[1] = 8;
		}
		offset += ValueConverter.WriteInt32(header, offset, first);
		offset += ValueConverter.WriteInt32(header, offset, second);
		stream.Write(header, 0, offset);
	}
}
