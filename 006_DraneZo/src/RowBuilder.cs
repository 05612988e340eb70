/// <summary>
/// Holds two indices that can be set after construction, and on each CreateRow call packs them with
/// inherited base fields and a fixed 1 into a new RowRecord.
/// </summary>
internal sealed class RowBuilder : BaseRow
{
    private int firstIndex;
    private int secondIndex;

    public int ReadFirstIndex() { return firstIndex; }
    public int ReadSecondIndex() { return secondIndex; }

    public RowRecord CreateRow()
    {
        var textStatePreset = new RowRecord(cbrc, cbrd, cbrb, cbra, 1, firstIndex, secondIndex);
        return textStatePreset;
    }

    public void WriteFirstIndex(int value) { firstIndex = value; }
    public void WriteSecondIndex(int value) { secondIndex = value; }
}
