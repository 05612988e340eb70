/*
 * Builds a list of sized blocks, each holding a tree of StyledElement3 nodes, and uses a stack to
 * track the node that is currently receiving children. BeginBlock starts a block and makes its
 * root node current. The Add methods append to the current node, and PushState and PopState open
 * and close nested nodes. Every Add and every push reads the top of the stack, so BeginBlock must
 * run first; Peek on an empty stack throws InvalidOperationException.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class ContentWriter7
{
    private bool locked;
    private List<SizedItem> blocks = new List<SizedItem>();
    /// <summary>
    /// The top is the node receiving children. A new block's root is pushed on top of any nodes
    /// still open from the previous block.
    /// </summary>
    private Stack<StyledElement3> states = new Stack<StyledElement3>();
    private ColorMode2 colorMode = ColorMode2.Default;

    public ContentWriter7()
    {
    }

    internal List<SizedItem> GetBlocks() => this.blocks;

    internal ColorMode2 GetColorMode() => this.colorMode;

    internal void SetColorMode(ColorMode2 format) => this.colorMode = format;

    internal void BeginBlock(SizeF size)
    {
        SizedItem block = new SizedItem(size.Width, size.Height);
        StyledElement3 state = new StyledElement3();
        block.__nd6f7ae8947d1241514759a3e(state);
        this.states.Push(state);
        this.GetBlocks().Add(block);
    }

    internal void AddContentElement(TextBlock2 element) => this.states.Peek().AddChild(element);

    internal void AddClipElement(Element2 element) => this.states.Peek().AddChild(element);

    internal void AddPathElement(GraphicsPath2 path) => this.states.Peek().AddChild(path);

    internal void AddTextElement(EditableImage text) => this.states.Peek().AddChild(text);

    internal void AddStateElement(StyledElement3 childState) => this.states.Peek().AddChild(childState);

    /// <summary>
    /// Inserts the node as the first child of the current node, ahead of its earlier children,
    /// without making it current.
    /// </summary>
    internal void ReplaceTopState(StyledElement3 childState) => this.states.Peek().InsertChild(0, childState);

    /// <summary>
    /// Adds the node under the current one and then makes it current, so later Adds go into it
    /// until PopState.
    /// </summary>
    internal void PushState(StyledElement3 state)
    {
        this.states.Peek().AddChild(state);
        this.states.Push(state);
    }

    internal StyledElement3 PopState() => this.states.Pop();

    internal Stack<StyledElement3> GetStateStack() => this.states;

    internal void Reset()
    {
    }

    public void ApplyLabel(string documentString)
    {
    }

    public bool IsLocked() => this.locked;

    public void SetLocked(bool value) => this.locked = value;
}
