/*
 * Serializes a revision log header into record 411. A prefix written by RevisionRecord comes
 * first, then fixed-width fields, two strings, a counted list of 2-byte values and an optional
 * counted list of 4-byte values.
 */
using System;
using Aspose.Cells.Revisions;

internal sealed class RevisionLogRecord2 : RecordBase
{
	internal RevisionLogRecord2(RevisionLog log)
	{
		int offset = 0;
		RevisionHeader header = log.chmi;
		syh = 411;
		// 64 bytes cover the fixed fields and prefixes; each character or 2-byte value adds 2, and
		// the optional list adds 4 per element.
		int size = 64 + header.chlo.Length * 2 + header.chls.Length * 2 + header.chlp.Length * 2;
		if (header.chlq != null)
		{
			size += header.chlq.Length * 4;
		}
		syg = new byte[size];
		RevisionRecord revisionRecord = new RevisionRecord(log);
		// WriteTo fills the start of syg and returns the offset where the header fields begin.
		offset = revisionRecord.WriteTo(syg);
		Array.Copy(header.chlk, 0, syg, offset, 16);
		offset += 16;
		syi(header.chlj, offset);
		offset += 8;
		Array.Copy(BitConverter.GetBytes(header.chln), 0, syg, offset, 2);
		offset += 2;
		Array.Copy(BitConverter.GetBytes(header.chlm), 0, syg, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(header.chll), 0, syg, offset, 4);
		offset += 4;
		offset = syi(header.chlo, offset);
		offset = syi(header.chls, offset);
		int length = header.chlp.Length;
		Array.Copy(BitConverter.GetBytes(length), 0, syg, offset, 4);
		offset += 4;
		for (int i = 0; i < length; i++)
		{
			Array.Copy(BitConverter.GetBytes(header.chlp[i]), 0, syg, offset, 2);
			offset += 2;
		}
		// A null chlq writes no count at all rather than a zero count.
		if (header.chlq == null)
		{
			return;
		}
		length = header.chlq.Length;
		Array.Copy(BitConverter.GetBytes(length), 0, syg, offset, 4);
		offset += 4;
		for (int j = 0; j < length; j++)
		{
			Array.Copy(BitConverter.GetBytes(header.chlq[j]), 0, syg, offset, 4);
			offset += 4;
		}
	}
}
