/// <summary>
/// Pairs an IStreamFilter and an IBinaryTransform, resolved once in the constructor from either
/// compression modes or names.
/// </summary>
internal sealed class LocatorPair : IStyleHolder2
{
	public LocatorPair(PdfCompressionMode filterMode, PdfCompressionMode transformMode)
	{
		this.streamFilter = LocatorFactory.fflm(filterMode);
		this.binaryTransform = ByteConverter.fwve(transformMode);
	}

	public LocatorPair(string filterName, string transformName)
	{
		this.streamFilter = LocatorFactory.fflm(filterName);
		this.binaryTransform = ByteConverter.fwve(transformName);
	}

	/// <summary>
	/// Returns the same filter object on every call, since the field is readonly.
	/// </summary>
	public IStreamFilter ComputedStyle()
	{
		return this.streamFilter;
	}

	public IBinaryTransform DeclaredStyle()
	{
		return this.binaryTransform;
	}

	private readonly IStreamFilter streamFilter;

	private readonly IBinaryTransform binaryTransform;
}
