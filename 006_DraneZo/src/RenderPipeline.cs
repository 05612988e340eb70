internal sealed class RenderPipeline : BaseComponent, IRenderSink3
{
    /// <summary>
    /// Both arguments go straight through. This class keeps no state of its own.
    /// </summary>
    public void Emit(ISink sink, IListenerRegistry registry)
    {
        Builder.akxk(sink, registry).akxl();
    }
}
