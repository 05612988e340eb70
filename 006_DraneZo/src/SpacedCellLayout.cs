internal sealed class SpacedCellLayout : BucketItem
{
    /// <summary>
    /// New instance.
    /// </summary>
    /// <param name="string3Source">Source of the chars.</param>
    /// <param name="charsCount">Chars count.</param>
    public SpacedCellLayout(TextElement2 string3Source, int charsCount)
    {
        // Points must be set before AddPoint. Every character counts as a space, filled with ' '.
        SetPoints(new SeriesSortedList());
        GetPoints().AddPoint(string3Source.GetWidth(charsCount), string3Source);
        SetCharCount(charsCount);
        SetSpaceCount(charsCount);
        SetFillChar(' ');
    }
}
