/// <summary>
/// Empty sealed class that declares no members of its own.
/// </summary>
internal sealed class ReservedBuilder2
{
}
