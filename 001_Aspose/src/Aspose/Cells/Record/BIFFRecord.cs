/*
 * Base class that holds a record's identifier, declared length and payload, and writes them as a
 * 4-byte header followed by the payload. Subclasses fill data and Length themselves or through
 * SetData. WriteRecord writes Length as stored, not data.Length, so callers keep the two in step.
 */
using System;
using System.Text;
using Aspose.Cells.Xls;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents the template of all BIFF record types.
	/// </summary>
	abstract class BIFFRecord
	{
		internal const short BIFF8DataSize = 0x2020;
		internal const short BIFF7DataSize = 0x820;
		internal const short BIFF7RowLine = 0x4000;
		protected byte[] data;
		private short length;
		private short identifier;
		protected BIFFRecord()
		{
		}
		internal short Length
		{
			get { return this.length; }
			set { this.length = value; }
		}
		internal byte[] Data
		{
			get { return this.data; }
		}
		internal short Identifier
		{
			get { return this.identifier; }
			set { this.identifier = value; }
		}
		protected void WriteRecordHeader(DataOutStream outStream)
		{
			outStream.WriteShort(this.identifier);
			outStream.WriteShort(this.length);
		}

		///<summary>
		///Method for write data to stream.
		///</summary>
		internal virtual void WriteRecord(DataOutStream outStream)
		{
			// Header and payload are copied into one buffer so they go out in a single write; with
			// no payload, only the 4-byte header is written.
			byte[] b;
			if (data != null && data.Length != 0)
			{
				b = new byte[data.Length + 4];
				Array.Copy(BitConverter.GetBytes(this.identifier), 0, b, 0, 2);
				Array.Copy(BitConverter.GetBytes(this.length), 0, b, 2, 2);
				Array.Copy(data, 0, b, 4, data.Length);
			}
			else
			{
				b = new byte[4];
				Array.Copy(BitConverter.GetBytes(this.identifier), 0, b, 0, 2);
				Array.Copy(BitConverter.GetBytes(this.length), 0, b, 2, 2);
			}
			outStream.WriteData(b);
		}

		///<summary>
		///Method for setting the byte[] data of a BIFF record.
		///</summary>
		internal void SetData(byte[] buffer)
		{
			this.data = buffer;
			if (buffer != null)
				this.length = (short)buffer.Length;
			else
				this.length = 0;
		}

		/// <summary>
		/// Copies Length bytes of the source payload into a new array, so later edits to either
		/// record leave the other unchanged.
		/// </summary>
		internal void Copy(BIFFRecord source)
		{
			this.Length = source.Length;
			this.data = new byte[this.Length];
			Array.Copy(source.data, this.data, this.Length);
		}
	}
}
