/// <summary>
/// An evaluator that also reports a timestamp as a long.
/// </summary>
internal interface ITimestamp : IEvaluator
{
    long GetTimestamp();
}
