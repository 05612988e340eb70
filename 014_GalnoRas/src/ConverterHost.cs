/// <summary>
/// Declares an empty sealed type with no members or behavior.
/// </summary>
internal sealed class ConverterHost
{
}
