/// <summary>
/// Holds a set of small types that read, hold or act on parsed values. Several build themselves
/// from an input: TransferFunction from XML attributes, LightPoints from a point stream, the token
/// classes from a delimited string, and VersionedRecord from a size-prefixed binary block.
/// Sequencer hands out a lazy node list whose every access walks a fresh iterator from the same
/// start node. The command classes and MessageRouter push or register results on a shared context.
/// HttpErrorHandler needs WriteRequest before ReadResponse so that it can turn unexpected HTTP
/// status codes into ApiException.
/// </summary>
internal sealed class TransferFunction
{
    /// <summary>
    /// Stays 0 unless an index attribute holds text that parses as a uint.
    /// </summary>
    private uint index;
    private TransferFunctionKind kind;

    internal uint GetIndex()
    {
        return index;
    }

    internal void SetIndex(uint value)
    {
        index = value;
    }

    internal TransferFunctionKind GetKind()
    {
        return kind;
    }

    internal void SetKind(TransferFunctionKind value)
    {
        kind = value;
    }

    /// <summary>
    /// Starts from a fresh instance, so any attribute that is missing or unreadable leaves its
    /// default value.
    /// </summary>
    internal static TransferFunction Parse(System.Xml.XmlNode node)
    {
        TransferFunction function = new TransferFunction();
        ParseAttributes(node, function);
        return function;
    }

    /// <summary>
    /// Compares case-insensitively against four names in turn and stops at the first match; a value
    /// matching none leaves the kind unchanged.
    /// </summary>
    private static void ParseKind(TransferFunction function, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580949506), System.StringComparison.OrdinalIgnoreCase))
        {
            function.SetKind(TransferFunctionKind.Sampled);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580949527), System.StringComparison.OrdinalIgnoreCase))
        {
            function.SetKind(TransferFunctionKind.Exponential);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580949544), System.StringComparison.OrdinalIgnoreCase))
        {
            function.SetKind(TransferFunctionKind.Stitching);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580949564), System.StringComparison.OrdinalIgnoreCase))
        {
            function.SetKind(TransferFunctionKind.PostScript);
            return;
        }
    }

    /// <summary>
    /// node should be an element: XmlNode.Attributes is null for other node kinds, and the foreach
    /// would then throw. Names are matched ignoring case, so if two attributes match, the later one
    /// wins.
    /// </summary>
    private static void ParseAttributes(System.Xml.XmlNode node, TransferFunction function)
    {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949555), System.StringComparison.OrdinalIgnoreCase))
            {
                // A value like "-1", "abc" or one above uint.MaxValue fails TryParse and is
                // ignored, not reported.
                if (uint.TryParse(attribute.Value, out uint parsedIndex))
                {
                    function.SetIndex(parsedIndex);
                }

                // Skips the kind check for an attribute already handled as the index.
                continue;
            }

            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949698), System.StringComparison.OrdinalIgnoreCase))
            {
                ParseKind(function, attribute);
            }
        }
    }
}

internal sealed class LightPoints : Pair6
{
    private System.Drawing.PointF position;
    private System.Drawing.PointF pointsAt;
    private System.Drawing.PointF target;

    public System.Drawing.PointF GetPosition()
    {
        return position;
    }

    public void SetPosition(System.Drawing.PointF value)
    {
        position = value;
    }

    public System.Drawing.PointF GetPointsAt()
    {
        return pointsAt;
    }

    public void SetPointsAt(System.Drawing.PointF value)
    {
        pointsAt = value;
    }

    public System.Drawing.PointF GetTarget()
    {
        return target;
    }

    public void SetTarget(System.Drawing.PointF value)
    {
        target = value;
    }

    /// <summary>
    /// Reads three points in a fixed order, so the stream must hold position, then points-at, then
    /// target. Each read gets its own point reader from the stream.
    /// </summary>
    public static LightPoints Create(ReaderStream stream)
    {
        LightPoints points = new LightPoints();
        points.SetPosition(stream.CreatePointReader().ReadPoint());
        points.SetPointsAt(stream.CreatePointReader().ReadPoint());
        points.SetTarget(stream.CreatePointReader().ReadPoint());
        return points;
    }
}

