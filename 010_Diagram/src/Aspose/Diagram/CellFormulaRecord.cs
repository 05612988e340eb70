/*
 * Models a one-cell record with a section index, a cell index and a row index, built either from a
 * byte buffer or from explicit values. FormatText turns it into display text through a
 * string-table template. SerializeBytes writes the indices back into a byte layout with the same
 * positions that the buffer constructor reads. WriteToIndex passes layout metrics to the matching
 * geometry, or to one of its coordinate rows, on a shape found through the resolver.
 */
using System;

namespace Aspose.Diagram
{
	internal sealed class CellFormulaRecord : RecordBase
	{
		public CellFormulaRecord(byte[] data, int offset, ShapeTextResolver resolver)
			: base(8)
		{
			this.textResolver = resolver;
			// The row is taken from the single byte at offset+1, while SerializeBytes writes the
			// row as four bytes at positions 1 to 4. Only the low byte of a row survives a round
			// trip.
			this.sectionIndex = (int) data[offset + 5];
			this.cellIndex = (int) data[offset + 6];
			this.rowIndex = (int) data[offset + 1];
		}

		public CellFormulaRecord(int section, int cell, int row, ShapeTextResolver resolver)
			: base(8)
		{
			this.textResolver = resolver;
			this.sectionIndex = section;
			this.cellIndex = cell;
			this.rowIndex = row;
		}

		public override string FormatText(params string[] args)
		{
			// Section numbers start at 10, so section 10 gives geometry number 1 and section 12
			// gives 3. When the row is 0, the third template argument is an empty string.
			int geometryNumber = this.sectionIndex - 10 + 1;
			string cellText = string.Empty;
			if (0 == this.rowIndex)
			{
				cellText = DiagramValueConverter.FormatAlignCode(this.cellIndex);
			}
			else
			{
				cellText = this.textResolver.LookupText(10, this.cellIndex);
			}
			// The row is printed only when it is non-zero, and the cell text comes from
			// FormatAlignCode for row 0 and from the resolver for other rows.
			return string.Format(StringTable.GetString2(-231466192), geometryNumber, cellText, 0 == this.rowIndex ? string.Empty : this.rowIndex.ToString());
		}

		public override byte[] SerializeBytes()
		{
			byte[] bytes = new byte[this.GetLength()];
			bytes[0] = 114;
			Array.Copy(BitConverter.GetBytes(this.rowIndex), 0, bytes, 1, 4);
			bytes[5] = (byte) this.sectionIndex;
			bytes[6] = (byte) this.cellIndex;
			return bytes;
		}

		public override void WriteTo(LayoutMetrics2 metrics)
		{
			this.WriteToIndex(-1, metrics);
		}

		public override void WriteToIndex(int index, LayoutMetrics2 metrics)
		{
			Shape shape = this.textResolver.GetShape(index);
			if (shape != null)
			{
				// This is the same offset of 10, but zero-based, so section 12 selects
				// GetGeometries()[2].
				int geometryIndex = this.sectionIndex - 10;
				if (shape.GetGeometries().Count > geometryIndex)
				{
					Geom geometry = shape.GetGeometries()[geometryIndex];
					if (0 == this.rowIndex)
					{
						metrics.SetBottom(this.cellIndex);
						geometry.ApplyMetrics((LayoutMetrics2) metrics.Clone());
					}
					else
					{
						metrics.SetBottom(this.cellIndex);
						// Rows are one-based, so row 1 goes to CoordinateCol[0]. Each target
						// receives metrics.Clone() instead of the instance the caller passed.
						geometry.CoordinateCol[this.rowIndex - 1].ApplyMetrics((LayoutMetrics2) metrics.Clone());
					}
				}
			}
		}
		private ShapeTextResolver textResolver;
		private int sectionIndex;
		private int cellIndex;
		private int rowIndex;
	}
}
