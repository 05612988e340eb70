/// <summary>
/// wlb subtype whose BuildFrame takes size, format, stride and raw bytes and returns an
/// IFrameBuilder.
/// </summary>
internal interface IFrameBuilder: wlb
{
	IFrameBuilder BuildFrame(int width, int height, htf format, int stride, byte[] data);
}
