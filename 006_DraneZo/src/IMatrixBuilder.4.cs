/// <summary>
/// Builds jagged int matrices from a character view and two strings, with an optional limit, and
/// reports whether it can build.
/// </summary>
internal interface IMatrixBuilder
{
    bool CanBuild();

    int[][] Build(ICharSequenceView view, string first, string second, int limit);

    int[][] Build(ICharSequenceView view, string first, string second);
}
