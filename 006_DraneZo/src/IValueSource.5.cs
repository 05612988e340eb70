/// <summary>
/// Exposes a ValueList through a read-only property.
/// </summary>
internal interface IValueSource
{
    ValueList Values { get; }
}
