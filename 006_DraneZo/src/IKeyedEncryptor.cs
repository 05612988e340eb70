/// <summary>
/// Declares encryption of a byte array with a string key within a graphics context.
/// </summary>
[Attribute2((IAttributeValue2)2)]
internal interface IKeyedEncryptor
{
    ICanvasTransformable Encrypt(IGraphicsContext3 context, byte[] data, string key);
}
