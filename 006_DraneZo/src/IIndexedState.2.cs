/// <summary>
/// Resettable indexed state with lookup, count, a position that can be set or cleared, a limit,
/// flags and a text description.
/// </summary>
internal interface IIndexedState
{
    void Reset();

    int Lookup(int index);

    int GetCount();

    int GetPosition();

    void SetPosition(int position);

    void ClearPosition();

    void SetLimit(int limit);

    void SetFlags(int flags);

    int GetFlags();

    string Describe();
}
