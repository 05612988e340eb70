/// <summary>
/// A text cell whose value is Title; Duplicate makes a new cell that copies Title and the base
/// fields acvv and acvu.
/// </summary>
internal sealed class TextCell : CellBase
{
	internal string Title;

	public TextCell()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override ValueKind3 Kind()
	{
		return ValueKind3.Text;
	}

	internal override CellBase Duplicate()
	{
		TextCell textCell = new TextCell();
		textCell.Title = Title;
		textCell.acvv = acvv;
		textCell.acvu = acvu;
		return textCell;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override object Text()
	{
		return Title;
	}
}
