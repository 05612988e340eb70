/*
 * Holds the parse-time state of one element: ReadIdentity fills a frame and an optional culture
 * from the parse context. ApplyDirective checks incoming directives against owner, target, source
 * and completion state set through the setters, reports those that arrive in the wrong state, and
 * sets the completion flag. The registry given to SetRegistry must be in place before
 * RegisterIdentity adds this object as a listener. Validate removes it again, after reporting if
 * the element never completed or never got an owner. Advance keeps a running total of lengths and
 * the last index, and GetNextChild walks the children list.
 */
using System.Globalization;
using System.Collections.Generic;
using System;
internal sealed class Expression2 : TreeNodeBase, IFrameSource
{
    private StringPair3 frame;

    private ResourceRegistry3 owner;

    private FormFieldRegistry target;

    private ObjectCollector2 source;

    private List<NamedElement> items;

    private List<Declaration2> children;

    private CultureInfo culture;

    /// <summary>
    /// Set by the closing directive only when an owner exists, by a second scope and name pair, or
    /// by a NumberingBase node; Validate requires it.
    /// </summary>
    private bool complete;

    private int lastIndex;

    private int totalLength;

    private ResourceRegistry5 context;

    private RenderHostBase registry;

    public Expression2(Node10 node) : base(node)
    {
        children = new List<Declaration2>();
    }

    public override void ReadIdentity(ParseContext parseContext)
    {
        base.ReadIdentity(parseContext);
        frame = StringPair3.Create(parseContext);
        string language = parseContext.alau(134).__n0e0ca680fc98242befd8ef07();
        string country = parseContext.alau(81).__n0e0ca680fc98242befd8ef07();
        // Culture is only built when language is specified, so a country without a language is
        // ignored and culture stays null. With both, the name is language, a decoded separator,
        // then country. CultureInfo throws CultureNotFoundException for an unknown name.
        if (IsSpecified(language))
        {
            if (IsSpecified(country))
            {
                culture = new CultureInfo(language + StringDecoder2.GetString(1580698598) + country);
                return;
            }
            culture = new CultureInfo(language);
        }
    }

    private bool IsSpecified(string value)
    {
        // Null and one specific decoded marker string count as not specified; every other string
        // counts as specified.
        if (value != null)
        {
            return !value.Equals(StringDecoder2.GetString(1580699529));
        }
        return false;
    }

    internal override void RegisterIdentity()
    {
        // Needs SetRegistry first; with no registry this throws NullReferenceException.
        registry.AddMbkListener(this);
    }

    internal override void Validate()
    {
        // Reports through ajww when either completion or owner is missing, but still unregisters
        // afterwards.
        if (!complete || owner == null)
        {
            ajww(StringDecoder2.GetString(1579542793));
        }
        registry.RemoveMbkListener(this);
    }

