/// <summary>
/// Holds two Slot references, a Context2, an Options2 and an integer counter, each read through a
/// public getter and set through a private setter, so only code inside the class can change them.
/// Describe returns text looked up in StringTable2.
/// </summary>
internal sealed class SlotHolder : Component
{
	private Slot primarySlot;

	private Slot secondarySlot;

	private Context2 context;

	private Options2 options;

	private int counter;

	/// <summary>
	/// No field has an initializer, so each reference getter returns null and GetCounter returns 0
	/// until the matching setter runs.
	/// </summary>
	public Slot GetPrimarySlot()
	{
		return primarySlot;
	}

	private void SetPrimarySlot(Slot value)
	{
		primarySlot = value;
	}

	public Slot GetSecondarySlot()
	{
		return secondarySlot;
	}

	private void SetSecondarySlot(Slot value)
	{
		secondarySlot = value;
	}

	public Context2 GetContext()
	{
		return context;
	}

	private void SetContext(Context2 value)
	{
		context = value;
	}

	public Options2 GetOptions()
	{
		return options;
	}

	private void SetOptions(Options2 value)
	{
		options = value;
	}

	internal override string Describe()
	{
		return StringTable2.GetString2(2122076940);
	}

	public int GetCounter()
	{
		return counter;
	}

	private void SetCounter(int value)
	{
		counter = value;
	}
}