internal partial class Primitive : Pair6
{
    private string label;
    private System.Drawing.PointF point;
    private PrimitiveMode mode;
    /// <summary>
    /// The mode int is cast straight to PrimitiveMode without a range check, so a value outside the
    /// defined members is kept as it is.
    /// </summary>
    public Primitive(int first, int second, string label, System.Drawing.PointF point, int mode) : base(first, second)
    {
        this.label = label;
        this.point = point;
        this.mode = (PrimitiveMode)mode;
    }

    public string GetLabel()
    {
        return label;
    }

    public System.Drawing.PointF GetPoint()
    {
        return point;
    }

    public PrimitiveMode GetMode()
    {
        return mode;
    }
}

internal sealed class Sequencer
{
    /// <summary>
    /// Builds the arguments (start node, scorer as flag source, walker factory) that every later
    /// enumeration reuses. Nothing is walked here.
    /// </summary>
    public NodeList4 CreateSequence(Node4 node)
    {
        ParentScorer scorer = new ParentScorer(node);
        Triple2<Node4, NodeFlagSource, System.Func<Node4, NodeFlagSource, INodeIterator2>> arguments =
            new Triple2<Node4, NodeFlagSource, System.Func<Node4, NodeFlagSource, INodeIterator2>>(
                node,
                scorer,
                (start, flags) => new SiblingWalker(start, 4294967295L, flags));
        // The registration returned by BindFunctionTable is disposed as soon as the
        // DeferredSequence is constructed, so it covers construction only, not later enumeration.
        using (Registrations.CollectionRegistrations.BindFunctionTable(arguments))
        {
            return new DeferredSequence(arguments);
        }
    }

    /// <summary>
    /// Stores no nodes. Indexing, Length and enumeration each start a new walk from the same
    /// arguments, so each access costs time in proportion to the nodes it passes.
    /// </summary>
    private sealed class DeferredSequence : NodeList4
    {
        private readonly Triple2<Node4, NodeFlagSource, System.Func<Node4, NodeFlagSource, INodeIterator2>> arguments;
        public DeferredSequence(Triple2<Node4, NodeFlagSource, System.Func<Node4, NodeFlagSource, INodeIterator2>> arguments)
        {
            this.arguments = arguments;
        }

        /// <summary>
        /// Calls MoveNext index+1 times. For index 2, three calls leave the third node in Current.
        /// If the walk ends early, or index is negative, Current is null, so callers get null
        /// instead of an exception.
        /// </summary>
        public override Node4 this[int index]
        {
            get
            {
                using (System.Collections.Generic.IEnumerator<Node4> enumerator = GetEnumerator())
                {
                    int position = 0;
                    while (position <= index && enumerator.MoveNext())
                    {
                        position++;
                    }

                    return enumerator.Current;
                }
            }
        }

        /// <summary>
        /// Walks the whole sequence on every read and counts the steps until MoveNext returns
        /// false.
        /// </summary>
        public override int Length
        {
            get
            {
                using (System.Collections.Generic.IEnumerator<Node4> enumerator = GetEnumerator())
                {
                    int count = 0;
                    while (enumerator.MoveNext())
                    {
                        count++;
                    }

                    return count;
                }
            }
        }

        public override System.Collections.Generic.IEnumerator<Node4> GetEnumerator()
        {
            return new DeferredEnumerator(arguments);
        }

        /// <summary>
        /// Creates its iterator on the first MoveNext, not in the constructor, so making an
        /// enumerator costs nothing until it is advanced.
        /// </summary>
        internal sealed class DeferredEnumerator : System.Collections.Generic.IEnumerator<Node4>
        {
            private readonly Triple2<Node4, NodeFlagSource, System.Func<Node4, NodeFlagSource, INodeIterator2>> arguments;
            private INodeIterator2 iterator;
            private Node4 current;
            public DeferredEnumerator(Triple2<Node4, NodeFlagSource, System.Func<Node4, NodeFlagSource, INodeIterator2>> arguments)
            {
                this.arguments = arguments;
            }

            public Node4 Current
            {
                get
                {
                    return current;
                }
            }

