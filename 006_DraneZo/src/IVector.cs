/// <summary>
/// Node holding double values with weights, a dimension, a count and a space, and scaling of an
/// array or a single value.
/// </summary>
internal interface IVector : IFlowNode, PdfObject, INodeContainer
{
    rmz GetSpace();
    double[] GetValues();
    double[] GetWeights();
    int GetDimension();
    int GetCount();
    double[] Scale(double[] values);
    double Scale(double value);
}
