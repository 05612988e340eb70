/// <summary>
/// Stores a RecordList2 of xxk behind a plain getter and setter.
/// </summary>
internal sealed class ResultHolder : rjf
{
    private RecordList2<xxk> pool;

    internal RecordList2<xxk> GetPool()
    {
        return pool;
    }

    internal void SetPool(RecordList2<xxk> value)
    {
        pool = value;
    }
}
