using System;
using Aspose.Font.Glyphs;

/// <summary>
/// Replaces a glyph by the glyph that the index table maps it to.
/// </summary>
internal sealed class GlyphMapper : SubstitutionBase
{
	private GlyphIndexTable indexTable;

	private TableBase table;

	internal GlyphMapper(GlyphIndexTable indexTable, TableBase table)
	{
		this.table = table;
		this.indexTable = indexTable;
	}

	/// <summary>
	/// Replaces the glyph at the given position.
	/// </summary>
	/// <param name="context">context holding the glyphs</param>
	/// <param name="position">position of glyph</param>
	/// <returns>false if the glyph has no mapping</returns>
	public bool TryMapGlyph(FontContext2 context, ref int position)
	{
		// A mapping result of -1 means the glyph has no entry in the index table.
		int index = this.indexTable.GetMapping().hip(context.GetCurrentItem().dlx(position).GlyphId());
		if (index == -1)
		{
			return false;
		}
		return this.Replace(context, ref position, index);
	}

	private bool Replace(FontContext2 context, ref int position, int index)
	{
		int num = index;
		// An index past the table's last entry throws instead of reading out of range.
		if (num > this.indexTable.GetCount() - 1)
		{
			throw new FontException2(string.Format("Index {0} is out of range. Font file doesn't contains such glyph index.", this.indexTable.GetLabel()));
		}
		context.GetCurrentItem().dmq(position, new GlyphInfo(new GlyphUInt32Id(this.indexTable.ToArray()[index])));
		// Moves past the replaced glyph so the caller continues with the next one.
		position++;
		return true;
	}
}
