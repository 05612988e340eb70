/// <summary>
/// Holds a single enabled flag, which is false until SetEnabled changes it.
/// </summary>
internal sealed class RenderResult2
{

	internal bool IsEnabled() => enabled;

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	private bool enabled;
}
