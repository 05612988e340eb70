/// <summary>
/// Optional T with HasValue, GetValue and Clear.
/// </summary>
internal interface IOptional<T>
{
    bool HasValue();

    T GetValue();

    void Clear();
}
