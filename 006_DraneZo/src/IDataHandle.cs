/// <summary>
/// Declares one getter that returns a HandleObject.
/// </summary>
internal interface IDataHandle
{
    HandleObject GetHandle();
}
