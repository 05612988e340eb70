/// <summary>
/// Reads objects in order from an AlgorithmInfo source and keeps at most one read-ahead object in
/// pending. This lets an optional element be inspected and, if it is not the expected one, left for
/// the next reader method. The constructor requires the first object to be an integer with value 0.
/// ReadNextBlock reads the optional part first if ReadNextPart was not called. ReadNextSpan relies
/// on the isKnownType flag that ReadNextInfo sets.
/// </summary>
internal sealed class PendingItemReader
{
	private AlgorithmInfo source;

	private Asn1Integer firstItem;

	private IStreamBase pending;

	private bool partRead;

	private bool isKnownType;

	public PendingItemReader(AlgorithmInfo source)
	{
		this.source = source;
		firstItem = (Asn1Integer)source.ReadObject();
		if (!firstItem.HasValue(0))
		{
			throw new DataStateException(StringTable.GetString(-301987541));
		}
	}

	public Asn1Integer GetFirstItem()
	{
		return firstItem;
	}

	public PairExpression ReadNextPart()
	{
		partRead = true;
		if (pending == null)
		{
			pending = source.ReadObject();
		}
		// An object that is not a chunk matching column 0 stays in pending for the next call, and
		// null is returned.
		if (pending is OutputChunk chunk && chunk.MatchesColumn(0))
		{
			AlgorithmInfo info = (AlgorithmInfo)chunk.GetTypedValue(false, 16);
			pending = null;
			return PairExpression.FromObject(info.Open());
		}
		return null;
	}

	public SetReader ReadNextBlock()
	{
		if (!partRead)
		{
			ReadNextPart();
		}
		if (pending == null)
		{
			pending = source.ReadObject();
		}
		SetReader result = (SetReader)pending;
		pending = null;
		return result;
	}

	public ContentReader ReadNextInfo()
	{
		if (pending == null)
		{
			pending = source.ReadObject();
		}
		if (pending != null)
		{
			AlgorithmInfo info = (AlgorithmInfo)pending;
			pending = null;
			ContentReader result = new ContentReader(info);
			isKnownType = Defaults.DataType.IsSameAs((BinaryObject)result.GetContentType());
			return result;
		}
		return null;
	}

	public SetReader ReadNextSpan()
	{
		if (pending == null)
		{
			pending = source.ReadObject();
		}
		if (pending is OutputChunk chunk)
		{
			pending = null;
			return (SetReader)Helper.GetReader(chunk, 1, false, 17);
		}
		// A missing span is allowed only when the content type read by ReadNextInfo matched
		// Defaults.DataType.
		if (!isKnownType)
		{
			throw new DataStateException(StringTable.GetString(-301987520));
		}
		return null;
	}

	public BodyBlock ReadNextEntry()
	{
		if (pending == null)
		{
			pending = source.ReadObject();
		}
		IStreamBase item = pending;
		pending = null;
		return BodyBlock.FromObject(item.Open());
	}

	public SetReader ReadNextRun()
	{
		if (pending == null)
		{
			pending = source.ReadObject();
		}
		if (pending != null)
		{
			OutputChunk chunk = (OutputChunk)pending;
			pending = null;
			return (SetReader)Helper.GetReader(chunk, 2, false, 17);
		}
		return null;
	}
}
