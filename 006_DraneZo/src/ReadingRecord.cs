/// <summary>
/// Plain holder for a reading. Setters do no checks: end may precede start, and label, unit and
/// code may be null.
/// </summary>
internal sealed class ReadingRecord
{
	private long start;

	private long end;

	private decimal amount;

	private string label;

	private string unit;

	private string code;

	private bool isActive;

	public long GetStart()
	{
		return start;
	}

	public void SetStart(long value)
	{
		this.start = value;
	}

	public long GetEnd()
	{
		return end;
	}

	public void SetEnd(long value)
	{
		this.end = value;
	}

	public decimal GetAmount()
	{
		return amount;
	}

	public void SetAmount(decimal value)
	{
		this.amount = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		this.label = value;
	}

	public string GetUnit()
	{
		return unit;
	}

	public void SetUnit(string value)
	{
		this.unit = value;
	}

	public string GetCode()
	{
		return code;
	}

	public void SetCode(string value)
	{
		this.code = value;
	}

	public bool GetIsActive()
	{
		return isActive;
	}

	public void SetIsActive(bool value)
	{
		this.isActive = value;
	}
}
