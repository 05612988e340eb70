/// <summary>
/// Returns one untyped object from GetValue.
/// </summary>
internal interface IValueProvider
{
    object GetValue();
}
