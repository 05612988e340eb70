/// <summary>
/// Sealed subclass of an that declares no members of its own.
/// </summary>
internal sealed class SectionBuilder : an
{
}
