/// <summary>
/// Supplies a RowSet through its single GetRows method.
/// </summary>
internal interface IRowSource2
{
    RowSet GetRows();
}
