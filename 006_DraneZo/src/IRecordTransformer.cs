/// <summary>
/// Transforms a string source between two named forms, optionally using jagged index arrays, and
/// reports whether it is empty.
/// </summary>
internal interface IRecordTransformer
{
    bool IsEmpty();

    IStringSource Transform(IStringSource source, string from, string to);

    IStringSource TransformWithIndexes(IStringSource source, int[][] indexes, string from, string to);
}
