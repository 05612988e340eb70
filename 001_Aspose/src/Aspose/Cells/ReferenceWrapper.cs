/*
 * Wraps a WritableContent with an int kind, which Open emits as a TaggedObject. The kind numbers
 * agree across every path: IntegerContent is kind 1 and QueryResult is kind 3, both in the public
 * constructors and in CreateContent.
 */
using System;

namespace Aspose.Cells;

internal sealed class ReferenceWrapper : WritableContent, IAsn1Choice
{
	private readonly int kind;

	private readonly WritableContent source;

	private ReferenceWrapper(int kind, WritableContent source)
	{
		this.kind = kind;
		this.source = source ?? throw new ArgumentNullException(StringTable.xjd(-301988415));
	}

	public ReferenceWrapper(QueryResult result)
		: this(3, (WritableContent)result)
	{
	}

	public ReferenceWrapper(IntegerContent content)
		: this(1, (WritableContent)content)
	{
	}

	/// <summary>
	/// Returns the input unchanged if it is already a wrapper. Otherwise it wraps the input only
	/// when both the strict range parse and CreateContent succeed, and returns null in every other
	/// case.
	/// </summary>
	public static ReferenceWrapper TryWrap(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301988546));
		}
		if ((object)content is ReferenceWrapper result)
		{
			return result;
		}
		CellRangeExpression expression = CellRangeExpression.FromSourceStrict(content);
		if (expression != null)
		{
			WritableContent inner = CreateContent(expression);
			if (inner != null)
			{
				return new ReferenceWrapper(expression.Columns(), inner);
			}
		}
		return null;
	}

	private static WritableContent CreateContent(CellRangeExpression expression)
	{
		// Content is built only when IsAllRows() holds, and Columns() values outside 0 to 4 also
		// give null. For example, Columns() of 3 yields QueryResult.bbpw and a wrapper of kind 3.
		if (expression.IsAllRows())
		{
			switch (expression.Columns())
			{
			case 0:
			case 2:
				return ByteBuffer4.atmo(expression, false);
			case 1:
				return IntegerContent.aeqr(Asn1Integer.axfu(expression, false).axfx());
			case 3:
				return QueryResult.bbpw(expression, false);
			case 4:
				return FormulaExpression.FromReferenceStrict(expression, false);
			}
		}
		return null;
	}

	public int GetKind()
	{
		return kind;
	}

	public WritableContent GetSource()
	{
		return source;
	}

	public override BinaryObject Open()
	{
		return new TaggedObject(false, kind, source);
	}
}
