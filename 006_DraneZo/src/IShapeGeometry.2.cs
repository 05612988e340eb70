/// <summary>
/// Declares shape geometry: bounds, point and control-point arrays with their counts, and Evaluate
/// over either one value or an array.
/// </summary>
internal interface IShapeGeometry : ITreeNode2, IDocumentNode3, IChildCollection
{
	abev GetBounds();

	double[] GetPoints();

	double[] GetControlPoints();

	int GetPointCount();

	int GetSegmentCount();

	double[] Evaluate(double[] values);

	double Evaluate(double value);
}
