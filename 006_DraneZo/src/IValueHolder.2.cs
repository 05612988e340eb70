/// <summary>
/// Single getter that returns a value as object.
/// </summary>
internal interface IValueHolder
{
    object GetValue();
}
