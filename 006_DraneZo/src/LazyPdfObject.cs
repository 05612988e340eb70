/*
 * Implements a PDF indirect reference that keeps an object number, a generation and a weak or
 * strong hold on the object it points to, loading that object on demand. Resolve and ResolveObject
 * look the object up through the cursor returned by GetCursor(): either at a file offset in the
 * shared source reader, or inside the stream of a parent object. ParseReferenceHeader and the
 * Verify overloads recognise "num gen" headers in text or bytes. The nested AsyncObjectReader
 * writes a full object definition at top level and only a reference inside other objects, and it
 * parses both forms back into a LazyPdfObject.
 */
using System;
using System.Text;
using System.Threading.Tasks;

internal class LazyPdfObject : NodeBase3, ISignatureVerifier2, IChannelState, IStreamObject, DocumentContext, IIndirectReference
{
    /// <summary>
    /// Object number and generation stay -1 until a constructor or AsyncObjectReader.Transfer sets
    /// them.
    /// </summary>
    private int _cosDocObjGenNumber;
    private int _cosDocObjNumber;
    /// <summary>
    /// Holds the target object; null means nothing is attached, which IsWeaklyHeld treats as weak
    /// and NeedsLoad treats as nothing to load.
    /// </summary>
    private WeakTargetHolder _cosDocBaseObj;
    /// <summary>
    /// Set by AsyncObjectReader.Transfer to the number of positions consumed while parsing a
    /// definition; a definition read from 100 to 160 stores 60.
    /// </summary>
    private long _offsetFromBegin;
    /// <summary>
    /// ThreadStatic makes the initializer apply to one thread only, so GetDefaultResolver checks
    /// for null and gives each thread its own resolver.
    /// </summary>
    [ThreadStatic]
    private static ISignatureVerifier2 _tokenResolver = null;
    /// <summary>
    /// When true, NeedsLoad reports a load is required even while the target is alive;
    /// ResolveObject clears it after loading.
    /// </summary>
    private bool _dataParsed;
    /// <summary>
    /// Counts the loads done by ResolveObject; above ten, the holder stops being weak.
    /// </summary>
    private int _chainSize;
    /// <summary>
    /// True only while ResolveObject runs, so that ReleaseIfIdle leaves the holder alone during a
    /// load.
    /// </summary>
    private bool _inFetch;

    internal LazyPdfObject()
    {
        // The -1 values mark a reference that has not yet been numbered.
        _cosDocObjNumber = -1;
        _cosDocObjGenNumber = -1;
    }

