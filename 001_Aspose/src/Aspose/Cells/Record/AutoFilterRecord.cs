/*
 * Builds the byte payloads of the filter records for one filter column and writes them to a
 * DataOutStream. AutoFilterRecord.SetFilterColumn picks the layout from the column's filter type.
 * Custom, top-10 and small string-only multiple filters are wrapped in FilterColumn2003 and
 * encoded inline, with two criteria slots and trailing Unicode strings. Other multiple filters get
 * a 24-byte body plus an attached AutoFilter12Record, which fills a 60-byte header and builds one
 * ContinueFrt12Record per criterion, written straight after it. SetFilterColumn must run before
 * WriteRecord, because it allocates data.
 */
using System;
using Aspose.Cells.Xls;
using Aspose.Cells.Properties;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Tables;
using Aspose.Cells.Utility;
using Aspose.Cells.Charts;
using Aspose.Cells.Pivot;
using System.Text;
namespace Aspose.Cells.Record
{
	///<summary>
	///Represents AUTO_FILTER12 record.
	///</summary>
	class AutoFilter12Record : BIFFRecord
	{
		/// <summary>
		/// Criterion records built by SetMultiFilter; they are written in array order after this
		/// record's own bytes, and skipped when null.
		/// </summary>
		BIFFRecord[] subRecords;
		internal AutoFilter12Record()
		{
			this.Identifier = 0x087E;            
		}
		///<summary>
		///Write data to stream
		///</summary>
		internal override void WriteRecord(DataOutStream stream)
		{
			base.WriteRecord(stream);
			if (subRecords != null)
			{
				foreach (BIFFRecord subRecord in subRecords)
				{
					subRecord.WriteRecord(stream);
				}
			}
		}
		/// <summary>
		/// Lays out the 60-byte body and the sub-record list for a multiple-value filter. Plain
		/// values come first, then one blank-matching entry if MatchBlank is set, then the
		/// DateTimeGroupItem entries, so the array is filled to exactly count + numDI. Example: two
		/// strings and one date group with MatchBlank give Count 3, numDI 1, count 3 - 1 + 1 = 3,
		/// so four sub-records.
		/// </summary>
		internal void SetMultiFilter(FilterColumn filter)
		{
			// Reset so that a new call replaces the previous sub-records instead of keeping them.
			subRecords = null;
			MultipleFilterCollection filters = (MultipleFilterCollection)filter.Filter;
			this.Length = 60;
			this.data = new byte[this.Length];
			int index = WriteHeader(filter);
			// Only the low byte of the field index is stored; the byte after it stays zero.
			this.data[index] = (byte)filter.FieldIndex;
			index += 2;
			if (filter.HiddenButton)
			{
				this.data[index] = 1;
			}
			// Skips four bytes after the hidden-button flag, then eight more bytes that stay zero.
			index += 4;
			index += 8;
			// count holds the non-date values plus one for a blank match, and numDI holds the date
			// groups; both are written as 4-byte integers.
			int count = filters.Count;
			int numDI = 0;
			foreach (object o in filters)
			{
				if (o is DateTimeGroupItem)
					numDI++;
			}
			count -= numDI;
			if (filters.MatchBlank)
				count++;
			Array.Copy(BitConverter.GetBytes(count), 0, data, index, 4);
			index += 4;
			Array.Copy(BitConverter.GetBytes(numDI), 0, data, index, 4);
			index += 4;
			AutoFilter autoFilter = filter.FilterColumns.AutoFilter;
			// The 0x08 flag is set when the filter belongs to a worksheet or has no parent. For a
			// ListObject the flag stays clear, and the table id is written instead of -1.
			if (autoFilter.m_parent == null || autoFilter.m_parent is Worksheet)
				data[index] = 0x08;
			index++;
			index += 5;
			int id = -1;
			if (autoFilter.m_parent != null && autoFilter.m_parent is ListObject)
			{
				id = ((ListObject)autoFilter.m_parent).Id;
			}
			Array.Copy(BitConverter.GetBytes(id), 0, data, index, 4);
			// Sized for every entry appended below, so j ends exactly at the array's length.
			subRecords = new BIFFRecord[count + numDI];
			int j = 0;
			foreach (object o in filters)
			{
				if (o is DateTimeGroupItem)
					continue;
				ContinueFrt12Record r;
				r = new ContinueFrt12Record();
				r.SetFilterCriteria(filter, o);
				subRecords[j++] = r;
			}
			if (filters.MatchBlank)
			{
				ContinueFrt12Record r;
				r = new ContinueFrt12Record();
				r.SetFilterMatchBlank(filter);
				subRecords[j++] = r;
			}
			foreach (object o in filters)
			{
				DateTimeGroupItem item;
				item = o as DateTimeGroupItem;
				if (item == null)
					continue;
				ContinueFrt12Record r;
				r = new ContinueFrt12Record();
				r.SetFilterDateTimeGroup(filter, item);
				subRecords[j++] = r;
			}
		}
		/// <summary>
		/// Writes the identifier bytes and a 0x01 flag, then the filter range's start and end row
		/// and column as 2-byte values at offsets 4 to 11. Only the low two bytes of each int are
		/// copied. Returns 12, the first free offset.
		/// </summary>
		private int WriteHeader(FilterColumn filter)
		{
			data[0] = (byte)0x7e;
			data[1] = (byte)0x08;
			data[2] = (byte)0x01;
			CellArea area = filter.FilterColumns.AutoFilter.RangeArea;
			Array.Copy(BitConverter.GetBytes(area.StartRow), 0, data, 4, 2);
			Array.Copy(BitConverter.GetBytes(area.EndRow), 0, data, 6, 2);
			Array.Copy(BitConverter.GetBytes(area.StartColumn), 0, data, 8, 2);
			Array.Copy(BitConverter.GetBytes(area.EndColumn), 0, data, 10, 2);
			int index = 12;
			return index;
		}
	}
	/// <summary>
	/// Represents AutoFilter record.
	/// </summary>
	class AutoFilterRecord : BIFFRecord
	{
		/// <summary>
		/// Set only for multiple filters that need the extended layout; it is written right after
		/// this record.
		/// </summary>
		internal AutoFilter12Record record12;

