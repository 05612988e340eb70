/// <summary>
/// Builds a new LengthValue from the base class's context, scale and code on every GetValue call.
/// </summary>
internal sealed class StopFactory : ScaledCodeBase<LengthValue>
{
    public override LengthValue GetValue()
    {
        DocumentSession2 context = GetContext();
        float scale = GetScale();
        var value = new LengthValue(context, scale, GetCode());
        return value;
    }
}
