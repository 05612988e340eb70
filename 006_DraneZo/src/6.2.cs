/*
 * Holds several unrelated internal types: a timeline-style entry parsed from one text line, a
 * do-nothing handler, a named wrapper around a tree node, a counter-like formatter, fixed message
 * strings, a script reference record, a stream that reads a chunk size, and a header collection
 * with an attached owner. XmlEntity takes its line from an XML node and splits it into typed
 * fields. The leading token gives the title length, and the remaining fields are read right to
 * left. Reference is a mutable holder that Reset refills in place and returns.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

internal sealed partial class XmlEntity : OptionItemBase
{
    private string line;

    private string title;

    private int index;

    private double start;

    private double end;

    private ColorValue9 color;

    private string label;

    private bool visible;

    private bool locked;

    private double duration;

    private string note;

    /// <summary>
    /// Only the parent and raw line are stored here; the parsed fields stay at their defaults until
    /// the XML load path calls ParseLine.
    /// </summary>
    public XmlEntity(ConfigNode parent, string line)
    {
        this.SetParent(parent);
        this.line = line;
    }

    public string GetLine()
    {
        return this.line;
    }

    public void SetLine(string value)
    {
        // A null value is ignored, so the previous line survives; Clone relies on this when the
        // source line is null.
        if (value != null)
        {
            this.line = value;
        }
    }

    public string GetTitle()
    {
        return this.title;
    }

    private void SetTitle(string value)
    {
        this.title = value;
    }

    public int GetIndex()
    {
        return this.index;
    }

    private void SetIndex(int value)
    {
        this.index = value;
    }

    public double GetStart()
    {
        return this.start;
    }

    private void SetStart(double value)
    {
        this.start = value;
    }

    public double GetEnd()
    {
        return this.end;
    }

    private void SetEnd(double value)
    {
        this.end = value;
    }

    public ColorValue9 GetColor()
    {
        return this.color;
    }

    private void SetColor(ColorValue9 value)
    {
        this.color = value;
    }

    public string GetLabel()
    {
        return this.label;
    }

    private void SetLabel(string value)
    {
        this.label = value;
    }

    public bool IsVisible()
    {
        return this.visible;
    }

    private void SetVisible(bool value)
    {
        this.visible = value;
    }

    public bool IsLocked()
    {
        return this.locked;
    }

    private void SetLocked(bool value)
    {
        this.locked = value;
    }

    public double GetDuration()
    {
        return this.duration;
    }

    private void SetDuration(double value)
    {
        this.duration = value;
    }

    public string GetNote()
    {
        return this.note;
    }

    private void SetNote(string value)
    {
        this.note = value;
    }

    public override object Clone()
    {
        // The base clone supplies the copy; the line is then set again on it, and a null line
        // leaves whatever the base clone produced.
        XmlEntity copy = (XmlEntity)base.Clone();
        copy.SetLine(this.GetLine());
        return copy;
    }

    internal override void __n4deed728285d7e8fddd012cd(XmlContext context, System.Xml.XmlNode node)
    {
        // The line must be assigned before ParseLine runs, since every parse step reads GetLine().
        base.__n4deed728285d7e8fddd012cd(context, node);
        this.SetLine(context.GetText(node));
        this.ParseLine();
    }

    internal override OptionItemBase CreateCopy()
    {
        return new XmlEntity();
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return StringDecoder2.GetString(1580918252);
    }

    public string GetSourceLine()
    {
        return this.line;
    }

    public bool Matches(string value)
    {
        // Comparison uses string.Equals, so it is ordinal and case-sensitive; a null value never
        // matches.
        if (this.line == null)
        {
            return false;
        }
        return this.line.Equals(value);
    }

    private void ParseLine()
    {
        // A null or empty line leaves every parsed field at its current value.
        if (string.IsNullOrEmpty(this.GetLine()))
        {
            return;
        }
        int position = 0;
        int titleStart;
        // The first token is the title length, and titleStart ends up one past the whitespace that
        // follows it. For "5 Intro 3 1000 2500 255 0 0 "Main" 1 0 1500 n", titleLength is 5 and
        // titleStart is 2.
        int titleLength = int.Parse(this.ReadTokenForward(this.GetLine(), position, out titleStart));
        // All other fields are read from the end, so a title containing spaces cannot shift them.
        // In the example, note is "n", duration is 1500/1000 = 1.5, locked is 0 (false) and
        // visible is 1 (true).
        position = this.GetLine().Length - 1;
        this.SetNote(this.ReadTokenBackward(this.GetLine(), ref position));
        this.SetDuration((double)int.Parse(this.ReadTokenBackward(this.GetLine(), ref position)) / 1000.0);
        // Convert.ToBoolean on an int gives true for any nonzero value.
        this.SetLocked(Convert.ToBoolean(int.Parse(this.ReadTokenBackward(this.GetLine(), ref position))));
        this.SetVisible(Convert.ToBoolean(int.Parse(this.ReadTokenBackward(this.GetLine(), ref position))));
        char[] trimChars = new char[1]
        {
            '"'
        };
        // The backward reader keeps quoted whitespace in a token, so a label may contain spaces;
        // the surrounding quotes are trimmed here, giving Main in the example.
        this.SetLabel(this.ReadTokenBackward(this.GetLine(), ref position).TrimStart(trimChars).TrimEnd(trimChars));
        // The colour fields appear in red, green, blue order, so they are read in reverse: blue
        // first, then green, then red. The example gives red 255, green 0, blue 0.
        int blue = int.Parse(this.ReadTokenBackward(this.GetLine(), ref position));
        int green = int.Parse(this.ReadTokenBackward(this.GetLine(), ref position));
        int red = int.Parse(this.ReadTokenBackward(this.GetLine(), ref position));
        this.SetColor(new ColorValue9(red, green, blue));
        this.SetEnd((double)int.Parse(this.ReadTokenBackward(this.GetLine(), ref position)) / 1000.0);
        this.SetStart((double)int.Parse(this.ReadTokenBackward(this.GetLine(), ref position)) / 1000.0);
        this.SetIndex(int.Parse(this.ReadTokenBackward(this.GetLine(), ref position)));
        // After index is read, position sits on the last character before its separating space,
        // which is the title's final character. In the example 'o' is at 6, so the length is
        // min(5, 6-2+1) = 5 and the title is "Intro". The clamp keeps the substring inside that
        // span.
        titleLength = Math.Min(titleLength, position - titleStart + 1);
        this.SetTitle(this.GetLine().Substring(titleStart, titleLength));
    }

    private string ReadTokenForward(string text, int startIndex, out int nextIndex)
    {
        nextIndex = startIndex;
        StringBuilder stringBuilder = new StringBuilder();
        bool inQuotes = false;
        // A quote toggles the quoted state, and only whitespace outside quotes ends the token.
        // nextIndex is bumped past the stopping character after the loop.
        for (int i = startIndex; i < text.Length; i++)
        {
            nextIndex = i;
            char c = this.GetLine()[i];
            if (c == '"')
            {
                inQuotes = !inQuotes;
            }
            if (char.IsWhiteSpace(c) && !inQuotes)
            {
                break;
            }
            stringBuilder.Append(c);
        }
        nextIndex++;
        return stringBuilder.ToString();
    }

    private string ReadTokenBackward(string text, ref int position)
    {
        int tokenStart = position;
        bool inQuotes = false;
        // This scans leftward from position to the first unquoted whitespace. The token is then
        // the characters after that whitespace up to position inclusive. position is moved two
        // left of the token start, past the separator, ready for the next call.
        for (int i = position; i >= 0; i--)
        {
            tokenStart = i;
            char c = this.GetLine()[i];
            if (c == '"')
            {
                inQuotes = !inQuotes;
            }
            if (char.IsWhiteSpace(c) && !inQuotes)
            {
                break;
            }
        }
        int length = position - tokenStart;
        string result = text.Substring(tokenStart + 1, length);
        tokenStart--;
        position = tokenStart;
        return result;
    }
}
internal sealed class NoOpHandler2 : ModelBase
{
    /// <summary>
    /// Both overrides below are empty, so this type only carries a name and an element.
    /// </summary>
    public NoOpHandler2(string name, ReportElement element)
    {
        this.eqwd = name;
        this.target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
internal sealed class NamedHolder<T> : IDisplayNamed where T : TreeNode4
{
    private string name;

    private T target;

    internal NamedHolder(string name, T target)
    {
        // A null target is rejected here, and target is only set in this constructor, so Execute
        // can dereference it directly.
        bool flag = target == null;
        if (flag)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581240710));
        }
        this.name = name;
        this.target = target;
    }

    public string GetDisplayName()
    {
        string displayName = this.name;
        return displayName;
    }

    internal T GetTarget()
    {
        T current = this.target;
        return current;
    }

    internal void SetEnabled(bool enabled)
    {
        bool flag = this.target != null;
        if (flag)
        {
            this.target.__nade4a1fcc4f261d01fd2ded3(enabled);
        }
    }

    internal void Accept(ContentVisitorBase visitor)
    {
        // The target is visited only if the visitor agrees. OnShadow then runs after the target's
        // visit, so the visitor sees the node's contents before this holder.
        bool flag = !visitor.ShouldVisitShadow(this);
        if (!flag)
        {
            bool flag2 = this.target != null;
            if (flag2)
            {
                this.target.__n8434553e4cedd6c23429b2a2(visitor);
            }
            visitor.OnShadow(this);
        }
    }

    internal void Release()
    {
        bool flag = this.target != null;
        if (flag)
        {
            this.target.EnsureValid();
        }
    }

    public void Execute()
    {
        this.target.Reset();
    }
}
internal sealed class Sequence : NumberFormatterBase
{
    private int value;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197534);
    }

    public int GetValue()
    {
        return this.value;
    }

    public void SetValue(int value)
    {
        this.value = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // The first two characters and the last one are dropped, and the rest must parse as an
        // int. For example, "ab42)" gives 42, while a non-numeric middle throws FormatException.
        // The return value is always 0.
        string number = text.Substring(2, text.Length - 1 - 2);
        this.value = int.Parse(number);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Other context types are ignored. For an IStateMachine2, the stored value becomes the
        // selected id of its current page cache.
        if (context is IStateMachine2)
        {
            PageCache cache = ((IStateMachine2)context).GetCurrent();
            cache.SetSelectedId(this.value);
        }
    }

    public override string ToString()
    {
        string arg = this.value.ToString();
        // One StringDecoder2 substring inside another StringDecoder2 template is replaced by the
        // value's text, and the result is appended to DefaultLabel.
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581197520).Replace(StringDecoder2.GetString(1580711850), arg));
    }
}
internal sealed class Messages
{
    /// <summary>
    /// Each getter returns the StringDecoder2 string for one fixed id.
    /// </summary>
    public static string GetHeader()
    {
        return StringDecoder2.GetString(1580473579);
    }

    public static string GetFooter()
    {
        return StringDecoder2.GetString(1580473597);
    }

    public static string GetBody()
    {
        return StringDecoder2.GetString(1580473591);
    }

    public static string GetSeparator()
    {
        return StringDecoder2.GetString(1580473481);
    }
}
internal sealed class Reference
{
    private ScriptValue2 baseValue;

    private ScriptValue2 key;

    internal bool hasBinding;

    private ScriptValue2 fallback;

    /// <summary>
    /// The hasBinding argument is stored here, and Reset may assign it again later.
    /// </summary>
    internal Reference(ScriptValue2 baseValue, ScriptValue2 key, bool hasBinding, ScriptValue2 fallback = null)
    {
        this.baseValue = baseValue;
        this.key = key;
        this.hasBinding = hasBinding;
        this.fallback = fallback;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ScriptValue2 GetTarget()
    {
        return this.baseValue;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ScriptValue2 GetKey()
    {
        return this.key;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsBound()
    {
        return this.hasBinding;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsPrimitive()
    {
        // This is a bit test, so it is true if the base's kind has the Primitive flag set among
        // others.
        return (this.baseValue.dpxa & ValueKind4.Primitive) != 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsUndefined()
    {
        // Unlike the flag tests, this needs the kind to equal Undefined exactly.
        return this.baseValue.dpxa == ValueKind4.Undefined;
    }

    internal bool HasFallback()
    {
        return this.fallback != null;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsObjectLike()
    {
        // True if the base's kind has any of the listed value flags set.
        return (this.baseValue.dpxa & (ValueKind4.Boolean | ValueKind4.String | ValueKind4.Number | ValueKind4.Integer | ValueKind4.Symbol | ValueKind4.BigInt | ValueKind4.Object)) != 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ScriptValue2 GetResolved()
    {
        // A non-null fallback takes precedence over the base value.
        if (this.HasFallback())
        {
            return this.fallback;
        }
        return this.GetTarget();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsPrivate()
    {
        return this.key.dpxa == ValueKind4.PrivateName;
    }

    /// <summary>
    /// The existing instance is overwritten and returned, so one object can be reused; every field
    /// is replaced, including fallback with whatever is passed.
    /// </summary>
    internal Reference Reset(ScriptValue2 baseValue, ScriptValue2 key, bool hasBinding, ScriptValue2 fallback)
    {
        this.baseValue = baseValue;
        this.key = key;
        this.hasBinding = hasBinding;
        this.fallback = fallback;
        return this;
    }

    internal void ApplyEnvironment(ContextState state)
    {
        // An error is raised only when all three hold: the reference is bound, the base carries
        // the ObjectEnvironmentRecord flag, and the key equals one of the two BindFlags keys.
        if (this.hasBinding && (this.baseValue.dpxa & ValueKind4.ObjectEnvironmentRecord) != 0 && (BindFlags.elnt.Equals(this.key) || BindFlags.elnm.Equals(this.key)))
        {
            ThrowHelper2.ThrowError(state, null);
        }
    }

    /// <summary>
    /// The base value must be a DataValueBase, or the cast throws. The key passes through
    /// Checks.gapq and must then be a CachedString.
    /// </summary>
    internal void WriteBinding(ScriptValue2 value)
    {
        ((DataValueBase)(object)this.baseValue).Bind((CachedString)Checks.gapq(this.key), value);
    }
}
internal sealed class BlockStream : StreamReaderBase
{
    private int chunkSize;

    private int bitCount;

    public BlockStream(Stream stream, RenderSettings3 settings)
        : base(stream, settings)
    {
        // Flush reads the chunk size using the context's height as the bit width. bitCount is then
        // taken from the settings' height.
        this.Flush();
        this.bitCount = settings.GetHeight();
    }

    public BlockStream(Stream stream, RenderSettings3 settings, int bitCount)
        : base(stream, settings)
    {
        this.bitCount = bitCount;
        // Here the same explicit width sets both bitCount and the size of the chunk-size field
        // read immediately.
        this.ReadChunkSize(bitCount);
    }

    public override void Flush()
    {
        // Each call consumes another unsigned field from the stream and replaces chunkSize.
        this.ReadChunkSize(this.GetContext().GetHeight());
    }

    private void ReadChunkSize(int bits)
    {
        this.chunkSize = ReaderStream.ReadUnsigned(this.GetStream(), bits);
    }

    public override int ReadCount()
    {
        // Integer division gives 24 bits as 3 and 12 bits as 1.
        return this.bitCount / 8;
    }

    public int GetChunkSize()
    {
        return this.chunkSize;
    }
}
[ComVisible(true)]
[Scope(ElementKind.DataContractOnSerializing)]
internal sealed class TrackedHeaders : WebHeaderCollection
{
    private EncodingHolder owner;

    public TrackedHeaders()
    {
        // The owner is created once, bound to this collection, and the same instance is returned
        // on every call.
        this.owner = new EncodingHolder(this);
    }

    public EncodingHolder GetHeaderOwner()
    {
        return this.owner;
    }
}
