/*
 * Shape node that maps doubles to doubles, with a matrix, domain and range, and counts of inputs
 * and outputs.
 */
#pragma warning disable 1591

internal interface IAffineTransform : IShapeNode, IDomNode, IPropertyNode
{
    MatrixData GetMatrix();

    double[] GetDomain();

    double[] GetRange();

    int GetInputCount();

    int GetOutputCount();

    /// <summary>
    /// The array overload suits GetInputCount inputs. The scalar overload covers the one-value
    /// case.
    /// </summary>
    double[] Evaluate(double[] input);

    double Evaluate(double input);
}
