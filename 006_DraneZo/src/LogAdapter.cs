/// <summary>
/// Turns each event callback into one line of text and hands it to an ITextSetter. Every method
/// decodes a format string from StringDecoder2 and fills it with some of its arguments, usually
/// ending with the viewport width and height. The result goes to Write, which drops it when no
/// listener was given. The source argument and every treatNullAsEmpty flag are never used, and no
/// state beyond the listener is kept.
/// </summary>
internal sealed class LogAdapter : IEventDispatcher2, Component2
{
    private ITextSetter listener;

    internal LogAdapter(ITextSetter listener)
    {
        this.listener = listener;
    }

    /// <summary>
    /// With a null listener every message is still formatted before being discarded, so the
    /// formatting cost remains.
    /// </summary>
    private void Write(string text)
    {
        if ((this.listener != null))
        {
            this.listener.__n123f278e231674b38cbce566(text);
        }
    }

    public void ApplyRule(object source, string name, EndpointAddress rule, IViewportInfo viewport)
    {
        // The rule name is passed twice, as format arguments 1 and 2, after the event name.
        this.Write(string.Format(StringDecoder2.GetString(1579528578), name, rule.GetName(), rule.GetName(), viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyRuleWithOptions(object source, string name, string field, string format, bool treatNullAsEmpty, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579528286), name, field, format, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyRuleFrom(object source, string name, EndpointAddress rule, string format, IViewportInfo viewport)
    {
        // Here the rule name comes first and the event name second, the reverse of ApplyRule.
        this.Write(string.Format(StringDecoder2.GetString(1579528209), rule.GetName(), name, format, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyFlag(object source, string name, string field, bool treatNullAsEmpty, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579528429), name, field, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyValue(object source, string name, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579528377), name, format, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyValueFlag(object source, string name, string field, bool treatNullAsEmpty, IViewportInfo viewport)
    {
        // Field is argument 0 and name is argument 1, the reverse of ApplyFlag.
        this.Write(string.Format(StringDecoder2.GetString(1579529078), field, name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyText(object source, string name, string format, IViewportInfo viewport)
    {
        // The name parameter is not passed; only the format and the viewport size reach the
        // message.
        this.Write(string.Format(StringDecoder2.GetString(1579528797), format, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyTextTo(object source, string name, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579528734), format, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyDefault(object source, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579528842), viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyNamed(object source, string name, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579531562), format, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyScoped(object source, string name, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579531749), format, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void __na2f14d3cbce4d44a9d1e317a(object source, string name, EndpointAddress rule, bool treatNullAsEmpty, IViewportInfo viewport)
    {
        // The rule object itself is formatted, so the text is whatever its ToString returns, not
        // GetName.
        this.Write(string.Format(StringDecoder2.GetString(1579531342), name, rule, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyTyped(object source, string name, string format, string typeFormat, LabelledItem item, IViewportInfo viewport)
    {
        // item.ToString() is called directly, so a null item throws NullReferenceException here,
        // while null string arguments format as empty text.
        this.Write(string.Format(StringDecoder2.GetString(1579531274), format, typeFormat, item.ToString(), viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyAlias(object source, string name, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579531482), format, name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyKey(object source, string name, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579531431), name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplySpec(object source, string name, LocatedException error, IViewportInfo viewport)
    {
        // The error object is left out of the message; only the name and viewport size appear.
        this.Write(string.Format(StringDecoder2.GetString(1579532078), name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyQualified(object source, string name, string field, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579532190), name, field, format, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyIndexed(object source, string name, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579531895), format, name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyOrdered(object source, string name, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579531826), format, name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyBound(object source, string name, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579531967), format, name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyLinked(object source, string name, string format, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579530537), format, name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyLinkedFlag(object source, string name, string field, bool treatNullAsEmpty, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579530720), name, field, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyOptional(object source, string name, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579530242), name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyRequired(object source, string name, IViewportInfo viewport)
    {
        // Only the name is formatted and the viewport is never read, so a null viewport is
        // accepted here. The other methods call GetWidth on it and would throw.
        this.Write(string.Format(StringDecoder2.GetString(1579530369), name));
    }

    public void ApplyAll(object source)
    {
        // Writes the decoded text as is, without string.Format, so braces in it are not treated as
        // placeholders.
        this.Write(StringDecoder2.GetString(1579531032));
    }

    public void ApplyRuleAlt(object source, string name, EndpointAddress rule, IViewportInfo viewport)
    {
        // Like __na2f14d3cbce4d44a9d1e317a, this formats the rule object itself, and here it comes
        // before the name.
        this.Write(string.Format(StringDecoder2.GetString(1579531246), rule, name, viewport.GetWidth(), viewport.GetHeight()));
    }

    public void ApplyFallback(object source, string name, IViewportInfo viewport)
    {
        this.Write(string.Format(StringDecoder2.GetString(1579531188), name, viewport.GetWidth(), viewport.GetHeight()));
    }
}
