/*
 * Writes the opening and closing line lists around an element while keeping a shared nesting
 * counter in step. BeginElement raises the AttributeNamespace ContextLevel and then expands the
 * opening lines; EndElement expands the closing lines and then lowers it. Calls must pair, or the
 * level drifts for every other user of the same tracker.
 */
using System.Collections.Generic;

internal class ResourceScope4
{

    private readonly ITextProcessor writer;

    private readonly AttributeNamespace depthTracker;

    /// <summary>
    /// The caller's lists are kept by reference, so later changes to them show up in the output.
    /// </summary>
    private readonly System.Collections.Generic.List<string> openingLines;

    private readonly System.Collections.Generic.List<string> closingLines;

    internal ResourceScope4(ITextProcessor writer, AttributeNamespace depthTracker, System.Collections.Generic.List<string> openingLines, System.Collections.Generic.List<string> closingLines)
    {
        this.writer = writer;
        this.depthTracker = depthTracker;
        this.openingLines = openingLines;
        this.closingLines = closingLines;
    }

    protected AttributeNamespace GetDepthTracker()
    {
        return depthTracker;
    }

    protected ITextProcessor GetWriter()
    {
        return writer;
    }

    protected void IncrementDepth()
    {
        AttributeNamespace tracker = this.depthTracker;
        int level = tracker.get_ContextLevel(); tracker.set_ContextLevel(level+1);
    }

    protected void DecrementDepth()
    {
        AttributeNamespace tracker = this.depthTracker;
        int level = tracker.get_ContextLevel(); tracker.set_ContextLevel(level-1);
    }

    /// <summary>
    /// Returns the text unchanged so subclasses can transform it; a level of 2 becomes 3 here and
    /// returns to 2 in EndElement.
    /// </summary>
    internal virtual string BeginElement(string name, string text)
    {
        IncrementDepth();
        writer.ExpandLines(openingLines);
        return text;
    }

    internal virtual string EndElement(string text)
    {
        writer.ExpandLines(closingLines);
        DecrementDepth();
        return text;
    }

    /// <summary>
    /// Does nothing by default; overrides can add entries to the scopes map.
    /// </summary>
    internal virtual void RegisterScopes(System.Collections.Generic.Dictionary<string, ResourceScope4> scopes)
    {
    }
}
