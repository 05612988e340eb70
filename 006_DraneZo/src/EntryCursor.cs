/// <summary>
/// Holds a position in a RangeIndex plus the value there; Advance steps the position by one and
/// rereads the value.
/// </summary>
internal sealed class EntryCursor 
{
    public EntryCursor(RangeIndex ranges, int startIndex, int startValue) 
    {
        rangeIndex = ranges;
        index = startIndex;
        value = startValue; 
    }
	public void Advance()
	{
		index++;
		value = rangeIndex.GetValue(index);
	}

	public RangeIndex rangeIndex;
	public int index;
	public int value;
}
