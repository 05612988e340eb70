/*
 * Abstract base that keeps a HostContext and builds four builders from it in the constructor, plus
 * a stream set by LoadFrom and read back by GetStream. SaveTo replaces the context but keeps the
 * builders created from the earlier one.
 */
using System.IO;

abstract class ProcessorBase : IDocumentPersistence, IComponent
{
    protected HostContext context;

    internal ViewBuilder viewBuilder;
    internal LayoutBuilder layoutBuilder;
    internal RenderBuilder renderBuilder;
    internal FallbackBuilder fallbackBuilder;

    #region Constructors

    public ProcessorBase(HostContext context)
    {
        this.context = context;
        // Runs in the base constructor, so the builders exist before any derived constructor body
        // runs.
        CreateBuilders();
    }

    #endregion

    #region Methods

    public abstract void __nf11fefa2d5e0ac849dcb8fe3();

    private void CreateBuilders()
    {
        viewBuilder = new ViewBuilder(context);
        layoutBuilder = new LayoutBuilder(context);
        renderBuilder = new RenderBuilder(context);
        fallbackBuilder = new FallbackBuilder(context);
    }

    public void SaveTo(HostContext value) => context = value;

    public Stream GetStream() => this.stream;

    public void LoadFrom(Stream value) => stream = value;

    #endregion

    #region Fields

    internal Stream stream;

    #endregion
}
