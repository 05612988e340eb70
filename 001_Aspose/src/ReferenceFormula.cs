/*
 * Holds six ASN.1 values and writes them out as a DER sequence: an integer origin set to its
 * default, a required source element, an optional range identifier and offset, an options flag,
 * and a key map. Instances come from the constructor, from an arbitrary object, or from a
 * CellRangeExpression read through Asn1Collection. Every field is read-only once the object is
 * built.
 */
using System;



internal sealed partial class ReferenceFormula : WritableContent

{

	private readonly Asn1Integer origin;



	private readonly Asn1Element source;



	private readonly ObjectIdentifier range;



	private readonly Asn1Integer offset;



	private readonly Asn1Flag options;



	private readonly OrderedKeyMap marker;



	public ReferenceFormula(Asn1Element sourceElement, ObjectIdentifier rangeId, Asn1Integer offsetValue, Asn1Flag optionsFlag, OrderedKeyMap markerMap)

	{

		origin = Asn1Integer.Default;

		// A null source throws. A null options flag is replaced by Asn1Flag.Default before Open
		// ever tests it.
		source = sourceElement ?? throw new ArgumentNullException(StringTable.Get(-301732877));

		range = rangeId;

		offset = offsetValue;

		options = optionsFlag ?? Asn1Flag.Default;

		marker = markerMap;

	}



	public static ReferenceFormula FromObject(object obj)

	{

		if (obj == null)

		{

			return null;

		}

		// An existing instance is returned as it is; any other object is parsed as an
		// Asn1Collection.
		if (obj is ReferenceFormula result)

		{

			return result;

		}

		return new ReferenceFormula(Asn1Collection.FromObject(obj));

	}



	public static ReferenceFormula FromSource(CellRangeExpression expression, bool isExplicit)

	{

		return new ReferenceFormula(Asn1Collection.FromStream(expression, isExplicit));

	}



	public static ReferenceFormula FromSourceAlt(CellRangeExpression expression, bool isExplicit)

	{

		return new ReferenceFormula(Asn1Collection.FromStreamOptional(expression, isExplicit));

	}



	public Asn1Integer GetOrigin()

	{

		return origin;

	}



	public Asn1Element GetSource()

	{

		return source;

	}



	public ObjectIdentifier GetRange()

	{

		return range;

	}



	public Asn1Integer GetOffset()

	{

		return offset;

	}



	public Asn1Flag GetOptions()

	{

		return options;

	}



	public OrderedKeyMap GetMarker()

	{

		return marker;

	}



	public override BinaryObject Open()

	{

		Asn1Vector vector = new Asn1Vector(6);

		vector.Add(origin, source);

		vector.AddOptional(range, offset);

		// Options are written only when set. The marker goes last and is added with the arguments
		// false and 0.
		if (options.IsSet())

		{

			vector.Add(options);

		}

		vector.Add(false, 0, marker);

		return new DerSequence(vector);

	}

}
