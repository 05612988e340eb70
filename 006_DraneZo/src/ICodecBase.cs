/// <summary>
/// COM-visible abstract base whose single abstract Decode turns a CodecInput and an unsigned length
/// into a byte array.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Attribute2(IAttributeValue2.All)]
internal abstract class ICodecBase
{
	public abstract byte[] Decode(CodecInput input, uint length);
}
