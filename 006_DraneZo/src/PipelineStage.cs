/// <summary>
/// Abstract pipeline step that processes a context of PipelineItem values.
/// </summary>
internal abstract class PipelineStage : IPipeline<PipelineItem>
{
    public abstract void Process(PipelineContext<PipelineItem> context);
}
