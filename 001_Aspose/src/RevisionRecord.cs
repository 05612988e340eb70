/*
 * Carries the fixed header fields of one revision-log entry and turns them into bytes. Each
 * constructor takes one revision type and sets its own constant codes for RecordId and ChangeKind,
 * copying index, flags and type id where that type has them; fields not set stay 0 or false. The
 * Restore methods copy fields back onto a revision object, and WriteAt packs the header into 14
 * bytes.
 */
using System;
using Aspose.Cells.Revisions;

internal sealed class RevisionRecord
{
	internal RevisionRecord()
	{

	}

	internal int RecordId;

	//Index
	internal int Index;

	//ColIndex
	internal int ChangeKind;

	//Flag
	internal bool Flag1;
	internal bool Flag2;
	internal bool Flag3;
	internal bool Flag4;

	//RevType
	internal int RevisionTypeId;

	internal RevisionRecord(RevisionLog rvLog)
	{
		RecordId = -1;
		// RecordId and RevisionTypeId are -1 here, which WriteAt stores as all-ones bytes.
		ChangeKind = 32;
		RevisionTypeId = -1;
	}

	internal RevisionRecord(RevisionQueryTable rvLog)
	{
		RevisionTypeId = rvLog.chhl;
		Index = rvLog.chhk;
		ChangeKind = 46;
	}

	internal RevisionRecord(RevisionMergeConflict rvLog)
	{
		RevisionTypeId = rvLog.chhl;
		Index = rvLog.chhk;
		ChangeKind = 37;
		Flag1 = rvLog.chnj;
		Flag2 = rvLog.chni;
	}

	internal RevisionRecord(RevisionAutoFormat rvLog)
	{
		ChangeKind = 12;
		RevisionTypeId = rvLog.chhl;
	}

	internal RevisionRecord(RevisionDefinedName rvLog)
	{
		RecordId = 194;
		ChangeKind = rvLog.chjr ? 34 : 10;
		Index = rvLog.chhk;
		Flag1 = rvLog.chkv;
		Flag2 = rvLog.chku;
		RevisionTypeId = -1;
	}

	//Constructor for RevisionRenameSheet
	internal RevisionRecord(RevisionRenameSheet rvLog)
	{
		RecordId = 1050;
		ChangeKind = 9;
		Index = rvLog.chhk;
		Flag1 = rvLog.chnp;
		Flag2 = rvLog.chno;
		RevisionTypeId = rvLog.chhl;
	}

	//Constructor for RevisionCellMove
	internal RevisionRecord(RevisionCellMove rvLog)
	{
		RecordId = 98;
		ChangeKind = 4;
		Index = rvLog.chhk;
		Flag1 = rvLog.chjh;
		Flag2 = rvLog.chjf;
		RevisionTypeId = rvLog.chhl;
	}

	//Constructor for RevisionInsertSheet
	internal RevisionRecord(RevisionInsertSheet rvLog)
	{
		RecordId = 540;
		Index = rvLog.chhk;
		Flag1 = rvLog.chmf;
		Flag2 = rvLog.chmd;
		RevisionTypeId = rvLog.chhl;
		// Action types other than Add and Delete leave ChangeKind at 0.
		switch(rvLog.chmg)
		{
			case RevisionActionType.Add:
				ChangeKind = 5;
				break;
			case RevisionActionType.Delete:
				ChangeKind = 6;
				break;
		}
	}

	//Constrcutor for RevisionCellComment
	internal RevisionRecord(RevisionCellComment rvLog)
	{
		RecordId = 78;
		RevisionTypeId = rvLog.chhl;
		ChangeKind = 13;
	}

	//Constractor for RevisionCustomView
	internal RevisionRecord(RevisionCustomView rvLog)
	{
		RecordId = 38;
		RevisionTypeId = -1;
		switch(rvLog.chjq)
		{
			case RevisionActionType.Add:
				ChangeKind = 43;
				break;
			case RevisionActionType.Delete:
				ChangeKind = 44;
				break;
		}
	}