            private void SetCurrent(Node4 node)
            {
                current = node;
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            /// <summary>
            /// Passes the stored start node and flag source to the stored factory. The result is
            /// cached until ReleaseIterator clears it.
            /// </summary>
            private INodeIterator2 GetIterator()
            {
                if (iterator == null)
                {
                    iterator = arguments.GetThird().Invoke(arguments.GetFirst(), arguments.GetSecond());
                }

                return iterator;
            }

            public void Dispose()
            {
                ReleaseIterator();
            }

            /// <summary>
            /// The sequence ends at the first null from NextNode, because MoveNext reports false
            /// whenever Current is null.
            /// </summary>
            public bool MoveNext()
            {
                SetCurrent(GetIterator().NextNode());
                return Current != null;
            }

            /// <summary>
            /// Drops the iterator so the next MoveNext builds a fresh one from the original start
            /// node.
            /// </summary>
            public void Reset()
            {
                ReleaseIterator();
            }

            /// <summary>
            /// Nulls the field after disposing, so a second Dispose or Reset does nothing and a
            /// later MoveNext starts over.
            /// </summary>
            private void ReleaseIterator()
            {
                if (iterator != null)
                {
                    iterator.Dispose();
                    iterator = null;
                }
            }
        }
    }
}

[System.Serializable]
internal sealed class SequenceDiffPatch : CommandSequence
{
    private bool initialized = false;
    /// <summary>
    /// initialized is false on every new instance, so this constructor always sets allowedTypes.
    /// </summary>
    public SequenceDiffPatch()
    {
        bool needsInitialization = !initialized;
        if (needsInitialization)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// The serialization constructor does not call InitializeAllowedTypes.
    /// </summary>
    public SequenceDiffPatch(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580438456);
    }

    private void InitializeAllowedTypes()
    {
        // Declares two TextSegment2 operands, matching the two values Process takes from the
        // context.
        allowedTypes = new System.Type[] { typeof(TextSegment2), typeof(TextSegment2) };
    }

    /// <summary>
    /// On a miss it pushes the original text and then false. On a hit it pushes the part after the
    /// match, the match, the part before, and then true, so the flag is on top. For text "abcdef"
    /// and pattern "cd", index is 2, and it pushes "ef", "cd", "ab", true. It always returns true.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        TextSegment2 pattern = context.PeekAbei();
        TextSegment2 text = context.PeekAbei();
        int index = text.IndexOf(pattern);
        bool notFound = index < 0;
        if (notFound)
        {
            context.Push((ProtocolMessage)text);
            context.Push(false);
        }
        else
        {
            context.Push((ProtocolMessage)text.Slice(index + pattern.Size()));
            context.Push((ProtocolMessage)text.Slice(index, pattern.Size()));
            context.Push((ProtocolMessage)text.Slice(0, index));
            context.Push(true);
        }

        return true;
    }
}

[System.Serializable]
internal sealed class DelegatingSerializer : LargeRuleSet
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581234099);
    }

    /// <summary>
    /// Reports a SerializableFault through ProtocolMessage.SendError instead of processing
    /// anything, and still returns true.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        ProtocolMessage.SendError(context, new SerializableFault());
        return true;
    }
}

internal sealed class MessageRouter : DocumentPageBase
{
    /// <summary>
    /// The cast works because CreateResult produces CffDictReader2 cursors; a cursor of any other
    /// type would throw InvalidCastException. A name is registered with the pending task under its
    /// label, integer and real values are added to cssParser, and any other kind is ignored.
    /// </summary>
    protected override void ProcessResult(SequenceCursor cursor)
    {
        CffDictReader2 reader = (CffDictReader2)(object)cursor;
        CborKind kind = reader.GetColorSpace();
        switch (kind)
        {
            default:
                return;
            case CborKind.Name:
                string name = reader.GetLabel();
                // A null label goes to LogOnce and is never registered.
                if (name == null)
                {
                    LogOnce(name);
                    return;
                }

                PendingTask().Register(name, cursor);
                return;
            case CborKind.Integer:
                cssParser.Add(reader.GetComponentCount());
                return;
            case CborKind.Real:
                cssParser.Add(reader.GetScale());
                return;
        }
    }

    protected override SequenceCursor CreateResult(BufferChain buffer)
    {
        return new CffDictReader2(buffer);
    }
}

internal sealed class HttpErrorHandler : IWebHelper
{
    private string requestMethod;
    /// <summary>
    /// Returns the value unchanged.
    /// </summary>
    public string Resolve(string value)
    {
        return value;
    }

