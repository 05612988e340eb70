/// <summary>
/// Single getter that returns an untyped payload object.
/// </summary>
internal interface IPayloadHolder2
{
    object GetPayload();
}
