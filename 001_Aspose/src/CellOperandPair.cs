/*
 * Holds two required values and two optional extras, and encodes them as a DER sequence. Instances
 * come from the constructors, from FromObject, or from Create and CreateAlternate. The last two
 * differ only in calling FromStream or FromStreamOptional on Asn1Collection. The getters hand back
 * the stored fields, and Open writes them in a fixed order.
 */
using System;

internal sealed partial class CellOperandPair : WritableContent
{
	private readonly Asn1Integer left;

	private readonly AttributeWrapper right;

	private readonly IExpressionExtraA firstExtra;

	private readonly BodyBlock secondExtra;

	public CellOperandPair(Asn1Integer left, AttributeWrapper right)
		: this(left, right, (IExpressionExtraA)null, (BodyBlock)null)
	{
	}

	/// <summary>
	/// left and right throw ArgumentNullException when null. Both extras may be null, which the
	/// two-argument overload relies on.
	/// </summary>
	public CellOperandPair(Asn1Integer left, AttributeWrapper right, IExpressionExtraA firstExtra, BodyBlock secondExtra)
	{
		this.left = left ?? throw new ArgumentNullException(StringTable.xjd(-301975695));
		this.right = right ?? throw new ArgumentNullException(StringTable.xjd(-301975698));
		this.firstExtra = firstExtra;
		this.secondExtra = secondExtra;
	}

	/// <summary>
	/// Null maps to null and an existing instance is returned as is, so only other objects go
	/// through Asn1Collection.FromObject.
	/// </summary>
	public static CellOperandPair FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		if (source is CellOperandPair result)
		{
			return result;
		}
		return new CellOperandPair(Asn1Collection.FromObject(source));
	}

	public static CellOperandPair Create(CellRangeExpression expression, bool explicitTag)
	{
		return new CellOperandPair(Asn1Collection.FromStream(expression, explicitTag));
	}

	public static CellOperandPair CreateAlternate(CellRangeExpression expression, bool explicitTag)
	{
		return new CellOperandPair(Asn1Collection.FromStreamOptional(expression, explicitTag));
	}

	public Asn1Integer LeftOperand()
	{
		return left;
	}

	public AttributeWrapper RightOperand()
	{
		return right;
	}

	public IExpressionExtraA FirstExtra()
	{
		return firstExtra;
	}

	public BodyBlock SecondExtra()
	{
		return secondExtra;
	}

	public override BinaryObject Open()
	{
		// Capacity 4 covers both operands and both extras. left and right are added before the
		// extras, so the encoded order is left, right, firstExtra, secondExtra.
		Asn1Vector vector = new Asn1Vector(4);
		vector.aguv(left, right);
		vector.agux((WritableContent)firstExtra, (WritableContent)secondExtra);
		return new DerSequence(vector);
	}
}