    internal LazyPdfObject(DocumentContext context) : base(context)
    {
        if (context == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581152248));
        }
        _cosDocObjNumber = -1;
        _cosDocObjGenNumber = -1;
    }

    internal LazyPdfObject(DocumentContext context, int num, int gen, IStreamObject baseObj) : this(context)
    {
        // Both checks run after the context constructor, so a null context throws before a
        // negative number or generation is reported.
        if (num < 0)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581152141), StringDecoder2.GetString(1581152174));
        }
        _cosDocObjNumber = num;
        if (gen < 0)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581152163), StringDecoder2.GetString(1581151838));
        }
        _cosDocObjGenNumber = gen;
        // Only a reference created with a target is inserted into the cursor and set as that
        // target's parent; without one, it stays unregistered until Value(IStreamObject) is
        // called.
        if (baseObj != null)
        {
            _cosDocBaseObj = new WeakTargetHolder(baseObj);
            context.GetCursor().Insert((IChannelState)this);
            baseObj.SetStyle(this);
        }
    }

    private static System.Text.StringBuilder _correctedCount = new System.Text.StringBuilder();

    public long StartOffset()
    {
        return _offsetFromBegin;
    }

    private void _setOffsetFromBegin(long value)
    {
        _offsetFromBegin = value;
    }

    /// <summary>
    /// A strong hold always counts as available; a weak or missing holder counts only while its
    /// target is still alive.
    /// </summary>
    public bool IsAvailable()
    {
        if (!IsWeaklyHeld())
        {
            return true;
        }
        return _cosDocBaseObj != null && _cosDocBaseObj.IsAlive();
    }

    internal static ISignatureVerifier2 GetDefaultResolver()
    {
        if (_tokenResolver == null)
        {
            _tokenResolver = new NumericValue4();
        }
        return _tokenResolver;
    }

    /// <summary>
    /// Parses this object's stream into a fresh dictionary copy. Transfer overwrites the copy's
    /// number and generation with the parsed header, so afterwards the original number is put back
    /// and the generation is reset to 0.
    /// </summary>
    public override IStreamObject Materialize()
    {
        using (System.IO.Stream source = GetStream())
        {
            IAsyncWriter serializer = PdfObjectFactory.CreateDefaultFontSet();
            IStreamReader2 reader = PdfObjectFactory.OpenDocumentStream(source);
            try
            {
                IStreamObject copy = CreateEmptyCopy();
                LazyPdfObject lazyCopy = (LazyPdfObject)(object)copy;
                int number = lazyCopy.ObjectNumber();
                serializer.Transfer(reader, ref copy);
                lazyCopy._cosDocObjNumber = number;
                lazyCopy._cosDocObjGenNumber = 0;
                return copy;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }
    }

    public override PdfObjectKind GetItemKind()
    {
        return PdfObjectKind.Object;
    }

    public override bool HasWav()
    {
        return true;
    }

    /// <summary>
    /// Returns true when a load was forced or a weakly held target has been collected; a reference
    /// with no holder never reports a need to load.
    /// </summary>
    internal bool NeedsLoad()
    {
        if (_dataParsed)
        {
            return true;
        }
        if (_cosDocBaseObj == null)
        {
            return false;
        }
        return !_cosDocBaseObj.IsAlive();
    }

    /// <summary>
    /// Loads if needed, then returns the held target. Otherwise it asks the cursor which reference
    /// is registered under the same number and generation and delegates to it; this avoids an
    /// endless loop when the registered entry is this reference itself.
    /// </summary>
    public IStreamObject Resolve()
    {
        if (NeedsLoad())
        {
            ResolveObject();
        }
        if (_cosDocBaseObj != null && _cosDocBaseObj.GetTarget() != null)
        {
            return _cosDocBaseObj.GetTarget();
        }
        IChannelState registered = GetCursor().Slice(ObjectNumber(), Generation());
        if (registered != null)
        {
            // The cursor returned this same reference but it has no live target, so a PDF null
            // object is returned instead of recursing.
            if ((object)registered == (object)this)
            {
                if (_cosDocBaseObj != null)
                {
                    return _cosDocBaseObj.GetTarget();
                }
                return PdfObjectFactory.CreateNull();
            }
        }
        if (registered != null)
        {
            return registered.Resolve();
        }
        // Null here means no reference under this number and generation is registered; Value()
        // turns that into a null object.
        return null;
    }

    /// <summary>
    /// Attaches a new target. A reference that already has a holder just replaces it. Otherwise it
    /// also forwards the target to a different registered reference under the same number and
    /// generation, and it registers itself in the cursor.
    /// </summary>
    public void Value(IStreamObject baseObj)
    {
        if (_cosDocBaseObj != null)
        {
            _cosDocBaseObj = new WeakTargetHolder(baseObj);
        }
        else
        {
            IChannelState registered = GetCursor().Slice(ObjectNumber(), Generation());
            if (registered != null)
            {
                _cosDocBaseObj = new WeakTargetHolder(baseObj);
                if ((object)registered != (object)this)
                {
                    registered.Value(baseObj);
                }
            }
            else
            {
                _cosDocBaseObj = new WeakTargetHolder(baseObj);
            }
            GetCursor().Insert((IChannelState)this);
        }
        if (_cosDocBaseObj != null && _cosDocBaseObj.GetTarget() != null)
        {
            // Makes the new target point back to this reference as its parent, as the full
            // constructor does.
            _cosDocBaseObj.GetTarget().SetStyle(this);
        }
        // Signals that the reference changed, with the flag set to true.
        NotifyChanged(true);
    }

    public override IChannelState GetPdfValue()
    {
        return this;
    }

    /// <summary>
    /// The parent of a reference cannot be set; calling this always throws.
    /// </summary>
    public override void SetStyle(IChannelState parent)
    {
        throw new System.InvalidOperationException();
    }

    /// <summary>
    /// Gets PdfObject.
    /// </summary>
    public IStreamObject Value()
    {
        // Unlike Resolve, never returns null, so the forwarding getters below can always call into
        // the result.
        IStreamObject resolved = Resolve();
        if (resolved != null)
        {
            return resolved;
        }
        return PdfObjectFactory.CreateNull();
    }

    public bool IsCached()
    {
        return GetCursor().IsEqual(this);
    }

    public void IsCached(bool value)
    {
        GetCursor().SetCached(this, value);
    }

    public RecordHeader6 GetXrefEntry()
    {
        return GetCursor().GetNode((IChannelState)this);
    }

    public int ObjectNumber()
    {
        // The stored number is passed through the cursor's GetOffset before it is returned, so the
        // result may differ from the raw field.
        return GetCursor().GetOffset(_cosDocObjNumber);
    }

    public int Generation()
    {
        return _cosDocObjGenNumber;
    }

    PdfObjectKind ISignatureVerifier2.GetTimestampToken()
    {
        return PdfObjectKind.Object;
    }

    /// <summary>
    /// Tests only whether a reference header follows, because resetPosition is true and the reader
    /// goes back to its starting position.
    /// </summary>
    bool ISignatureVerifier2.Verify(IStreamReader2 source)
    {
        int num, genNum;
        return ParseReferenceHeader(source, true, out num, out genNum);
    }

    /// <summary>
    /// Reads "num gen" followed by either 'R' inside a nested context or a keyword at top level;
    /// num and genNum stay -1 until their first digit is read. For example, "12 0 R" inside a
    /// dictionary gives num 12 and genNum 0 and returns true.
    /// </summary>
    internal bool ParseReferenceHeader(IStreamReader2 source, bool resetPosition, out int num, out int genNum)
    {
        long startToken = source.Position();
        num = -1;
        genNum = -1;
        bool parseOk = false;
        char c;
        try
        {
            do
            {
                c = source.ReadChar();
            }
            while (char.IsWhiteSpace(c));
            // Only a digit may start the number; leading whitespace was skipped above.
            if (!PdfUtility.IsDecimalDigit(c))
            {
                return false;
            }
            // Subtracting 48, the code of '0', turns each ASCII digit into its value, so "12"
            // builds 1, then 1*10+2.
            num = c - 48;
            while (char.IsDigit(c = source.ReadChar()))
            {
                num = (num * 10) + c - 48;
            }
            // A number must be followed by whitespace; "12R" fails here.
            if (!char.IsWhiteSpace(c))
            {
                return false;
            }
            do
            {
                c = source.ReadChar();
            }
            while (char.IsWhiteSpace(c));
            if (!PdfUtility.IsDecimalDigit(c))
            {
                return false;
            }
            genNum = c - 48;
            while (char.IsDigit(c = source.ReadChar()))
            {
                genNum = (genNum * 10) + c - 48;
            }
            if (!char.IsWhiteSpace(c))
            {
                return false;
            }
            do
            {
                c = source.ReadChar();
            }
            while (char.IsWhiteSpace(c));
            // A non-empty context means the reader is inside another object, where only the short
            // reference form "num gen R" is valid.
            if (source.Context().Count > 0)
            {
                if (c == 'R')
                {
                    parseOk = true;
                }
            }
            else
            {
                // Steps back onto the first non-whitespace character so the keyword match starts
                // there.
                source.Seek(-1, System.IO.SeekOrigin.Current);
                parseOk = source.MatchesKeyword(StringDecoder2.GetString(1580704257), false);
                // When the caller keeps the position, the reader moves three positions forward
                // past the matched text.
                if (parseOk && !resetPosition)
                {
                    source.Seek(3, System.IO.SeekOrigin.Current);
                }
            }
        }
        catch (System.Exception)
        {
            // Any read failure, for example running past the end, counts as "not a header".
            parseOk = false;
        }
        finally
        {
            // The reset also runs on every early false return, so a failed probe never moves the
            // reader.
            if (resetPosition)
            {
                source.Seek(startToken, System.IO.SeekOrigin.Begin);
            }
        }
        return parseOk;
    }

    /// <summary>
    /// Checks a space-separated byte form: the first two parts must pass the thread's default
    /// resolver, and the third must start with byte 82, the ASCII 'R', or with the keyword text.
    /// </summary>
    bool ISignatureVerifier2.Verify(byte[] source)
    {
        byte[][] parsedArray = PdfUtility.SplitBytes(source, ' ');
        // Fewer than three parts cannot hold a number, a generation and a marker.
        if (parsedArray.Length < 3)
        {
            return false;
        }
        ISignatureVerifier2 tokenResolver = GetDefaultResolver();
        if (tokenResolver.Verify(parsedArray[0]))
        {
            if (tokenResolver.Verify(parsedArray[1]))
            {
                if (parsedArray[2][0] == 82 || PdfUtility.StartsWithText(parsedArray[2], StringDecoder2.GetString(1580704257)))
                {
                    return true;
                }
            }
        }
        return false;
    }

    bool ISignatureVerifier2.Accepts(IByteWriter writer)
    {
        return true;
    }

    /// <summary>
    /// The typed accessors from here on resolve the reference first and act on the target, not on
    /// the reference.
    /// </summary>
    public override PdfStream GetAbma()
    {
        return Value().GetAbma();
    }

    public override ITextCursor GetEpg()
    {
        return Value().GetEpg();
    }

    public override INamedValue GetYuv()
    {
        return Value().GetYuv();
    }

    public override INamedValueMap GetValueMap()
    {
        return Value().GetValueMap();
    }

    public override IMutableNodeList GetSdl()
    {
        return Value().GetSdl();
    }

    public override IValueBox GetValueBox()
    {
        return Value().GetValueBox();
    }

    public override IFlagValue GetFwk()
    {
        return Value().GetFwk();
    }

    /// <summary>
    /// Gets a reference to itself.
    /// </summary>
    public override IChannelState GetWav()
    {
        return this;
    }

    public override ITextNode AsDfm()
    {
        return Value().AsDfm();
    }

    public override INumericValue GetSm()
    {
        return Value().GetSm();
    }

    /// <summary>
    /// The empty copy used by Materialize is a size-0 dictionary that has this reference as its
    /// context and starts at the cursor's start.
    /// </summary>
    protected override IStreamObject CreateEmptyCopy()
    {
        IChannelState copy = PdfObjectFactory.CreateDictionaryWithSize((DocumentContext)this, GetCursor().GetStart(), 0);
        return copy;
    }

    public override string ToString()
    {
        return Value().ToString();
    }

    /// <summary>
    /// Overriden. Tests for equality.
    /// </summary>
    public override bool Equals(object value)
    {
        // Any IChannelState with the same number and generation compares equal, even if it is a
        // different instance.
        IChannelState reference = value as IChannelState;
        if (reference == null)
        {
            return false;
        }
        // Equality and GetHashCode both use only object number and generation.
        if (ObjectNumber() == reference.ObjectNumber())
        {
            return Generation() == reference.Generation();
        }
        return false;
    }

    /// <summary>
    /// Generates hash code.
    /// </summary>
    public override int GetHashCode()
    {
        // Object 12, generation 0 hashes to 12*31+0 = 372, matching Equals, which uses the same
        // two values.
        return (ObjectNumber() * 31) + Generation();
    }

    public override IAsyncWriter GetSignerInfo()
    {
        // References are written and parsed through AsyncObjectReader, which uses the shared
        // PdfObjectSerializer rule.
        return new AsyncObjectReader(PdfObjectSerializer.Instance);
    }

    protected bool HasHolder()
    {
        return _cosDocBaseObj != null;
    }

    internal int GetLoadDepth()
    {
        return _chainSize;
    }

    /// <summary>
    /// Loads the target, either from inside a parent object's stream or from a file offset in the
    /// shared source reader.
    /// </summary>
    internal void ResolveObject()
    {
        if (!NeedsLoad())
        {
            return;
        }
        // Cleared in the finally block, so an exception while loading cannot leave the flag set.
        _inFetch = true;
        try
        {
            _chainSize = _chainSize + 1;
            IAsyncWriter serializer = ObjectSerializer2.GetDefaultSerializer();
            // The cursor must be an XrefTable; it supplies the reader for the whole document.
            IStreamReader2 reader = ((object)GetCursor() as XrefTable).GetSource();
            IChannelState self = this;
            RecordHeader6 entry = GetXrefEntry();
            // This kind of entry stores the object inside another object: GetQuaternary gives the
            // parent's number (generation 0) and GetExtra gives the position within the parent's
            // decoded stream.
            if (entry.IsBigEndian())
            {
                IChannelState parent = GetCursor().Slice(entry.GetQuaternary(), 0);
                ((object)parent as LazyPdfObject).ResolveObject();
                IStreamSession session = parent.GetAbma().OpenSession();
                IStreamReader2 objectReader = null;
                try
                {
                    objectReader = PdfObjectFactory.OpenDocumentStream(session.GetReadStream());
                    objectReader.Seek(entry.GetExtra(), System.IO.SeekOrigin.Begin);
                    IStreamObject loaded = PdfObjectFactory.CreateFromToken(objectReader.Owner().TokenKind(), this);
                    serializer.Transfer(objectReader, ref loaded);
                    // Assigning through Value(IStreamObject) sets the holder, registers this
                    // reference and sets the parent.
                    self.Value(loaded);
                }
                finally
                {
                    if (objectReader != null)
                    {
                        objectReader.Dispose();
                    }
                    if (session != null)
                    {
                        session.Dispose();
                    }
                }
            }
            else
            {
                // The document reader is shared, so its position is saved and restored in finally;
                // otherwise the caller's parse would continue from the wrong place.
                long position = reader.Position();
                reader.Seek(entry.GetFileOffset(), System.IO.SeekOrigin.Begin);
                IStreamObject reference = this;
                try
                {
                    // Parses the object definition straight into this reference, which fills its
                    // number, generation and holder.
                    serializer.Transfer(reader, ref reference);
                }
                finally
                {
                    reader.Seek(position, System.IO.SeekOrigin.Begin);
                }
            }
            // After more than ten loads, the holder stops being weak, so the target is not
            // collected and loaded again.
            if (_chainSize > 10)
            {
                SetWeaklyHeld(false);
            }
            _dataParsed = false;
        }
        finally
        {
            _inFetch = false;
        }
    }

    /// <summary>
    /// A missing holder counts as weak, which makes IsAvailable report false for it.
    /// </summary>
    public bool IsWeaklyHeld()
    {
        if (_cosDocBaseObj == null)
        {
            return true;
        }
        return _cosDocBaseObj.IsWeak();
    }

    public void SetWeaklyHeld(bool param)
    {
        if (_cosDocBaseObj != null)
        {
            _cosDocBaseObj.SetWeak(param);
        }
    }

    /// <summary>
    /// Switches the holder to non-weak mode, but only when no load is running.
    /// </summary>
    internal void ReleaseIfIdle()
    {
        if (!_inFetch)
        {
            SetWeaklyHeld(false);
        }
    }

    /// <summary>
    /// Writes and parses references for the enclosing class; a data source that is not a
    /// LazyPdfObject causes an InvalidCastException, which is turned into a ConversionException2.
    /// </summary>
    private sealed class AsyncObjectReader : IAsyncWriter
    {
        private readonly ConverterBase _convertingRule;

        public AsyncObjectReader(ConverterBase convertingRule)
        {
            _convertingRule = convertingRule;
        }

        public async Task<long> WriteAsync(IByteWriter context, IStreamObject dataSource)
        {
            try
            {
                LazyPdfObject reference = (LazyPdfObject)(object)dataSource;
                IAsyncWriter serializer = PdfObjectFactory.CreateDefaultFontSet();
                IOptions options = context.Context();
                // With an empty context, the writer is at top level and writes the full
                // definition; inside other objects, only "num gen" reference text is written.
                if (options.Count == 0)
                {
                    bool wasSealed = options.IsSealed;
                    // When the target is the document's root object, the sealed flag is turned off
                    // while it is written; finally restores the saved value.
                    if ((object)reference.Resolve() == (object)reference.GetRootObject())
                    {
                        options.IsSealed = false;
                    }
                    try
                    {
                        long start = await _convertingRule.BeginObjectAsync(context, reference.ObjectNumber(), reference.Generation()).ConfigureAwait(false);
                        await serializer.WriteAsync(context, reference.Resolve()).ConfigureAwait(false);
                        return start;
                    }
                    finally
                    {
                        // Closing the object and restoring the flag in finally keeps the writer
                        // consistent even if writing the body throws.
                        await _convertingRule.EndObjectAsync(context);
                        options.IsSealed = wasSealed;
                    }
                }
                return await _convertingRule.WriteIndirectReferenceAsync(context, reference.ObjectNumber(), reference.Generation()).ConfigureAwait(false);
            }
            catch (System.InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
        }

        public long Write(IByteWriter context, IStreamObject dataSource)
        {
            long result;
            try
            {
                LazyPdfObject reference = (LazyPdfObject)(object)dataSource;
                IAsyncWriter serializer = PdfObjectFactory.CreateDefaultFontSet();
                IOptions options = context.Context();
                // The same top-level or nested split as WriteAsync, done synchronously.
                if (options.Count == 0)
                {
                    bool wasSealed = options.IsSealed;
                    if ((object)reference.Resolve() == (object)reference.GetRootObject())
                    {
                        options.IsSealed = false;
                    }
                    try
                    {
                        long start = _convertingRule.BeginObject(context, reference.ObjectNumber(), reference.Generation());
                        serializer.Write(context, reference.Resolve());
                        result = start;
                    }
                    finally
                    {
                        _convertingRule.EndObject(context);
                        options.IsSealed = wasSealed;
                    }
                }
                else
                {
                    result = _convertingRule.WriteIndirectReference(context, reference.ObjectNumber(), reference.Generation());
                }
            }
            catch (System.InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Parses either a reference ("num gen R", inside a nested context) or a full object
        /// definition into the target LazyPdfObject, skipping comments before, between and after
        /// the parts.
        /// </summary>
        public void Transfer(IStreamReader2 source, ref IStreamObject dataTarget)
        {
            PdfObjectKind kind;
            LazyPdfObject curToken;
            long startToken = source.Position();
            curToken = null;
            try
            {
                curToken = (LazyPdfObject)(object)dataTarget;
                IAsyncWriter serializer = ObjectSerializer2.GetDefaultSerializer();
                kind = source.Owner().TokenKind();
                while (kind == PdfObjectKind.Comment)
                {
                    _convertingRule.SkipComment(source);
                    source.Reset();
                    kind = source.Owner().TokenKind();
                }
                // In a nested context only a reference may appear. On failure the reader steps
                // back one position before throwing.
                if (source.Context().Count > 0)
                {
                    int num, genNum;
                    if (!_convertingRule.TryReadReference(source, out num, out genNum))
                    {
                        source.Seek(-1, System.IO.SeekOrigin.Current);
                        throw new ConversionException2(StringDecoder2.GetString(1581152215));
                    }
                    curToken._cosDocObjNumber = num;
                    curToken._cosDocObjGenNumber = genNum;
                    // A parsed reference has no target yet; clearing the holder makes Resolve look
                    // it up through the cursor.
                    curToken._cosDocBaseObj = null;
                    // A negative number swaps the whole target for a new ValueProvider2 instead of
                    // returning a numbered reference.
                    if (curToken._cosDocObjNumber < 0)
                    {
                        dataTarget = new ValueProvider2();
                    }
                }
                else
                {
                    try
                    {
                        int num2, generation;
                        _convertingRule.ReadObjectStart(source, out num2, out generation);
                        long pos = source.Position();
                        curToken._cosDocObjNumber = num2;
                        curToken._cosDocObjGenNumber = generation;
                        if (pos != source.Position())
                        {
                            source.Seek(0, System.IO.SeekOrigin.Begin);
                            source.Seek(pos, System.IO.SeekOrigin.Begin);
                        }
                        while ((kind = source.Owner().TokenKind()) == PdfObjectKind.Comment)
                        {
                            _convertingRule.SkipComment(source);
                            source.Reset();
                        }
                        // A null body gets a ValueProvider2 with this reference as parent; reset
                        // drops the consumed token.
                        if (kind == PdfObjectKind.Null)
                        {
                            source.Reset();
                            IStreamObject newObj = new ValueProvider2();
                            newObj.SetStyle(curToken);
                            curToken._cosDocBaseObj = new WeakTargetHolder(newObj);
                        }
                        else
                        {
                            IStreamObject obj = PdfObjectFactory.CreateFromToken(kind, curToken);
                            // An object token here is not parsed as a body; a ValueProvider2
                            // stands in its place.
                            if (kind != PdfObjectKind.Object)
                            {
                                obj.SetStyle(curToken);
                                serializer.Transfer(source, ref obj);
                            }
                            else
                            {
                                obj = new ValueProvider2();
                                obj.SetStyle(curToken);
                            }
                            curToken._cosDocBaseObj = new WeakTargetHolder(obj);
                            // Definitions loaded from the file are held weakly, so NeedsLoad can
                            // report a reload after the target is collected.
                            curToken._cosDocBaseObj.SetWeak(true);
                        }
                        // Drops the current token and skips trailing comments so the object-end
                        // marker is next.
                        source.Reset();
                        while (source.Owner().TokenKind() == PdfObjectKind.Comment)
                        {
                            _convertingRule.SkipComment(source);
                            source.Reset();
                        }
                    }
                    finally
                    {
                        // The end marker is consumed and the length is recorded even if parsing
                        // the body throws.
                        _convertingRule.SkipObjectEnd(source);
                        if (curToken != null)
                        {
                            curToken._setOffsetFromBegin(source.Position() - startToken);
                        }
                    }
                }
            }
            catch (System.InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
        }
    }
}
