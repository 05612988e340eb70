internal sealed partial class EncryptedPayload : WritableContent
{
	private readonly Asn1Integer codeNumber;

	private readonly BodyBlock firstBlob;

	private readonly BodyBlock secondBlob;

	private readonly DualBlockValue metadata;

	public EncryptedPayload(int sheet, byte[] auth, byte[] tokens)
		: this(sheet, auth, tokens, null)
	{
	}

	/// <summary>
	/// Wraps sheet in an Asn1Integer and each byte array through BigIntegerValue.bbqx; auth_p is
	/// kept as given, and the three-argument constructor passes null for it.
	/// </summary>
	public EncryptedPayload(int sheet, byte[] auth, byte[] tokens, DualBlockValue auth_p)
	{
		codeNumber = Asn1Integer.axft(sheet);
		firstBlob = BigIntegerValue.bbqx(auth);
		secondBlob = BigIntegerValue.bbqx(tokens);
		metadata = auth_p;
	}

	public static EncryptedPayload FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is EncryptedPayload result)
		{
			return result;
		}
		// A value that is not already an EncryptedPayload is turned into an Asn1Collection and
		// handed to the constructor that takes that collection.
		return new EncryptedPayload(Asn1Collection.FromObject(value));
	}

	public static EncryptedPayload FromHandle(CellRangeExpression expression, bool explicitTag)
	{
		return new EncryptedPayload(Asn1Collection.FromStream(expression, explicitTag));
	}

	public static EncryptedPayload FromRawHandle(CellRangeExpression expression, bool explicitTag)
	{
		return new EncryptedPayload(Asn1Collection.FromStreamOptional(expression, explicitTag));
	}

	public byte[] GetSecondBlob()
	{
		return ArrayCopier.acrp(secondBlob.annh());
	}

	public byte[] GetFirstBlob()
	{
		return ArrayCopier.acrp(firstBlob.annh());
	}

	public DualBlockValue GetMetadata()
	{
		return metadata;
	}

	public int GetCodeNumber()
	{
		return codeNumber.axfx();
	}

	public override BinaryObject Open()
	{
		// Encodes the code number, first blob and second blob in that order, adds the metadata
		// through agux, and wraps the vector in a DER sequence.
		Asn1Vector vector = new Asn1Vector(4);
		vector.aguv(codeNumber, firstBlob, secondBlob);
		vector.agux(metadata);
		return new DerSequence(vector);
	}
}
