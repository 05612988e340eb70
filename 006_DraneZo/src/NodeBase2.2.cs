/// <summary>
/// A value-category node whose text is its formatted raw text. An index is valid when the
/// countable's item or the calculator's combination for it is non-negative, and the countable is
/// checked first.
/// </summary>
internal abstract class NodeBase2 : NodeRoot, IIndexValidator
{
	public override int GetCategory() => NodeCategories.Value;

	public override string GetText()
	{
		return TextFormatter.Format(GetRawText());
	}

	public override bool IsConstant() => false;

	public bool IsValid(int index)
	{
		ICountable countable = GetCountable();
		if (countable != null)
		{
			if (countable.ItemAt(index) >= 0)
			{
				return true;
			}
		}

		IIntCalculator calculator = GetCalculator();
		if (calculator != null)
		{
			if (calculator.Combine(index, 0) >= 0)
			{
				return true;
			}
		}

		return false;
	}
}
