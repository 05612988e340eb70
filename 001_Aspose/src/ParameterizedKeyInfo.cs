/*
 * Holds a required payload, an optional Chain of parameters, and a version chosen from whether
 * parameters exist. Open encodes version, payload and, when present, the parameters wrapped in
 * ExpressionFactory(false, 1, ...). FromObject returns null for null, the same instance when given
 * one, and otherwise wraps Asn1Collection.FromObject. The two FromSource methods differ only in
 * which Asn1Collection reader they call.
 */
using System;

internal sealed class ParameterizedKeyInfo : WritableContent
{
	private readonly Asn1Integer version;

	private readonly FormulaContext payload;

	private readonly Chain parameters;

	public ParameterizedKeyInfo(FormulaContext payload)
		: this(payload, null)
	{
	}

	public ParameterizedKeyInfo(FormulaContext payload, Chain parameters)
	{
		// axfl goes with no parameters and axfn with parameters, so the version always agrees with
		// what Open encodes.
		version = parameters == null ? Asn1Integer.axfl : Asn1Integer.axfn;
		this.payload = payload ?? throw new ArgumentNullException(StringTable.xjd(-301986785));
		this.parameters = parameters;
	}

	public static ParameterizedKeyInfo FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is ParameterizedKeyInfo result)
		{
			return result;
		}
		return new ParameterizedKeyInfo(Asn1Collection.FromObject(obj));
	}

	public static ParameterizedKeyInfo FromSource(CellRangeExpression obj, bool isExplicit)
	{
		return new ParameterizedKeyInfo(Asn1Collection.FromStream(obj, isExplicit));
	}

	public static ParameterizedKeyInfo FromSourceStrict(CellRangeExpression obj, bool isExplicit)
	{
		return new ParameterizedKeyInfo(Asn1Collection.FromStreamOptional(obj, isExplicit));
	}

	public Asn1Integer GetVariant()
	{
		return version;
	}

	public FormulaContext GetPayload()
	{
		return payload;
	}

	public Chain GetParameters()
	{
		return parameters;
	}

	public override BinaryObject Open()
	{
		Asn1Vector encodableVector = new Asn1Vector(3);
		encodableVector.aguv(version, payload);
		if (parameters != null)
		{
			encodableVector.aguv(new ExpressionFactory(false, 1, parameters));
		}
		return new CompositeComponent(encodableVector);
	}
}
