/*
 * Models a three-field ASN.1 structure of a color-space identifier, an optional alternate value
 * and a required lookup table, and encodes it as a DER sequence in Open. The factory methods turn
 * an object or a tagged source into a collection and use it as the lookup table, with the default
 * identifier and no alternate.
 */
using System;

internal sealed class ColorSpaceDescriptor : WritableContent
{
	public ColorSpaceDescriptor(SequenceWrapper3 lookupTable) : this(ReservedNames.SubNamespaceG, null, lookupTable)
	{
	}

	public ColorSpaceDescriptor(ObjectIdentifier colorSpace, ValueWrapper3 alternate, SequenceWrapper3 lookupTable)
	{
		// colorSpace and lookupTable are required; alternate may be null.
		this.colorSpace = (colorSpace ?? throw new ArgumentNullException(StringTable.xjd(-301972757)));
		this.alternate = alternate;
		this.lookupTable = (lookupTable ?? throw new ArgumentNullException(StringTable.xjd(-301972768)));
	}

	public static ColorSpaceDescriptor FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		// An existing descriptor is returned as it is, not rebuilt.
		if (source is ColorSpaceDescriptor)
		{
			return (ColorSpaceDescriptor)source;
		}
		return new ColorSpaceDescriptor(Asn1Collection.FromObject(source));
	}

	public static ColorSpaceDescriptor FromSource(CellRangeExpression source, bool explicitTag)
	{
		return new ColorSpaceDescriptor(Asn1Collection.FromStream(source, explicitTag));
	}

	public static ColorSpaceDescriptor FromSourceAlternate(CellRangeExpression source, bool explicitTag)
	{
		// Differs from FromSource only in reading through FromStreamOptional.
		return new ColorSpaceDescriptor(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public ObjectIdentifier GetColorSpace()
	{
		return this.colorSpace;
	}

	public ValueWrapper3 GetAlternate()
	{
		return this.alternate;
	}

	public SequenceWrapper3 GetLookupTable()
	{
		return this.lookupTable;
	}

	public override BinaryObject Open()
	{
		// Fields go in a fixed order: identifier, alternate, then table; the alternate is added
		// with agux, unlike the two required fields.
		Asn1Vector vector = new Asn1Vector(3);
		vector.aguv(this.colorSpace);
		vector.agux(this.alternate);
		vector.aguv(this.lookupTable);
		return new DerSequence(vector);
	}

	private readonly ObjectIdentifier colorSpace;

	private readonly ValueWrapper3 alternate;

	private readonly SequenceWrapper3 lookupTable;
}
