/// <summary>
/// Fluent transform chain: every method returns the chain, so translate, scale, clip, push and pop
/// steps can be written as one expression.
/// </summary>
internal interface ITransformChain : IDocumentBuilder
{
	ITransformChain TransformRect(double x, double y, double width, double height);

	ITransformChain Translate(double x, double y);

	ITransformChain Scale(double x, double y);

	ITransformChain Concatenate(double a, double b, double c, double d, double e, double f);

	ITransformChain ClipRect(double x, double y, double width, double height);

	ITransformChain SkewRect(double x, double y, double width, double height);

	ITransformChain Reset();

	ITransformChain Push();

	ITransformChain Pop();

	ITransformChain Invert();

	ITransformChain Identity();

	ITransformChain Flip();

	ITransformChain Save();

	ITransformChain Restore();

	ITransformChain Apply();

	ITransformChain Commit();

	/// <summary>
	/// Rotate takes no angle, unlike Translate and Scale, which both take x and y.
	/// </summary>
	ITransformChain Rotate();

	ITransformChain End();
}
