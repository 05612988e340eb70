/*
 * Groups several small internal types: a measurer that estimates widths from an average character
 * width, a parser for comma-separated size lists, a read-only namespace node that mirrors its
 * owner element, a graphics rule tied to the byte 178, and a worker that reads items from its
 * session. In the size parser, each entry becomes a tuple of its original text, a CSS value and an
 * integer weight. The worker's Refresh drains reader output and resets its owner in a finally
 * block, so the owner is reset even when reading throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed class ContentMeasurer2 {
    /// <summary>
    /// Block, ListItem and Table display kinds get a named container; any other display kind gets a
    /// plain named element.
    /// </summary>
    private static IPropertySet CreateElement(Element6 element,NodeOptions options,FilterPrimitive filter)
    {
        Brush2 display=options.DisplayKind();
        if (display==Brush2.Block || display==Brush2.ListItem || display==Brush2.Table)
        {
            return ElementFactory10.CreateNamedContainer(options,filter);
        }
        else
        {
            return ElementFactory10.CreateNamedElement(options,filter);
        }
    }

    internal static CssValue MeasureWidth(IPropertySet properties,int count)
    {
        // The average glyph width of sample string s is scaled by count; for example, if s has 10
        // characters measuring 50, a count of 4 gives 4*50/10 = 20.
        string s=StringDecoder2.GetString(1580286692);
        float num=((float)count*(float)properties.Style().Font().MeasureString(s))/s.Length;
        // Padding and border on both sides are added only when the position is Left; other
        // positions return the bare text width.
        if (properties.Style().Position()==PositionKind.Left)
        {
            num+=(float)properties.Style().PaddingLeft()+(float)properties.Style().PaddingRight();
            num+=(float)properties.Style().BorderLeft()+(float)properties.Style().BorderRight();
        }
        return CssValue.FromPercent(num);
    }

    private static CssValue MeasureFixedWidth(IPropertySet properties,int count,float charWidth)
    {
        // The caller supplies the per-character width, so for example 8 * 5 characters gives 40
        // before any margins and spacing are added.
        float num=charWidth*(float)count;
        if (properties.Style().Position()==PositionKind.Left)
        {
            num+=(float)properties.Style().MarginLeft()+(float)properties.Style().MarginRight();
            num+=(float)properties.Style().SpacingLeft()+(float)properties.Style().SpacingRight();
        }
        return CssValue.FromPercent(num);
    }

    private sealed class NodeCursor
    {
        public IPropertySet Node;

        internal IPropertySet ChildNode(int index)
        {
            return this.Node.Next();
        }
    }

    [System.Serializable]
    private sealed class SizeListParser
    {
        /// <summary>
        /// The static delegate fields below cache lambdas so they are built once and reused on
        /// later calls.
        /// </summary>
        public static readonly SizeListParser Instance = new SizeListParser();

        public static Func<Element6,bool> IsListTagFunc;

        public static Func<string,string> TrimTextFunc;

        public static Action<string,List<Tuple<string,CssValue,int>>> ParseSizeListAction;

        internal bool IsListTag(Element6 element)
        {
            // The tag name is lowercased and compared with two configured keys; a match on either
            // one returns true.
            if (element.TagName.ToLower()!=Config2.ActionKeys.ActionKey128.ToString())
            {
                return element.TagName.ToLower()==Config2.ActionKeys.ActionKey109.ToString();
            }
            return true;
        }

        internal void ParseSizeList(string s,List<Tuple<string,CssValue,int>> l)
        {
            string[] array=s.Split(new char[1] {','});
            Func<string,string> selector;
            // TrimTextFunc is filled on first use and then reused, so every entry is trimmed
            // before it is parsed.
            if ((selector = TrimTextFunc) == null)
            {
                selector = (TrimTextFunc = ((string a) => a.Trim()));
            }
            foreach (string item in from a in array.Select(selector)
                     select a)
            {
                // An entry with this suffix yields an Inherit value: the bare suffix alone gets
                // weight 1, and an integer before it gets that integer as its weight. Entries
                // whose number does not parse are dropped.
                if (item.EndsWith(StringDecoder2.GetString(1580707054)))
                {
                    if (!(item == StringDecoder2.GetString(1580707054)))
                    {
                        if (int.TryParse(item.Replace(StringDecoder2.GetString(1580707054), string.Empty), out var result2))
                        {
                            l.Add(new Tuple<string,CssValue,int>(item,CssValue.Inherit,result2));
                        }
                    }
                    else
                    {
                        l.Add(new Tuple<string,CssValue,int>(item,CssValue.Inherit,1));
                    }
                }
                else if (float.TryParse(item.Replace(StringDecoder2.GetString(1580711229), string.Empty).Replace(StringDecoder2.GetString(1580723008), string.Empty), out var result))
                {
                    // The suffix picks between a length and a rounded percent; either way the
                    // weight is 0.
                    if (item.EndsWith(StringDecoder2.GetString(1580711229)))
                    {
                        l.Add(new Tuple<string,CssValue,int>(item,CssValue.FromLength(result),0));
                    }
                    else
                    {
                        l.Add(new Tuple<string,CssValue,int>(item,CssValue.FromRoundedPercent(result),0));
                    }
                }
            }
        }

        internal string TrimText(string a)
        {
            return a.Trim();
        }
    }
}

[ScriptableAttribute]
[TagAttribute("XPathNamespace")]
internal sealed class XmlNamespaceNode:Node4,IOwnedAttribute
{
    private Element6 ownerElement;

    internal XmlNamespaceNode(Element6 element)
        : base(element.OwnerDocument)
    {
        this.OwnerElement=element;
    }

    public Element6 OwnerElement { get { return this.ownerElement; } private set {this.ownerElement = value; } }

    public override string NodeName { get { return StringDecoder2.GetString(1580338468); } }

    /// <summary>
    /// Both setters throw through ThrowHelper, so the node's name and value can only be read.
    /// </summary>
    public override string Prefix { get {return this.OwnerElement.Prefix; } set { ThrowHelper.ThrowError7(); } }

    public override string LocalName { get { return this.OwnerElement.Prefix; } }

    /// <summary>
    /// The node reports type 13, and its name, namespace and value all come from the owner element.
    /// </summary>
    public override ushort NodeType { get { return 13; } }

    public override string NamespaceURI { get { return this.OwnerElement.NamespaceURI; } }

    public override string NodeValue { get { return this.OwnerElement.NamespaceURI; } set { ThrowHelper.ThrowError7(); } }
}

internal sealed class PlaceholderRule : GraphicsObjectBase
{

    /// <summary>
    /// Each call builds a new list holding one StubEntry.
    /// </summary>
    public override IList<IBinaryData> CollectObjects()
    {
        List<IBinaryData> list = new List<IBinaryData>();
        StubEntry item = new StubEntry();
        list.Add(item);
        return list;
    }

    [SpecialName]
    public override string GetKey()
    {
        // The key comes from the same byte 178 that WriteTo emits, which keeps the key and the
        // serialized form matched.
        return ToHexString(178);
    }

    public override void WriteTo(CompactBinaryWriter writer)
    {
        writer.WriteByte(178);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
    }
}

internal sealed class ReaderWorker:ScriptHostBase
{
    /// <summary>
    /// The owner is a PageEditor bound back to this worker; the public constructor chains here and
    /// then attaches the session.
    /// </summary>
    internal ReaderWorker()
    {
        base.SetOwner(new PageEditor(this));
    }

    public ReaderWorker(ResourceBase3 resource)
        : this()
    {
        base.SetSession(resource);
    }

    public override void Refresh()
    {
        try
        {
            // Items are read while the owner contains the current one; reading stops early at an
            // end item, so current never holds the end marker.
            IBinaryData current = base.GetSession().Reader().ReadNext();
            while (base.GetOwner().Contains(current))
            {
                IBinaryData expression = base.GetSession().Reader().ReadNext();
                if (expression.IsEnd())
                {
                    break;
                }
                current = expression;
            }
        }
        catch (ThreadInterruptedException ex)
        {
            // Interruption and IO failures are rethrown as SystemException, keeping the message
            // and the original exception as the inner one.
            throw new SystemException(ex.Message, ex);
        }
        catch (IOException ex)
        {
            throw new SystemException(ex.Message, ex);
        }
        finally
        {
            // The owner is reset on every exit path, whether reading succeeds or throws.
            base.GetOwner().Reset();
        }
    }

    internal override void OnError(Exception error)
    {
    }
}
