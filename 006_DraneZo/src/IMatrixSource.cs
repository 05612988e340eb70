/// <summary>
/// Matrix source with value and weight arrays, row and column counts, and Transform overloads for
/// an array or a single double.
/// </summary>
internal interface IMatrixSource : IContentStream2, IDocumentObject, INodeBase
{
    iks GetMatrix();

    double[] GetValues();

    double[] GetWeights();

    int GetRows();

    int GetColumns();

    double[] Transform(double[] p0);

    double Transform(double p0);
}
