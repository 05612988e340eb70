/*
 * Base for records that read a kind code and pass the rest of the read to one of two optional
 * handler delegates. It also keeps a sorted key-to-value table for subclasses. Both constructors
 * run Initialize, so the table exists and the ready flag is false before any other call. The ready
 * flag later decides whether a duplicate key in AddValue is ignored or fatal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal abstract class ActionDispatcherBase : BinaryRecordBase
{
	protected SortedDictionary<int, int> orderedValues;

	protected int actionKind;

	private bool ready;

	private PrimaryHandler primaryHandler;

	private SecondaryHandler secondaryHandler;

	internal bool IsReady()
	{
		return ready;
	}

	internal void SetReady(bool value)
	{
		ready = value;
	}

	internal PrimaryHandler GetPrimaryHandler()
	{
		return primaryHandler;
	}

	internal void SetPrimaryHandler(PrimaryHandler handler)
	{
		primaryHandler = handler;
	}

	internal SecondaryHandler GetSecondaryHandler()
	{
		return secondaryHandler;
	}

	internal void SetSecondaryHandler(SecondaryHandler handler)
	{
		secondaryHandler = handler;
	}

	private void Initialize()
	{
		orderedValues = new SortedDictionary<int, int>();
		SetReady(false);
	}

	/// <summary>
	/// A duplicate key makes SortedDictionary.Add throw. Once ready, the duplicate is dropped and
	/// the first value kept; before that, the key, DescribeKind and the original exception text go
	/// into an InvalidOperationException.
	/// </summary>
	protected void AddValue(int key, int value)
	{
		ArgumentException error = null;
		try
		{
			orderedValues.Add(key, value);
			return;
		}
		catch (ArgumentException caught)
		{
			error = caught;
		}
		if (IsReady())
		{
			return;
		}
		string[] parts = new string[5]
		{
			key.ToString(),
			StringTable2.GetString2(2122307402),
			DescribeKind(),
			StringTable2.GetString2(2122307402),
			null
		};
		parts[4] = ((error == null) ? null : error.ToString());
		throw new InvalidOperationException(string.Concat(parts));
	}

	/// <summary>
	/// An absent key gives -1, so a stored -1 cannot be told apart from a miss.
	/// </summary>
	protected int FindValue(int key)
	{
		if (orderedValues.ContainsKey(key))
		{
			return orderedValues[key];
		}
		return -1;
	}

	public override void __nfad59f3d34e4d035fe07af8f(PackedReader reader)
	{
		reader.fttl(Size);
		actionKind = reader.ftta();
		// Kind 1 goes to the primary handler and kind 2 to the secondary. A null handler means
		// nothing more is read here, and any other kind throws.
		if (actionKind == 1)
		{
			if (GetPrimaryHandler() != null)
			{
				GetPrimaryHandler()(reader);
			}
		}
		else
		{
			if (actionKind != 2)
			{
				throw new InvalidOperationException(string.Format(StringTable2.GetString2(2122078113), actionKind, DescribeKind()));
			}
			if (GetSecondaryHandler() != null)
			{
				GetSecondaryHandler()(reader);
			}
		}
	}

	protected abstract string DescribeKind();

	protected ActionDispatcherBase(long first, long second)
		: base(first, second)
	{
		Initialize();
	}

	protected ActionDispatcherBase(long first)
		: base(first)
	{
		Initialize();
	}

	internal delegate void PrimaryHandler(PackedReader reader);

	internal delegate void SecondaryHandler(PackedReader reader);
}
