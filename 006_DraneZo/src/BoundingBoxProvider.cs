/// <summary>
/// Adds nothing to FloatParameterSource; it exists only as a distinct named subtype.
/// </summary>
internal sealed class BoundingBoxProvider : FloatParameterSource
{
}
