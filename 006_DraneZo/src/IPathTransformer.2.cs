/// <summary>
/// Transforms a text source between two names; the int[][] matrix matches what
/// IMatrixSource.GetMatrix returns.
/// </summary>
internal interface IPathTransformer { bool IsTransformed(); ITextSource Transform(ITextSource source, string from, string to); ITextSource TransformWithMatrix(ITextSource source, int[][] matrix, string from, string to); }
