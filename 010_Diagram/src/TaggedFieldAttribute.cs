/*
 * LabeledIntToken with fixed arguments; its last one, (1 << 30) + 103, equals 1073741927.
 */
using Aspose.Diagram;

internal sealed class TaggedFieldAttribute : LabeledIntToken
{
    public TaggedFieldAttribute() : base(5, "Border 6", (1 << 30) + 103)
    {
    }
}
