/*
 * Builds one GlyphMapper child for each CharString table of the font document, accepting only
 * tables whose record size is 2 and that are GlyphIndexTable instances.
 */
using Aspose.Font;
using Aspose.Font.Cff;
using Aspose.Font.Cff.Dicts;
using Aspose.Font.Cff.Index;
using Aspose.Font.Cff.IndexData.CharStringData;

internal sealed class SegmentBuilder : GlyphLookupSubtable
{
	protected override void EnsureChildren()
	{
		GlyphIndexTable glyphIndexTable = null;
		// The array is sized from the table count, so child i belongs to table i.
		children = new SubstitutionBase[fontDocument.dfv().Count];
		for (int i = 0; i < fontDocument.dfv().Count; i++)
		{
			// The size check runs first: a size other than 2 raises FontParseException naming that
			// size, while a size-2 table of another class raises FontException2.
			if (fontDocument.dfv()[i].GetRecordSize() != 2)
			{
				throw new FontParseException($"'{fontDocument.dfs()}' CharString type {fontDocument.dfv()[i].GetRecordSize()} is not supported");
			}
			glyphIndexTable = (fontDocument.dfv()[i] as GlyphIndexTable) ?? throw new FontException2($"CharString type is not '{2}' CharString type in '{fontDocument.dfs()}' font");
			children[i] = new GlyphMapper(glyphIndexTable, fontDocument);
		}
	}
}
