/// <summary>
/// Holds an optional object: check whether a value is present, get it, or reset it.
/// </summary>
internal interface IOptional
{
    bool HasValue();
    object GetValue();
    void Reset();
}
