/// <summary>
/// Adds an abstract internal name getter on top of the clip-state handler.
/// </summary>
internal abstract class NamedBase : ClipStateHandler
{
	internal abstract string GetName();
}
