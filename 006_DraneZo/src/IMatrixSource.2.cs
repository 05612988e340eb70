/// <summary>
/// Reports whether a matrix exists and returns it as int arrays, with an optional size.
/// </summary>
internal interface IMatrixSource { bool HasMatrix(); int[][] GetMatrix(ITextSource source, string from, string to, int size); int[][] GetMatrix(ITextSource source, string from, string to); }
