/// <summary>
/// Looks for a two-symbol pair in the current text item: the symbol at the index must appear in the
/// record's header, the next symbol not treated as whitespace is found, both are located in the
/// primary and secondary chunks, and the table entry at those positions supplies replacements. On
/// success the caller's index moves past the consumed symbols.
/// </summary>
internal sealed class TextMatchFinder : IReader
{
    private ContainerRecord record;
    private OffsetBase useLineFeedAsNewPara;

    internal TextMatchFinder(ContainerRecord a, OffsetBase b)
    {
        record = a;
        useLineFeedAsNewPara = b;
    }

    /// <summary>
    /// Checks whether the symbol at the given index starts a known pair with the next significant symbol and applies the pair.
    /// </summary>
    public bool TryRead(ItemCursor textState, ref int symblIndex)
    {
        int res = record.GetHeader().IndexOf(textState.GetCurrentItem().GetItem(symblIndex).GetSymbol());
        if (res == -1)
            return false;

        // The scan returns false if the item ends before a non-whitespace symbol turns up, so a
        // symbol at the end of an item never pairs.
        int tmpIndex = symblIndex;

        do
        {
            tmpIndex++;
            if (tmpIndex == textState.GetCurrentItem().GetLength())
                return false;
        }
        while (BitExtractor.UnicodeWhitespacePolicy(textState.GetCurrentItem().GetItem(tmpIndex).GetSymbol(), textState.GetContext().GetParagraph().GetFlags(), useLineFeedAsNewPara));

        int first = record.GetPrimaryChunk().FindIndex(textState.GetCurrentItem().GetItem(symblIndex).GetSymbol());
        // A header symbol missing from the primary chunk throws, while a second symbol missing
        // from the secondary chunk only returns false.
        if (first == -1)
            throw new BuildException(string.Format(StringTable5.Lookup(-844789735), (object)textState.GetCurrentItem().GetItem(symblIndex).GetSymbol()));

        int second = record.GetSecondaryChunk().FindIndex(textState.GetCurrentItem().GetItem(tmpIndex).GetSymbol());
        if (second == -1)
            return false;

        // Both positions must lie below the record's start and end offsets respectively, or no
        // pair is applied.
        if (first >= record.GetStartOffset() || second >= record.GetEndOffset())
            return false;

        return ProcessSymbolProperties(textState, ref symblIndex, first, second, tmpIndex);
    }

    private bool ProcessSymbolProperties(ItemCursor textState, ref int symblIndex, int first, int second, int tmpIndex)
    {
        bool bResult = false;

        MatchEntry bestMatch = record.GetRecords()[first].GetEntries()[second];

        // Nonzero major and minor versions select the first and second replacements; with both
        // zero the result is false but the index still moves to the second symbol.
        if (record.GetMajorVersion() != 0)
        {
            BitExtractor.ApplyReplacement(bestMatch.GetFirst(), textState.GetCurrentItem().GetItem(symblIndex).GetText(), textState);
            if (!bResult)
                bResult = true;
        }
        if (record.GetMinorVersion() != 0)
        {
            BitExtractor.ApplyReplacement(bestMatch.GetSecond(), textState.GetCurrentItem().GetItem(symblIndex).GetText(), textState);
            if (!bResult)
                bResult = true;
            // Only when the second replacement applies does the index move past the second symbol;
            // otherwise it stops on it.
            tmpIndex = tmpIndex + 1;
        }
        symblIndex = tmpIndex;
        return bResult;
    }
}
