/*
 * Binary record made of a 16-bit length, a version byte, version + 1 16-bit offsets, then
 * PageRecord entries until the length is used up.
 */
using System.Collections.Generic;
using System.IO;
internal sealed class RowCounter : BinaryRecord10
{
    private short version;
    private List<short> offsets = new List<short>();
    private List<PageRecord> entries = new List<PageRecord>();
    public RowCounter() { }
	internal short GetVersion() => this.version;
	internal void SetVersion(short i) => version = i;
	internal List<short> GetOffsets() => this.offsets;
	internal void SetOffsets(List<short> subIdTable) => offsets = subIdTable;
	internal List<PageRecord> GetEntries() => this.entries;
	internal void SetEntries(List<PageRecord> markerSeqTable) => entries = markerSeqTable;

	/// <summary>
	/// Counts the 2-byte length, the version byte, 2 bytes per offset and 20 per entry.
	/// </summary>
	private int GetSize() => 3 + this.GetOffsets().Count * 2 + this.GetEntries().Count * 20;

	protected override void ReadContent(BinaryReader r) {
		this.GetOffsets().Clear();
		this.GetEntries().Clear();
		int num = BinaryHelper.ReadUInt16(r);
		// The stored length is GetSize minus 1. For 1 offset and 1 entry, GetSize is 25, so 24 is
		// stored and the end is 23 bytes after the length field: 1 + 2 + 20.
		long num2 = r.BaseStream.Position + (long)num - 1L;
		this.SetVersion(BinaryHelper.ReadUInt8(r));
		// Version 0 still reads one offset; the loop runs version + 1 times.
		for (int i = 0; i <= (int)this.GetVersion(); i++) {
			this.GetOffsets().Add(r.ReadInt16());
		}
		// Entries are read until the position reaches the end computed from the length.
		while (num2 > r.BaseStream.Position) {
			PageRecord record = new PageRecord();
			record.ReadFrom(r);
			this.GetEntries().Add(record);
		}
	}

	protected override void WriteContent(BinaryWriter w) {
		BinaryHelper.WriteInt16(w, this.GetSize() - 1);
		BinaryHelper.WriteByte(w, this.GetVersion());
		foreach (short value in this.GetOffsets()) {
			w.Write(value);
		}
		foreach (PageRecord record in this.GetEntries()) {
			record.WriteTo(w);
		}
	}
}
