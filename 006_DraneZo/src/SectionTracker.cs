/// <summary>
/// Keeps one flag for each position of a SectionList, with the number of flags fixed from
/// getLength() when the tracker is built. Mark sets a flag and IsMarked reads it. A flag never goes
/// back to false, and later changes to the list's length are not reflected here.
/// </summary>
internal sealed class SectionTracker
{
    private int size;
    private bool[] read;
    private SectionList valueState;

    internal SectionTracker(SectionList valueState)
    {
        this.valueState = valueState;
        this.size = valueState.getLength();
        read = new bool[size];
        for (int i = 0; i < size; i++)
        {
            read[i] = false;
        }
    }

    internal SectionList GetSections()
    {
        return valueState;
    }

    internal bool IsMarked(int index)
    {
        isValidIndex(index);
        return read[index];
    }

    internal void Mark(int index)
    {
        isValidIndex(index);
        read[index] = true;
    }

    private void isValidIndex(int index)
    {
    }
}
