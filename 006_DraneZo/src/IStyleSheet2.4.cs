/// <summary>
/// Clearable, resettable, mergeable set queried by string or by point, with a count.
/// </summary>
internal interface IStyleSheet2
{
    void Clear();
    bool Contains(string s);
    bool Contains(float x, float y);
    void Reset();
    void Merge(IStyleSheet2 copy);
    int GetCount();
}
