/// <summary>
/// Singleton binder whose CreateBinding pairs each given encoder with this binder in a new
/// EncodingBinding.
/// </summary>
internal sealed class Binder2 : EncodingBinderBase
{
    public static readonly Binder2 Instance = new Binder2();

    protected internal override IEncodingBinding CreateBinding(EncoderBase encoder)
    {
        return new EncodingBinding(encoder, this);
    }
}
