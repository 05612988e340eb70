/*
 * Describes one query table field: an id, a name, a linked table column id (-1 when unset), and an
 * Options int. Options packs six flags into bits 0-5 and a sort key into bits 8-15.
 */
namespace Aspose.Cells
{	   
	internal class QueryTableField
	{ 
		internal int _Id;

		internal string _Name;

		internal int _TableColumnId = -1;

		internal int Options = 0;

		internal QueryTableField()
		{
		}

		internal void Copy(QueryTableField source, CopyOptions options)
		{
			this._Id = source._Id;
			this._Name = source._Name;
			this._TableColumnId = source._TableColumnId;
			this.Options = source.Options;
		}

		internal bool IsUserdefined
		{
			get
			{
				return (this.Options & 1) != 0;
			}
			set
			{
				if (value)
				{
					this.Options |= 1;
				}
				else
				{
					// -2 is ~1, so only bit 0 is cleared; the other setters use ~2, ~4, ~8, ~32
					// and ~16 the same way.
					this.Options &= -2;
				}
			}
		}

		internal bool FillFormulas
		{
			get
			{
				return (this.Options & 2) != 0;
			}
			set
			{
				if (value)
				{
					this.Options |= 2;
				}
				else
				{
					this.Options &= -3;
				}
			}
		}

		internal bool RowNumbers
		{
			get
			{
				return (this.Options & 4) != 0;
			}
			set
			{
				if (value)
				{
					this.Options |= 4;
				}
				else
				{
					this.Options &= -5;
				}
			}
		}

		internal bool IsClipped
		{
			get
			{
				return (this.Options & 8) != 0;
			}
			set
			{
				if (value)
				{
					this.Options |= 8;
				}
				else
				{
					this.Options &= -9;
				}
			}
		}

		internal bool IsSortDesc
		{
			get
			{
				// Bit 5 marks descending order, while IsSort below uses bit 4.
				return (this.Options & 32) != 0;
			}
			set
			{
				if (value)
				{
					this.Options |= 32;
				}
				else
				{
					this.Options &= -33;
				}
			}
		}

		internal bool IsSort
		{
			get
			{
				return (this.Options & 16) != 0;
			}
			set
			{
				if (value)
				{
					this.Options |= 16;
				}
				else
				{
					this.Options &= -17;
				}
			}
		}

		internal int SortKey
		{
			get
			{
				return (this.Options >> 8) & 255;
			}
			set
			{
				// -65281 is ~0xFF00, which clears bits 8-15. The value is not masked, so SortKey 3
				// adds 768, but a key over 255 also sets higher bits that the getter's & 255
				// hides.
				this.Options &= -65281;
				this.Options |= value << 8;
			}
		}
	}
}
