/// <summary>
/// Positions a slot at start, indexes it by start minus end, and sets its level to the previous
/// slot's level, or the baseline when there is none, minus its size.
/// </summary>
internal sealed class StackBox : SlotBase
{
	internal override void ApplyOffset(SlotBase previous, int start, int end)
	{
		base.ApplyOffset(previous, start, end);
		SetOffset(start);
		SetIndex(start - end);
		if (previous != null)
		{
			SetLevel(previous.GetLevel() - GetSize());
		}
		else
		{
			SetLevel(GetBaseline() - GetSize());
		}
	}
}
