/// <summary>
/// Holds an IReadinessTarget that can be read and replaced.
/// </summary>
internal interface IRenderState
{
    IReadinessTarget GetTarget();
    void SetTarget(IReadinessTarget p0);
}
