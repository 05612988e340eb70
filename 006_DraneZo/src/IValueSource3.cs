/// <summary>
/// Source of a reference-type value that also offers a membership test.
/// </summary>
internal interface IValueSource3<T0> where T0 : class
{
    T0 GetValue();
    bool Contains(T0 value);
}
