/// <summary>
/// Builds a glyph mapper for every entry
/// </summary>
internal sealed class FontSetBuilder : EntryBuilderBase
{
    /// <summary>
    /// Creates the mappers of the entries
    /// </summary>
    protected override void cww()
    {
        // One mapper slot per record in fne.dfv(); a record that fails a check throws and leaves
        // the remaining slots unfilled.
        fng = new SubstitutionBase[fne.dfv().Count];

        for (int fontIndex = 0; fontIndex < fne.dfv().Count; fontIndex++)
        {
            // Only records whose GetRecordSize is 1 are accepted, and they must also be an
            // ObjectHeader; other sizes throw FontParseException naming the size.
            if (fne.dfv()[fontIndex].GetRecordSize() == 1)
            {
                ObjectHeader header = fne.dfv()[fontIndex] as ObjectHeader;
                if (header == null)
                {
                    throw new FontException2(string.Format(StringDecoder.GetString(1905189153), fne.dfs()));
                }

                fng[fontIndex] = new SequenceGlyphMapper(header, fne);
            }
            else
            {
                throw new FontParseException(string.Format(StringDecoder.GetString(1905189197), fne.dfs(), fne.dfv()[fontIndex].GetRecordSize()));
            }
        }
    }
}
