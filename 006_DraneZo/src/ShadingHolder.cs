/// <summary>
/// BinaryBase subtype that holds a TypedBuffer Brush along with uint Flags and Length fields.
/// </summary>
internal sealed class ShadingHolder : BinaryBase
{
    internal TypedBuffer Brush;

    internal uint Flags;

    internal uint Length;
}
