/*
 * Reads and writes a record made of a 32-bit format kind, a 16-bit flags word and, for one kind,
 * thirteen 16-bit components. The constructor accepts only two kinds. Kind 0x5000 stops after the
 * flags and leaves every component zero, kind 0x10000 reads the thirteen components in order, and
 * any other value throws NotSupportedException. WriteTo emits the fields in the same order they
 * are read, so the fields written match those read: 6 bytes for kind 0x5000 and 6 + 13 × 2 = 32
 * bytes for kind 0x10000.
 */
using System;

/// <summary>
/// Summary description for MatrixRecord.
/// </summary>
internal sealed class MatrixRecord : PayloadWriter
{
	#region field MatrixRecord.formatKind

	internal readonly uint formatKind;

	#endregion

	#region field MatrixRecord.flags

	/// <summary>
	/// The only field that can change. The constructor sets it from the stream, and Flags(ushort)
	/// can change it before WriteTo.
	/// </summary>
	private ushort flags;

	#endregion

	#region field MatrixRecord.component1

	internal readonly ushort component1;

	#endregion

	#region field MatrixRecord.component2

	internal readonly ushort component2;

	#endregion

	#region field MatrixRecord.component3

	internal readonly ushort component3;

	#endregion

	#region field MatrixRecord.component4

	internal readonly ushort component4;

	#endregion

	#region field MatrixRecord.component5

	internal readonly ushort component5;

	#endregion

	#region field MatrixRecord.component6

	internal readonly ushort component6;

	#endregion

	#region field MatrixRecord.component7

	internal readonly ushort component7;

	#endregion

	#region field MatrixRecord.component8

	internal readonly ushort component8;

	#endregion

	#region field MatrixRecord.component9

	internal readonly ushort component9;

	#endregion

	#region field MatrixRecord.component10

	internal readonly ushort component10;

	#endregion

	#region field MatrixRecord.component11

	internal readonly ushort component11;

	#endregion

	#region field MatrixRecord.component12

	internal readonly ushort component12;

	#endregion

	#region field MatrixRecord.component13

	internal readonly ushort component13;

	#endregion

	#region constructor MatrixRecord.MatrixRecord

	internal MatrixRecord(EndianReader reader)
	{
		this.formatKind = reader.ReadUInt();
		this.Flags(reader.ReadUShort());

		// Kind 0x5000 carries no components in the stream, so all thirteen are set to zero and
		// reading stops here.
		if( this.formatKind == 0x5000u )
		{
			this.component1 = 0;
			this.component2 = 0;
			this.component3 = 0;
			this.component4 = 0;
			this.component5 = 0;
			this.component6 = 0;
			this.component7 = 0;
			this.component8 = 0;
			this.component9 = 0;
			this.component10 = 0;
			this.component11 = 0;
			this.component12 = 0;
			this.component13 = 0;

			return;
		}

		if( this.formatKind != 0x10000u )
		{
			// Thrown before any component is read, so the reader is left just after the flags
			// word.
			throw new NotSupportedException("The rule type isn't supported.");
		}

		// Components are read in field order, 1 to 13. WriteTo must keep the same order.
		this.component1 = reader.ReadUShort();
		this.component2 = reader.ReadUShort();
		this.component3 = reader.ReadUShort();
		this.component4 = reader.ReadUShort();
		this.component5 = reader.ReadUShort();
		this.component6 = reader.ReadUShort();
		this.component7 = reader.ReadUShort();
		this.component8 = reader.ReadUShort();
		this.component9 = reader.ReadUShort();
		this.component10 = reader.ReadUShort();
		this.component11 = reader.ReadUShort();
		this.component12 = reader.ReadUShort();
		this.component13 = reader.ReadUShort();
	}

	#endregion

	#region method MatrixRecord.Flags

	internal ushort Flags()
	{
		return this.flags;
	}

	internal void Flags(ushort value)
	{
		this.flags = value;
	}

	#endregion

	#region method MatrixRecord.WriteTo

	internal override void WriteTo(BlockWriter2 writer)
	{
		writer.WriteUInt32(this.formatKind);
		writer.WriteInt16(this.Flags());

		// Mirrors the constructor: for kind 0x5000 the record ends after the flags, so its zero
		// components are not written.
		if( this.formatKind == 0x5000u )
		{
			return;
		}

		writer.WriteInt16(this.component1);
		writer.WriteInt16(this.component2);
		writer.WriteInt16(this.component3);
		writer.WriteInt16(this.component4);
		writer.WriteInt16(this.component5);
		writer.WriteInt16(this.component6);
		writer.WriteInt16(this.component7);
		writer.WriteInt16(this.component8);
		writer.WriteInt16(this.component9);
		writer.WriteInt16(this.component10);
		writer.WriteInt16(this.component11);
		writer.WriteInt16(this.component12);
		writer.WriteInt16(this.component13);
	}

	#endregion

}//class MatrixRecord
