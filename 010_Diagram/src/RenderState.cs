/*
 * Holds mutable per-render values (depth, color, index) next to a parent context and a layout box
 * that are created once, at construction. The constructor wraps the given parent in a
 * SourceWrapper named by GetName, then builds the LayoutBox from that wrapper, so the wrapper has
 * to exist first. IsEnabled returns false.
 */
using System.Drawing;

internal sealed class RenderState
{
    private int depth;

    private ParentContext source;

    private LayoutBox cache;

    private Color color;

    private int index;

    public RenderState(ParentContext parent)
    {
        // Assigned first because the LayoutBox below is built from GetSource, which would still
        // return null if these two steps were swapped.
        source = new SourceWrapper(this, parent);
        cache = new LayoutBox(GetSource());
    }

    public LayoutBox GetCache()
    {
        return cache;
    }

    public Color GetColor()
    {
        return color;
    }

    public void SetColor(Color value)
    {
        color = value;
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    internal bool IsEnabled()
    {
        return false;
    }

    public int GetDepth()
    {
        return depth;
    }

    public void SetDepth(int value)
    {
        depth = value;
    }

    internal ParentContext GetSource()
    {
        return source;
    }

    internal string GetName()
    {
        return StringTable.GetString2(-231467974);
    }

    /// <summary>
    /// A context whose name comes from the owning state's GetName and whose parent is the one
    /// given; it keeps a back reference to that state.
    /// </summary>
    internal sealed class SourceWrapper : ParentContext
    {
        private RenderState owner;

        internal SourceWrapper(RenderState state, ParentContext parent)
            : base(state.GetName(), parent)
        {
            owner = state;
        }

        /// <summary>
        /// Root form: chains to the main constructor with a null parent.
        /// </summary>
        internal SourceWrapper(RenderState state)
            : this(state, null)
        {
        }
    }
}
