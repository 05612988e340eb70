/*
 * Serializes a workbook's revision logs into a binary stream of records. WriteAll is the only
 * entry point. It binds the output writer, allocates the shared scratch buffer, writes three
 * header records from the log collection, then one group of records per log, then a closing
 * four-byte record. WriteLog sends each revision to a writer chosen by its Type, and the move and
 * insert/delete writers also emit their nested change and format revisions. Each record opens with
 * two tag bytes and a length field at offset 2. Several writers reuse the one scratch buffer, so
 * each flushes it before calling another writer that refills it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Revisions;
using Aspose.Cells.Rendering;

/// <summary>
/// Holds the workbook and its log collection from construction. The writer and the scratch buffer
/// are only assigned by WriteAll, so no other method can run before it.
/// </summary>
internal sealed class RevisionWriter2
{
	/// <summary>
	/// Read only by WriteFont, which passes its Worksheets when resolving a font color index.
	/// </summary>
	[FieldFlag]
	private Aspose.Cells.Workbook workbook;

	/// <summary>
	/// Taken from c.Worksheets.cjee in the constructor; supplies every stream header field and the
	/// logs that WriteAll iterates.
	/// </summary>
	[FieldFlag]
	private Aspose.Cells.Revisions.RevisionLogCollection revisionLogs;

	[FieldFlag]
	private BinaryStreamWriter writer;

	/// <summary>
	/// Built from the save options and used only for string cell values in WriteValue.
	/// </summary>
	private FormulaEncoder formulaEncoder;

	/// <summary>
	/// Shared scratch array for the variable-length records. It is filled from offset 0 each time,
	/// so a record must be flushed before another writer reuses it. WriteValue can replace the
	/// reference.
	/// </summary>
	private byte[] buffer = null;

	internal RevisionWriter2(Aspose.Cells.Workbook c, Aspose.Cells.SaveOptions e)
	{
		this.workbook = c;
		this.revisionLogs = c.Worksheets.cjee;
		this.formulaEncoder = new FormulaEncoder(e);
	}

	internal void WriteAll(BinaryStreamWriter c)
	{
		this.writer = c;
		// A fresh 8228-byte array per call; WriteCellMove, WriteInsertDelete, WriteCellChange and
		// their helpers build records in it.
		this.buffer = new byte[8228];
		this.WriteStreamHeader();
		this.WriteFileLock();
		this.WriteUserExclusive();
		for (int i = 0; i < this.revisionLogs.Count; i++)
		{
			Aspose.Cells.Revisions.RevisionLog log = this.revisionLogs[i];
			this.WriteLog(log);
		}
		// Closing record: tag bytes with a zero length and no body.
		c.WriteBytes(new byte[4]
		{
			10,
			0,
			0,
			0
		});
		c.Flush();
	}

	private void WriteStreamHeader()
	{
		// Fixed 54-byte record whose length byte 50 is 54 minus the four header bytes. The offsets
		// below add up to exactly 54.
		byte[] array = new byte[54];
		int num = 0;
		array[num] = 150;
		array[num + 1] = 1;
		array[num + 2] = 50;
		num += 4;
		// chmv takes two bytes, but the offset advances by four, leaving two zero bytes.
		Array.Copy(BitConverter.GetBytes(this.revisionLogs.chmv), 0, array, num, 2);
		num += 4;
		// Flag word: chmr=1, chml=2, chmn=4, chms=8, chmm=16. For example, chmr and chmn alone
		// give 5.
		short num2 = 0;
		if (this.revisionLogs.chmr)
		{
			num2 |= 1;
		}
		if (this.revisionLogs.chml)
		{
			num2 |= 2;
		}
		if (this.revisionLogs.chmn)
		{
			num2 |= 4;
		}
		if (this.revisionLogs.chms)
		{
			num2 |= 8;
		}
		if (this.revisionLogs.chmm)
		{
			num2 |= 16;
		}
		Array.Copy(BitConverter.GetBytes(num2), 0, array, num, 2);
		num += 2;
		Array.Copy(this.revisionLogs.chmw, 0, array, num, 16);
		num += 16;
		// When chmx is null, chmw fills both 16-byte slots.
		Array.Copy((this.revisionLogs.chmx == null) ? this.revisionLogs.chmw : this.revisionLogs.chmx, 0, array, num, 16);
		num += 16;
		Array.Copy(BitConverter.GetBytes(this.revisionLogs.chmt), 0, array, num, 4);
		num += 4;
		Array.Copy(BitConverter.GetBytes(this.revisionLogs.chmu), 0, array, num, 4);
		num += 4;
		// Second flag word. Bit 1 is set when chmn is false, the inverse of bit 4 in the first
		// word, and chmq gives bit 2.
		num2 = 0;
		if (!this.revisionLogs.chmn)
		{
			num2 |= 1;
		}
		if (this.revisionLogs.chmq)
		{
			num2 |= 2;
		}
		Array.Copy(BitConverter.GetBytes(num2), 0, array, num, 2);
		num += 2;
		Array.Copy(BitConverter.GetBytes(this.revisionLogs.chmp), 0, array, num, 2);
		num += 2;
		this.writer.WriteBytesRange(array, 0, num);
	}

	private void WriteFileLock()
	{
		// The full 166 bytes are always written. The text is capped at 52 characters and a null
		// text leaves its area zero.
		byte[] array = new byte[166];
		int num = 0;
		array[num] = 149;
		array[num + 1] = 1;
		array[num + 2] = 162;
		num += 4;
		// chna takes two bytes, then two zero bytes follow before the string starts at offset 8.
		Array.Copy(BitConverter.GetBytes(this.revisionLogs.chna), 0, array, num, 2);
		num += 4;
		string text = this.revisionLogs.chnb;
		if (text != null && text.Length > 52)
		{
			text = text.Substring(0, 52);
		}
		if (text != null)
		{
			byte[] bytes = StringCodec.acha(text);
			StringCodec.acgy(array, num, bytes, text);
		}
		this.writer.WriteBytesRange(array, 0, 166);
	}

	private void WriteUserExclusive()
	{
		// Same 166-byte size and tag layout as the file-lock record, always written in full.
		byte[] array = new byte[166];
		int num = 0;
		array[num] = 148;
		array[num + 1] = 1;
		array[num + 2] = 162;
		num += 4;
		if (this.revisionLogs.chnc)
		{
			array[num] = 1;
		}
		num += 4;
		// Both branches fill eight bytes, so the text always starts at offset 16. A stored nonzero
		// chnd is copied raw. Otherwise the current local time is written as year (2 bytes),
		// month, day, hour, minute, second and a zero byte.
		if (this.revisionLogs.chnd != 0L)
		{
			Array.Copy(BitConverter.GetBytes(this.revisionLogs.chnd), 0, array, num, 8);
			num += 8;
		}
		else
		{
			DateTime now = DateTime.Now;
			ValueConverter.WriteInt16(array, num, (short)now.Year);
			num += 2;
			array[num++] = (byte)now.Month;
			array[num++] = (byte)now.Day;
			array[num++] = (byte)now.Hour;
			array[num++] = (byte)now.Minute;
			array[num++] = (byte)now.Second;
			array[num++] = 0;
		}
		string text = this.revisionLogs.chne;
		// The cap here is 54 characters, not the 52 used by WriteFileLock.
		if (text != null && text.Length > 54)
		{
			text = text.Substring(0, 54);
		}
		if (text != null)
		{
			byte[] bytes = StringCodec.acha(text);
			StringCodec.acgy(array, num, bytes, text);
		}
		this.writer.WriteBytesRange(array, 0, 166);
	}

	private void WriteLog(Aspose.Cells.Revisions.RevisionLog c)
	{
		// The header and sheet-id records always precede the revisions, which follow in list
		// order.
		this.WriteLogHeader(c);
		this.WriteSheetIds(c);
		for (int i = 0; i < c.chmj.Count; i++)
		{
			Aspose.Cells.Revisions.Revision revision = c.chmj[i];
			// A revision whose Type matches no case, Undo among them, writes nothing here.
			switch (revision.Type)
			{
			case Aspose.Cells.Revisions.RevisionType.Comment:
				this.WriteComment((Aspose.Cells.Revisions.RevisionCellComment)revision);
				break;
			case Aspose.Cells.Revisions.RevisionType.MoveCells:
				this.WriteCellMove((Aspose.Cells.Revisions.RevisionCellMove)revision);
				break;
			case Aspose.Cells.Revisions.RevisionType.ChangeCells:
			{
				Aspose.Cells.Revisions.RevisionCellChange c2 = (Aspose.Cells.Revisions.RevisionCellChange)revision;
				this.WriteCellChange(c2);
				break;
			}
			case Aspose.Cells.Revisions.RevisionType.Format:
			{
				Aspose.Cells.Revisions.RevisionFormat c3 = (Aspose.Cells.Revisions.RevisionFormat)revision;
				this.WriteFormat(c3);
				break;
			}
			case Aspose.Cells.Revisions.RevisionType.InsertDelete:
			{
				Aspose.Cells.Revisions.RevisionInsertDelete c4 = (Aspose.Cells.Revisions.RevisionInsertDelete)revision;
				this.WriteInsertDelete(c4);
				break;
			}
			case Aspose.Cells.Revisions.RevisionType.CustomView:
			{
				Aspose.Cells.Revisions.RevisionCustomView c5 = (Aspose.Cells.Revisions.RevisionCustomView)revision;
				this.WriteCustomView(c5);
				break;
			}
			case Aspose.Cells.Revisions.RevisionType.InsertSheet:
			{
				Aspose.Cells.Revisions.RevisionInsertSheet c6 = (Aspose.Cells.Revisions.RevisionInsertSheet)revision;
				this.WriteInsertSheet(c6);
				break;
			}
			case Aspose.Cells.Revisions.RevisionType.RenameSheet:
				this.WriteRenameSheet((Aspose.Cells.Revisions.RevisionRenameSheet)revision);
				break;
			case Aspose.Cells.Revisions.RevisionType.DefinedName:
				this.WriteDefinedName((Aspose.Cells.Revisions.RevisionDefinedName)revision);
				break;
			case Aspose.Cells.Revisions.RevisionType.AutoFormat:
				this.WriteAutoFormat((Aspose.Cells.Revisions.RevisionAutoFormat)revision);
				break;
			case Aspose.Cells.Revisions.RevisionType.QueryTable:
				this.WriteQueryTable((Aspose.Cells.Revisions.RevisionQueryTable)revision);
				break;
			}
		}
	}

	private void WriteCellMove(Aspose.Cells.Revisions.RevisionCellMove c)
	{
		// Opening marker with zero length. The closing marker at the end of this method is written
		// whether or not there are nested revisions.
		this.writer.WriteBytes(new byte[4]
		{
			78,
			1,
			0,
			0
		});
		// Body order: RevisionRecord fields, source area chjd, destination area chje, two-byte
		// chjg, a four-byte count, then one cell revision entry per Undo child.
		RevisionRecord record = new RevisionRecord(c);
		int num = 0;
		this.buffer[num] = 64;
		this.buffer[num + 1] = 1;
		num += 4;
		num = record.WriteAt(this.buffer, num);
		WriteArea(c.chjd, this.buffer, num);
		num += 8;
		WriteArea(c.chje, this.buffer, num);
		num += 8;
		Array.Copy(BitConverter.GetBytes(c.chjg), 0, this.buffer, num, 2);
		num += 2;
		// Only children typed Undo go into this record's body. ChangeCells and Format children
		// become separate records after it, and other types are dropped.
		List<CellRevision> list = new List<CellRevision>();
		if (c.chji != null)
		{
			foreach (Aspose.Cells.Revisions.Revision item in c.chji)
			{
				if (item.Type == Aspose.Cells.Revisions.RevisionType.Undo)
				{
					list.Add((CellRevision)item);
				}
			}
		}
		Array.Copy(BitConverter.GetBytes(list.Count), 0, this.buffer, num, 4);
		num += 4;
		foreach (CellRevision item2 in list)
		{
			num = this.WriteCellRevision(item2, num);
		}
		// The length is known only after the variable entries, so it is patched into offset 2 as
		// the body size excluding the four header bytes.
		Array.Copy(BitConverter.GetBytes(num - 4), 0, this.buffer, 2, 2);
		// This flush must come before the nested writes, because WriteCellChange rebuilds its
		// record in the same buffer from offset 0.
		this.writer.WriteBytesRange(this.buffer, 0, num);
		if (c.chji != null)
		{
			foreach (Aspose.Cells.Revisions.Revision item3 in c.chji)
			{
				switch (item3.Type)
				{
				case Aspose.Cells.Revisions.RevisionType.ChangeCells:
					this.WriteCellChange((Aspose.Cells.Revisions.RevisionCellChange)item3);
					break;
				case Aspose.Cells.Revisions.RevisionType.Format:
					this.WriteFormat((Aspose.Cells.Revisions.RevisionFormat)item3);
					break;
				}
			}
		}
		this.writer.WriteBytes(new byte[4]
		{
			79,
			1,
			0,
			0
		});
	}

	private void WriteInsertDelete(Aspose.Cells.Revisions.RevisionInsertDelete c)
	{
		// Unlike a cell move, the bracket markers appear only when chma has at least one child, so
		// an empty or null chma gives a bare record.
		if (c.chma != null && c.chma.Count != 0)
		{
			this.writer.WriteBytes(new byte[4]
			{
				80,
				1,
				0,
				0
			});
		}
		RevisionRecord record = new RevisionRecord(c, true);
		int num = 0;
		this.buffer[num] = 55;
		this.buffer[num + 1] = 1;
		num += 4;
		num = record.WriteAt(this.buffer, num);
		// chlw becomes 1 or 0, followed by a zero pad byte.
		this.buffer[num] = ((c.chlw != false) ? ((byte)1) : ((byte)0));
		this.buffer[num + 1] = 0;
		num += 2;
		WriteArea(c.chly, this.buffer, num);
		num += 8;
		List<CellRevision> list = null;
		if (c.chma != null)
		{
			list = new List<CellRevision>();
			foreach (Aspose.Cells.Revisions.Revision item in c.chma)
			{
				if (item.Type == Aspose.Cells.Revisions.RevisionType.Undo)
				{
					list.Add((CellRevision)item);
				}
			}
		}
		// A null chma still writes a count of zero, which keeps the four-byte slot present.
		Array.Copy(BitConverter.GetBytes((list == null) ? 0 : list.Count), 0, this.buffer, num, 4);
		num += 4;
		if (list != null)
		{
			foreach (CellRevision item2 in list)
			{
				num = this.WriteCellRevision(item2, num);
			}
		}
		Array.Copy(BitConverter.GetBytes(num - 4), 0, this.buffer, 2, 2);
		// Flushed before the nested writers reuse the buffer, as in WriteCellMove.
		this.writer.WriteBytesRange(this.buffer, 0, num);
		if (c.chma != null)
		{
			foreach (Aspose.Cells.Revisions.Revision item3 in c.chma)
			{
				switch (item3.Type)
				{
				case Aspose.Cells.Revisions.RevisionType.ChangeCells:
					this.WriteCellChange((Aspose.Cells.Revisions.RevisionCellChange)item3);
					break;
				case Aspose.Cells.Revisions.RevisionType.Format:
					this.WriteFormat((Aspose.Cells.Revisions.RevisionFormat)item3);
					break;
				}
			}
		}
		if (c.chma != null && c.chma.Count != 0)
		{
			this.writer.WriteBytes(new byte[4]
			{
				81,
				1,
				0,
				0
			});
		}
	}

	/// <summary>
	/// Appends one cell revision entry at offset e in the shared buffer and returns the offset just
	/// past it. It starts with four zero bytes, the two-byte Id, the Flags byte and a byte of mark
	/// (1) and hidden (2) bits.
	/// </summary>
	private int WriteCellRevision(CellRevision c, int e)
	{
		this.buffer[e] = 0;
		this.buffer[e + 1] = 0;
		this.buffer[e + 2] = 0;
		this.buffer[e + 3] = 0;
		e += 4;
		Array.Copy(BitConverter.GetBytes(c.Id), 0, this.buffer, e, 2);
		e += 2;
		this.buffer[e] = c.Flags;
		e++;
		int num = 0;
		if (c.IsMarked)
		{
			num |= 1;
		}
		if (c.IsHidden)
		{
			num |= 2;
		}
		this.buffer[e] = (byte)num;
		e++;
		// A Flags value of exactly 24 adds five more bytes before the area slot.
		if (c.Flags == 24)
		{
			e += 5;
		}
		// Only the low five bits choose the area form. For example, Flags 58 gives 58 & 31 = 26
		// and writes only start row and column. Values 5 or 27 write the full area. Any other
		// value writes nothing, but the eight-byte slot is still skipped.
		switch (c.Flags & 0x1F)
		{
		case 4:
		case 26:
			Array.Copy(BitConverter.GetBytes(c.Area.StartRow), 0, this.buffer, e, 2);
			Array.Copy(BitConverter.GetBytes(c.Area.StartColumn), 0, this.buffer, e + 2, 2);
			break;
		case 5:
		case 27:
			WriteArea(c.Area, this.buffer, e);
			break;
		}
		e += 8;
		// A marked entry ends with Index, Row and Column as two bytes each. An unmarked one ends
		// with Index, the Level byte, three zero bytes when Level is nonzero, and the text.
		if (c.IsMarked)
		{
			Array.Copy(BitConverter.GetBytes(c.Index), 0, this.buffer, e, 2);
			e += 2;
			Array.Copy(BitConverter.GetBytes(c.Row), 0, this.buffer, e, 2);
			e += 2;
			Array.Copy(BitConverter.GetBytes(c.Column), 0, this.buffer, e, 2);
			e += 2;
		}
		else
		{
			Array.Copy(BitConverter.GetBytes(c.Index), 0, this.buffer, e, 2);
			e += 2;
			this.buffer[e] = c.Level;
			e++;
			if (c.Level != 0)
			{
				this.buffer[e] = 0;
				this.buffer[e + 1] = 0;
				this.buffer[e + 2] = 0;
				e += 3;
			}
			// This three-argument overload's result replaces the offset, unlike the four-argument
			// overload used elsewhere, whose result is added to it.
			e = StringCodec.acgy(this.buffer, e, c.Text);
		}
		return e;
	}

	private void WriteCellChange(Aspose.Cells.Revisions.RevisionCellChange c)
	{
		RevisionRecord record = new RevisionRecord(c);
		int num = 0;
		this.buffer[num] = 59;
		this.buffer[num + 1] = 1;
		num += 4;
		// A zero RecordId is replaced by 76 before the common fields are written.
		if (record.RecordId == 0)
		{
			record.RecordId = 76;
		}
		num = record.WriteAt(this.buffer, num);
		// First flag word. The new value's kind code from AlignmentCode.leq sits at bit 0, the old
		// value's is shifted left by 3, and bits 64 through 8192 follow. 512 and 8192 mark chia or
		// chhz set with no accompanying style (chin or chio null).
		int num2 = 0;
		if (c.chim != null)
		{
			num2 |= AlignmentCode.leq(c.chim.bwad);
		}
		if (c.chil != null)
		{
			num2 |= AlignmentCode.leq(c.chil.bwad) << 3;
		}
		if (c.chig)
		{
			num2 |= 64;
		}
		if (c.chie)
		{
			num2 |= 128;
		}
		if (c.chia)
		{
			num2 |= 256;
			if (c.chin == null)
			{
				num2 |= 512;
			}
		}
		if (c.chik)
		{
			num2 |= 1024;
		}
		if (c.chii)
		{
			num2 |= 2048;
		}
		if (c.chhz)
		{
			num2 |= 4096;
			if (c.chio == null)
			{
				num2 |= 8192;
			}
		}
		Array.Copy(BitConverter.GetBytes(num2), 0, this.buffer, num, 2);
		num += 2;
		num2 = 0;
		int formatIndex = c.chic;
		// Only indexes 1 to 59 are kept. 0, negatives and anything above 59 are written as 0.
		if (formatIndex > 0 && formatIndex <= 59)
		{
			this.buffer[num] = (byte)formatIndex;
		}
		else
		{
			this.buffer[num] = 0;
		}
		num++;
		if (c.chif)
		{
			num2 |= 1;
		}
		if (c.chid)
		{
			num2 |= 2;
		}
		if (c.chib)
		{
			num2 |= 4;
		}
		this.buffer[num] = (byte)num2;
		num++;
		Array.Copy(BitConverter.GetBytes(c.chhx), 0, this.buffer, num, 2);
		num += 2;
		Array.Copy(BitConverter.GetBytes(c.chhy), 0, this.buffer, num, 2);
		num += 2;
		// The four-byte size field comes from the old value chil alone, and is 0 when chil is
		// null.
		Array.Copy(BitConverter.GetBytes(this.GetValueSize(c.chil, isOld: false)), 0, this.buffer, num, 4);
		num += 4;
		// Count of font records that follow this record, written after it has been flushed.
		Array.Copy(BitConverter.GetBytes((c.chip != null) ? c.chip.Length : 0), 0, this.buffer, num, 2);
		num += 2;
		if (c.chin != null)
		{
			CellStyleRecord styleRecord = new CellStyleRecord(c.chin);
			Array.Copy(styleRecord.GetData(), 0, this.buffer, num, styleRecord.GetData().Length);
			num += styleRecord.GetData().Length;
		}
		if (c.chio != null)
		{
			CellStyleRecord styleRecord2 = new CellStyleRecord(c.chio);
			Array.Copy(styleRecord2.GetData(), 0, this.buffer, num, styleRecord2.GetData().Length);
			num += styleRecord2.GetData().Length;
		}
		// The old value is written before the new value, the reverse of the order in the flag
		// word.
		if (c.chil != null)
		{
			num = this.WriteValue(c.chil, num, isNew: false);
		}
		if (c.chim != null)
		{
			num = this.WriteValue(c.chim, num, isNew: true);
		}
		Array.Copy(BitConverter.GetBytes(num - 4), 0, this.buffer, 2, 2);
		this.writer.WriteBytesRange(this.buffer, 0, num);
		if (c.chip != null)
		{
			for (int i = 0; i < c.chip.Length; i++)
			{
				this.WriteFont(c.chip[i]);
			}
		}
	}

	/// <summary>
	/// Writes one value at offset e of the shared buffer and returns the new offset. A None kind,
	/// or any kind without a case, leaves e unchanged.
	/// </summary>
	private int WriteValue(CellRecord4 c, int e, bool isNew)
	{
		if (c.bwad == ValueKind5.Formula)
		{
			// Formula bytes are copied as stored, followed by one zero byte.
			byte[] avcy = ((FormulaCell)c.bwae).avcy;
			Array.Copy(avcy, 0, this.buffer, e, avcy.Length);
			e += avcy.Length;
			this.buffer[e] = 0;
			e++;
			return e;
		}
		switch (c.bwad)
		{
		case ValueKind5.Boolean:
			this.buffer[e] = 1;
			// The boolean byte stores true as 1 and false as 0, after a leading type byte of 1.
			this.buffer[e + 1] = (byte)((bool)c.bwae ? 1 : 0);
			e += 2;
			break;
		case ValueKind5.Error:
			// Error values write a zero byte, then the error code cast to a byte. Invalid writes
			// the same pattern with a fixed 15.
			this.buffer[e] = 0;
			this.buffer[e + 1] = (byte)c.bwae;
			e += 2;
			break;
		case ValueKind5.Invalid:
			this.buffer[e] = 0;
			this.buffer[e + 1] = 15;
			e += 2;
			break;
		case ValueKind5.Double:
			ValueConverter.WriteDouble(this.buffer, e, (double)c.bwae);
			e += 8;
			break;
		case ValueKind5.Integer:
			ValueConverter.WriteInt32(this.buffer, e, (int)c.bwae);
			e += 4;
			break;
		case ValueKind5.String:
			// The string is encoded by the formula encoder directly into the shared buffer,
			// starting at e. The encoder's array then becomes this.buffer, and its position biqp
			// becomes the new offset, so later writes and the final flush use that array.
			this.formulaEncoder.SetData(this.buffer);
			this.formulaEncoder.biqp = e;
			this.formulaEncoder.biqt((CellText)c.bwae, false, this.writer);
			this.buffer = this.formulaEncoder.GetData();
			e = this.formulaEncoder.biqp;
			break;
		}
		return e;
	}

	/// <summary>
	/// Returns a byte count that depends only on the value kind, and 0 for a null record. A formula
	/// counts at least 24: a 10-byte formula gives 24, a 30-byte one gives 30. A string counts (3 +
	/// length) * 2, so "abc" gives 12.
	/// </summary>
	private int GetValueSize(CellRecord4 c, bool isOld)
	{
		if (c == null)
		{
			return 0;
		}
		if (c.bwad == ValueKind5.Formula)
		{
			int num = ((FormulaCell)c.bwae).avcy.Length;
			if (num >= 24)
			{
				return num;
			}
			return 24;
		}
		switch (c.bwad)
		{
		case ValueKind5.None:
			return 0;
		case ValueKind5.Boolean:
		case ValueKind5.Error:
		case ValueKind5.Invalid:
			return 2;
		case ValueKind5.Double:
			return 8;
		case ValueKind5.Integer:
			return 4;
		case ValueKind5.String:
			return (3 + ((CellText)c.bwae).Text.Length) * 2;
		default:
			return 0;
		}
	}

	private void WriteFont(Aspose.Cells.Font c)
	{
		// Fixed 94-byte record, length byte 90. The offsets written below total exactly 94.
		byte[] array = new byte[94];
		int num = 0;
		array[num] = 84;
		array[num + 1] = 1;
		array[num + 2] = 90;
		num += 4;
		Array.Copy(BitConverter.GetBytes(c.cfev()), 0, array, num, 2);
		num += 2;
		string name = c.Name;
		// The name is capped at 31 characters, so its UTF-16 bytes (at most 62) fit the 62-byte
		// slot the offset skips.
		if (name.Length > 31)
		{
			name = name.Substring(0, 31);
		}
		// The name is preceded by a character-count byte and a byte set to 1.
		array[num] = (byte)name.Length;
		array[num + 1] = 1;
		num += 2;
		Array.Copy(Encoding.Unicode.GetBytes(name), 0, array, num, name.Length * 2);
		num += 62;
		Array.Copy(BitConverter.GetBytes(c.cfet()), 0, array, num, 4);
		num += 4;
		// Style bits: italic 2, strikeout 0x80. Other bits stay zero.
		int num2 = 0;
		if (c.IsItalic)
		{
			num2 |= 2;
		}
		if (c.IsStrikeout)
		{
			num2 |= 0x80;
		}
		Array.Copy(BitConverter.GetBytes(num2), 0, array, num, 4);
		num += 4;
		Array.Copy(BitConverter.GetBytes(c.cfer()), 0, array, num, 2);
		num += 2;
		array[num] = c.cfep();
		num += 2;
		// Underline styles map to 0, 1, 2, 33 and 34. Unlisted styles fall back to 0, like None.
		switch (c.Underline)
		{
		case FontUnderlineType.None:
			array[num] = 0;
			break;
		case FontUnderlineType.Single:
			array[num] = 1;
			break;
		case FontUnderlineType.Accounting:
			array[num] = 33;
			break;
		case FontUnderlineType.Double:
			array[num] = 2;
			break;
		case FontUnderlineType.DoubleAccounting:
			array[num] = 34;
			break;
		default:
			array[num] = 0;
			break;
		}
		num++;
		array[num] = c.cfef;
		num++;
		array[num] = c.cfdx;
		num++;
		num++;
		bool isDefault = false;
		// Only the low byte of the resolved color index is stored, followed by one skipped byte
		// and six trailing zero bytes.
		int num3 = c.cetw().bfar(this.workbook.Worksheets, 64, true, out isDefault);
		array[num] = (byte)num3;
		num += 2;
		num += 6;
		this.writer.WriteBytesRange(array, 0, num);
	}

	private void WriteFormat(Aspose.Cells.Revisions.RevisionFormat c)
	{
		// The total size is fixed before allocation: 22 bytes plus 8 per area, plus the style
		// record's size when chlc has acgk data. The length at offset 2 therefore includes style
		// bytes that are written separately right after this array.
		int num = 22;
		if (c.chlf != null && c.chlf.Count > 0)
		{
			num += 8 * c.chlf.Count;
		}
		CellStyleRecord styleRecord = null;
		if (c.chlc != null && c.chlc.acgk != null)
		{
			styleRecord = new CellStyleRecord(c.chlc);
			num += styleRecord.GetSize();
		}
		byte[] array = new byte[num];
		int num2 = 0;
		array[num2] = 74;
		array[num2 + 1] = 1;
		Array.Copy(BitConverter.GetBytes(num - 4), 0, array, num2 + 2, 2);
		num2 += 4;
		// RecordId is set to the record size plus 2 and amte is bumped by one before the common
		// fields are written.
		RevisionRecord record = new RevisionRecord(c)
		{
			RecordId = num + 2
		};
		record.amte++;
		num2 = record.WriteAt(array, num2);
		// chlh sets bit 1, with bit 2 added when no style record follows. chle sets bit 4, and a
		// pad byte follows.
		int num3 = 0;
		if (c.chlh)
		{
			num3 |= 1;
			if (styleRecord == null)
			{
				num3 |= 2;
			}
		}
		if (c.chle)
		{
			num3 |= 4;
		}
		array[num2] = (byte)num3;
		num2 += 2;
		num2 = this.WriteAreas(c.chlf, array, num2);
		this.writer.WriteBytesRange(array, 0, num2);
		if (styleRecord != null)
		{
			this.writer.WriteBytesRange(styleRecord.GetData(), 0, (int)styleRecord.GetSize());
		}
	}

	/// <summary>
	/// Writes a two-byte area count and then eight bytes per area at offset g of e, returning the
	/// offset after the last area.
	/// </summary>
	private int WriteAreas(ArrayList c, byte[] e, int g)
	{
		Array.Copy(BitConverter.GetBytes(c.Count), 0, e, g, 2);
		g += 2;
		for (int i = 0; i < c.Count; i++)
		{
			WriteArea((Aspose.Cells.CellArea)c[i], e, g);
			g += 8;
		}
		return g;
	}

	private void WriteComment(Aspose.Cells.Revisions.RevisionCellComment c)
	{
		byte[] bytes = StringCodec.acha(c.chjc());
		// The buffer holds 53 fixed bytes, the encoded text, and 2 trailing bytes. The two-byte
		// length field at offset 2 holds (total - 4).
		byte[] array = new byte[53 + bytes.Length + 2];
		int num = 0;
		// The tag's second byte here is 0, where the other records use 1.
		array[num] = 28;
		array[num + 1] = 0;
		Array.Copy(BitConverter.GetBytes(array.Length - 4), 0, array, num + 2, 2);
		num += 4;
		RevisionRecord record = new RevisionRecord(c);
		num = record.WriteAt(array, num);
		// A zero chir writes 2, and any other value writes 1.
		array[num] = (byte)((int)c.chir == 0 ? 2 : 1);
		num += 2;
		Array.Copy(BitConverter.GetBytes(c.chiv), 0, array, num, 2);
		num += 2;
		Array.Copy(BitConverter.GetBytes(c.chiw), 0, array, num, 2);
		num += 2;
		// Flag word: chis=2, chix=0x80, chiy=0x100.
		int num2 = 0;
		if (c.chis)
		{
			num2 |= 2;
		}
		if (c.chix)
		{
			num2 |= 0x80;
		}
		if (c.chiy)
		{
			num2 |= 0x100;
		}
		Array.Copy(BitConverter.GetBytes(num2), 0, array, num, 2);
		num += 2;
		Array.Copy(c.chiu, 0, array, num, 16);
		num += 16;
		Array.Copy(BitConverter.GetBytes(c.chjb), 0, array, num, 4);
		num += 4;
		// The second four-byte field stores chiz minus chjb, not chiz itself.
		Array.Copy(BitConverter.GetBytes(c.chiz - c.chjb), 0, array, num, 4);
		num += 4;
		num += StringCodec.acgy(array, num, bytes, c.chjc());
		num += 2;
		this.writer.WriteBytesRange(array, 0, num);
	}

	private void WriteCustomView(Aspose.Cells.Revisions.RevisionCustomView c)
	{
		// Fixed 34-byte record, length byte 30, whose body after the common fields is the 16-byte
		// chjp.
		byte[] array = new byte[34];
		RevisionRecord record = new RevisionRecord(c);
		int num = 0;
		array[num] = 172;
		array[num + 1] = 1;
		array[num + 2] = 30;
		num += 4;
		num = record.WriteAt(array, num);
		Array.Copy(c.chjp, 0, array, num, 16);
		num += 16;
		this.writer.WriteBytesRange(array, 0, num);
	}

	private void WriteInsertSheet(Aspose.Cells.Revisions.RevisionInsertSheet c)
	{
		// The full 280 bytes are always written, whatever length the name encodes to.
		int num = 280;
		byte[] array = new byte[num];
		int num2 = 0;
		array[num2] = 77;
		array[num2 + 1] = 1;
		Array.Copy(BitConverter.GetBytes(num - 4), 0, array, num2 + 2, 2);
		num2 += 4;
		RevisionRecord record = new RevisionRecord(c);
		num2 = record.WriteAt(array, num2);
		// chme takes two bytes, followed by two skipped bytes before the sheet name.
		Array.Copy(BitConverter.GetBytes(c.chme), 0, array, num2, 2);
		num2 += 4;
		num2 = StringCodec.acgy(array, num2, c.chmc);
		this.writer.WriteBytesRange(array, 0, num);
	}

	private void WriteRenameSheet(Aspose.Cells.Revisions.RevisionRenameSheet c)
	{
		// Holds two fixed 257-byte name slots, chnn then chnm. The bytes written run through the
		// end of the second slot.
		int num = 532;
		byte[] array = new byte[num];
		int num2 = 0;
		array[num2] = 62;
		array[num2 + 1] = 1;
		Array.Copy(BitConverter.GetBytes(num - 4), 0, array, num2 + 2, 2);
		num2 += 4;
		RevisionRecord record = new RevisionRecord(c);
		num2 = record.WriteAt(array, num2);
		StringCodec.acgy(array, num2, c.chnn);
		num2 += 257;
		StringCodec.acgy(array, num2, c.chnm);
		num2 += 257;
		this.writer.WriteBytesRange(array, 0, num2);
	}

	/// <summary>
	/// Writes four two-byte fields in the order StartRow, EndRow, StartColumn, EndColumn, eight
	/// bytes in all.
	/// </summary>
	private static void WriteArea(Aspose.Cells.CellArea c, byte[] e, int g)
	{
		Array.Copy(BitConverter.GetBytes(c.StartRow), 0, e, g, 2);
		Array.Copy(BitConverter.GetBytes(c.EndRow), 0, e, g + 2, 2);
		Array.Copy(BitConverter.GetBytes(c.StartColumn), 0, e, g + 4, 2);
		Array.Copy(BitConverter.GetBytes(c.EndColumn), 0, e, g + 6, 2);
	}

	private void WriteDefinedName(Aspose.Cells.Revisions.RevisionDefinedName c)
	{
		// The size sum must match the body order written below. Base 35, plus 3 when chkh is
		// nonzero (matched by the skip after it), plus 3 and the encoded chkp bytes, plus each
		// optional string at 3 + 2 × length. chjt and chjs count minus 2 because their first two
		// bytes go into the fixed part.
		int num = 35;
		if (c.chkh != 0)
		{
			num += 3;
		}
		byte[] bytes = StringCodec.acha(c.chkp);
		num += 3 + ((bytes != null) ? bytes.Length : 0);
		if (c.chjt != null)
		{
			num += c.chjt.Length - 2;
		}
		num += this.GetOptionalStringSize(c.chjz);
		num += this.GetOptionalStringSize(c.chkb);
		num += this.GetOptionalStringSize(c.chkd);
		num += this.GetOptionalStringSize(c.chks);
		if (c.chjs != null)
		{
			num += c.chjs.Length - 2;
		}
		num += this.GetOptionalStringSize(c.chka);
		num += this.GetOptionalStringSize(c.chkc);
		num += this.GetOptionalStringSize(c.chke);
		num += this.GetOptionalStringSize(c.chkt);
		byte[] array = new byte[num];
		int num2 = 0;
		array[num2] = 83;
		array[num2 + 1] = 1;
		Array.Copy(BitConverter.GetBytes(num - 4), 0, array, num2 + 2, 2);
		num2 += 4;
		RevisionRecord record = new RevisionRecord(c);
		num2 = record.WriteAt(array, num2);
		Array.Copy(BitConverter.GetBytes(c.chko), 0, array, num2, 2);
		num2 += 2;
		if (c.chkf)
		{
			array[num2] = 1;
		}
		num2 += 2;
		if (c.chjt != null)
		{
			Array.Copy(c.chjt, 0, array, num2, 2);
		}
		else
		{
			array[num2] = 0;
			array[num2 + 1] = 0;
		}
		num2 += 2;
		// First group flags. In num3, chki sets bit 2, chky() is shifted left 2 and cut to a byte,
		// chla() goes into the high byte, and bit 1 marks any of the four strings present. In
		// num4, chkm sets bit 1 and each present string sets bits 2 to 16. For example, chjz "ab"
		// alone adds num4 2, num3 1 and 7 size bytes.
		int num3 = 0;
		if (c.chki)
		{
			num3 |= 2;
		}
		num3 |= (byte)(c.chky() << 2);
		num3 |= c.chla() << 8;
		int num4 = 0;
		if (c.chkm)
		{
			num4 |= 1;
		}
		if (c.chjz != null && c.chjz.Length > 0)
		{
			num4 |= 2;
			num3 |= 1;
		}
		if (c.chkb != null && c.chkb.Length > 0)
		{
			num4 |= 4;
			num3 |= 1;
		}
		if (c.chkd != null && c.chkd.Length > 0)
		{
			num4 |= 8;
			num3 |= 1;
		}
		if (c.chks != null && c.chks.Length > 0)
		{
			num4 |= 0x10;
			num3 |= 1;
		}
		Array.Copy(BitConverter.GetBytes(num3), 0, array, num2, 2);
		num2 += 2;
		Array.Copy(BitConverter.GetBytes(num4), 0, array, num2, 2);
		num2 += 2;
		if (c.chjs != null)
		{
			Array.Copy(c.chjs, 0, array, num2, 2);
		}
		else
		{
			array[num2] = 0;
			array[num2 + 1] = 0;
		}
		num2 += 2;
		// Second group mirrors the first, using chkj, chkz(), chlb(), chkn and the strings chka,
		// chkc, chke and chkt.
		num3 = 0;
		if (c.chkj)
		{
			num3 |= 2;
		}
		num3 |= (byte)(c.chkz() << 2);
		num3 |= c.chlb() << 8;
		num4 = 0;
		if (c.chkn)
		{
			num4 |= 1;
		}
		if (c.chka != null && c.chka.Length > 0)
		{
			num4 |= 2;
			num3 |= 1;
		}
		if (c.chkc != null && c.chkc.Length > 0)
		{
			num4 |= 4;
			num3 |= 1;
		}
		if (c.chke != null && c.chke.Length > 0)
		{
			num4 |= 8;
			num3 |= 1;
		}
		if (c.chkt != null && c.chkt.Length > 0)
		{
			num4 |= 0x10;
			num3 |= 1;
		}
		Array.Copy(BitConverter.GetBytes(num3), 0, array, num2, 2);
		num2 += 2;
		Array.Copy(BitConverter.GetBytes(num4), 0, array, num2, 2);
		num2 += 2;
		array[num2] = c.chkh;
		num2++;
		if (c.chkh != 0)
		{
			num2 += 3;
		}
		// This four-argument overload's result is added to the offset, as in WriteComment.
		num2 += StringCodec.acgy(array, num2, bytes, c.chkp);
		if (c.chjt != null)
		{
			Array.Copy(c.chjt, 2, array, num2, c.chjt.Length - 2);
			num2 += c.chjt.Length - 2;
		}
		// Strings are written only when non-empty, so GetOptionalStringSize counts them as 0 in
		// exactly the same cases.
		if (c.chjz != null && c.chjz.Length > 0)
		{
			num2 = WriteNameString(array, num2, c.chjz);
		}
		if (c.chkb != null && c.chkb.Length > 0)
		{
			num2 = WriteNameString(array, num2, c.chkb);
		}
		if (c.chkd != null && c.chkd.Length > 0)
		{
			num2 = WriteNameString(array, num2, c.chkd);
		}
		if (c.chks != null && c.chks.Length > 0)
		{
			num2 = WriteNameString(array, num2, c.chks);
		}
		if (c.chjs != null)
		{
			Array.Copy(c.chjs, 2, array, num2, c.chjs.Length - 2);
			num2 += c.chjs.Length - 2;
		}
		if (c.chka != null && c.chka.Length > 0)
		{
			num2 = WriteNameString(array, num2, c.chka);
		}
		if (c.chkc != null && c.chkc.Length > 0)
		{
			num2 = WriteNameString(array, num2, c.chkc);
		}
		if (c.chke != null && c.chke.Length > 0)
		{
			num2 = WriteNameString(array, num2, c.chke);
		}
		if (c.chkt != null && c.chkt.Length > 0)
		{
			num2 = WriteNameString(array, num2, c.chkt);
		}
		this.writer.WriteBytesRange(array, 0, num2);
	}

	/// <summary>
	/// Writes a two-byte character count, a flag byte and the UTF-16 bytes, 3 + 2 × length in
	/// total. UTF-16 gives two bytes per character, so the flag is 1 for every non-empty string. An
	/// empty or null string only advances the offset by 3.
	/// </summary>
	private static int WriteNameString(byte[] c, int e, string g)
	{
		if (g == null || g.Length == 0)
		{
			return e + 3;
		}
		Array.Copy(BitConverter.GetBytes(g.Length), 0, c, e, 2);
		e += 2;
		byte[] bytes = Encoding.Unicode.GetBytes(g);
		bool flag = bytes.Length == g.Length;
		c[e++] = (byte)(!flag ? 1 : 0);
		Array.Copy(bytes, 0, c, e, bytes.Length);
		return e + bytes.Length;
	}

	/// <summary>
	/// Mirrors WriteNameString's size for non-empty strings and returns 0 for null or empty ones,
	/// which the callers never write.
	/// </summary>
	private int GetOptionalStringSize(string c)
	{
		if (c == null || c.Length == 0)
		{
			return 0;
		}
		return 3 + c.Length * 2;
	}

	private void WriteAutoFormat(Aspose.Cells.Revisions.RevisionAutoFormat c)
	{
		// Fixed 32-byte record, length byte 28. After chho's two bytes the offset moves four,
		// leaving two zero bytes.
		byte[] array = new byte[32];
		RevisionRecord record = new RevisionRecord(c);
		int num = 0;
		array[num] = 8;
		array[num + 1] = 8;
		array[num + 2] = 28;
		num += 4;
		num = record.WriteAt(array, num);
		WriteArea(c.chhq, array, num);
		num += 8;
		Array.Copy(BitConverter.GetBytes(c.chhp), 0, array, num, 2);
		num += 2;
		Array.Copy(BitConverter.GetBytes(c.chho), 0, array, num, 2);
		num += 4;
		this.writer.WriteBytesRange(array, 0, num);
	}

	private void WriteQueryTable(Aspose.Cells.Revisions.RevisionQueryTable c)
	{
		// The area slot is 16 bytes when chmv is 12 and 8 otherwise. The length byte becomes 42 or
		// 34, and the array is four bytes larger.
		int num = 26;
		if (this.revisionLogs.chmv == 12)
		{
			num += 16;
		}
		else
		{
			num += 8;
		}
		byte[] array = new byte[num + 4];
		int num2 = 0;
		array[num2] = 8;
		array[num2 + 1] = 8;
		array[num2 + 2] = (byte)num;
		num2 += 4;
		// A second four-byte tag block precedes the area, and the common fields come after the
		// area here, not before it.
		array[num2] = 8;
		array[num2 + 1] = 8;
		array[num2 + 2] = 1;
		num2 += 4;
		if (this.revisionLogs.chmv == 12)
		{
			// Both branches make the same call and differ only in how far the offset advances.
			BinaryRecordCodec.WriteCellArea(c.chnl, array, num2);
			num2 += 16;
		}
		else
		{
			BinaryRecordCodec.WriteCellArea(c.chnl, array, num2);
			num2 += 8;
		}
		RevisionRecord record = new RevisionRecord(c);
		num2 = record.WriteAt(array, num2);
		Array.Copy(BitConverter.GetBytes(c.chnk), 0, array, num2, 4);
		num2 += 4;
		this.writer.WriteBytesRange(array, 0, num2);
	}

	/// <summary>
	/// Writes eight bytes: a two-byte year, then month, day, hour, minute and second, and a weekday
	/// in which Sunday (0) becomes 7, so Monday to Sunday run 1 to 7.
	/// </summary>
	private static void WriteDate(DateTime c, byte[] e, int g)
	{
		Array.Copy(BitConverter.GetBytes(c.Year), 0, e, g, 2);
		e[g + 2] = (byte)c.Month;
		e[g + 3] = (byte)c.Day;
		e[g + 4] = (byte)c.Hour;
		e[g + 5] = (byte)c.Minute;
		e[g + 6] = (byte)c.Second;
		int num = (int)c.DayOfWeek;
		if (num == 0)
		{
			num = 7;
		}
		e[g + 7] = (byte)num;
	}

	private void WriteLogHeader(Aspose.Cells.Revisions.RevisionLog c)
	{
		// Fixed 162-byte record, length byte 158. The common fields come first, then the 16-byte
		// chlk and the two-byte chlt.
		byte[] array = new byte[162];
		int num = 0;
		array[num] = 56;
		array[num + 1] = 1;
		array[num + 2] = 158;
		num += 4;
		RevisionRecord record = new RevisionRecord(c);
		num = record.WriteAt(array, num);
		Aspose.Cells.Revisions.RevisionHeader header = c.chmi;
		Array.Copy(header.chlk, 0, array, num, 16);
		num += 16;
		Array.Copy(BitConverter.GetBytes(header.chlt), 0, array, num, 2);
		num += 2;
		// The text is capped at 54 characters inside a 116-byte slot, which the offset skips
		// whatever the encoded length.
		string text = header.chlo;
		if (text != null && text.Length > 54)
		{
			text = text.Substring(0, 54);
		}
		byte[] bytes = StringCodec.acha(text);
		StringCodec.acgy(array, num, bytes, text);
		num += 116;
		WriteDate(header.chlj, array, num);
		num += 8;
		Array.Copy(BitConverter.GetBytes(header.chln), 0, array, num, 2);
		num += 2;
		this.writer.WriteBytesRange(array, 0, num);
	}

	private void WriteSheetIds(Aspose.Cells.Revisions.RevisionLog c)
	{
		// Four header bytes plus two per id. When chlp is null, the record has a zero length and
		// no body.
		int num = 4;
		if (c.chmi.chlp != null)
		{
			num += c.chmi.chlp.Length * 2;
		}
		byte[] array = new byte[num];
		int num2 = 0;
		array[num2] = 61;
		array[num2 + 1] = 1;
		Array.Copy(BitConverter.GetBytes(num - 4), 0, array, num2 + 2, 2);
		num2 += 4;
		for (int i = 0; c.chmi.chlp != null && i < c.chmi.chlp.Length; i++)
		{
			Array.Copy(BitConverter.GetBytes(c.chmi.chlp[i]), 0, array, num2, 2);
			num2 += 2;
		}
		this.writer.WriteBytesRange(array, 0, num2);
	}
}

/// <summary>
/// Kind tags for a CellRecord4 value, used by WriteValue, GetValueSize and the flag codes in
/// WriteCellChange. None writes nothing and counts 0 bytes.
/// </summary>
internal enum ValueKind5
{
	None = 0,
	Double = 1,
	Boolean = 2,
	Error = 3,
	String = 4,
	Formula = 5,
	Integer = 6,
	Invalid = 7
}