    /// <summary>
    /// Keeps only the method of the last request written. ReadResponse compares against it, so
    /// WriteRequest must run first for the same request.
    /// </summary>
    public void WriteRequest(System.Net.WebRequest request, System.IO.Stream stream)
    {
        requestMethod = request.Method;
    }

    /// <summary>
    /// Three method and status pairs count as success without a 200. For any other pair, a status
    /// other than OK throws. For example, 204 is accepted only for the method in the first check.
    /// </summary>
    public void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream stream)
    {
        if (requestMethod == StringDecoder2.GetString(1580270127) && response.StatusCode == System.Net.HttpStatusCode.NoContent)
        {
            return;
        }

        if (requestMethod == StringDecoder2.GetString(1580270106) && response.StatusCode == System.Net.HttpStatusCode.Created)
        {
            return;
        }

        if (requestMethod == StringDecoder2.GetString(1580590629) && response.StatusCode == System.Net.HttpStatusCode.Created)
        {
            return;
        }

        if (response.StatusCode != System.Net.HttpStatusCode.OK)
        {
            ThrowApiException(response, stream);
        }
    }

    /// <summary>
    /// Every path ends in an ApiException. An empty body gives the status description. Otherwise
    /// the body is read from position 0, which needs a seekable stream, and deserialized as
    /// ErrorHolder2. If no error object is found, the raw body becomes the message.
    /// </summary>
    private void ThrowApiException(System.Net.HttpWebResponse response, System.IO.Stream stream)
    {
        try
        {
            if (stream.Length == 0L)
            {
                throw new ApiException(response.StatusDescription, ErrorDefinitions2.BadRequestFirst.Code, response.StatusCode, (string)null);
            }

            stream.Position = 0L;
            // Disposing the StreamReader also closes the response stream, so the stream cannot be
            // read after this method.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
            {
                string content = reader.ReadToEnd();
                ErrorHolder2 holder = (ErrorHolder2)ObjectMapper.Deserialize(content, typeof(ErrorHolder2));
                if (holder == null || holder.Error == null)
                {
                    holder = new ErrorHolder2();
                    holder.Error = new ApiException(content, ErrorDefinitions2.BadRequestFirst.Code, response.StatusCode, (string)null);
                }

                throw holder.Error;
            }
        }
        catch (ApiException)
        {
            throw;
        }
        catch (System.Exception)
        {
            // Any other failure, such as a read error, a deserialization error or a stream without
            // Length, becomes a generic ApiException carrying the status description.
            throw new ApiException(response.StatusDescription, ErrorDefinitions2.BadRequestFirst.Code, response.StatusCode, (string)null);
        }
    }
}

internal static class RequiredEntryBuilder
{
    /// <summary>
    /// Copies the input in order, keeping duplicates, then appends each of the three required
    /// entries only if Contains does not find it. For input [SecondRequired] the result is
    /// [SecondRequired, FirstRequired, ThirdRequired].
    /// </summary>
    public static System.Collections.Generic.List<CssPrimitiveValue> EnsureRequiredEntries(CssValueList values)
    {
        System.Collections.Generic.List<CssPrimitiveValue> result = new System.Collections.Generic.List<CssPrimitiveValue>();
        foreach (CssValue3 value in values)
        {
            result.Add((CssPrimitiveValue)(object)value);
        }

        if (!result.Contains(ValueCatalog.Palette.FirstRequired))
        {
            result.Add(ValueCatalog.Palette.FirstRequired);
        }

        if (!result.Contains(ValueCatalog.Palette.SecondRequired))
        {
            result.Add(ValueCatalog.Palette.SecondRequired);
        }

        if (!result.Contains(ValueCatalog.Palette.ThirdRequired))
        {
            result.Add(ValueCatalog.Palette.ThirdRequired);
        }

        return result;
    }
}

