/// <summary>
/// Cursor contract: reset, advance by a count, shrink with or without a count, set position or
/// mode, and report count, capacity, priority and a description.
/// </summary>
internal interface IStreamCursor
{
    void Reset();
    int Advance(int count);

    int Count();

    int Capacity();

    void Shrink(int count);

    void Shrink();

    void SetPosition(int position);

    void SetMode(int mode);

    int Priority();

    string Describe();
}
