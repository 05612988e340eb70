/// <summary>
/// Processes an iqj context as one stage of a pipeline.
/// </summary>
internal interface IPipelineStage
{
    void Process(iqj context);
}
