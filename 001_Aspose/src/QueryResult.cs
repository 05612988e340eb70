/*
 * Pairs a FunctionWrapper with a ByteBuffer4, and Open encodes them as a DER sequence with the
 * primary item first. The static Wrap methods return an existing QueryResult unchanged. Otherwise
 * they build a new one from an Asn1Collection made by the matching Asn1Collection factory.
 */
using System;

internal sealed partial class QueryResult : WritableContent {
	private readonly FunctionWrapper primaryItem;
	private readonly ByteBuffer4 secondaryItem;

	/// <summary>
	/// A bare expression is wrapped as a FunctionWrapper with ContentType.Default.
	/// </summary>
	public QueryResult(FourPartExpression expression, ByteBuffer4 secondary) : this(new FunctionWrapper(ContentType.Default, (WritableContent)expression), secondary) {
	}

	public QueryResult(FunctionWrapper primary, ByteBuffer4 secondary) {
		primaryItem = primary;
		secondaryItem = secondary;
	}

	/// <summary>
	/// Null yields null here, while the WritableContent overload throws on null and returns null
	/// when FromItem gives no collection.
	/// </summary>
	public static QueryResult Wrap(object obj) {
		if (obj == null) {
			return null;
		}
		QueryResult result = obj as QueryResult;
		if (result != null) {
			return result;
		}
		return new QueryResult(Asn1Collection.FromObject(obj));
	}

	public static QueryResult Wrap(CellRangeExpression expression, bool explicitly) {
		return new QueryResult(Asn1Collection.FromStream(expression, explicitly));
	}

	public static QueryResult Wrap(WritableContent content) {
		if (content == null) {
			throw new ArgumentNullException(StringTable.GetString(-301988477));
		}
		QueryResult result = (object)content as QueryResult;
		if (result != null) {
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection != null) {
			return new QueryResult(collection);
		}
		return null;
	}

	public static QueryResult WrapWithFlag(CellRangeExpression expression, bool explicitly) {
		return new QueryResult(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public FunctionWrapper GetPrimaryItem() {
		return primaryItem;
	}

	public ByteBuffer4 GetSecondaryItem() {
		return secondaryItem;
	}

	public override BinaryObject Open() {
		return new DerSequence(primaryItem, secondaryItem);
	}
}
