/*
 * Builds the fixed-size part of a pivot-view BIFF record (identifier 0x00F1) from the pivot
 * table's view settings, its page fields and six optional strings. The constructor keeps the table
 * and its _sxView, then Init sizes the buffer and ToBin fills it. The two methods share one
 * contract: Init adds up the byte sizes of the six strings, and ToBin writes those same strings in
 * the same order after a 24-byte header. Each string's character count sits in the header, with -1
 * standing for a missing string.
 */
using Aspose.Cells.Record;
using System;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxExRecord.
	/// </summary>
	internal class SxExRecord : BIFFRecord
	{
		/// <summary>
		/// View settings that Init and ToBin read; taken from the table's _sxView in the
		/// constructor.
		/// </summary>
		SxView sxEx;
		/// <summary>
		/// Source of the page field collection and of the row and column page counts that ToBin
		/// writes.
		/// </summary>
		PivotTable pt;

		internal SxExRecord(PivotTable pt)
		{
			Identifier = 0x00F1;
			
			this.pt = pt;
			// Must be assigned before Init runs, because both Init and ToBin read it.
			sxEx = pt._sxView;
			
			Init();

		}

		internal void Init()
		{
			// The 24 fixed bytes are the twelve 2-byte header fields that ToBin writes before any
			// string.
			int length = 24;
			// These six strings must match, in set and order, the strings ToBin appends from
			// offset 24. Otherwise the buffer is sized wrongly.
			length += BiffStringHelper.StringBytesLength(sxEx._errorString);
			length += BiffStringHelper.StringBytesLength(sxEx._nullString);

			length += BiffStringHelper.StringBytesLength(sxEx._tag);

			length += BiffStringHelper.StringBytesLength(sxEx._pageFieldStyle);
			length += BiffStringHelper.StringBytesLength(sxEx._tableStyle);
			length += BiffStringHelper.StringBytesLength(sxEx._vacateStyle);
			
			this.Length=(short)length;
			data = new byte[Length];

			// Reuses the buffer just allocated, so the record's bytes reflect the view as it is
			// when Init runs.
			ToBin();
		}

		/// <summary>
		/// Packs eight view flags into the low byte, one bit each from 0x01 to 0x80. For example,
		/// EnableDrilldown together with MergeLabels gives 0x12.
		/// </summary>
		private int ToSxExOption2(SxView sxView)
		{
			int option =0;
			if(sxView.EnableWizard)option |= 0x01;
			if(sxView.EnableDrilldown)option |= 0x02;
			if(sxView.EnableFieldDialog)option |= 0x04;
			if(sxView.PreserveFormatting)option |= 0x08;
			if(sxView.MergeLabels)option |= 0x10;
			if(sxView.DisplayErrorString)option |= 0x20;
			if(sxView.DisplayNullString)option |= 0x40;
			if(sxView.SubtotalHiddenPageItems)option |= 0x80;
				
			return option;
		}

		private int ToSxExOption1(SxView sxView)
		{
			// Bit 0x0200 is always set. Bit 0 marks OverThenDown page order, and pageWrap is
			// shifted into the bits from bit 1 upward. For example, pageWrap 3 with OverThenDown
			// gives 0x0207.
			int option = 0x0200;
			if(sxView.PageFieldOrder == PrintOrderType.OverThenDown)option |= 0x0001;
			option |= (ushort)(sxView.pageWrap << 1);
			return option;
		}

		private void ToBin()
		{
			int offset = 0;
			short nCount;

			// Offset 0. Only two bytes of each BitConverter result are copied into the record.
			System.Array.Copy(BitConverter.GetBytes(sxEx._sizeOfFormats),0 , data ,offset , 2); 
			offset +=2;

			// Offsets 2, 4 and 6 hold character counts, not byte counts. A null string is written
			// as -1 (0xFFFF) and gets no body later.
			nCount = (short)(sxEx._errorString==null?-1:sxEx._errorString.Length);
			System.Array.Copy(BitConverter.GetBytes(nCount),0 , data ,offset, 2);
			nCount = (short)(sxEx._nullString==null?-1:sxEx._nullString.Length);
			System.Array.Copy(BitConverter.GetBytes(nCount),0 , data ,offset+2, 2);
			nCount = (short)(sxEx._tag==null?-1:sxEx._tag.Length);
			System.Array.Copy(BitConverter.GetBytes(nCount),0 , data ,offset+4, 2);

			offset += 6;

			// Offset 8; the page counts follow at 10 and 12.
			System.Array.Copy(BitConverter.GetBytes(sxEx._sizeOfRTSxSelects),0 , data ,offset , 2); 
			
			PivotFieldCollection pageFields = this.pt.PageFields;			

			// Without page fields, both counts are 0. Otherwise a negative row count becomes the
			// number of page fields, and a negative column count becomes 1. For example, 3 page
			// fields with both counts at -1 write 3 and 1.
			int pageCount = pageFields.Count==0?0:pt.rowPageCount;
			int colPageCount = pageFields.Count==0?0:pt.colPageCount;

			if(pageCount <0)pageCount = pageFields.Count;
			if(colPageCount <0)colPageCount = 1;

			System.Array.Copy(BitConverter.GetBytes((short)pageCount) ,0 , data ,offset+2 , 2); 		
			System.Array.Copy(BitConverter.GetBytes((short)colPageCount) ,0 , data ,offset+4 , 2); 		

			offset += 6;
			int option1 = ToSxExOption1(sxEx);
			if(pageFields.Count <= 1)
			{
				// With at most one page field, bits 1 to 3 are cleared, which removes the low
				// three bits of the shifted pageWrap. For example, 0x0207 becomes 0x0201.
				option1 &= ~(0x0002|0x0004|0x0008);
			}
			System.Array.Copy(BitConverter.GetBytes(option1),0 , data , offset , 2);
			System.Array.Copy(BitConverter.GetBytes(ToSxExOption2(sxEx)),0 , data , offset+2, 2);
			offset += 4;
						
			// Offsets 18, 20 and 22 hold the counts for the three style strings, using the same -1
			// rule as above.
			nCount = (short)(sxEx._pageFieldStyle==null?-1:sxEx._pageFieldStyle.Length);
			System.Array.Copy(BitConverter.GetBytes(nCount),0 , data ,offset, 2);
			nCount = (short)(sxEx._tableStyle==null?-1:sxEx._tableStyle.Length);
			System.Array.Copy(BitConverter.GetBytes(nCount),0 , data ,offset+2, 2);
			nCount = (short)(sxEx._vacateStyle==null?-1:sxEx._vacateStyle.Length);
			System.Array.Copy(BitConverter.GetBytes(nCount),0 , data ,offset+4, 2);

			offset += 6;

			// String bodies start at offset 24. WriteStringWithoutSize returns the bytes it wrote,
			// and that value advances offset for the next string.
			if(sxEx._errorString != null) offset +=BiffStringHelper.WriteStringWithoutSize(data, offset , sxEx._errorString);
			if(sxEx._nullString != null) offset +=BiffStringHelper.WriteStringWithoutSize(data, offset , sxEx._nullString);

			if(sxEx._tag != null) offset +=BiffStringHelper.WriteStringWithoutSize(data, offset , sxEx._tag);

			if(sxEx._pageFieldStyle != null) offset +=BiffStringHelper.WriteStringWithoutSize(data, offset , sxEx._pageFieldStyle);
			if(sxEx._tableStyle != null) offset +=BiffStringHelper.WriteStringWithoutSize(data, offset , sxEx._tableStyle);
			if(sxEx._vacateStyle != null) offset +=BiffStringHelper.WriteStringWithoutSize(data, offset , sxEx._vacateStyle);
		}
	}
}
