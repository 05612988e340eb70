/// <summary>
/// Typed get and set of a single T value, extending uuu.
/// </summary>
internal interface ISettable<T> : uuu {
    T GetValue();
    void SetValue(T value);
}
