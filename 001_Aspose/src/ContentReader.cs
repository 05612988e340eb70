/*
 * Reads elements in a fixed order from an AlgorithmInfo cursor, treating each source.myb() call as
 * taking the next element. The constructor takes the first element as an Asn1Integer. After that,
 * callers pull the primary object or the typed wrapper, then the two optional chunks, then the
 * current chunk.
 */
using System.IO;

internal sealed class ContentReader
{
	private readonly AlgorithmInfo source;
	private readonly Asn1Integer dictionary;
	private object pending;
	private bool firstChunkRead;
	private bool secondChunkRead;

	/// <summary>
	/// Consumes the first element at once, so GetDictionary never moves the cursor.
	/// </summary>
	public ContentReader(AlgorithmInfo info)
	{
		source = info;
		dictionary = (Asn1Integer)info.myb();
	}

	public static ContentReader Create(object value)
	{
		AlgorithmInfo info = value as AlgorithmInfo;
		if (info != null)
		{
			return new ContentReader(info);
		}
		Asn1Collection collection = value as Asn1Collection;
		if (collection != null)
		{
			return new ContentReader(collection.GetCursor());
		}
		throw new IOException(StringTable.xjd(-301989528) + StringHelpers.GetTypeName(value));
	}

	public Asn1Integer GetDictionary()
	{
		return dictionary;
	}

	public ReferenceBase2 GetPrimaryObject()
	{
		return (ReferenceBase2)source.myb();
	}

	public OidParameterHolder GetTypedWrapper()
	{
		return new OidParameterHolder((AlgorithmInfo)source.myb());
	}

	/// <summary>
	/// An element that is not an OutputChunk passing assk(0) stays in pending for ReadSecondChunk,
	/// so it is not lost.
	/// </summary>
	public ReferenceBase2 ReadFirstChunk()
	{
		firstChunkRead = true;
		pending = source.myb();
		OutputChunk chunk = pending as OutputChunk;
		if (chunk != null && chunk.assk(0))
		{
			ReferenceBase2 result = (ReferenceBase2)chunk.assk(false, 17);
			pending = null;
			return result;
		}
		return null;
	}

	public ReferenceBase2 ReadSecondChunk()
	{
		if (!firstChunkRead)
		{
			throw new IOException(StringTable.xjd(-301989555));
		}
		secondChunkRead = true;
		if (pending == null)
		{
			pending = source.myb();
		}
		OutputChunk chunk = pending as OutputChunk;
		if (chunk != null && chunk.assk(1))
		{
			ReferenceBase2 result = (ReferenceBase2)chunk.assk(false, 17);
			pending = null;
			return result;
		}
		return null;
	}

	/// <summary>
	/// Throws unless both chunk reads have run. Returns the leftover pending element or pulls the
	/// next one.
	/// </summary>
	public ReferenceBase2 CurrentChunk()
	{
		if (!firstChunkRead || !secondChunkRead)
		{
			throw new IOException(StringTable.xjd(-301988185));
		}
		if (pending == null)
		{
			pending = source.myb();
		}
		return (ReferenceBase2)pending;
	}
}
