/// <summary>
/// Empty sealed class that declares no members or constructors of its own.
/// </summary>
internal sealed class Placeholder2
{
}
