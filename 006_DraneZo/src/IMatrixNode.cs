/// <summary>
/// Activatable DOM object node that exposes its transform state, coordinate and value arrays, row
/// and column counts, array transforms and scalar scaling.
/// </summary>
internal interface IMatrixNode : IActivatable, IDomElement, IObjectNode
{
    TransformState GetTransformState();
    double[] GetCoordinates();
    double[] GetValues();
    int GetRowCount();
    int GetColumnCount();
    double[] Transform(double[] values);
    double Scale(double value);
}
