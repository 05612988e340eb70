/// <summary>
/// Exposes one untyped payload object, which callers must cast themselves.
/// </summary>
internal interface IPayload
{
    object GetPayload();
}
