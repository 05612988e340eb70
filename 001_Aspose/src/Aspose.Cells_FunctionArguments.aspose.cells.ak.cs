/*
 * Holds six Asn1-typed parts and writes them back out as one composite. The order is source,
 * criteria and range, then lowerBound and upperBound as entries tagged 0 and 1, then fallback.
 * Instances come from the constructor or, through the From methods, from an Asn1Collection.
 */
using System;

internal sealed partial class FunctionArguments : WritableContent
{
	private readonly Asn1Integer source;

	private readonly Chain criteria;

	private readonly ElementItem range;

	private readonly Chain lowerBound;

	private readonly Chain upperBound;

	private readonly Chain fallback;

	public FunctionArguments(Asn1Integer source, Chain criteria, ElementItem range, Chain lowerBound, Chain upperBound, Chain fallback)
	{
		// Only lowerBound and upperBound may be null; any other null argument throws
		// ArgumentNullException.
		this.source = source ?? throw new ArgumentNullException("serverSignedData");
		this.criteria = criteria ?? throw new ArgumentNullException("contentType");
		this.range = range ?? throw new ArgumentNullException("eContent");
		this.lowerBound = lowerBound;
		this.upperBound = upperBound;
		this.fallback = fallback ?? throw new ArgumentNullException("signerInfos");
	}

	/// <summary>
	/// Null stays null, and an existing FunctionArguments is returned as the same instance.
	/// Anything else is converted through Asn1Collection.FromObject.
	/// </summary>
	public static FunctionArguments FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is FunctionArguments result)
		{
			return result;
		}
		return new FunctionArguments(Asn1Collection.FromObject(value));
	}

	public static FunctionArguments FromSource(CellRangeExpression expression, bool isExplicit)
	{
		return new FunctionArguments(Asn1Collection.FromStream(expression, isExplicit));
	}

	/// <summary>
	/// Differs from FromSource only in reading the collection through FromStreamOptional.
	/// </summary>
	public static FunctionArguments FromSourceAlternate(CellRangeExpression expression, bool isExplicit)
	{
		return new FunctionArguments(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public Asn1Integer GetSource()
	{
		return source;
	}

	public Chain GetCriteria()
	{
		return criteria;
	}

	public ElementItem GetRange()
	{
		return range;
	}

	public Chain GetLowerBound()
	{
		return lowerBound;
	}

	public Chain GetUpperBound()
	{
		return upperBound;
	}

	public Chain GetFallback()
	{
		return fallback;
	}

	public override BinaryObject Open()
	{
		// Element order follows the order of the aguv calls, so reordering them changes the
		// written structure.
		Asn1Vector vector = new Asn1Vector(6);
		vector.aguv(source, criteria, range);
		vector.aguv(false, 0, lowerBound);
		vector.aguv(false, 1, upperBound);
		vector.aguv(fallback);
		return new CompositeComponent(vector);
	}
}
