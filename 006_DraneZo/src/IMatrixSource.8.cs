/// <summary>
/// Reports availability and builds a jagged int matrix from a text sequence and two strings, with
/// an optional int limit.
/// </summary>
internal interface IMatrixSource
{
    bool GetIsAvailable();
    int[][] GetMatrix(ITextSequence sequence, string first, string second, int limit);
    int[][] GetMatrix(ITextSequence sequence, string first, string second);
}
