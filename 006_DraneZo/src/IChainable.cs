/// <summary>
/// Exposes a SignatureKey value and chains to another IChainable chosen by a key.
/// </summary>
internal interface IChainable
{
    SignatureKey GetValue();

    IChainable Chain(SignatureKey key);
}
