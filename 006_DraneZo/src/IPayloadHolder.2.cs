/// <summary>
/// Stores and returns one ContextSlot, so callers can attach shared context to an object.
/// </summary>
internal interface IPayloadHolder
{
    void SetPayload(ContextSlot payload);
    ContextSlot GetPayload();
}
