/*
 * Reads a 16-bit message kind from a stream and dispatches it to one of two replaceable callbacks,
 * while keeping a sorted map from integer keys to block ids. Both constructors run Initialize, so
 * IndexMap starts as a fresh empty map and the ready flag starts false. Derived code fills the map
 * through AddUnique and queries it through Lookup.
 */
using System;

internal abstract class MessageDispatcherBase : RecordBase
{
    protected abstract string GetTypeName();

    protected System.Collections.Generic.SortedDictionary<int, int> IndexMap;

    protected int MessageKind;

    private bool isReady;

    internal delegate void PrimaryCallback(BinaryStreamReader input);

    internal delegate void SecondaryCallback(BinaryStreamReader input);

    private PrimaryCallback primaryHandler;

    private SecondaryCallback secondaryHandler;

    protected MessageDispatcherBase(long tempTableBlockId, long dataSetBlockId)
		: base(tempTableBlockId, dataSetBlockId)
	{
		Initialize();
	}

	protected MessageDispatcherBase(long uniqueId)
		: base(uniqueId)
	{
		Initialize();
	}

	internal bool GetIsReady()
	{
		return isReady;
	}

	internal void SetIsReady(bool ready)
	{
		isReady = ready;
	}

	internal PrimaryCallback GetPrimaryHandler()
	{
		return primaryHandler;
	}

	internal void SetPrimaryHandler(PrimaryCallback handler)
	{
		primaryHandler = handler;
	}

	internal SecondaryCallback GetSecondaryHandler()
	{
		return secondaryHandler;
	}

	internal void SetSecondaryHandler(SecondaryCallback handler)
	{
		secondaryHandler = handler;
	}

	private void Initialize()
	{
		IndexMap = new System.Collections.Generic.SortedDictionary<int, int>();
		SetIsReady(false);
	}

	/// <summary>
	/// A duplicate key makes SortedDictionary.Add throw ArgumentException. Before the ready flag is
	/// set, this becomes an InvalidOperationException whose message joins the key, a decoded
	/// separator, the type name, the separator again and the original exception text. Once the flag
	/// is set, the duplicate is ignored and the first block id is kept.
	/// </summary>
	protected void AddUnique(int count, int blockId)
	{
		try
		{
			IndexMap.Add(count, blockId);
		}
		catch (ArgumentException ex)
		{
			if (!GetIsReady())
			{
				string[] obj = new string[5]
				{
					count.ToString(),
					StringDecoder2.GetString(1580706615),
					GetTypeName(),
					StringDecoder2.GetString(1580706615),
					null
				};
				ArgumentException ex2 = ex;
				obj[4] = ((ex2 != null) ? ex2.ToString() : null);
				throw new InvalidOperationException(string.Concat(obj));
			}
		}
	}

	/// <summary>
	/// Returns -1 for an unknown key, so callers treat -1 as absent; for example, Lookup(7) on an
	/// empty map gives -1.
	/// </summary>
	protected int Lookup(int fieldId)
	{
		if (!IndexMap.ContainsKey(fieldId))
		{
			return -1;
		}
		return IndexMap[fieldId];
	}

	/// <summary>
	/// Kind 1 goes to the primary handler and kind 2 to the secondary. If the matching handler is
	/// null, that kind does nothing, and any other kind throws with the kind and the type name
	/// formatted in.
	/// </summary>
	public override void __n4deed728285d7e8fddd012cd(BinaryStreamReader input)
	{
		input.SeekTo(dataLength);
		MessageKind = input.ReadUInt16();
		if (MessageKind == 1)
		{
			if (GetPrimaryHandler() != null)
			{
				GetPrimaryHandler()(input);
			}
			return;
		}
		if (MessageKind == 2)
		{
			if (GetSecondaryHandler() != null)
			{
				GetSecondaryHandler()(input);
			}
			return;
		}
		throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580478858), MessageKind, GetTypeName()));
	}
}
