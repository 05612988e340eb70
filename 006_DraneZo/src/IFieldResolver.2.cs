/// <summary>
/// Resolves an ElementRef from a DecoderSource, with separate methods for a field and a key.
/// </summary>
internal interface IFieldResolver
{
    ElementRef ResolveField(DecoderSource source);

    ElementRef ResolveKey(DecoderSource source);
}
