/*
 * Exposes script-element properties to scripting, each backed by an element attribute. Text reads
 * and writes the text content, and defer is a boolean attribute. The string attributes read as
 * empty when absent, except type, which falls back to a looked-up default. On an attribute change,
 * ProcessNode lets the base class run first. It then hands the host node to ScriptScheduler when
 * the element is connected, has not started yet and was not inserted by the parser, and the
 * changed key is src.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLScriptElement")]
[Priority(PriorityLevel.High)]
internal sealed class ScriptElement : HtmlElement
{
    private readonly HostNode hostNode;

    [DomName("text")]
    public string Text
    {
        get { return TextContent; }
        set { TextContent = value; }
    }

    [DomName("event")]
    public string Event
    {
        get { return GetStyleValue(AttributeNames.Keys.Event, string.Empty); }
        set { SetStyleValue(AttributeNames.Keys.Event, value); }
    }

    [DomName("charset")]
    public string Charset
    {
        get { return GetStyleValue(AttributeNames.Keys.Charset, string.Empty); }
        set { SetStyleValue(AttributeNames.Keys.Charset, value); }
    }

    [DomName("defer")]
    public bool Defer
    {
        get { return AttributeAccessor.GetBoolean(this, AttributeNames.Keys.Defer); }
        set { AttributeAccessor.SetBoolean(this, AttributeNames.Keys.Defer, value); }
    }

    [DomName("src")]
    public string Src
    {
        get { return GetStyleValue(AttributeNames.Keys.Src, string.Empty); }
        set { SetStyleValue(AttributeNames.Keys.Src, value); }
    }

    [DomName("type")]
    public string Type
    {
        get { return GetStyleValue(AttributeNames.Keys.Type, StringTable5.Lookup(-844941449)); }
        set { SetStyleValue(AttributeNames.Keys.Type, value); }
    }

    internal override void ProcessNode(ElementContext2 context, AttributeKey3 key, AttributeKey3 oldKey, EventOptions2 options)
    {
        base.ProcessNode(context, key, oldKey, options);
        Node3.NodeState state = Node3.ChildIterator.GetState(this);
        if (state.Has(Node3.NodeState.Connected))
        {
            if (!state.Has(ScriptScheduler.ScriptFlags.AlreadyStarted)
                && AttributeNames.Keys.Src.Matches(context.GetChangedKey())
                && !state.Has(ScriptScheduler.ScriptFlags.ParserInserted))
            {
                // All four conditions must hold. Changes to other attributes, or to src on a
                // parser-inserted or already started element, schedule nothing.
                ScriptScheduler.Schedule((ScriptNode)(object)hostNode);
            }
        }
    }

    internal static class ScriptElementExtensions
    {
        public static HostNode GetHostNode(ScriptElement element)
        {
            return element.hostNode;
        }
    }
}
