/*
 * Serializes a pivot cache hierarchy into a record with identifier 197. A size pass over the
 * strings first fixes the buffer length and builds a mask of which optional strings exist. A write
 * pass then lays out a 2-byte flag word, three 4-byte integers, the mask byte, a 2-byte member
 * value type slot and the strings. Both passes must test the same fields in the same order, or the
 * buffer size and mask will not match what is written.
 */
using Aspose.Cells.Pivot;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginPCDHierarchyRecord : XlsbRecord
	{
		internal BrtBeginPCDHierarchyRecord(PivotCacheHierarchy hierarchy)
		{
			identifier = 197;
			// The fixed part is 0x11 = 17 bytes: 2 flag bytes, 4 each for level count, parent set
			// and icon set, 1 mask byte and 2 value-type bytes.
			int num = 0x11;
			int num2 = 0;
			int num3 = 0;
			// Each string costs a 4-byte prefix plus 2 bytes per character, so a 5-character name
			// adds 14. uniqueName and caption are counted unconditionally, so they must not be
			// null.
			num += 4 + hierarchy.uniqueName.Length * 2;
			num += 4 + hierarchy.caption.Length * 2;
			if (hierarchy.dimensionUniqueName != null)
			{
				num += 4 + hierarchy.dimensionUniqueName.Length * 2;
				// num3 is the presence mask for the six optional strings, using bits 1 through
				// 0x20, and is stored as a single byte.
				num3 |= 1;
			}
			if (hierarchy.defaultMemberUniqueName != null)
			{
				num += 4 + hierarchy.defaultMemberUniqueName.Length * 2;
				num3 |= 2;
			}
			if (hierarchy.allUniqueName != null)
			{
				num += 4 + hierarchy.allUniqueName.Length * 2;
				num3 |= 4;
			}
			if (hierarchy.allCaption != null)
			{
				num += 4 + hierarchy.allCaption.Length * 2;
				num3 |= 8;
			}
			if (hierarchy.displayFolder != null)
			{
				num += 4 + hierarchy.displayFolder.Length * 2;
				num3 |= 0x10;
			}
			if (hierarchy.measureGroup != null)
			{
				num += 4 + hierarchy.measureGroup.Length * 2;
				num3 |= 0x20;
			}
			data = new byte[num];
			// num2 packs thirteen boolean properties into bits 1 through 0x1000; only its first 2
			// BitConverter bytes are copied.
			if (hierarchy.IsMeasure)
			{
				num2 |= 1;
			}
			if (hierarchy.IsSet)
			{
				num2 |= 2;
			}
			if (hierarchy.IsAttributeHierarchy)
			{
				num2 |= 4;
			}
			if (hierarchy.IsMeasuresHierarchy)
			{
				num2 |= 8;
			}
			if (hierarchy.IsOnlyOneField)
			{
				num2 |= 0x10;
			}
			if (hierarchy.IsTimeHierarchy)
			{
				num2 |= 0x20;
			}
			if (hierarchy.IsKeyHierarchy)
			{
				num2 |= 0x40;
			}
			if (hierarchy.IsAttributeMemberValueTypeKnown)
			{
				num2 |= 0x80;
			}
			if (hierarchy.IsUnbalancedSet)
			{
				num2 |= 0x100;
			}
			if (hierarchy.IsUnbalanced)
			{
				num2 |= 0x200;
			}
			if (hierarchy.IsUnbalancedGroupSet)
			{
				num2 |= 0x400;
			}
			if (hierarchy.IsUnbalancedGroup)
			{
				num2 |= 0x800;
			}
			if (hierarchy.IsHidden)
			{
				num2 |= 0x1000;
			}
			int num4 = 0;
			Array.Copy(BitConverter.GetBytes(num2), 0, data, num4, 2);
			num4 += 2;
			Array.Copy(BitConverter.GetBytes(hierarchy.levelCount), 0, data, num4, 4);
			num4 += 4;
			Array.Copy(BitConverter.GetBytes(hierarchy.parentSet), 0, data, num4, 4);
			num4 += 4;
			Array.Copy(BitConverter.GetBytes(hierarchy.iconSet), 0, data, num4, 4);
			num4 += 4;
			data[num4++] = (byte)num3;
			// The value type is written only when its known flag (0x80) is set; otherwise the two
			// bytes stay zero. The cursor still advances, so the strings always start at offset
			// 17.
			if (hierarchy.IsAttributeMemberValueTypeKnown)
			{
				Array.Copy(BitConverter.GetBytes(hierarchy.memberValueDatatype), 0, data, num4, 2);
			}
			num4 += 2;
			num4 = XlsbHelper.WriteXLWideString(data, num4, hierarchy.uniqueName);
			num4 = XlsbHelper.WriteXLWideString(data, num4, hierarchy.caption);
			if (hierarchy.dimensionUniqueName != null)
			{
				num4 = XlsbHelper.WriteXLWideString(data, num4, hierarchy.dimensionUniqueName);
			}
			if (hierarchy.defaultMemberUniqueName != null)
			{
				num4 = XlsbHelper.WriteXLWideString(data, num4, hierarchy.defaultMemberUniqueName);
			}
			if (hierarchy.allUniqueName != null)
			{
				num4 = XlsbHelper.WriteXLWideString(data, num4, hierarchy.allUniqueName);
			}
			if (hierarchy.allCaption != null)
			{
				num4 = XlsbHelper.WriteXLWideString(data, num4, hierarchy.allCaption);
			}
			if (hierarchy.displayFolder != null)
			{
				num4 = XlsbHelper.WriteXLWideString(data, num4, hierarchy.displayFolder);
			}
			if (hierarchy.measureGroup != null)
			{
				num4 = XlsbHelper.WriteXLWideString(data, num4, hierarchy.measureGroup);
			}
		}
	}
}
