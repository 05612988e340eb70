/// <summary>
/// Holds one read-only integer index assigned by the constructor.
/// </summary>
[Metadata]
internal struct PipelineStepIndex
{
    public readonly int Index;

    public PipelineStepIndex(int index)
    {
        Index = index;
    }
}
