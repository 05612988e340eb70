/*
 * Encodes one pivot cache field as a BIFF record (identifier 0x00C7). The record holds a 16-bit
 * flag word, parent and base indexes, four item counts and the field name. The flags come from the
 * field's content and grouping properties. Grouping decides which counts and indexes are written:
 * calculated fields come first, then fields with group items, then ordinary fields. The private
 * helper tests whether a shared item collection holds only date-time values.
 */
using Aspose.Cells.Record;
using System.Data;
using System;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxFDBRecord.
	/// </summary>
	internal class SxFDBRecord :BIFFRecord
	{
		internal SxFDBRecord(PivotCacheField sxFdb)
		{
			Identifier = 0x00C7;

			// Decides the name's storage width: one byte per character for ASCII, two otherwise.
			bool isAScii = BiffStringHelper.IsASCII(sxFdb._name);
			
			// The header fields fill offsets 0 to 15. The name characters are added on top of
			// these 17 fixed bytes.
			Length = 17;
			if(sxFdb._name!=null)
				Length += (short)(isAScii?sxFdb._name.Length:sxFdb._name.Length*2);

			this.data = new Byte[Length];

			ushort option =0;

			if(sxFdb.IsGatherd)option |= 0x0001;
			if(sxFdb.IsServerBased)option |= 0x2000;
			if(sxFdb.CantGetUniqueItems)option |= 0x4000;
			if(sxFdb.IsCalculated)option |= 0x8000;

			CacheFieldGroupType groupType = sxFdb.GroupType;

			// The content-type bits are set only for fields that are not discrete groups.
			if(groupType != CacheFieldGroupType.DiscreteGroup)
			{
				// Dates and numbers together add 0x100|0x800. Numbers without dates add 0x100|0x20
				// instead.
				if(sxFdb.ContainsDates) option |= 0x100|0x800;

				if(sxFdb.ContainsNonDate)option |= 0x400;

				if(sxFdb.ContainsNumbers)
				{
					if(sxFdb.ContainsDates) option |= 0x100;
					else option |= (0x100|0x20);

				}
				if(sxFdb.IsAllInteger)option |= (0x100|0x040);//IntegerOnly
				if(sxFdb.IsTextEtcField)option |= 0x0080; 
				if(sxFdb.MoreThan255Items)option |= 0x200;

				if(sxFdb.IsCalculated) option |= 0x8000;
			}
			
			if(groupType == CacheFieldGroupType.RangeGroup) option |= 0x10;

			// Group items force bit 0 on and clear bit 1, whatever the earlier tests set.
			if(sxFdb.HasGroupItems) 
			{
				option |= 0x0001;
				option &= 0xFFFD;
			}

			int count = 0;
			int parentIndex = 0;

			// Picks the item count in priority order: calculated, then grouped, then empty, then
			// plain. A calculated field uses the cache's record count even if it also has group
			// items.
			if(sxFdb.IsCalculated)
			{
				count = sxFdb.PivotCache.RecordCount;
				option |= 0x8000;
			}
			else if(sxFdb.HasGroupItems)
			{
				count = sxFdb._group._data.Count;
			}
			else if(sxFdb._data == null || sxFdb._data.Count == 0)
			{
				count = sxFdb.PivotCache.RecordCount;
				// An empty field in an empty cache still reports 30 items.
				if(count == 0) count = 30;
			}
			else
			{
				count = sxFdb._data.Count;
			}

			if(sxFdb.HasGroup)
			{
				// A parent index other than -1 also sets flag 0x0008, and range groups add 0x0100.
				parentIndex = sxFdb._group._parentIndex;
				if(parentIndex != -1)
				{
					option |= 0x0008;
				}
				if(sxFdb.GroupType == CacheFieldGroupType.RangeGroup)
				{
					option |= 0x0100;
				}
			}

			
			int offset = 0;

			Array.Copy(BitConverter.GetBytes(option), 0, data, offset, 2);
			// The literal +2 equals offset + 2 here, because offset is still 0.
			Array.Copy(BitConverter.GetBytes((short)parentIndex), 0, data, +2, 2);

			// Offset 4 holds the field's own index when it is calculated, the group's base index
			// when it has group items, -1 for ByParent grouping, and 0 otherwise.
			if(sxFdb.IsCalculated)
			{
				Array.Copy(
					BitConverter.GetBytes((short)sxFdb.Index), 0, data, offset + 4, 2);
			}
			else if(sxFdb.HasGroupItems)
			{
				Array.Copy(
					BitConverter.GetBytes((short)sxFdb._group._baseIndex), 0, data, offset + 4, 2);
			}
			else if(groupType == CacheFieldGroupType.ByParent)
			{
				Array.Copy(
					BitConverter.GetBytes((short)(-1)), 0, data, offset + 4, 2);
			}
			else
			{
				Array.Copy(
					BitConverter.GetBytes((short)0), 0, data, offset + 4, 2);
			}
			
			offset+=6;

			// Offset 6: the count chosen above, written unsigned.
			Array.Copy(BitConverter.GetBytes((ushort)count), 0, data, offset, 2);
			
			// Offset 8: the number of group items, or 0.
			if(sxFdb.HasGroupItems)
			{
				Array.Copy(BitConverter.GetBytes((short)sxFdb._group._data.Count), 0, data, offset + 2, 2);
			}
			else
			{
				Array.Copy(BitConverter.GetBytes((short)0), 0, data, offset + 2, 2);
			}

			// Offset 10: the discrete-property count. This read requires _group to be set for
			// discrete groups.
			if(sxFdb.GroupType == CacheFieldGroupType.DiscreteGroup)
			{
				int preOffset = sxFdb._group._discretePr.Count;
				Array.Copy(BitConverter.GetBytes((short)preOffset), 0, data, offset + 4, 2);
			}
			else
			{
				Array.Copy(BitConverter.GetBytes((short)0), 0, data, offset + 4, 2);
			}

			// Offset 12: the field's own item count. It is 0 for calculated fields, fields without
			// data, and fields marked as not source fields.
			if(sxFdb.IsCalculated || sxFdb._data == null)
			{
				Array.Copy(BitConverter.GetBytes((short)0), 0, data, offset + 6, 2);
			}
			else if(sxFdb.HasGroupItems)
			{
				Array.Copy(BitConverter.GetBytes((ushort)sxFdb._data.Count),
					0, data, offset + 6, 2);
			}
			else
			{
				if(sxFdb.IsNotSrcField)
				{
					Array.Copy(BitConverter.GetBytes((ushort)0), 0, data, offset + 6, 2);
				}
				else
				{
					Array.Copy(BitConverter.GetBytes((ushort)sxFdb._data.Count), 0, data, offset + 6, 2);
				}
			}

			offset+=8;

			// Offset 14 holds the name's character count, followed by its characters. A null name
			// leaves these bytes unwritten.
			if(sxFdb._name!=null)
			{
				Array.Copy(BitConverter.GetBytes((ushort)sxFdb._name.Length), 0, data, offset, 2);
				offset+=2;
				offset +=BiffStringHelper.WriteStringWithoutSize(data, offset ,sxFdb._name);
			}

					
		}

		/// <summary>
		/// Returns true only for a non-empty collection whose items are all DateTimeValue. A null
		/// or empty collection gives false.
		/// </summary>
		private bool IsFullDateTimes(SharedItemCollection data)
		{
			if(data == null || data.Count == 0)
			{
				return false;
			}

			int count = data.Count;
			for(int i = 0; i < count; i++)
			{
				if(data[i].ItemType != SharedItemType.DateTimeValue) 
				{
					return false;
				}
			}
			return true;
		}
	}
}
