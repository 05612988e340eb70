/// <summary>
/// Defines three small internal types: a view holding a change callback and a load state that
/// starts at Loaded, a scene that refreshes by flushing its context as an IRenderContext2, and a
/// generic pair fixed at construction.
/// </summary>
internal sealed class StatefulView : ViewBase
{
    public delegate void ChangeHandler(ShapeRecord record);
    /// <summary>
    /// This is a plain delegate field, not an event, so it stays null until assigned and any caller
    /// can replace or invoke it.
    /// </summary>
    public StatefulView.ChangeHandler Changed;
    public LoadState State = LoadState.Loaded;

    public StatefulView(MarkupFormat format) : base(format)
    {
    }
}

internal sealed class ViewAdapter : SceneBase
{
    /// <summary>
    /// The cast throws InvalidCastException if the context does not also implement IRenderContext2.
    /// </summary>
    public override void Refresh(IGraphicsContext2 context)
    {
        ((IRenderContext2)context).Flush2();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string __ne34ee7ea526dfee6c9888c13()
    {
        return SceneBase.axxy(181);
    }

    public override void Configure(Request request)
    {
        request.exad(181);
    }

    protected internal override void OnNotice(Notice notice)
    {
    }
}

internal sealed class Pair2<T0, T1>
{
    public readonly T0 First;
    public readonly T1 Second;
    public Pair2(T0 a, T1 b) : base()
    {
        this.First = a;
        this.Second = b;
        return;
    }
}
