/// <summary>
/// Node factory that encodes a width-by-height pixel buffer and returns an IBlockEncoder.
/// </summary>
internal interface IBlockEncoder : INodeFactory
{
    IBlockEncoder Encode(int width, int height, IStateSet pixelFormat, int bufferType, byte[] buffer);
}
