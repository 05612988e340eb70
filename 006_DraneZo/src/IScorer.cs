/// <summary>
/// Computes a double score within an evaluation scope.
/// </summary>
internal interface IScorer
{
    double Score(EvalScope scope);
}
