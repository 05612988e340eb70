/*
 * Holds three ASN.1 parts for DER output: a fixed Asn1Integer kind, an optional left
 * FunctionWrapper, and the required right and trailing parts, which the constructor checks for
 * null. Open writes them in that order as a DER sequence, wrapping left in tag 0 and leaving it
 * out when it is null.
 */
using System;

internal sealed partial class KeySource : WritableContent
{
	private readonly Asn1Integer kind;

	private readonly FunctionWrapper left;

	private readonly FunctionWrapper right;

	private readonly BodyBlock trailing;

	public KeySource(FunctionWrapper right, BodyBlock trailing)
		: this((FunctionWrapper)null, right, trailing)
	{
	}

	public KeySource(FunctionWrapper left, FunctionWrapper right, BodyBlock trailing)
	{
		kind = Asn1Integer.axfl;
		this.left = left;
		this.right = right ?? throw new ArgumentNullException(StringTable.xjd(-301989684));
		this.trailing = trailing ?? throw new ArgumentNullException(StringTable.xjd(-301989831));
	}

	/// <summary>
	/// Returns null for null and the same instance for an existing KeySource; anything else is
	/// first converted with Asn1Collection.FromObject.
	/// </summary>
	public static KeySource FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		KeySource result = obj as KeySource;
		if (result != null)
		{
			return result;
		}
		return new KeySource(Asn1Collection.FromObject(obj));
	}

	public static KeySource FromReference(CellRangeExpression expression, bool isExplicit)
	{
		return new KeySource(Asn1Collection.FromStream(expression, isExplicit));
	}

	/// <summary>
	/// Same as FromReference but goes through Asn1Collection.FromStreamOptional.
	/// </summary>
	public static KeySource FromRange(CellRangeExpression expression, bool isExplicit)
	{
		return new KeySource(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public Asn1Integer Kind()
	{
		return kind;
	}

	public FunctionWrapper Left()
	{
		return left;
	}

	public FunctionWrapper Right()
	{
		return right;
	}

	public BodyBlock Trailing()
	{
		return trailing;
	}

	public override BinaryObject Open()
	{
		if (left == null)
		{
			return new DerSequence(new WritableContent[] { kind, right, trailing });
		}
		return new DerSequence(new WritableContent[] { kind, new TaggedObject(false, 0, left), right, trailing });
	}
}
