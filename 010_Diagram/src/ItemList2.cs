using Aspose.Diagram;

/// <summary>
/// Collection of FormulaRecordReader objects. Add returns the new item's index, and ApplyToAll runs
/// each item in Apply mode in insertion order.
/// </summary>
internal sealed class ItemList2 : Collection<FormulaRecordReader>
{
    public ItemList2()
    {
    }

    public int Add(FormulaRecordReader state)
    {
        InnerList.Add(state);
        int result = InnerList.Count - 1;
        return result;
    }

    public void Remove(FormulaRecordReader state)
    {
        InnerList.Remove(state);
    }

    public void ApplyToAll()
    {
        foreach (FormulaRecordReader inner in InnerList)
        {
            inner.ProcessMode(ExecutionMode.Apply);
        }
    }
}
