/// <summary>
/// Holds one boolean flag, read by IsEnabled and written by SetEnabled.
/// </summary>
internal sealed class ToggleState
{
	private bool enabled;

	internal bool IsEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool Value)
	{
		enabled = Value;
	}
}
