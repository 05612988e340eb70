/// <summary>
/// Supplies an IFloatProvider, a float scale and streams opened by string.
/// </summary>
internal interface IStreamSource4
{
	IFloatProvider GetReader();

	float GetScale();

	System.IO.Stream OpenStream(string p0);
}
