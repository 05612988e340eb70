/*
 * Holds four required ASN.1 parts and one optional integer, and writes them as a DER sequence in
 * that fixed order. FromObject returns null for null and passes an existing FormatSet through.
 * Otherwise FromObject, FromSource and FromBinary build an instance from an Asn1Collection read
 * from an object or a stream. The getters return the stored parts.
 */
namespace Aspose.Cells;

internal sealed partial class FormatSet : WritableContent
{
	private readonly BodyBlock primary;

	private readonly Asn1Integer secondary;

	private readonly Asn1Integer tertiary;

	private readonly Asn1Integer quaternary;

	private readonly Asn1Integer extra;

	public FormatSet(BodyBlock first, Asn1Integer second, Asn1Integer third, Asn1Integer fourth, Asn1Integer optional)
	{
		// The first four arguments throw ArgumentNullException when null; the fifth may be null.
		primary = first ?? throw new System.ArgumentNullException(StringTable.GetString(-301973308));
		secondary = second ?? throw new System.ArgumentNullException(StringTable.GetString(-301973455));
		tertiary = third ?? throw new System.ArgumentNullException(StringTable.GetString(-301973458));
		quaternary = fourth ?? throw new System.ArgumentNullException(StringTable.GetString(-301973477));
		extra = optional;
	}

	public static FormatSet FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is FormatSet result)
		{
			return result;
		}
		return new FormatSet(Asn1Collection.FromObject(value));
	}

	public static FormatSet FromSource(CellRangeExpression expression, bool explicitly)
	{
		return new FormatSet(Asn1Collection.FromStream(expression, explicitly));
	}

	public static FormatSet FromBinary(CellRangeExpression expression, bool explicitly)
	{
		return new FormatSet(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public Asn1Integer Tertiary()
	{
		return tertiary;
	}

	public Asn1Integer Secondary()
	{
		return secondary;
	}

	public Asn1Integer Extra()
	{
		return extra;
	}

	public Asn1Integer Quaternary()
	{
		return quaternary;
	}

	public BodyBlock Primary()
	{
		return primary;
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(5);
		vector.AddAll(new WritableContent[4] { primary, secondary, tertiary, quaternary });
		// The optional part goes after the four required ones, keeping the encoded order primary,
		// secondary, tertiary, quaternary, extra.
		vector.AddOptional(extra);
		return new DerSequence(vector);
	}
}