internal sealed class NumberedToken : NumberFormatterBase
{
    /// <summary>
    /// Stays -1 until Parse or SetNumber assigns a value.
    /// </summary>
    private int number = -1;
    public NumberedToken()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581199303);
    }

    public int GetNumber()
    {
        return number;
    }

    public void SetNumber(int value)
    {
        number = value;
    }

    /// <summary>
    /// Takes the digits between the first two characters and the last one. "XY42Z" gives
    /// Substring(2, 2) = "42". Text shorter than three characters throws
    /// ArgumentOutOfRangeException, and non-numeric digits throw FormatException.
    /// </summary>
    public override int Parse(string text)
    {
        number = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return number;
    }

    /// <summary>
    /// Acts only when the parsed number is 8; for any other number the context is left unchanged.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        if (number == 8)
        {
            ProfileParser.LoadRange(GetBytes(), context.GetTransform());
        }
    }

    /// <summary>
    /// Puts the number into the template by string replacement and adds the shared default label in
    /// front.
    /// </summary>
    public override string ToString()
    {
        string label = NumberFormatterBase.DefaultLabel;
        string template = StringDecoder2.GetString(1581199321);
        string placeholder = StringDecoder2.GetString(1580711850);
        return label + template.Replace(placeholder, number.ToString());
    }
}

internal sealed class ReferenceToken : NumberFormatterBase
{
    private int reference;
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197723);
    }

    public int GetReference()
    {
        return reference;
    }

    public void SetReference(int value)
    {
        reference = value;
    }

    /// <summary>
    /// Uses the same slicing as NumberedToken: it drops two leading characters and one trailing
    /// character, then parses the rest as an int.
    /// </summary>
    public override int Parse(string text)
    {
        reference = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return reference;
    }

    /// <summary>
    /// Passes this token's bytes to the context whatever the reference number is.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        context.SetBytes(GetBytes());
    }

    public override string ToString()
    {
        string label = NumberFormatterBase.DefaultLabel;
        string template = StringDecoder2.GetString(1581197741);
        string placeholder = StringDecoder2.GetString(1580711850);
        return label + template.Replace(placeholder, reference.ToString());
    }
}

