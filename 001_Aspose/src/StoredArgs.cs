internal sealed partial class StoredArgs : WritableContent
{
	private readonly BodyBlock header;

	private readonly ArgsContext context;

	private readonly ArgsOptions options;

	public StoredArgs(byte[] data, ArgsContext context, ArgsOptions options)
	{
		// Only the header is parsed from data; context and options are kept as given.
		this.header = BigIntegerValue.bbqx(data);
		this.context = context;
		this.options = options;
	}

	public static StoredArgs FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		// An existing StoredArgs is returned as is, and anything else is converted through
		// Asn1Collection.FromObject.
		StoredArgs storedArgs = obj as StoredArgs;
		if (storedArgs != null)
		{
			return storedArgs;
		}
		return new StoredArgs(Asn1Collection.FromObject(obj));
	}

	public static StoredArgs FromSource(CellRangeExpression source, bool explicitTag)
	{
		return new StoredArgs(Asn1Collection.FromStream(source, explicitTag));
	}

	public static StoredArgs FromSourceRaw(CellRangeExpression source, bool explicitTag)
	{
		// Differs from FromSource only in reading the collection with
		// Asn1Collection.FromStreamOptional.
		return new StoredArgs(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public BodyBlock Header()
	{
		return this.header;
	}

	public ArgsContext Context()
	{
		return this.context;
	}

	public ArgsOptions Options()
	{
		return this.options;
	}

	public override BinaryObject Open()
	{
		// Encodes the header first, then context and options through agux, as a DER sequence with
		// room for three elements.
		Asn1Vector vector = new Asn1Vector(3);
		vector.aguv((WritableContent)header);
		vector.agux((WritableContent)context, (WritableContent)options);
		return new DerSequence(vector);
	}
}
