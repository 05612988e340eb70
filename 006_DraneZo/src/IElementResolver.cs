/// <summary>
/// Turns an AttributeReader into a WrappingProcessor.
/// </summary>
internal interface IElementResolver
{
    WrappingProcessor Resolve(AttributeReader reader);
}
