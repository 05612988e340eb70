/// <summary>
/// Parses text into jagged int arrays split by row and column separators. ParseMatrixDefault is the
/// same call without the size argument.
/// </summary>
internal interface IMatrixParser
{
    bool IsValid();

    int[][] ParseMatrix(ITextSource3 source, string rowSeparator, string columnSeparator, int size);

    int[][] ParseMatrixDefault(ITextSource3 source, string rowSeparator, string columnSeparator);
}