		internal AutoFilterRecord()
		{
			this.Identifier = 0x9e;
			this.Length = 24;
		}

		///<summary>
		///Write data to stream
		///</summary>
		internal override void WriteRecord(DataOutStream stream)
		{
			base.WriteRecord(stream);
			if (record12 != null)
			{
				record12.WriteRecord(stream);
			}
		}

		///<summary>
		///Set filter column.
		///</summary>
		///<param name="filter">The filter column.</param>
		internal void SetFilterColumn(FilterColumn filter)
		{
			// Resets the extended record and the default length, so a repeated call starts clean.
			record12 = null;
			this.Length = 24;
			switch (filter.FilterType)
			{
				case FilterType.CustomFilters:
				case FilterType.Top10:
					SetFilterColumn(new FilterColumn2003(filter));
					return;

				case FilterType.MultipleFilters:
					MultipleFilterCollection mfc = (MultipleFilterCollection)filter.Filter;
					if (mfc.Count < 1)
					{
						SetFilterColumn(new FilterColumn2003(filter));
						return;
					}
					// Multiple filters with one or two plain string values and no blank match fit
					// the two-criteria form. Any other mix, such as a non-string value or
					// MatchBlank, takes the extended record.
					switch (mfc.Count)
					{
						case 0:
							SetFilterColumn(new FilterColumn2003(filter));
							return;
						case 1:
							if (mfc.MatchBlank) { }
							else if (mfc[0] is string)
							{
								SetFilterColumn(new FilterColumn2003(filter));
								return;
							}
							break;
						case 2:
							if (mfc.MatchBlank) { }
							else if (mfc[0] is string && mfc[1] is string)
							{
								SetFilterColumn(new FilterColumn2003(filter));
								return;
							}
							break;
					}
					record12 = new AutoFilter12Record();
					record12.SetMultiFilter(filter);
					break;

				case FilterType.ColorFilter:
					//no support
					break;

				case FilterType.DynamicFilter:
					//no support
					break;

				case FilterType.IconFilter:
					//no support
					break;
			}
			// Reached for multiple filters needing the extended record and for colour, dynamic,
			// icon and any unlisted filter types: a 24-byte body holding the field index and fixed
			// flag bytes, with no criteria.
			this.data = new byte[this.Length];
			this.data[0] = (byte)filter.FieldIndex;
			this.data[2] = 0x01;
			this.data[5] = 0x02;
			this.data[12] = 0x28;
			this.data[13] = 0x40;
		}

