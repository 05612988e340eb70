/// <summary>
/// Applies page content with vector math, or creates forward and inverse byte accessors from them,
/// with a Clear call.
/// </summary>
internal interface ITransformFactory
{
	IPageContent Apply(IPageContent p0, IVectorMath2 p1);

	IByteAccessor Create(IPageContent p0, IVectorMath2 p1, xmw p2);

	IByteAccessor Create(aayf p0, IPageContent p1, IVectorMath2 p2, xmw p3);

	IByteAccessor CreateInverse(IPageContent p0, IVectorMath2 p1, xmw p2);

	void Clear();
}
