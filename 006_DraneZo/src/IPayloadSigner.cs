/// <summary>
/// Hidden-level interface producing an ISvgTransformTarget from a canvas, bytes and a name.
/// </summary>
[ElementKindAttribute(ApiLevel.Hidden)]
internal interface IPayloadSigner
{
    ISvgTransformTarget Sign(IPdfCanvas canvas, byte[] data, string name);
}