    internal override void ApplyDirective(IViewportInfo viewport, string scope, string name)
    {
        // Within this scope, each name runs its checks in a fixed order, and only the first
        // failing condition is reported.
        if (StringDecoder2.GetString(1580666737).Equals(scope))
        {
            if (name.Equals(StringDecoder2.GetString(1580719530)))
            {
                // The first name is reported when an owner already exists.
                if (owner != null)
                {
                    ajwt(viewport, StringDecoder2.GetString(1579543016));
                }
            }
            else if (name.Equals(StringDecoder2.GetString(1580633352)))
            {
                // A missing owner is checked first, then an already set target, source or
                // completion flag; each case calls ajwu or ajwt with its own decoded strings.
                if (owner == null)
                {
                    ajwu(viewport, StringDecoder2.GetString(1579543016), StringDecoder2.GetString(1579542925));
                }
                else if (target != null)
                {
                    ajwt(viewport, StringDecoder2.GetString(1579542925));
                }
                else if (source != null)
                {
                    ajwu(viewport, StringDecoder2.GetString(1579542925), StringDecoder2.GetString(1579542939));
                }
                else if (complete)
                {
                    ajwu(viewport, StringDecoder2.GetString(1579542925), StringDecoder2.GetString(1579542944));
                }
            }
            else if (name.Equals(StringDecoder2.GetString(1580679250)))
            {
                if (owner == null)
                {
                    ajwu(viewport, StringDecoder2.GetString(1579543016), StringDecoder2.GetString(1579542939));
                }
                else if (source != null)
                {
                    ajwt(viewport, StringDecoder2.GetString(1579542939));
                }
                else if (complete)
                {
                    ajwu(viewport, StringDecoder2.GetString(1579542939), StringDecoder2.GetString(1579542944));
                }
            }
            else if (name.Equals(StringDecoder2.GetString(1580716590)))
            {
                // Without an owner the report is made and complete stays false, so Validate will
                // report as well.
                if (owner == null)
                {
                    ajwu(viewport, StringDecoder2.GetString(1579543016), StringDecoder2.GetString(1579542944));
                    return;
                }
                complete = true;
            }
            else
            {
                // Names this scope does not know go to ajwv with the scope and name unchanged.
                ajwv(viewport, scope, name);
            }
        }
        else if (StringDecoder2.GetString(1579568477).Equals(scope) && StringDecoder2.GetString(1579542402).Equals(name))
        {
            // This scope and name pair marks completion without any owner check.
            complete = true;
        }
    }

    protected void ApplyTypeDirective(IViewportInfo viewport, Node10 node)
    {
        if (node is NumberingBase)
        {
            complete = true;
        }
    }

    public StringPair3 GetFrame()
    {
        return frame;
    }

    public void SetRegistry(RenderHostBase value)
    {
        registry = value;
    }

    public override RenderHostBase GetRegistry()
    {
        return registry;
    }

    public void SetContext(ResourceRegistry5 value)
    {
        context = value;
    }

    public override ResourceRegistry5 GetContext()
    {
        return context;
    }

    public int GetLastIndex()
    {
        return lastIndex;
    }

    public int GetTotalLength()
    {
        return totalLength;
    }

    public void Advance(int index, int length)
    {
        // A negative length throws before any field changes; zero is allowed and only updates
        // lastIndex. Example: Advance(3, 5) then Advance(7, 2) leaves totalLength 7 and lastIndex
        // 7.
        if (length >= 0)
        {
            totalLength += length;
            lastIndex = index;
            return;
        }
        throw new ArgumentException(StringDecoder2.GetString(1579542601));
    }

    public int GetChildCount()
    {
        return children.Count;
    }

    public Declaration2 GetNextChild(Declaration2 child)
    {
        // IndexOf uses Equals and finds the first match, so with duplicates the successor of the
        // first occurrence is returned. Example: children [a, b, c] give c for b, and null for c
        // or for an unknown child.
        int index = children.IndexOf(child);
        if (index == -1)
        {
            return null;
        }
        if (index < children.Count - 1)
        {
            return children[index + 1];
        }
        return null;
    }

    public ResourceRegistry3 GetOwner()
    {
        return owner;
    }

    public void SetOwner(ResourceRegistry3 value)
    {
        owner = value;
    }

    public FormFieldRegistry GetTarget()
    {
        return target;
    }

    public void SetTarget(FormFieldRegistry value)
    {
        target = value;
    }

    public void SetSource(ObjectCollector2 value)
    {
        source = value;
    }

    public void AddItem(NamedElement item)
    {
        // The list is created on the first add, so GetItems returns null until then.
        if (items == null)
        {
            items = new List<NamedElement>();
        }
        items.Add(item);
    }

    public List<NamedElement> GetItems()
    {
        return items;
    }

    public ObjectCollector2 GetSource()
    {
        return source;
    }

    public override Expression2 GetSelf()
    {
        return this;
    }

    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580665988);
    }

    public override int GetKindCode()
    {
        return 66;
    }

    public CultureInfo GetCulture()
    {
        return culture;
    }
}
