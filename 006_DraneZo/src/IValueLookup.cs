/// <summary>
/// Try-pattern lookup of an xaq value by message and key.
/// </summary>
internal interface IValueLookup
{
    bool TryGet(Message message, object key, out xaq value);
}
