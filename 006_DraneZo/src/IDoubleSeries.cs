/// <summary>
/// Double-valued function exposing lower and upper bound arrays and their counts, and evaluating
/// either an array or a single input.
/// </summary>
internal interface IDoubleSeries : IChannelState, IStreamObject, DocumentContext {
    FunctionSplitKind GetDescriptor();
    double[] LowerBounds();
    double[] UpperBounds();
    int DimensionCount();
    int UpperBoundCount();
    double[] Evaluate(double[] input);
    double Evaluate(double input);
}