	//Constructor for RevisionInsertDelete
	internal RevisionRecord(RevisionInsertDelete rvLog, bool is2007format)
	{
		RecordId = 64;
		RevisionTypeId = rvLog.chhl;
		Index = rvLog.chhk;
		// The range on rvLog is changed in place: is2007format true sets 255 or 65535, false sets
		// 16383 or 1048575, on EndColumn for row actions and EndRow for column actions.
		switch(rvLog.chlu)
		{
			case RevisionActionType.InsertRow:
				rvLog.chly.EndColumn = is2007format ? 255 : 16383;
				ChangeKind = 0;
				break;
			case RevisionActionType.InsertColumn:
				rvLog.chly.EndRow = is2007format ? 65535 : 1048575;
				ChangeKind = 1;
				break;
			case RevisionActionType.DeleteRow:
				rvLog.chly.EndColumn = is2007format ? 255 : 16383;
				ChangeKind = 2;
				break;
			case RevisionActionType.DeleteColumn:
				rvLog.chly.EndRow = is2007format ? 65535 : 1048575;
				ChangeKind = 3;
				break;
		}
	}

	//Constructor for RevisionFormat
	internal RevisionRecord(RevisionFormat rvLog)
	{
		RecordId = 44;
		RevisionTypeId = rvLog.chhl;
		ChangeKind = 11;
	}

	//Constructor for RevisionCellChange
	internal RevisionRecord(RevisionCellChange rvLog)
	{
		ChangeKind = 8;
		Index = rvLog.chhk;
		Flag1 = rvLog.chij;
		Flag2 = rvLog.chih;
		Flag4 = false;
		RevisionTypeId = rvLog.chhl;
	}

	/// <summary>
	/// Copies the header back onto rvLog; RecordId becomes 72 only for a formula value in chim and
	/// is otherwise kept.
	/// </summary>
	internal void RestoreCellChange(RevisionCellChange rvLog)
	{

		rvLog.chhk = Index;
		rvLog.chij = Flag1;
		rvLog.chih = Flag2;
		rvLog.chhl = RevisionTypeId;

		if(rvLog.chim != null)
		{
			if(rvLog.chim.bwad == ValueKind5.Formula)
			{
				RecordId = 72;
			}
		}
	}

	internal void RestoreCellMove(RevisionCellMove rvLog)
	{
		RecordId = -1;
		rvLog.chhk = Index;
		rvLog.chjh = Flag1;
		rvLog.chjf = Flag2;
		rvLog.chhl = RevisionTypeId;
	}

	internal int WriteTo(byte[] aData)
	{
		return WriteAt(aData, 0);
	}

	internal int WriteAt(byte[] aData, int aPos)
	{
		// Layout from aPos is RecordId 4 bytes, Index 4, ChangeKind 2, flags 2 and RevisionTypeId
		// 2, in BitConverter's byte order; aData needs 14 free bytes or Array.Copy throws.
		Array.Copy(BitConverter.GetBytes(RecordId), 0, aData, aPos, 4);
		aPos += 4;
		Array.Copy(BitConverter.GetBytes(Index), 0, aData, aPos, 4);
		aPos += 4;
		// Only the first two of the int's four bytes are copied, which on a little-endian machine
		// are the low 16 bits.
		Array.Copy(BitConverter.GetBytes(ChangeKind), 0, aData, aPos, 2);
		aPos += 2;
		// Flags pack into bits 0 to 3; for example, Flag1 and Flag3 give 0x05.
		int flag = 0;
		if(Flag1)
		{
			flag |= 0x01;
		}
		if(Flag2)
		{
			flag |= 0x02;
		}
		if(Flag3)
		{
			flag |= 0x04;
		}
		if(Flag4)
		{
			flag |= 0x08;
		}
		Array.Copy(BitConverter.GetBytes((ushort)flag), 0, aData, aPos, 2);
		aPos += 2;
		Array.Copy(BitConverter.GetBytes(RevisionTypeId), 0, aData, aPos, 2);
		aPos += 2;
		// Returns the position after the record, so WriteTo returns 14.
		return aPos;
	}
}
