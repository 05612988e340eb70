/*
 * Holds the five fields of a bitmap file header and moves them through BinaryReader and
 * BinaryWriter in one fixed order of widths: 2, 4, 2, 2 and 4 bytes, 14 in all, little-endian as
 * those classes use. Read and Write share that order, so writing back a header just read
 * reproduces its bytes. Each field has a getter and setter method pair.
 */
using System.IO;

internal sealed class BitmapFileHeader {
	private uint fileSize;
	private ushort reserved1;
	private ushort reserved2;
	private uint dataOffset;
	private ushort fileType = 19778;

	internal BitmapFileHeader() {
	}

	internal void Read(BinaryReader reader) {
		fileType = reader.ReadUInt16();
		fileSize = reader.ReadUInt32();
		reserved1 = reader.ReadUInt16();
		reserved2 = reader.ReadUInt16();
		dataOffset = reader.ReadUInt32();
	}

	internal void Write(BinaryWriter writer) {
		writer.Write(fileType);
		writer.Write(fileSize);
		writer.Write(reserved1);
		writer.Write(reserved2);
		writer.Write(dataOffset);
	}

	internal ushort FileType() {
		return fileType;
	}

	internal void FileType(ushort value) {
		fileType = value;
	}

	internal uint FileSize() {
		return fileSize;
	}

	internal void FileSize(uint value) {
		fileSize = value;
	}

	internal ushort Reserved1() {
		return reserved1;
	}

	internal void Reserved1(ushort value) {
		reserved1 = value;
	}

	internal ushort Reserved2() {
		return reserved2;
	}

	internal void Reserved2(ushort value) {
		reserved2 = value;
	}

	internal uint DataOffset() {
		return dataOffset;
	}

	internal void DataOffset(uint value) {
		dataOffset = value;
	}
}
