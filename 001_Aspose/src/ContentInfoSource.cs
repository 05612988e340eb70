/*
 * Pairs raw bytes with a four-part expression. Value reports the expression as data content, and
 * Open builds a transform from the expression's third part, attaches the bytes to it and returns a
 * stream over the result.
 */
using System.Runtime.CompilerServices;
internal sealed class ContentInfoSource : IValueStream
{
	private readonly ByteBuffer9 content;

	private readonly FourPartExpression expression;

	internal ContentInfoSource(byte[] data, FourPartExpression contentExpression)
	{
		content = new ByteBuffer9(data);
		expression = contentExpression;
	}

	[SpecialName]
	public object Value()
	{
		return new FunctionWrapper(ContentType.Data, (WritableContent)expression);
	}

	public IStreamProvider2<IByteReader> Open()
	{
		AlgorithmSpec algorithm = CipherFactory3.CreateTransformById(expression.GetThird().GetExpression());
		algorithm.Attach(content);
		return new StreamSource(algorithm);
	}
}
