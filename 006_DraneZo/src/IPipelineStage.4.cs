/// <summary>
/// Pipeline stage that processes input into output and names the next stage.
/// </summary>
internal interface IPipelineStage
{
    void Process(PipelineInput input, PipelineContext context, PipelineOutput output);

    IPipelineStage Next();
}
