/// <summary>
/// Vector node with a unit, values, weights, row and column counts, and scaling of arrays or single
/// doubles.
/// </summary>
internal interface IVector : IContentElement, IStyleContext2, IDocumentNode
{
	cvt GetUnit();

	double[] GetValues();

	double[] GetWeights();

	int GetRows();

	int GetColumns();

	double[] Scale(double[] p0);

	double Scale(double p0);
}
