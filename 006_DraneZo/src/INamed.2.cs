/// <summary>
/// Exposes a single string title.
/// </summary>
internal interface INamed
{
	string Title();
}
