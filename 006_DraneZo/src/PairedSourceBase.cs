/// <summary>
/// Abstract base that stores two fwk sources given at construction. They are readable through
/// public getters, and because the setters are private only this class can assign them.
/// </summary>
internal abstract class PairedSourceBase
{
	private fwk firstSource;

	private fwk secondSource;

	protected PairedSourceBase(fwk first, fwk second)
	{
		this.SetFirstSource(first);
		this.SetSecondSource(second);
	}

	public fwk GetFirstSource()
	{
		return this.firstSource;
	}

	private void SetFirstSource(fwk value)
	{
		this.firstSource = value;
	}

	public fwk GetSecondSource()
	{
		return this.secondSource;
	}

	private void SetSecondSource(fwk value)
	{
		this.secondSource = value;
	}
}
