/*
 * Stores a SourceModel and hands a value derived from it to a Notifier that is created lazily and
 * reused.
 */
using System.Drawing.Drawing2D;
internal class SourceBinder : ICanvasHolder {
    private SourceModel model;
    public SourceModel Model
    {
        get {
            return model;
        }
    }
    public virtual void SetCanvas(SourceModel source) {
        model = source;
        // The model is assigned before this call, so a null source sets Model to null and then
        // throws here.
        GetContextState().fmyt(source.elcg().bftd());
    }
    private Notifier contextState;
    /// <summary>
    /// The first call creates the Notifier, and every later call returns that same instance.
    /// </summary>
    public Notifier GetContextState() {
        if (contextState == null) {
            contextState = new Notifier();
        }
        return contextState;
    }
}
