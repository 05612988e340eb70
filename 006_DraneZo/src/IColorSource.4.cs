/// <summary>
/// Color source that evaluates a single value or an array of values, and reports its domain, range,
/// input count, output count and color space.
/// </summary>
internal interface IColorSource : IFontInfo2, INode2, IDocumentContext
{
    bet GetColorSpace();

    double[] GetDomain();

    double[] GetRange();

    int GetInputCount();

    int GetOutputCount();

    double[] Evaluate(double[] input);

    double Evaluate(double input);
}
