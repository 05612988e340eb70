/// <summary>
/// Bytes per row is fwqv divided by 8, truncated. The stride is set by Initialize, which must run
/// before GetStride.
/// </summary>
internal sealed class ScanlineInfo : ValueReaderBase
{
	private int stride;

	public override void Initialize()
	{
		stride = FloatDecoder.hall(fydq(), fydp().fwqv());
	}

	public override int GetBytesPerRow()
	{
		return fydp().fwqv() / 8;
	}

	public int GetStride()
	{
		return stride;
	}
}
