/*
 * Wraps a required ValuePair2. Its first part is exposed as a new ReaderSource on each call, and
 * its second part serves as both the value source and the name source.
 */
using System;

internal sealed class ValueSourceAdapter : KeyedSetProvider
{
	public ValueSourceAdapter(ValuePair2 pair)
	{
		if (pair == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301833923));
		}
		this.pair = pair;
	}

	public ReaderSource GetReaderSource()
	{
		return new ReaderSource(this.pair.GetFirst());
	}

	public OrderedKeyMap GetValueSource()
	{
		return this.pair.GetSecond();
	}

	protected override OrderedKeyMap GetNameSource()
	{
		return this.GetValueSource();
	}

	private readonly ValuePair2 pair;
}
