/// <summary>
/// Compares a string or two floats, resets, invalidates, copies from another comparer, and
/// redeclares GetHashCode.
/// </summary>
internal interface IValueComparer
{
    void Reset();

    bool Equals(string arg0);

    bool Equals(float arg0, float arg1);

    void Invalidate();

    void CopyFrom(IValueComparer arg0);

    int GetHashCode();
}
