/*
 * Small document-model helpers that do not call one another: a state holder, a markup element
 * loaded from a ChainedScope by numeric keys, converters between mode enums and table strings, a
 * resource reference, a list-item node filter, a resolver factory, a polyline with a lazily built
 * point list, and a run-length encoder stream. The strings they compare, return or throw come from
 * StringTable5 lookups, so a converter's ToName and its parsers agree only where they use the same
 * key. MarkupElement's getters hold meaningful values only after Load has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// The constructor goes through SetState, so the starting value is StateKind.None; Clone uses
/// MemberwiseClone, and since the only field is an enum, the copy is complete.
/// </summary>
[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class StateHolder2
{
    private StateKind state;
    internal StateHolder2()
    {
        this.SetState(StateKind.None);
    }
    public StateKind GetState()
    {
        return this.state;
    }
    public void SetState(StateKind state)
    {
        this.state = state;
    }
    internal StateHolder2 Clone()
    {
        return (StateHolder2)this.MemberwiseClone();
    }
}

internal sealed class MarkupElement : MarkupElementBase
{
    private CellBox label;
    private int kind;
    private CellBox title;
    private int order;
    private int width;
    private Measure2 style;
    private int state;
    private CellBox description;
    private int index;
    private CellBox tagName;

    public override void Load(ChainedScope scope)
    {
        base.Load(scope);
        label = scope.Lookup(3).AsCellBox();
        kind = scope.Lookup(4).AsInt();
        title = scope.Lookup(15).AsCellBox();
        order = scope.Lookup(88).AsInt();
        width = scope.Lookup(136).AsInt();
        style = scope.Lookup(137).AsMeasure();
        state = scope.Lookup(138).AsInt();
        description = scope.Lookup(139).AsCellBox();
        // tagName first takes what definition 214 resolves to in this scope. Only state 123
        // replaces it with the direct lookup of key 214, and only that state reads index, so in
        // every other state index keeps its previous value, which is 0 on a fresh instance.
        tagName = ElementBase4.GetDefinition(214).Resolve(scope).AsCellBox();
        // The fields above are already assigned when an unknown state throws; the message is a
        // table string followed by the state number.
        switch (state)
        {
            case 35:
            case 134:
            case 158:
                return;
            case 123:
                index = scope.Lookup(213).AsInt();
                tagName = scope.Lookup(214).AsCellBox();
                return;
            default:
                throw new System.Exception(string.Concat(StringTable5.Lookup(-843833930), state));
        }
    }
    /// <summary>
    /// Acts only for one tag. The attribute is applied when the value is one of five listed
    /// strings, the first being the string GetTypeName returns, or when IsKnownValue reports the
    /// value unknown for this tag.
    /// </summary>
    internal override void Validate(IRange range, string tag, string value)
    {
        if (StringTable5.Lookup(-844714396).Equals(tag))
        {
            if (value.Equals(StringTable5.Lookup(-844727196)) || value.Equals(StringTable5.Lookup(-843582909)) || value.Equals(StringTable5.Lookup(-844724904)) || value.Equals(StringTable5.Lookup(-844705360)) || value.Equals(StringTable5.Lookup(-844714582)) || !IsKnownValue(tag, value))
            {
                ApplyAttribute(range, tag, value);
            }
        }
    }
    public int GetIndex()
    {
        return this.index;
    }
    public CellBox GetTagName()
    {
        return this.tagName;
    }
    public int GetWidth()
    {
        return this.width;
    }
    public Measure2 GetStyle()
    {
        return this.style;
    }
    public int GetState()
    {
        return this.state;
    }
    public CellBox GetDescription()
    {
        return this.description;
    }
    public CellBox GetLabel()
    {
        return this.label;
    }
    public int GetKind()
    {
        return this.kind;
    }
    public CellBox GetTitle()
    {
        return this.title;
    }
    public int GetOrder()
    {
        return this.order;
    }
    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844727196);
    }
    public override int GetNodeType()
    {
        return 39;
    }
    /// <summary>
    /// base.Attach runs before the element is registered, and Detach uses the same order for
    /// unregistering, so the two calls must stay paired.
    /// </summary>
    internal override void Attach()
    {
        base.Attach();
        GetRegistry().Register(this);
    }
    internal override void Detach()
    {
        base.Detach();
        GetRegistry().Unregister(this);
    }
    /// <summary>
    /// A null newOp leaves the stack untouched. In state 158 newOp is pushed as a child and the
    /// stack base.PushChild returns is passed back. In any other state U+FFFC, the Unicode object
    /// replacement character, is appended to newOp with this element as owner, and the stack is
    /// returned unchanged.
    /// </summary>
    protected override Stack<TextRunBuilder> PushNode(Stack<TextRunBuilder> ccStack, TextRunBuilder newOp)
    {
        if (newOp != null)
        {
            if (state == 158)
            {
                ccStack = base.PushChild(ccStack, newOp);
            }
            else
            {
                newOp.AppendText('\uFFFC', this);
            }
        }
        return ccStack;
    }
}

/// <summary>
/// ToName returns null for Difference and throws ArgumentException for any other unnamed value, so
/// Difference is accepted by both parsers but gets no name back from ToName.
/// </summary>
internal static class PropertyValueConverter
{
    public static String ToName(BlendOptions.BlendMode value)
    {
        switch (value)
        {
            case BlendOptions.BlendMode.Normal:
                return StringTable5.Lookup(-845097192);
            case BlendOptions.BlendMode.Multiply:
                return StringTable5.Lookup(-845097175);
            case BlendOptions.BlendMode.Screen:
                return StringTable5.Lookup(-845097159);
            case BlendOptions.BlendMode.Difference:
                return null;
            default:
                throw new System.ArgumentException(StringTable5.Lookup(-845015779));
        }
    }
    /// <summary>
    /// Uses case-sensitive ordinal comparisons and the first match wins; on no match mode is
    /// Normal, so callers must rely on the returned bool.
    /// </summary>
    public static bool TryParse(string str, out BlendOptions.BlendMode mode)
    {
        if (str == StringTable5.Lookup(-845097192))
        {
            mode = BlendOptions.BlendMode.Normal;
            return true;
        }
        if (str == StringTable5.Lookup(-845097175))
        {
            mode = BlendOptions.BlendMode.Multiply;
            return true;
        }
        if (str == StringTable5.Lookup(-845097159))
        {
            mode = BlendOptions.BlendMode.Screen;
            return true;
        }
        if (str == StringTable5.Lookup(-844714411))
        {
            mode = BlendOptions.BlendMode.Difference;
            return true;
        }
        mode = BlendOptions.BlendMode.Normal;
        return false;
    }
    /// <summary>
    /// ToLower uses the current culture and throws on a null str. Normal, Multiply and Screen use
    /// their own table keys here, while Difference shares TryParse's key.
    /// </summary>
    public static bool TryParseIgnoreCase(string str, out BlendOptions.BlendMode mode)
    {
        string lower = str.ToLower();
        if (lower == StringTable5.Lookup(-845097002))
        {
            mode = BlendOptions.BlendMode.Normal;
            return true;
        }
        if (lower == StringTable5.Lookup(-845096985))
        {
            mode = BlendOptions.BlendMode.Multiply;
            return true;
        }
        if (lower == StringTable5.Lookup(-845096969))
        {
            mode = BlendOptions.BlendMode.Screen;
            return true;
        }
        if (lower == StringTable5.Lookup(-844714411))
        {
            mode = BlendOptions.BlendMode.Difference;
            return true;
        }
        mode = BlendOptions.BlendMode.Normal;
        return false;
    }
}

/// <summary>
/// Follows PropertyValueConverter's pattern for six RenderMode members, with null again for
/// Difference.
/// </summary>
internal static class ModeConverter2
{
    public static String ToName(SettingsContainer.RenderMode value)
    {
        switch (value)
        {
            case SettingsContainer.RenderMode.Normal:
                return StringTable5.Lookup(-845098917);
            case SettingsContainer.RenderMode.Multiply:
                return StringTable5.Lookup(-845098900);
            case SettingsContainer.RenderMode.Screen:
                return StringTable5.Lookup(-844989844);
            case SettingsContainer.RenderMode.Overlay:
                return StringTable5.Lookup(-845098885);
            case SettingsContainer.RenderMode.Darken:
                return StringTable5.Lookup(-845098996);
            case SettingsContainer.RenderMode.Difference:
                return null;
            default:
                throw new System.ArgumentException(StringTable5.Lookup(-845015779));
        }
    }
    public static bool TryParse(string str, out SettingsContainer.RenderMode mode)
    {
        if (str == StringTable5.Lookup(-845098917))
        {
            mode = SettingsContainer.RenderMode.Normal;
            return true;
        }
        if (str == StringTable5.Lookup(-845098900))
        {
            mode = SettingsContainer.RenderMode.Multiply;
            return true;
        }
        if (str == StringTable5.Lookup(-844989844))
        {
            mode = SettingsContainer.RenderMode.Screen;
            return true;
        }
        if (str == StringTable5.Lookup(-845098885))
        {
            mode = SettingsContainer.RenderMode.Overlay;
            return true;
        }
        if (str == StringTable5.Lookup(-845098996))
        {
            mode = SettingsContainer.RenderMode.Darken;
            return true;
        }
        if (str == StringTable5.Lookup(-844714411))
        {
            mode = SettingsContainer.RenderMode.Difference;
            return true;
        }
        mode = SettingsContainer.RenderMode.Normal;
        return false;
    }
    /// <summary>
    /// Screen and Difference reuse TryParse's keys; the other four modes have separate ones.
    /// </summary>
    public static bool TryParseIgnoreCase(string str, out SettingsContainer.RenderMode mode)
    {
        string lower = str.ToLower();
        if (lower == StringTable5.Lookup(-845098978))
        {
            mode = SettingsContainer.RenderMode.Normal;
            return true;
        }
        if (lower == StringTable5.Lookup(-845098961))
        {
            mode = SettingsContainer.RenderMode.Multiply;
            return true;
        }
        if (lower == StringTable5.Lookup(-844989844))
        {
            mode = SettingsContainer.RenderMode.Screen;
            return true;
        }
        if (lower == StringTable5.Lookup(-845098946))
        {
            mode = SettingsContainer.RenderMode.Overlay;
            return true;
        }
        if (lower == StringTable5.Lookup(-845098801))
        {
            mode = SettingsContainer.RenderMode.Darken;
            return true;
        }
        if (lower == StringTable5.Lookup(-844714411))
        {
            mode = SettingsContainer.RenderMode.Difference;
            return true;
        }
        mode = SettingsContainer.RenderMode.Normal;
        return false;
    }
}

/// <summary>
/// Each getter below builds a new one-element array on every call, so changes to source or owner
/// show up on the next call.
/// </summary>
internal sealed class ResourceReference : IBlockProvider
{
    private string source;
    private ResourceOwner owner;
    internal string GetSource()
    {
        return this.source;
    }
    internal void SetSource(string source)
    {
        this.source = source;
    }
    internal ResourceOwner GetOwner()
    {
        return this.owner;
    }
    internal void SetOwner(ResourceOwner owner)
    {
        this.owner = owner;
    }
    /// <summary>
    /// The current source becomes the third argument; the first is the empty string and the others
    /// are fixed table strings.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        QualifiedName2[] info = new QualifiedName2[1];
        info[0] =
            new QualifiedName2(string.Empty, StringTable5.Lookup(-845011229), this.source, StringTable5.Lookup(-845107458));
        return info;
    }
    public ChildNode[] GetGlyphs()
    {
        ChildNode[] glyphs = new ChildNode[1];
        // The owner is cast to IBlockProvider; a null owner passes through, and an owner that does
        // not implement the interface throws InvalidCastException.
        glyphs[0] = new ChildNode(StringTable5.Lookup(-845107411), StringTable5.Lookup(-845107411), (IBlockProvider)this.GetOwner(), StringTable5.Lookup(-845107405));
        return glyphs;
    }
}

internal sealed class NodeClassifier : IPositionSource, INodeFilter
{
    public short AcceptNode(Node3 node)
    {
        // && short-circuits, so only nodes with NodeType 1 are cast to Element6, and such a node
        // that is not an Element6 makes the cast throw. Matches return 2, and every other node
        // returns 1.
        if (node.NodeType == 1 && ((Element6)(object)node).Is(AttributeNames.AttributeNameTable.ListItem))
        {
            return 2;
        }
        return 1;
    }
    //MAX_UINT32
    public long GetPosition()
    {
        // uint.MaxValue widens to the long 4294967295, which is positive and not -1.
        return uint.MaxValue;
    }
}

internal sealed partial class PathResolverFactory : ResolverFactoryBase
{
    /// <summary>
    /// Each call returns a new resolver bound to this context; nothing is cached.
    /// </summary>
    public override ResourceResolver CreateResolver(DocumentContext context)
    {
        return new PathResolver(context);
    }


    private sealed partial class PathResolver : ResourceResolver
    {
        /// <summary>
        /// Reads the process working directory at call time and appends a separator, so "/data"
        /// becomes "/data/" on Unix, and a later directory change moves where the same name
        /// resolves.
        /// </summary>
        public override ContentResponse Resolve(string fullName)
        {
            return HttpContentFactory.CreateWithType(new ResourceLink(fullName, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString()));
        }
        /// <summary>
        /// This and the later overloads forward their arguments unchanged to
        /// HttpContentFactory.CreateWithType.
        /// </summary>
        public override ContentResponse Resolve(Hyperlink2 path)
        {
            return HttpContentFactory.CreateWithType(path);
        }
        public override ContentResponse Resolve(string fullName, string directory)
        {
            return HttpContentFactory.CreateWithType(fullName, directory);
        }
        public override ContentResponse Resolve(string fullName, Hyperlink2 directory)
        {
            return HttpContentFactory.CreateWithType(fullName, directory);
        }
        public override ContentResponse Resolve(Stream input, string formatHint)
        {
            return HttpContentFactory.CreateWithType(input, formatHint);
        }
        public override ContentResponse Resolve(Stream input, Hyperlink2 formatHint)
        {
            return HttpContentFactory.CreateWithType(input, formatHint);
        }
        /// <summary>
        /// The root element receives the event when one exists, and the document receives it only
        /// when there is none; ownerContext must be a SourceDocument or the cast throws.
        /// </summary>
        public override void Accept(DomEvent domEvent)
        {
            SourceDocument document = (SourceDocument)(object)this.ownerContext;
            if (document.RootElement != null)
            {
                document.RootElement.DispatchEvent(domEvent);
                return;
            }
            document.DispatchEvent(domEvent);
        }
    }
}

[ComVisible(true)]
[Scriptable]
[DomName("SVGPolylineElement")]
[Priority(PriorityLevel.High)]
internal sealed class PolylineElement
    : ElementKind41
       , IAnimatedPath
{
    private AnimatedPointList points;
    public PointList Points
    {
        get
        {
            // Whichever of the two properties is read first creates the shared list, and the other
            // reuses it; GetNext is called on every read.
            if (points == null)
            {
                points = new AnimatedPointList(this, StringTable5.Lookup(-844921440));
            }
            return points.GetNext().BaseVal;
        }
    }
    public PointList AnimatedPoints
    {
        get
        {
            if (points == null)
            {
                points = new AnimatedPointList(this, StringTable5.Lookup(-844921440));
            }
            return points.GetNext().AnimVal;
        }
    }
}

internal sealed partial class RunLengthEncoder : ForwardOnlyStream
{
    /// <summary>
    /// Each call encodes on its own: run state and tmp_buff start fresh every time, so a run
    /// spanning two Write calls becomes two tokens, and every call ends with the byte 128.
    /// </summary>
    public override void Write(byte[] buf, int offset, int len)
    {
        // 128 bytes is the longest literal chunk a length token from 0 to 127 can describe.
        byte[] tmp_buff = new byte[128];
        // tmp_ind counts pending literal bytes in Differs, or the run length so far in Identical.
        int tmp_ind = 0;
        byte curr = 0;
        byte prev = 0;
        RunState state = RunState.Start;
        // For the input A A A B, the second A starts a run of 2 and the third makes it 3. B then
        // writes 254 A and returns to FirstSymb, and after the loop 0 B and 128 are written,
        // giving 254 A 0 B 128.
        for (int i = 0; i < len; i++)
        {
            int ind = offset + i;
            // prev is not read in Start, so buf[offset - 1] is never touched. The byte at this
            // index then serves as prev for the next step.
            curr = buf[ind];
            if (state != RunState.Start)
            {
                prev = buf[ind - 1];
            }
            switch (state)
            {
                // The first byte is only held until the next byte shows whether it begins a run or
                // a literal chunk.
                case RunState.Start:
                    state = RunState.FirstSymb;
                    tmp_ind = 0;
                    break;
                case RunState.FirstSymb:
                    if (curr == prev)
                    {
                        state = RunState.Identical;
                        tmp_ind = 2;
                    }
                    else
                    {
                        state = RunState.Differs;
                        // prev is settled as literal, but curr is not yet and is looked at on the
                        // next step as prev.
                        tmp_buff[0] = prev;
                        tmp_ind = 1;
                    }
                    break;
                case RunState.Differs:
                    if (curr == prev)
                    {
                        // The chunk is flushed without prev, because prev is the first byte of the
                        // new two-byte run.
                        CopyArray(tmp_buff, tmp_ind);
                        state = RunState.Identical;
                        tmp_ind = 2;
                    }
                    else
                    {
                        tmp_buff[tmp_ind] = prev;
                        ++tmp_ind;
                        // After a flush at 128, curr starts over as a first symbol.
                        if (tmp_ind == 128)
                        {
                            CopyArray(tmp_buff, tmp_ind);
                            state = RunState.FirstSymb;
                            tmp_ind = 0;
                        }
                    }
                    break;
                case RunState.Identical:
                    if (curr != prev)
                    {
                        // The run ends at prev, and curr becomes the first symbol of what follows.
                        FillElems(prev, tmp_ind);
                        state = RunState.FirstSymb;
                        tmp_ind = 0;
                    }
                    else
                    {
                        ++tmp_ind;
                        // Capping runs at 128 keeps 257 - len within 129 to 255. State Start makes
                        // the next byte begin fresh without being compared to this run.
                        if (tmp_ind == 128)
                        {
                            FillElems(curr, tmp_ind);
                            state = RunState.Start;
                        }
                    }
                    break;
                default:
                    throw new System.InvalidOperationException(StringTable5.Lookup(-845089109));
            }
        }
        // In FirstSymb or Differs the last byte has not been stored yet; in Identical it is
        // already counted in tmp_ind. Start here means empty input or a run just flushed at 128.
        switch (state)
        {
            case RunState.FirstSymb:      // if last symbol was single
            case RunState.Differs:       // or it doesn't repeat, just write it in a chunk
                tmp_buff[tmp_ind] = curr;
                ++tmp_ind;
                CopyArray(tmp_buff, tmp_ind);
                break;
            case RunState.Identical:      // else duplicate it "Len" times
                FillElems(curr, tmp_ind);
                break;
            case RunState.Start:
                break;
            default:
                throw new System.InvalidOperationException(StringTable5.Lookup(-845089109));
        }
        // Literal tokens never exceed 127 and run tokens are never below 129, so 128 is never a
        // token.
        innerStream.WriteByte(128);
    }
    //Copy chunk of data
    private void CopyArray(byte[] arr, int len)
    {
        //Token: length of array - 1
        innerStream.WriteByte((byte)(len - 1));
        // A 3-byte chunk writes 2 followed by the three bytes.
        innerStream.Write(arr, 0, len);
    }
    //Repeat symbol
    private void FillElems(int b, int len)
    {
        //Token: 257 - repeat count
        innerStream.WriteByte((byte)(257 - len));
        // A run of 5 writes 252 followed by the byte.
        innerStream.WriteByte((byte)b);
    }
}
