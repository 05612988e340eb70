/// <summary>
/// Returns one untyped value.
/// </summary>
internal interface IValueProvider2
{
    object GetValue();
}
