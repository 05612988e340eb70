/// <summary>
/// Keeps a running double that each NextValue call moves by Increment, downward when the item is
/// Descending. Number and Date kinds return the new value, Text returns the item's Prefix followed
/// by it, and other kinds return null without moving it.
/// </summary>
internal sealed  class Accumulator
{
	public Accumulator()
	{
	}

	internal double Increment;
	internal double CurrentValue;

	internal object NextValue(NumericStepValue aItem)
	{
		switch (aItem.bfer)
		{
			case FillItemKind.Number:
				CurrentValue = CurrentValue + (aItem.Descending ? (-this.Increment) : this.Increment);
				return CurrentValue;

			case FillItemKind.Text:
				CurrentValue = CurrentValue + (aItem.Descending ? (-this.Increment) : this.Increment);
				return (aItem.Prefix + CurrentValue.ToString());

			case FillItemKind.Date:
				CurrentValue = CurrentValue + (aItem.Descending ? (-this.Increment) : this.Increment);
				return CurrentValue;
		}
		return null;
	}
}
