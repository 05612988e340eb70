/*
 * Holds a fixed version, three component parts and a required fallback identifier, and serialises
 * them as one composite ASN.1 value. Static factories build an instance from any object or from a
 * range expression read as an Asn1Collection. Open writes the version, then the three parts, then
 * the fallback.
 */
using Aspose.Cells;
using System;

internal sealed partial class SourceBinding : WritableContent
{
	private readonly Asn1Integer version;

	private readonly GroupInfo primary;

	private readonly CompositeKey secondary;

	private readonly BodyBlock tertiary;

	private readonly RecipientIdentifier fallback;

	public SourceBinding(GroupInfo primary, CompositeKey secondary, BodyBlock tertiary, RecipientIdentifier fallback)
	{
		version = Asn1Integer.axfm;
		this.primary = primary;
		this.secondary = secondary;
		this.tertiary = tertiary;
		// Only the fallback is required here; the other three parts may be null.
		this.fallback = fallback ?? throw new ArgumentNullException(StringTable.xjd(-301987845));
	}

	public static SourceBinding FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		// A null source gives null and an existing SourceBinding comes back as is; anything else
		// is read as an Asn1Collection first.
		return source as SourceBinding ?? new SourceBinding(Asn1Collection.FromObject(source));
	}

	public static SourceBinding FromSource(CellRangeExpression source, bool isExplicit)
	{
		return new SourceBinding(Asn1Collection.FromStream(source, isExplicit));
	}

	public static SourceBinding FromSourceRaw(CellRangeExpression source, bool isExplicit)
	{
		// Differs from FromSource only in reading through FromStreamOptional.
		return new SourceBinding(Asn1Collection.FromStreamOptional(source, isExplicit));
	}

	public GroupInfo GetPrimary()
	{
		return primary;
	}

	public CompositeKey GetSecondary()
	{
		return secondary;
	}

	public BodyBlock GetTertiary()
	{
		return tertiary;
	}

	public RecipientIdentifier GetFallback()
	{
		return fallback;
	}

	public override BinaryObject Open()
	{
		// The vector order is version, the three parts, then the fallback, and this order is the
		// serialised order.
		Asn1Vector vector = new Asn1Vector(5);
		vector.aguv(version);
		vector.agux(new WritableContent[] { primary, secondary, tertiary });
		vector.aguv(fallback);
		return new CompositeComponent(vector);
	}
}
