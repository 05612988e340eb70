/*
 * Serializes a defined-name revision into a binary record of type 415. The constructor first sums
 * the exact payload size, then allocates the buffer. It writes a shared revision header through
 * RevisionRecord, then two flag-and-presence blocks, then length-prefixed strings and byte blobs.
 * The write order has to match the sizing order field by field, or later fields land at the wrong
 * offsets or run past the buffer.
 */
using Aspose.Cells;
using Aspose.Cells.Revisions;
using System;

internal sealed class DefinedNameRevisionWriter : RecordBase {
	[FieldFlag]
	private Workbook workbook;

	[FieldFlag]
	private RevisionDefinedName definedName;

	internal DefinedNameRevisionWriter(RevisionDefinedName definedName, Workbook workbook) {
		this.workbook = workbook;
		this.definedName = definedName;
		BuildPayload();
		RecordType2 = 415;
	}

	private void BuildPayload() {
		// Fixed-width part of the payload; of these 37 bytes, the flag and index fields written
		// after the RevisionRecord header take 23.
		int size = 37;
		// chkp is sized with no null check, so it must be non-null: a 4-byte length prefix plus 2
		// bytes per UTF-16 char.
		size += 4 + definedName.chkp.Length * 2;
		// A null blob still reserves 8 bytes, which stay zero in the fresh array; the write pass
		// skips the same 8.
		if (definedName.chjt == null) {
			size += 8;
		} else {
			size += definedName.chjt.Length;
		}
		// Null strings also cost the 4-byte prefix, e.g. "AB" takes 4 + 2*2 = 8 bytes and null
		// takes 4.
		size += GetStringSize(definedName.chjz);
		size += GetStringSize(definedName.chkb);
		size += GetStringSize(definedName.chkd);
		size += GetStringSize(definedName.chks);
		size += GetStringSize(definedName.chjx);
		if (definedName.chjs == null) {
			size += 8;
		} else {
			size += definedName.chjs.Length;
		}
		size += GetStringSize(definedName.chka);
		size += GetStringSize(definedName.chkc);
		size += GetStringSize(definedName.chke);
		size += GetStringSize(definedName.chkt);
		size += GetStringSize(definedName.chjy);
		Payload = new byte[size];
		RevisionRecord record = new RevisionRecord(definedName);
		// WriteTo returns the offset just past the header, where the name-specific fields start.
		int offset = record.WriteTo(Payload);
		Array.Copy(BitConverter.GetBytes(definedName.chko), 0, Payload, offset, 2);
		offset += 2;
		// One byte: bit 0 from chkf, bit 1 from chkg.
		int flags = 0;
		if (definedName.chkf) {
			flags |= 1;
		}
		if (definedName.chkg) {
			flags |= 2;
		}
		Payload[offset] = (byte)flags;
		offset++;
		// Only the low byte of this two-byte field is set; the high byte stays zero.
		Payload[offset] = 9;
		offset += 2;
		// First word: bit 1 from chki, bits 2-7 from chky() truncated to a byte after the shift,
		// chla() from bit 8 up, and bit 0 set if any of the five strings below is non-empty.
		flags = 0;
		if (definedName.chki) {
			flags |= 2;
		}
		flags |= (byte)(definedName.chky() << 2);
		flags |= definedName.chla() << 8;
		// Presence mask: bit 0 from chkm, bits 1-5 mark which of chjz, chkb, chkd, chks, chjx is
		// non-empty.
		int presence = 0;
		if (definedName.chkm) {
			presence |= 1;
		}
		if (!string.IsNullOrEmpty(definedName.chjz)) {
			presence |= 2;
			flags |= 1;
		}
		if (!string.IsNullOrEmpty(definedName.chkb)) {
			presence |= 4;
			flags |= 1;
		}
		if (!string.IsNullOrEmpty(definedName.chkd)) {
			presence |= 8;
			flags |= 1;
		}
		if (!string.IsNullOrEmpty(definedName.chks)) {
			presence |= 0x10;
			flags |= 1;
		}
		if (!string.IsNullOrEmpty(definedName.chjx)) {
			presence |= 0x20;
			flags |= 1;
		}
		// Only the first two bytes of the int's BitConverter form are copied, which on a
		// little-endian host are its low 16 bits.
		Array.Copy(BitConverter.GetBytes(flags), 0, Payload, offset, 2);
		offset += 2;
		Array.Copy(BitConverter.GetBytes(presence), 0, Payload, offset, 2);
		offset += 2;
		// Two more bytes are left zero.
		offset += 2;
		// Second block repeats the same layout for chkj, chkz(), chlb(), chkn and the second
		// string set.
		flags = 0;
		if (definedName.chkj) {
			flags |= 2;
		}
		flags |= (byte)(definedName.chkz() << 2);
		flags |= definedName.chlb() << 8;
		presence = 0;
		if (definedName.chkn) {
			presence |= 1;
		}
		if (!string.IsNullOrEmpty(definedName.chka)) {
			presence |= 2;
			flags |= 1;
		}
		if (!string.IsNullOrEmpty(definedName.chkc)) {
			presence |= 4;
			flags |= 1;
		}
		if (definedName.chke != null && definedName.chke != string.Empty) {
			presence |= 8;
			flags |= 1;
		}
		if (!string.IsNullOrEmpty(definedName.chkt)) {
			presence |= 0x10;
			flags |= 1;
		}
		if (!string.IsNullOrEmpty(definedName.chjy)) {
			presence |= 0x20;
			flags |= 1;
		}
		Array.Copy(BitConverter.GetBytes(flags), 0, Payload, offset, 2);
		offset += 2;
		Array.Copy(BitConverter.GetBytes(presence), 0, Payload, offset, 2);
		offset += 2;
		// chky() is written again as a single byte in a 4-byte slot; the other three bytes stay
		// zero.
		Payload[offset] = definedName.chky();
		offset += 4;
		Payload[offset] = definedName.chkz();
		offset += 4;
		// Advance here must mirror the chkp term in the size sum.
		BinaryRecordCodec.WriteEmptyableString(Payload, offset, definedName.chkp);
		offset += 4 + definedName.chkp.Length * 2;
		if (definedName.chjt != null) {
			Array.Copy(definedName.chjt, 0, Payload, offset, definedName.chjt.Length);
			offset += definedName.chjt.Length;
		} else {
			offset += 8;
		}
		// Strings go out in the same order they were sized, each advancing by GetStringSize's
		// formula.
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chjz);
		offset += 4 + ((definedName.chjz != null) ? (definedName.chjz.Length * 2) : 0);
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chkb);
		offset += 4 + ((definedName.chkb != null) ? (definedName.chkb.Length * 2) : 0);
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chkd);
		offset += 4 + ((definedName.chkd != null) ? (definedName.chkd.Length * 2) : 0);
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chks);
		offset += 4 + ((definedName.chks != null) ? (definedName.chks.Length * 2) : 0);
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chjx);
		offset += 4 + ((definedName.chjx != null) ? (definedName.chjx.Length * 2) : 0);
		if (definedName.chjs != null) {
			Array.Copy(definedName.chjs, 0, Payload, offset, definedName.chjs.Length);
			offset += definedName.chjs.Length;
		} else {
			offset += 8;
		}
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chka);
		offset += 4 + ((definedName.chka != null) ? (definedName.chka.Length * 2) : 0);
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chkc);
		offset += 4 + ((definedName.chkc != null) ? (definedName.chkc.Length * 2) : 0);
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chke);
		offset += 4 + ((definedName.chke != null) ? (definedName.chke.Length * 2) : 0);
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chkt);
		offset += 4 + ((definedName.chkt != null) ? (definedName.chkt.Length * 2) : 0);
		BinaryRecordCodec.WriteNullableString(Payload, offset, definedName.chjy);
		offset += 4 + ((definedName.chjy != null) ? (definedName.chjy.Length * 2) : 0);
	}

	/// <summary>
	/// Bytes a nullable string occupies: 4-byte prefix plus 2 per char, with null counted as zero
	/// chars.
	/// </summary>
	private int GetStringSize(string value) {
		return 4 + ((value != null) ? (value.Length * 2) : 0);
	}
}
