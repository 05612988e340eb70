using DraneZo;

/// <summary>
/// GetValue returns object, so callers cast it themselves. HasValue is a separate check.
/// </summary>
internal interface IValueCursor
{
    bool HasValue();

    object GetValue();

    void Reset();
}
