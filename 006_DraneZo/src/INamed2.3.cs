/// <summary>
/// Supplies a display name string for the implementing object.
/// </summary>
internal interface INamed2
{
	string GetDisplayName();
}