		/// <summary>
		/// Encodes a two-criteria filter: 10-byte criterion slots at offsets 4 and 14, then each
		/// string criterion as a 1-byte flag and UTF-16 text starting at offset 24. Length is grown
		/// first so the buffer has room, with each non-error string adding 2 * length + 1; for
		/// example "abc" adds 7, making 31. Strings equal to an error literal are stored as an
		/// error code instead and add nothing.
		/// </summary>
		private void SetFilterColumn(FilterColumn2003 filter)
		{
			int errorCode1 = -1;
			int errorCode2 = -1;

			string str1 = null;
			string str2 = null;

			if (filter.IsTop10 == false)
			{
				if (filter.FilterOperatorType1 != FilterOperatorType.None &&
					filter.Criteria1 != null && filter.Criteria1 is string)
				{
					str1 = (string)filter.Criteria1;
					// A leading '#' marks a possible error literal; any other '#' string stays
					// text.
					if (str1.Length > 0 && str1[0] == '#')
					{
						switch (str1)
						{
							case "#DIV/0!": errorCode1 = 0x07; break;
							case "#N/A": errorCode1 = 0x2a; break;
							case "#NAME?": errorCode1 = 0x1d; break;
							case "#NULL!": errorCode1 = 0x00; break;
							case "#NUM!": errorCode1 = 0x24; break;
							case "#REF!": errorCode1 = 0x17; break;
							case "#VALUE!": errorCode1 = 0x0f; break;
							default:
								//else we let it go as string type.
								this.Length += (short)(2 * str1.Length + 1);
								break;
						}
					}
					else
					{
						this.Length += (short)(2 * str1.Length + 1);
					}
				}

				if (filter.FilterOperatorType2 != FilterOperatorType.None &&
					filter.Criteria2 != null && filter.Criteria2 is string)
				{
					str2 = (string)filter.Criteria2;
					if (str2.Length > 0 && str2[0] == '#')
					{
						switch (str2)
						{
							case "#DIV/0!": errorCode2 = 0x07; break;
							case "#N/A": errorCode2 = 0x2a; break;
							case "#NAME?": errorCode2 = 0x1d; break;
							case "#NULL!": errorCode2 = 0x00; break;
							case "#NUM!": errorCode2 = 0x24; break;
							case "#REF!": errorCode2 = 0x17; break;
							case "#VALUE!": errorCode2 = 0x0f; break;
							default:
								//else we let it go as string type.
								this.Length += (short)(2 * str2.Length + 1);
								break;
						}
					}
					else
					{
						this.Length += (short)(2 * str2.Length + 1);
					}
				}
			}

			this.data = new byte[this.Length];
			this.data[0] = (byte)filter.FieldIndex;

			// Option fills bytes 2 and 3; the branches below may overwrite byte 2.
			Array.Copy(BitConverter.GetBytes(filter.Option), 0, this.data, 2, 2);

			// A top-10 filter with no value keeps only the field index and option.
			if (filter.IsTop10 && filter.Criteria1 == null)
			{
				//top 10 value is null;
				return;
			}
			// With no first criterion, byte 2 becomes 0x04, Equal and NotEqual get their own slot
			// bytes, and the second criterion is not written.
			if (filter.Criteria1 == null)
			{
				this.data[2] = 0x04;
				switch (filter.FilterOperatorType1)
				{
					case FilterOperatorType.Equal:
						this.data[4] = 0x0c;
						this.data[5] = 0x02;
						break;

					case FilterOperatorType.NotEqual:
						this.data[4] = 0x0e;
						this.data[5] = 0x05;
						break;

					default:
						this.data[5] = 0x02;
						break;
				}
				return;
			}

			if (filter.FilterOperatorType1 != FilterOperatorType.None)
			{
				SetCriteria(4, filter.FilterOperatorType1, filter.Criteria1, errorCode1);
			}

			if (filter.FilterOperatorType2 != FilterOperatorType.None)
			{
				SetCriteria(14, filter.FilterOperatorType2, filter.Criteria2, errorCode2);
			}

			// s tracks the next free byte after the strings written so far, so the second string
			// follows the first.
			int s = 24;

			if (errorCode1 == -1 && str1 != null)
			{
				this.data[24] = 1;
				Array.Copy(Encoding.Unicode.GetBytes(str1), 0, this.data, 25, str1.Length * 2);
				s += 1 + str1.Length * 2;
			}

			if (errorCode2 == -1 && str2 != null)
			{
				this.data[s] = 1;
				Array.Copy(Encoding.Unicode.GetBytes(str2), 0, this.data, s + 1, str2.Length * 2);
				s += 1 + str2.Length * 2;
			}
		}

