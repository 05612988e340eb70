/// <summary>
/// FormControl subtype that presets Message to a fixed frame-indicator read error and adds a Label
/// field.
/// </summary>
internal sealed class KeyAlgorithmInfo : FormControl
{
	internal string Label;

	public KeyAlgorithmInfo()
	{
		this.Message = "Couldn't read individual frame indicator!";
	}
}
