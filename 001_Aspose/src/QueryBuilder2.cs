/*
 * Collects the parts of a TaggedSequence2, and Build checks and assembles them. A link and a pair
 * of bounds exclude each other: SetLink clears both bounds, and setting either bound clears the
 * link, so the last choice wins.
 */
using System;

internal sealed class QueryBuilder2
{
	public void SetSource(Asn1Integer value)
	{
		this.source = value;
	}

	public void SetSchema(FunctionWrapper value)
	{
		this.schema = value;
	}

	public void SetRange(ConfigDefaults value)
	{
		this.range = value;
	}

	public void SetLink(CipherPair value)
	{
		this.link = value;
		this.leftBound = null;
		this.rightBound = null;
	}

	public void SetLeftBound(Asn1Time value)
	{
		this.link = null;
		this.leftBound = value;
	}

	public void SetLeftBoundFrom(Asn1UtcTime value)
	{
		this.SetLeftBound(new Asn1Time(value));
	}

	public void SetRightBound(Asn1Time value)
	{
		this.link = null;
		this.rightBound = value;
	}

	public void SetRightBoundFrom(Asn1UtcTime value)
	{
		this.SetRightBound(new Asn1Time(value));
	}

	public void SetTarget(ConfigDefaults value)
	{
		this.target = value;
	}

	public void SetOptions(ValueWrapper value)
	{
		this.options = value;
	}

	public TaggedSequence2 Build()
	{
		// Every part is required, plus either a link or both bounds. Example: no link and only a
		// left bound throws.
		if (this.source == null || this.schema == null || this.range == null || (this.link == null && (this.leftBound == null || this.rightBound == null)) || this.target == null || this.options == null)
		{
			throw new InvalidOperationException(StringTable.GetString(-301740073));
		}
		// A range that is present but empty is rejected separately.
		if (this.range.IsEmpty())
		{
			throw new InvalidOperationException(StringTable.GetString(-301740267));
		}
		CipherPair pair = this.link;
		if (pair == null)
		{
			// Without a link, the two bounds are combined into a new CipherPair.
			pair = new CipherPair(this.leftBound, this.rightBound);
		}
		return new TaggedSequence2(Asn1Integer.Default, this.source, this.schema, this.range, pair, this.target, this.options, null, null, null);
	}

	internal Asn1Integer source;

	internal FunctionWrapper schema;

	internal ConfigDefaults range;

	internal CipherPair link;

	internal Asn1Time leftBound;

	internal Asn1Time rightBound;

	internal ConfigDefaults target;

	internal ValueWrapper options;

	internal TaggedObject context = new TaggedObject(0, (WritableContent)Asn1Integer.Default);
}
