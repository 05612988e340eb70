/// <summary>
/// A mutable node that exposes a vyb matrix, value and offset arrays, row and column counts, and
/// scaling operations.
/// </summary>
internal interface IVectorSource : IMutableNode, IPdfNode, IDocumentNode {
    vyb GetMatrix();
    double[] GetValues();
    double[] GetOffsets();
    int GetRows();
    int GetColumns();
    double[] Scale(double[] values);
    double ScaleAll(double value);
}
