/// <summary>
/// A matrix-backed list node with lower and upper bound arrays that transforms either a single
/// value or an array of values.
/// </summary>
internal interface IMatrixData : IListNode, IPdfObject, INodeInfo
{
	hqf GetMatrix();

	double[] GetLowerBounds();

	double[] GetUpperBounds();

	int GetRowCount();

	int GetColumnCount();

	double[] Transform(double[] values);

	double Transform(double value);
}