		/// <summary>
		/// Fills one 10-byte criterion slot at offset: byte offset+1 takes the operator code and
		/// byte offset the value type, with the value after them. An error code wins over the
		/// value. A string slot stores only its length at offset+6, since the text goes after the
		/// slots. An int is widened to a double. Other value types leave the type byte zero.
		/// </summary>
		private void SetCriteria(int offset, FilterOperatorType operatorType, object filterCriteria, int errorCode)
		{
			switch (operatorType)
			{
				case FilterOperatorType.Equal:
					this.data[offset + 1] = 0x02;
					break;
				case FilterOperatorType.NotEqual:
					this.data[offset + 1] = 0x05;
					break;
				case FilterOperatorType.GreaterThan:
					this.data[offset + 1] = 0x04;
					break;
				case FilterOperatorType.GreaterOrEqual:
					this.data[offset + 1] = 0x06;
					break;
				case FilterOperatorType.LessThan:
					this.data[offset + 1] = 0x01;
					break;
				case FilterOperatorType.LessOrEqual:
					this.data[offset + 1] = 0x03;
					break;
			}

			if (errorCode != -1)
			{
				this.data[offset] = 0x08;
				this.data[offset + 2] = (byte)errorCode;
				this.data[offset + 3] = 0x01;
				return;
			}

			if (filterCriteria == null)
			{
				switch (operatorType)
				{
					case FilterOperatorType.Equal:
						this.data[offset] = 0x0c;
						break;
					case FilterOperatorType.NotEqual:
						this.data[offset] = 0x0e;
						break;
					default:
						this.data[offset] = 0x06;
						this.data[offset + 6] = 0x00;
						break;
				}
				return;
			}

			switch (Type.GetTypeCode(filterCriteria.GetType()))
			{
				//string length in offset+6
				case TypeCode.String:
					this.data[offset] = 0x06;
					// The length is cast to a byte, so only its low 8 bits are stored.
					this.data[offset + 6] = (byte)((string)filterCriteria).Length;
					break;
				case TypeCode.Double:
					this.data[offset] = 0x04;
					Array.Copy(BitConverter.GetBytes((double)filterCriteria), 0, this.data, offset + 2, 8);
					break;
				case TypeCode.Int32:
					this.data[offset] = 0x04;
					Array.Copy(BitConverter.GetBytes((double)(int)filterCriteria), 0, this.data, offset + 2, 8);
					break;
				case TypeCode.Boolean:
					this.data[offset] = 0x08;
					this.data[offset + 2] = (byte)((bool)filterCriteria ? 1 : 0);
					break;
			}
		}
	}
}
