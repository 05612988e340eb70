/// <summary>
/// Object-keyed map with lookup and assignment and a replaceable IRecordSource3 comparer.
/// </summary>
internal interface IObjectMap
{
    object Lookup(object key);

    void Assign(object key, object value);

    IRecordSource3 GetComparer();

    void SetComparer(IRecordSource3 comparer);
}
