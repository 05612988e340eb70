/// <summary>
/// A row index and label read from a stream by Create. The index comes first through the length
/// reader and the label second, so the stream must hold them in that order.
/// </summary>
internal sealed class RowState : Pair6
{
    public int GetRowIndex()
    {
        return rowIndex;
    }
    public void SetRowIndex(int a) { rowIndex = a; }
    public string GetRowLabel()
    {
        return rowLabel;
    }
    public void SetRowLabel(string a) { rowLabel = a; }
    public static RowState Create(ReaderStream a)
    {
        RowState state = new RowState();
        state.SetRowIndex(a.CreateLengthReader().fhsp());
        state.SetRowLabel(a.ReadString());
        return state;
    }
    private int rowIndex;
    private string rowLabel;
}
