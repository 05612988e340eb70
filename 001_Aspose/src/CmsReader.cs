/// <summary>
/// Reads the elements of an AlgorithmInfo in a fixed order. The constructor consumes the first
/// element as an integer, and each Read method takes the next one. The field current holds one
/// element of lookahead. Optional readers such as TryReadDate, ReadTagged and ReadSequence leave it
/// buffered when it does not match, so the following reader sees the same element. Callers must
/// therefore call the readers in the order the elements appear.
/// </summary>
internal sealed class CmsReader
{
	private AlgorithmInfo source;

	private Asn1Integer initialValue;

	private IStreamBase current;

	/// <summary>
	/// TryReadDate sets this even when no date is found, so ReadContent probes for the date at most
	/// once.
	/// </summary>
	private bool dateRead;

	public CmsReader(AlgorithmInfo info)
	{
		source = info;
		initialValue = (Asn1Integer)(object)info.ReadNext();
	}

	public Asn1Integer GetInitialValue()
	{
		return initialValue;
	}

	public PairExpression TryReadDate()
	{
		dateRead = true;
		if (current == null)
		{
			current = source.ReadNext();
		}
		OutputChunk chunk = (object)current as OutputChunk;
		// Only a chunk matching column 0 is taken as the date, and anything else stays in current
		// for the next reader.
		if (chunk != null && chunk.MatchesColumn(0))
		{
			AlgorithmInfo info = (AlgorithmInfo)(object)chunk.GetTypedValue(false, 16);
			current = null;
			return PairExpression.FromObject((object)info.Open());
		}
		return null;
	}

	public ReferenceBase2 ReadContent()
	{
		// Lets callers go straight to the content without probing for the optional date
		// themselves.
		if (!dateRead)
		{
			TryReadDate();
		}
		if (current == null)
		{
			current = source.ReadNext();
		}
		ReferenceBase2 result = (ReferenceBase2)(object)current;
		current = null;
		return result;
	}

	public FunctionWrapper ReadIdentifier()
	{
		if (current == null)
		{
			current = source.ReadNext();
		}
		if (current != null)
		{
			AlgorithmInfo info = (AlgorithmInfo)(object)current;
			current = null;
			return FunctionWrapper.Wrap((object)info.Open());
		}
		return null;
	}

	public FunctionWrapper ReadTagged()
	{
		if (current == null)
		{
			current = source.ReadNext();
		}
		OutputChunk chunk = (object)current as OutputChunk;
		if (chunk != null && chunk.MatchesColumn(1))
		{
			FunctionWrapper result = FunctionWrapper.WrapRaw((CellRangeExpression)(object)current.Open(), false);
			current = null;
			return result;
		}
		return null;
	}

	public OidParameterHolder ReadWrapped()
	{
		if (current == null)
		{
			current = source.ReadNext();
		}
		if (current != null)
		{
			AlgorithmInfo info = (AlgorithmInfo)(object)current;
			current = null;
			return new OidParameterHolder(info);
		}
		return null;
	}

	public ReferenceBase2 ReadSequence()
	{
		if (current == null)
		{
			current = source.ReadNext();
		}
		OutputChunk chunk = (object)current as OutputChunk;
		if (chunk != null)
		{
			current = null;
			return (ReferenceBase2)(object)Helper.ParseTagged(chunk, 2, false, 17);
		}
		return null;
	}

	public BodyBlock ReadName()
	{
		if (current == null)
		{
			current = source.ReadNext();
		}
		IStreamBase stream = current;
		current = null;
		return BodyBlock.GetInstance((object)stream.Open());
	}

	public ReferenceBase2 ReadTaggedSequence()
	{
		if (current == null)
		{
			current = source.ReadNext();
		}
		if (current != null)
		{
			CellRangeExpression expression = (CellRangeExpression)(object)current;
			current = null;
			return (ReferenceBase2)(object)Helper.ParseTagged((OutputChunk)expression, 3, false, 17);
		}
		return null;
	}
}
