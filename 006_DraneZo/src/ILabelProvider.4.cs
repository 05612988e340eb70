/// <summary>
/// Anything that can report a single text label through GetLabel.
/// </summary>
interface ILabelProvider
{
	string GetLabel();
}
