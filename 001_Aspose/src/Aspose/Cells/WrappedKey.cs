/*
 * Presents a JvfSource as writable content, which Open returns directly. Instances come from the
 * default constructor or from the static Wrap helpers.
 */
namespace Aspose.Cells;

internal sealed class WrappedKey : WritableContent
{
	private readonly JvfSource content;

	public WrappedKey()
		: this((JvfSource)ByteBufferFactory.Instance)
	{
	}

	private WrappedKey(JvfSource source)
	{
		content = source;
	}

	public static WrappedKey Wrap(object obj)
	{
		// Null stays null, and an existing WrappedKey is returned unchanged rather than wrapped
		// again.
		if (obj == null)
		{
			return null;
		}
		WrappedKey wrappedKey = obj as WrappedKey;
		if (wrappedKey != null)
		{
			return wrappedKey;
		}
		return new WrappedKey(JvfSource.bvgo(obj));
	}

	public static WrappedKey Wrap(CellRangeExpression expression, bool isExplicit)
	{
		return new WrappedKey(JvfSource.bvgo(expression, isExplicit));
	}

	/// <summary>
	/// Differs from Wrap only in building the source with bvgp instead of bvgo.
	/// </summary>
	public static WrappedKey WrapAlternate(CellRangeExpression expression, bool isExplicit)
	{
		return new WrappedKey(JvfSource.bvgp(expression, isExplicit));
	}

	public override BinaryObject Open()
	{
		return content;
	}
}
