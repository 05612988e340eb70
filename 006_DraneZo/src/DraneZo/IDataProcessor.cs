/*
 * Turns a graphics context, raw bytes and a string into an IPatternTransform.
 */
namespace DraneZo
{
	internal interface IDataProcessor
	{
		IPatternTransform Process(IGraphicsContext3 p0, byte[] p1, string p2);
	}
}
