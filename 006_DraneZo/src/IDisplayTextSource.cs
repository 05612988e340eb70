/// <summary>
/// A single method that returns the text to show for the implementing object.
/// </summary>
internal interface IDisplayTextSource
{
	string GetDisplayText();
}
