/// <summary>
/// Returns the implementer's value as an IValueCursor.
/// </summary>
internal interface IValueProvider
{
    IValueCursor GetValue();
}
