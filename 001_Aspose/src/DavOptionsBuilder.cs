/// <summary>
/// Accumulates eight settings through chainable setters that each return this, and Build passes all
/// of them in a fixed argument order to a new dav; Build can be called again, and each call uses
/// the current values. Unless set, the two starts hold ChartRecordKeys values, both snap flags are
/// true, both clip flags are false and both ends are null.
/// </summary>
internal sealed class DavOptionsBuilder
{
	private ObjectIdentifier firstEnd;
	private ObjectIdentifier secondEnd;
	private bool firstClip;
	private bool secondClip;
	private ObjectIdentifier firstStart = ChartRecordKeys.ChartKey156;
	private ObjectIdentifier secondStart = ChartRecordKeys.ChartKey153;
	private bool firstSnap = true;
	private bool secondSnap = true;

	public dav Build()
	{
		return new dav(this.firstStart, this.firstEnd, this.secondStart, this.secondEnd, this.firstClip, this.secondClip, this.firstSnap, this.secondSnap);
	}

	/// <summary>
	/// Clears firstEnd, so a range from an earlier SetFirstRange call is dropped; SetSecondStart
	/// does the same for the second pair.
	/// </summary>
	public DavOptionsBuilder SetFirstStart(ObjectIdentifier value)
	{
		this.firstStart = value;
		this.firstEnd = null;
		return this;
	}

	public DavOptionsBuilder SetFirstRange(ObjectIdentifier value, ObjectIdentifier dependent)
	{
		this.firstStart = value;
		this.firstEnd = dependent;
		return this;
	}

	public DavOptionsBuilder SetSecondSnap(bool value)
	{
		this.secondSnap = value;
		return this;
	}

	public DavOptionsBuilder SetSecondStart(ObjectIdentifier value)
	{
		this.secondStart = value;
		this.secondEnd = null;
		return this;
	}

	public DavOptionsBuilder SetSecondRange(ObjectIdentifier value, ObjectIdentifier dependent)
	{
		this.secondStart = value;
		this.secondEnd = dependent;
		return this;
	}

	public DavOptionsBuilder SetFirstSnap(bool value)
	{
		this.firstSnap = value;
		return this;
	}

	public DavOptionsBuilder SetSecondClip(bool value)
	{
		this.secondClip = value;
		return this;
	}

	public DavOptionsBuilder SetFirstClip(bool value)
	{
		this.firstClip = value;
		return this;
	}
}