internal sealed class FlaggedToken : FlaggedTextBase
{
    private int tokenValue;
    private bool flag;
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197786);
    }

    public int GetValue()
    {
        return tokenValue;
    }

    /// <summary>
    /// Recomputes flag each time, so flag always matches the current value.
    /// </summary>
    public void SetValue(int value)
    {
        tokenValue = value;
        UpdateFlag();
    }

    /// <summary>
    /// Lets the base class parse its flag part first, then slices the number out the same way as
    /// the other tokens. It returns 0, not the parsed value.
    /// </summary>
    public override int Parse(string text)
    {
        ParseFlag(text);
        tokenValue = int.Parse(text.Substring(2, text.Length - 1 - 2));
        UpdateFlag();
        return 0;
    }

    /// <summary>
    /// Applies font state and anti-aliasing only when the value is in the inclusive range 0 to
    /// 32867; outside it the call does nothing.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        if (tokenValue >= 0 && tokenValue <= 32867)
        {
            context.GetFontState().Apply(flag, GetEnabled());
            context.SetAntiAlias(GetEnabled());
        }
    }

    public override string ToString()
    {
        string text = NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197804).Replace(StringDecoder2.GetString(1580711850), tokenValue.ToString());
        return FormatWithFlag(text);
    }

    /// <summary>
    /// Only values 1 and 5 set the flag; 4 and every other value clear it.
    /// </summary>
    private void UpdateFlag()
    {
        switch (tokenValue)
        {
            case 1:
                flag = true;
                return;
            case 4:
                flag = false;
                return;
            case 5:
                flag = true;
                return;
            default:
                flag = false;
                return;
        }
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGFETurbulenceElement")]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class FeTurbulenceElement : SvgElement, ISvgFilterPrimitive
{
    private readonly AnimatedLength x;
    private readonly AnimatedLength y;
    private readonly AnimatedLength width;
    private readonly AnimatedLength height;
    private readonly AnimatedStringValue result;
    private readonly BaseFrequencyBinder baseFrequency;
    private readonly ValueCreatorSnapshot numOctaves;
    private readonly FloatTransition seed;
    private readonly StitchTilesBinder stitchTiles;
    private readonly TurbulenceTypeBinder type;
    /// <summary>
    /// Creates one binder per filter attribute, each tied to this element; the properties below
    /// return these binders' typed values. x and y get the same second argument, and so do width
    /// and height.
    /// </summary>
    internal FeTurbulenceElement(QualifiedName name, DomDocument document) : base(name, document)
    {
        x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        baseFrequency = new BaseFrequencyBinder(this);
        numOctaves = new ValueCreatorSnapshot(this, StringDecoder2.GetString(1580391609), StringDecoder2.GetString(1580726572));
        seed = new FloatTransition(this, StringDecoder2.GetString(1580392264));
        stitchTiles = new StitchTilesBinder(this);
        type = new TurbulenceTypeBinder(this);
    }

    public LengthBinder XCoordinate
    {
        get
        {
            return x.GetTypedValue();
        }
    }

    public LengthBinder YCoordinate
    {
        get
        {
            return y.GetTypedValue();
        }
    }

    public LengthBinder Width
    {
        get
        {
            return width.GetTypedValue();
        }
    }

    public LengthBinder Height
    {
        get
        {
            return height.GetTypedValue();
        }
    }

    public SvgAnimatedString Result
    {
        get
        {
            return result.GetTypedValue();
        }
    }

    [Tag("baseFrequencyX")]
    public AnimatedNumber BaseFrequencyX
    {
        get
        {
            return baseFrequency.GetX();
        }
    }

    [Tag("baseFrequencyY")]
    public AnimatedNumber BaseFrequencyY
    {
        get
        {
            return baseFrequency.GetY();
        }
    }

    [Tag("numOctaves")]
    public AnimatedInteger NumOctaves
    {
        get
        {
            return numOctaves.GetTypedValue();
        }
    }

    [Tag("seed")]
    public AnimatedNumber Seed
    {
        get
        {
            return seed.GetTypedValue();
        }
    }

    [Tag("stitchTiles")]
    public BlendMode5 StitchTiles
    {
        get
        {
            return stitchTiles.GetTypedValue();
        }
    }

    [Tag("type")]
    public BlendMode5 Type
    {
        get
        {
            return type.GetTypedValue();
        }
    }
}

internal sealed class DictionaryHelper : TypedHandler<SvgAspectRatio>
{
    /// <summary>
    /// Scans the pairs in enumeration order and returns the first key whose value Equals the given
    /// one, or default(TKey) if none does. A null stored value of a reference type would throw when
    /// Equals is called on it.
    /// </summary>
    private static TKey FindKey<TKey, TValue>(System.Collections.Generic.IDictionary<TKey, TValue> dictionary, TValue value)
    {
        foreach (System.Collections.Generic.KeyValuePair<TKey, TValue> pair in dictionary)
        {
            TValue candidate = pair.Value;
            if (!candidate.Equals(value))
            {
                continue;
            }

            return pair.Key;
        }

        return default(TKey);
    }
}

internal sealed class TurbulenceDescriptor : ContainerNode2
{
    /// <summary>
    /// Returns a new TurbulenceDescriptor on every call.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new TurbulenceDescriptor();
    }

    internal static string GetStaticName()
    {
        return StringDecoder2.GetString(1580919240);
    }

    internal override string GetName()
    {
        return GetStaticName();
    }

    /// <summary>
    /// Builds a new array on every call. It lists GetStaticName among the children, so this node
    /// type is allowed to contain itself.
    /// </summary>
    internal override string[] GetChildNames()
    {
        return new string[] { CharacterTable.GetStaticName(), StringDecoder2.GetString(1580226420), StringDecoder2.GetString(1580670740), StringDecoder2.GetString(1580460384), StringDecoder2.GetString(1580449328), StringDecoder2.GetString(1580916829), GetStaticName(), StringDecoder2.GetString(1580695505), ImageElement6.GetElementName(), StringDecoder2.GetString(1580340959), StringDecoder2.GetString(1580669769), StringDecoder2.GetString(1580375630) };
    }
}

internal sealed class VersionedRecord : BinaryRecord10
{
    /// <summary>
    /// Holds the size read by ReadContent; it stays 0 on a record that was never read.
    /// </summary>
    private ushort dataSize;
    private PaddedItemRecord item = new PaddedItemRecord();
    public VersionedRecord()
    {
    }

    /// <summary>
    /// Reads a 16-bit little-endian size and gives it to the item before the item reads, so the
    /// item knows how much data follows.
    /// </summary>
    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        dataSize = reader.ReadUInt16();
        item.SetDataSize(dataSize);
        item.ReadFrom(reader);
    }

    /// <summary>
    /// Writes the stored size back as it is; it is not recomputed from the item's content.
    /// </summary>
    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        writer.Write(dataSize);
        item.WriteTo(writer);
    }
}
