/// <summary>
/// A single Clone that returns object; the interface does not derive from ICloneable.
/// </summary>
internal interface IValueProvider2
{
    object Clone();
}
