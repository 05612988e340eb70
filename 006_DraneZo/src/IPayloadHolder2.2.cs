/// <summary>
/// Gets the current BindingPair payload or applies a given one.
/// </summary>
internal interface IPayloadHolder2
{
    void ApplyPayload(BindingPair payload);
    BindingPair GetPayload();
}
