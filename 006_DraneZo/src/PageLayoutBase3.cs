/*
 * Lays out text into a fixed area for a CachedNodeSource through the PageLayoutBase hooks. The
 * source supplies the current container, its pending parent, and the bounds that are passed to
 * listeners. Its dirty state decides HasMorePages, and the Y value of the vector sets the depth of
 * each cloned render context. OnLineRetained stores the builder and line boxes that Flush and the
 * space queries read later, so those need it to have run first unless IsStable is true.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Provides utility functions and properties for managing
/// typesetting of text inside a defined space.
/// </summary>
internal abstract class PageLayoutBase3 : PageLayoutBase
{
    private CachedNodeSource source;
    private IntVector3 parameters;

    protected Document2 layoutBuilder;

    private PageLayoutBase.LineBox leftLine;
    private PageLayoutBase.LineBox rightLine;

    public PageLayoutBase3(CachedNodeSource textBuilder, IntVector3 parameters)
    {
        this.source = textBuilder;
        this.parameters = parameters;
    }

    #region Overrides

    protected override void ValidateLine(List<IGraphicsState2> states)
    {
        // Listeners get the lines along with two values read from the source's bounds.
        ListenerRegistry3.NotifyListeners(states, source.GetBounds().__n3fabb84777053298af0acb1f(), source.GetBounds().__n4f2bc02c655fedff825c84d9());
    }

    protected override bool AllowStretch()
    {
        return false;
    }

    protected override bool __n5abfa5ebb2cc146d597bc5c2()
    {
        return true;
    }

    protected override ILayoutNode2 GetCurrentContainer() { return source; }

    protected override RenderOptions6 CloneContext(RenderOptions6 options)
    {
        RenderOptions6 result = base.CloneContext(options);
        result.SetDepth(parameters.GetY());
        return result;
    }

    protected override List<IGraphicsState2> GatherPassLines(RenderOptions6 options, int pass)
    {
        // Null for every pass, so no lines are gathered per pass here.
        return null;
    }

    /// <summary>
    /// Layout continues while the source isn't dirty.
    /// </summary>
    protected override bool HasMorePages() { return !source.IsDirty(); }

    protected override void OnLineRetained(Document2 builder, int index, PageLayoutBase.LineBox left, PageLayoutBase.LineBox right)
    {
        layoutBuilder = builder;
        leftLine = left;
        rightLine = right;
    }

    /// <summary>
    /// Area data is ignored; only OnLineRetained keeps state.
    /// </summary>
    protected override void OnLineLaidOut(Document2 builder, PageLayoutBase.AreaSpec area)
    {
    }

    protected override ILayoutNode2 GetParentContainer() { return source.Pending; }

    #endregion

    #region Public functions

    public void Flush()
    {
        if (IsStable())
            return;

        // guwi runs on the builder before its line count is read and passed on, together with the
        // stored line boxes.
        layoutBuilder.guwi();
        __n9cafc85f3995a260e5d88d6d(layoutBuilder, layoutBuilder.guwg().Count, leftLine, rightLine);
    }

    public virtual bool __n9ae9beca1e5b9ecd946ea79c()
    {
        if (IsStable())
            return false;

        // True with more than one line, or when gyja minus gyjc exceeds the limit; gyja 120, gyjc
        // 20 and limit 90 give 100 > 90, so true.
        return this.layoutBuilder.guwg().Count > 1 ||
            (this.layoutBuilder.gyja - layoutBuilder.gyjc > layoutBuilder.__nb979c98efa1fc9b3518ee140());
    }

    public virtual int GetRemainingSpace()
    {
        // The limit minus the used extent; with 120, 20 and 90 this is -10, so a negative result
        // means the extent is over the limit.
        return this.layoutBuilder.__nb979c98efa1fc9b3518ee140() - (this.layoutBuilder.gyja - this.layoutBuilder.gyjc);
    }

    public virtual int GetStartOffset()
    {
        return this.layoutBuilder.gyja;
    }

    #endregion
}
