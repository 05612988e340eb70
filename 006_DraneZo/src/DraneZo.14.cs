using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class RecordTranscoder : BitstreamDecoder
{
    private int lastIndex = -1;

    public RecordTranscoder()
    {
    }

    internal override void DecodeRecord(ReaderAdapter reader, ChunkWriter writer, int endPosition)
    {
        BitstreamDecoder.DecodeHeaderFields(EnumCodeMap.FindTypeById(reader.ReadByte()), writer);
        // The two bytes of the index character are read at different points in the header. Slot 0
        // is filled now and slot 1 at a later step, so both must stay in this order.
        byte[] array = new byte[]
        {
            reader.ReadByte(),
            0
        };
        // This byte is consumed only to keep alignment. Removing the read shifts every later field
        // by one.
        reader.ReadByte();
        writer.SetWidth((short)reader.ReadBigEndianUInt16());
        writer.SetHeight((short)reader.ReadBigEndianUInt16());
        writer.SetDepth((short)reader.ReadBigEndianUInt16());
        byte paletteCode = reader.ReadByte();
        writer.SetPalette(EnumCodeMap.FindModeById((int)paletteCode));
        // The stored flag is the inverse of the byte read: a non-zero byte means not locked.
        writer.SetIsLocked(!reader.ReadBoolean());
        ushort lookupCode = reader.ReadBigEndianUInt16();
        writer.SetLookup(EnumCodeMap.FindProfileById((int)lookupCode));
        writer.SetLeft((short)reader.ReadBigEndianUInt16());
        writer.SetTop((short)reader.ReadBigEndianUInt16());
        short num = (short)reader.ReadBigEndianUInt16();
        writer.Priority = num;
        sbyte tableCode = reader.ReadSByte();
        writer.SetTable(EnumCodeMap.FindPriorityById((int)tableCode));
        // The second byte completes the pair. With big-endian decoding, bytes 0x12 then 0x34 give
        // the char 0x1234.
        array[1] = reader.ReadByte();
        ReaderAdapter indexReader = new ReaderAdapter(new MemoryStream(array));
        char value = indexReader.ReadBigEndianChar();
        BitstreamDecoder.DecodeIndexFields(value, writer);
        int styleCode = reader.ReadSByte();
        writer.SetStyle(EnumCodeMap.FindChannelById(styleCode));
        BitstreamDecoder.DecodeTextFields(new byte[]
        {
            reader.ReadByte(),
            reader.ReadByte()
        }, writer);
        int themeCode = reader.ReadByte();
        writer.SetTheme(EnumCodeMap.FindRegionById(themeCode));
        int layoutCode = reader.ReadByte();
        writer.SetLayout(EnumCodeMap.FindUnitById(layoutCode));
        int frameCode = reader.ReadSByte();
        writer.SetFrame(EnumCodeMap.FindStateById(frameCode));
        writer.SetAdjustment(reader.ReadSByte());
        writer.SetCount(reader.ReadByte());
        writer.SetPadding((short)reader.ReadBigEndianUInt16());
        writer.SetMargin((short)reader.ReadBigEndianUInt16());
        // These two 16-bit values are read and discarded. The reads must stay so the later fields
        // line up.
        reader.ReadBigEndianUInt16();
        reader.ReadBigEndianUInt16();
        writer.SetScale(reader.ReadByte());
        writer.SetOffset(reader.ReadByte());
        writer.SetStride((short)reader.ReadBigEndianUInt16());
        BitstreamDecoder.DecodeFlagFields((int)reader.ReadBigEndianUInt32(), writer);
        // The label is a fixed 16-byte field. On .NET Core and later, Encoding.Default is UTF-8.
        // NUL padding is removed before trimming, so a label shorter than 16 bytes does not keep
        // trailing zeros.
        string text = Encoding.Default.GetString(reader.ReadBytes(16));
        text = BitstreamDecoder.StripNulCharacters(text);
        writer.SetLabel(text.Trim());
        // DecodeRecord only accepts a PacketState writer. Any other ChunkWriter fails here with
        // InvalidCastException, after the header fields above have already been written to it.
        PacketState packet = (PacketState)writer;
        packet.SetThreshold((short)reader.ReadBigEndianUInt16());
        packet.SetAdjustment(reader.ReadBigEndianInt16());
        packet.SetCount((short)reader.ReadBigEndianUInt16());
        reader.ReadByte();
        packet.SetMode(reader.ReadByte());
        try
        {
            // The trailer takes every byte up to endPosition, so the tagged fields read next start
            // exactly at the record boundary.
            packet.SetTrailer(reader.ReadBytes((int)((long)endPosition - reader.GetBaseStream().Position)));
            int tag;
            do
            {
                // The tag is read as ushort and cast to short, so 0xFFFF arrives as -1. That value
                // ends the loop, and so does reaching the end of the stream.
                tag = RecordTranscoder.ReadTaggedField(reader, packet);
            } while (tag != -1 && reader.GetBaseStream().Position < reader.GetBaseStream().Length);
            // Two bytes follow the tagged fields. The first is skipped and the second becomes the
            // level.
            reader.ReadByte();
            packet.SetLevel(reader.ReadByte());
        }
        catch (IOException)
        {
            throw new SystemException(StringDecoder2.GetString(1581187181));
        }
    }

    internal override void WriteText(ReaderAdapter reader, ChunkWriter writer, string name)
    {
        PacketState packet = (PacketState)writer;
        // The length is an unsigned 32-bit value cast to int, so values above int.MaxValue turn
        // negative.
        int length = (int)reader.ReadBigEndianUInt32();
        byte[] value = reader.ReadBytes(length);
        // The name is compared against each known field name in turn. The first match wins and its
        // bytes replace that field. An unknown name throws after the value bytes have already been
        // consumed.
        if (MessageTable.GetMessage(FieldKind.Nonce).Equals(name))
        {
            packet.SetNonce(value);
            return;
        }
        if (MessageTable.GetMessage(FieldKind.Block).Equals(name))
        {
            packet.SetBlock(value);
            return;
        }
        if (MessageTable.GetMessage(FieldKind.Salt).Equals(name))
        {
            packet.SetSalt(value);
            return;
        }
        if (MessageTable.GetMessage(FieldKind.Iv).Equals(name))
        {
            packet.SetIv(value);
            return;
        }
        if (MessageTable.GetMessage(FieldKind.Key).Equals(name))
        {
            packet.SetKey(value);
            return;
        }
        if (MessageTable.GetMessage(FieldKind.Signature).Equals(name))
        {
            packet.SetSignature(value);
            return;
        }
        throw new NotSupportedException((StringDecoder2.GetString(1581187118) + name));
    }

    /// <summary>
    /// This method fills a block in pieces across calls. GetLength() is the number of bytes already
    /// received. lastIndex remembers which lookup slot an unfinished block belongs to.
    /// </summary>
    internal override void WriteObject(ReaderAdapter reader, BlockBase block)
    {
        SettingsRecord3 record = (SettingsRecord3)block;
        int num = -1;
        byte[] array = null;
        // A length of zero means a new block starts here, so a header is read before any data.
        if (record.GetLength() == 0)
        {
            int headerLength = (int)reader.ReadByte();
            // The header length covers its own byte and the one after it, so anything below 2
            // cannot be valid. The rest of the header (headerLength - 2 bytes) is skipped.
            if (headerLength < 2)
            {
                throw new SystemException((StringDecoder2.GetString(1581187281) + headerLength.ToString()));
            }
            reader.ReadByte();
            reader.ReadBytes(headerLength - 2);
            short size = (short)reader.ReadBigEndianUInt16();
            // The size includes its own 2 bytes and the 2-byte index that follows. So a size of 20
            // gives a 16-byte buffer, and anything below 4 is rejected.
            if (size < 4)
            {
                throw new SystemException((StringDecoder2.GetString(1581187281) + size.ToString()));
            }
            record.SetSize((short)(size - 4));
            array = new byte[size - 4];
            num = (int)reader.ReadBigEndianUInt16();
        }
        else if (record.GetEnabled())
        {
            num = this.lastIndex;
            array = record.GetLookup()[num];
        }
        else
        {
            array = record.GetData();
            num = record.GetCapacity();
        }
        if (array == null || num == -1)
        {
            throw new SystemException((StringDecoder2.GetString(1581187281) + num.ToString()));
        }
        int available = array.Length - record.GetLength();
        if (record.GetLength() < 0 || available < 0)
        {
            throw new SystemException((StringDecoder2.GetString(1581187281) + num.ToString()));
        }
        try
        {
            // Two bytes are held back from the end of the stream for the level pair read at the
            // end. With 10 bytes left and 100 free in the buffer, 8 are read.
            int read = reader.ReadInto(array, record.GetLength(), Math.Min(available, (int)(reader.GetBaseStream().Length - reader.GetBaseStream().Position - 2L)));
            record.SetLength(record.GetLength() + read);
            // A complete block resets the length to 0 so the next call reads a fresh header. An
            // incomplete one stores its slot so the next call can resume it.
            if (record.IsComplete())
            {
                record.SetLength(0);
                this.lastIndex = 0;
            }
            else
            {
                this.lastIndex = num;
            }
            if (record.GetEnabled())
            {
                record.StoreBlock(num, array);
            }
            else
            {
                record.SetData(array);
                record.SetCapacity(num);
            }
        }
        catch (IOException)
        {
            throw new SystemException(StringDecoder2.GetString(1581187323));
        }
        reader.ReadByte();
        record.SetLevel(reader.ReadByte());
    }

    internal override void WriteObjectPair(ReaderAdapter reader, BlockBase block, BlockBase previousBlock)
    {
        SettingsRecord3 record = (SettingsRecord3)block;
        SettingsRecord3 previousRecord = (SettingsRecord3)previousBlock;
        int kind = (int)reader.ReadByte();
        short size = (short)reader.ReadBigEndianUInt16();
        record.SetSize(size);
        // The size counts its own 2 bytes. Each optional field read below subtracts 2 more, and
        // the rest is the data length.
        int remaining = (int)(size - 2);
        if (kind == LookupTables.GetCode(Phase.Basic))
        {
            record.SetContext(Phase.Basic);
        }
        else
        {
            // Kinds other than the basic code that are zero or negative are rejected. Any positive
            // kind is treated as extended, with full adding one more field.
            if (kind <= 0)
            {
                throw new NotSupportedException((StringDecoder2.GetString(1581187916) + kind.ToString()));
            }
            record.SetContext(Phase.Extended);
            short padding = reader.ReadBigEndianInt16();
            record.SetPadding(padding);
            remaining -= 2;
            int revision = (int)reader.ReadBigEndianUInt16();
            record.SetRevision(revision);
            remaining -= 2;
            if (kind == LookupTables.GetCode(Phase.Full))
            {
                record.SetContext(Phase.Full);
                short spacing = reader.ReadBigEndianInt16();
                record.SetSpacing(spacing);
                remaining -= 2;
            }
        }
        // 65535 marks a record with no index of its own. Only a real index is remapped.
        if (record.currentIndex != 65535)
        {
            record.SetIndex(FontCache.OffsetCode(record.GetIndex()));
        }
        // The capacity is read as ushort and cast to short, so 0xFFFF becomes -1, which the check
        // below rejects.
        short capacity = (short)reader.ReadBigEndianUInt16();
        remaining -= 2;
        if (remaining < 0)
        {
            throw new Exception((StringDecoder2.GetString(1581187281) + size.ToString()));
        }
        byte[] array = reader.ReadBytes(remaining);
        if (array == null || capacity == -1)
        {
            throw new Exception((StringDecoder2.GetString(1581187281) + capacity.ToString()));
        }
        // A record with no index of its own adds its data to the previous enabled record, under
        // this capacity, and takes that record's index. Its own data and capacity stay unset.
        if (record.currentIndex == 65535 && previousRecord != null && previousRecord.GetEnabled())
        {
            record.SetIndex(previousRecord.GetIndex());
            previousRecord.StoreBlock(capacity, array);
            return;
        }
        record.SetData(array);
        record.SetCapacity(capacity);
    }

    private static int ReadTaggedField(ReaderAdapter reader, PacketState packet)
    {
        short tag = (short)reader.ReadBigEndianUInt16();
        int length = reader.ReadBigEndianUInt16();
        byte[] array = reader.ReadBytes(length);
        // Tags not listed here are read and skipped. Their length still advances the stream.
        switch (tag)
        {
            case 17219:
                packet.SetHeader(array);
                break;
            case 17232:
                packet.SetPayload(array);
                break;
            case 18260:
                packet.SetBlock(array);
                break;
            case 20545:
                packet.SetDigest(array);
                break;
            case 22618:
                packet.SetExtension(array);
                break;
        }
        return (int)tag;
    }
}

/// <summary>
/// This struct holds the arrays by reference, so copies of a TrackData share the same key arrays.
/// Values are set only through the constructor. In a default instance the arrays are null.
/// </summary>
internal struct TrackData
{
    public TrackData(float startTime, float endTime, float[] keyTimes, float[] keyValues, float[] keyTangents, bool[] keyEnabled, float duration)
        : this()
    {
        this.SetStartTime(startTime);
        this.SetEndTime(endTime);
        this.SetKeyTimes(keyTimes);
        this.SetKeyValues(keyValues);
        this.SetKeyTangents(keyTangents);
        this.SetKeyEnabled(keyEnabled);
        this.SetDuration(duration);
    }

    internal float GetStartTime()
    {
        return this.startTime;
    }

    private void SetStartTime(float value)
    {
        this.startTime = value;
    }

    internal float GetEndTime()
    {
        return this.endTime;
    }

    private void SetEndTime(float value)
    {
        this.endTime = value;
    }

    internal float[] GetKeyTimes()
    {
        return this.keyTimes;
    }

    private void SetKeyTimes(float[] value)
    {
        this.keyTimes = value;
    }

    internal float[] GetKeyValues()
    {
        return this.keyValues;
    }

    private void SetKeyValues(float[] value)
    {
        this.keyValues = value;
    }

    internal float[] GetKeyTangents()
    {
        return this.keyTangents;
    }

    private void SetKeyTangents(float[] value)
    {
        this.keyTangents = value;
    }

    internal bool[] GetKeyEnabled()
    {
        return this.keyEnabled;
    }

    private void SetKeyEnabled(bool[] value)
    {
        this.keyEnabled = value;
    }

    internal float GetDuration()
    {
        return this.duration;
    }

    private void SetDuration(float value)
    {
        this.duration = value;
    }

    private float startTime;

    private float endTime;

    private float[] keyTimes;

    private float[] keyValues;

    private float[] keyTangents;

    private bool[] keyEnabled;

    private float duration;
}

internal sealed class ReferenceHolder : Pair6
{
    private FillStyle3 wrappedValue;

    public ReferenceHolder(FillStyle3 value) : base(5, 22)
    {
        this.wrappedValue = value;
    }

    public FillStyle3 GetWrappedValue()
    {
        return this.wrappedValue;
    }
}

/// <summary>
/// Each counter records how many times its hook was called. The counts are never reset.
/// </summary>
internal sealed class PassCounter : TextFormatter3
{
    internal int GetOpenCount()
    {
        return this.openCount;
    }

    internal int GetCloseCount()
    {
        return this.closeCount;
    }

    internal int GetSkipCount()
    {
        return this.skipCount;
    }

    protected override void OnStart()
    {
        this.openCount++;
    }

    protected override void OnBeforeStatement()
    {
        this.closeCount++;
    }

    protected override void OnBeginEmit()
    {
        this.skipCount++;
    }

    private int openCount;

    private int closeCount;

    private int skipCount;
}

internal sealed class StringInterner2 : InternPool<NullableText>
{
    private static readonly IEqualityComparer<NullableText> comparer = new EquatableComparer<NullableText>();

    /// <summary>
    /// The stored hash is compared before the full string check, so most non-matching entries are
    /// skipped cheaply. The result flag is true only when a new entry was added.
    /// </summary>
    public OptionalValue2<NullableText> GetOrAdd(string text)
    {
        if (text == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580451622));
        }
        int hashCode = NullableText.HashOf(text);
        Lock();
        for (InternPool<NullableText>.Bucket bucket = GetBucket(hashCode); bucket != null; bucket = bucket.Next)
        {
            if (bucket.Hash == hashCode && NullableText.AreEqual(bucket.Value, text))
            {
                // The pool is unlocked on each return path before returning.
                Unlock();
                return new OptionalValue2<NullableText>(bucket.Value, false);
            }
        }
        NullableText entry = NullableText.FromString(text);
        entry = AddNew(entry, hashCode);
        Unlock();
        return new OptionalValue2<NullableText>(entry, true);
    }
}

internal sealed partial class ExpressionBinder : WrapperBase<FillableResource>
{
    public ExpressionBinder(ForInNode node) : base(node)
    {
        this.left = node.GetLeft();
        this.right = node.GetRight();
        this.body = node.GetBody();
        this.mode = ExpressionBinder.SourceMode.Enumerate;
    }

    public ExpressionBinder(ForOfNode node) : base(node)
    {
        this.left = node.GetIterable();
        this.right = node.GetBinding();
        this.body = node.GetBody();
        this.mode = ExpressionBinder.SourceMode.Iterate;
    }

    /// <summary>
    /// Only the first declarator of a declaration is used for binding.
    /// </summary>
    protected override void Initialize(EvaluationContext2 context)
    {
        this.bindKind = ExpressionBinder.BindKind.Assignment;
        VariableDeclarationNode declarationNode = this.left as VariableDeclarationNode;
        if (declarationNode != null)
        {
            this.bindKind = ((declarationNode.GetDeclarationKind() == VariableKind.Var) ? ExpressionBinder.BindKind.VarBinding : ExpressionBinder.BindKind.LexicalBinding);
            ElementBase id = declarationNode.GetDeclarators()[0].GetId();
            // Lexical names are collected once here. They are declared in the scope that is active
            // while the source expression is evaluated, and again in each iteration's scope.
            if (this.bindKind == ExpressionBinder.BindKind.LexicalBinding)
            {
                this.boundNames = new List<CachedString>(1);
                ConverterHelper.GetBoundNames(id, this.boundNames);
            }
            DeclarationSource source = id as DeclarationSource;
            if (source != null)
            {
                this.isDestructuring = true;
                this.declaration = source;
            }
            else
            {
                IdentifierExpression2 identifier = (IdentifierExpression2)id;
                this.leftExpression = new ReferenceExpression(identifier);
            }
        }
        else if (this.left is DeclarationSource)
        {
            DeclarationSource source2 = (DeclarationSource)this.left;
            this.isDestructuring = true;
            this.declaration = source2;
        }
        else if (this.left is BinaryOperation)
        {
            BinaryOperation operation = (BinaryOperation)this.left;
            this.leftExpression = new ReferenceResolver2(operation);
        }
        else
        {
            this.leftExpression = new ReferenceExpression((IdentifierExpression2)this.left);
        }
        this.bodyResolver = new ResourceResolver6(this.body);
        this.rightExpression = ExpressionBase.Build(this.right);
    }

    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        ResolvedSymbol iterator;
        if (!this.TryGetIterator(context, out iterator))
        {
            // For-in over null or undefined does not run the body, and completes normally with
            // undefined.
            return new GraphicsState6(ResultKind2.Normal, ScriptValue2.Undefined, this.Statement);
        }
        return this.RunIterations(context, this.leftExpression, this.bodyResolver, iterator, this.mode, this.bindKind, ExpressionBinder.ResolveFlags.None);
    }

    private bool TryGetIterator(EvaluationContext2 context, out ResolvedSymbol iterator)
    {
        Context6 engine = context.Engine;
        DataValueBase oldEnvironment = engine.GetExecutionContext().LexicalEnvironment;
        KeyedRegistry2 scope = BinderFactory.CreateScope(engine, oldEnvironment, false);
        if (this.boundNames != null)
        {
            foreach (CachedString name in this.boundNames)
            {
                scope.AssignName(name, false);
            }
        }
        // The source expression is evaluated in a scope that holds the loop's lexical names. The
        // previous environment is restored right after.
        engine.UpdateLexicalEnvironment(scope);
        ScriptValue2 value = this.rightExpression.Resolve(context);
        engine.UpdateLexicalEnvironment(oldEnvironment);
        ResolvedSymbol result;
        if (this.mode == ExpressionBinder.SourceMode.Enumerate)
        {
            if (BigNumberHelper.IsNullOrUndefined(value))
            {
                iterator = null;
                return false;
            }
            ArrayObject target = Checks.ToObject(engine.GetRealm(), value);
            result = new ResolvedSymbol.ProjectionSequence(engine, target.GetKeys());
        }
        else
        {
            // A value that is already an iterator is used directly instead of requesting a new
            // one.
            result = (value as ResolvedSymbol) ?? value.GetIterator(engine.GetRealm(), EvalFlags.Sync, null);
        }
        iterator = result;
        return true;
    }

    private GraphicsState6 RunIterations(EvaluationContext2 context, ExpressionBase target, ResourceResolver6 resolver, ResolvedSymbol iterator, ExpressionBinder.SourceMode iterationKind, ExpressionBinder.BindKind kind, ExpressionBinder.ResolveFlags flags)
    {
        Context6 engine = context.Engine;
        DataValueBase oldEnvironment = engine.GetExecutionContext().LexicalEnvironment;
        ScriptValue2 lastValue = ScriptValue2.Undefined;
        bool destructuring = this.isDestructuring;
        string identifierName = null;
        ResultKind2 completionType = ResultKind2.Normal;
        // closeIterator becomes true once a step has produced a value, so the finally block closes
        // the iterator only after iteration has started or finished.
        bool closeIterator = false;
        try
        {
            while (true)
            {
                DataValueBase iterationEnvironment = null;
                ArrayObject nextResult;
                if (!iterator.TryStep(out nextResult))
                {
                    closeIterator = true;
                    return new GraphicsState6(ResultKind2.Normal, lastValue, this.Statement);
                }
                if (flags == ExpressionBinder.ResolveFlags.Async)
                {
                    ThrowHelper2.ThrowNotImplemented(StringDecoder2.GetString(1579553715));
                }
                ScriptValue2 nextValue = nextResult.Get(BindFlags.Value);
                closeIterator = true;
                object reference = null;
                if (kind == ExpressionBinder.BindKind.LexicalBinding)
                {
                    // Each iteration gets a fresh scope, so names bound in one pass are not shared
                    // with the next.
                    iterationEnvironment = BinderFactory.CreateScope(engine, oldEnvironment, false);
                    if (this.boundNames != null)
                    {
                        this.DeclareBindings(iterationEnvironment);
                    }
                    engine.UpdateLexicalEnvironment(iterationEnvironment);
                    if (!destructuring)
                    {
                        IdentifierExpression2 identifier = (IdentifierExpression2)((VariableDeclarationNode)this.left).GetDeclarators()[0].GetId();
                        // The identifier name is looked up once and reused on every iteration.
                        if (identifierName == null)
                        {
                            identifierName = identifier.GetIdentifierName();
                        }
                        reference = engine.ResolveBinding(identifierName, null);
                    }
                }
                else if (!destructuring)
                {
                    reference = target.Evaluate(context);
                }
                if (context.IsDebugMode())
                {
                    context.Engine.GetDebugHandler().OnStep(this.left);
                }
                ResultKind2 status = ResultKind2.Normal;
                if (!destructuring)
                {
                    if (context.IsAbrupt())
                    {
                        closeIterator = true;
                        status = context.Completion;
                    }
                    else
                    {
                        Reference binding = (Reference)reference;
                        if (kind == ExpressionBinder.BindKind.LexicalBinding || (this.left.GetKind() == NodeKind5.Identifier && !binding.IsUndefined()))
                        {
                            binding.WriteBinding(nextValue);
                        }
                        else
                        {
                            engine.PutValue(binding, nextValue);
                        }
                    }
                }
                else
                {
                    nextValue = CallResolver.EvaluateTarget(context, this.declaration, nextValue, iterationEnvironment, !(this.bindKind == ExpressionBinder.BindKind.VarBinding));
                    status = context.Completion;
                }
                // If binding fails, the environment is restored and the iterator is closed before
                // the abrupt completion is returned.
                if (status != ResultKind2.Normal)
                {
                    engine.UpdateLexicalEnvironment(oldEnvironment);
                    if (this.mode == ExpressionBinder.SourceMode.AsyncIterate)
                    {
                        iterator.Close(status);
                    }
                    else if (iterationKind != ExpressionBinder.SourceMode.Enumerate)
                    {
                        // Closed here with the status, so the finally block must not close it again.
                        closeIterator = false;
                        iterator.Close(status);
                    }
                    return new GraphicsState6(status, nextValue, context.GetLastNode());
                }
                GraphicsState6 result = resolver.Resolve(context);
                engine.UpdateLexicalEnvironment(oldEnvironment);
                // The loop's result is the last non-empty body value, so empty completions do not
                // overwrite an earlier value.
                if (!result.Value.IsEmpty())
                {
                    lastValue = result.Value;
                }
                // A break without a label, or with this statement's label, ends the loop normally.
                // A break aimed at another label is returned to the outer statement.
                if (result.mode == ResultKind2.Break && (context.Target == null || string.Equals(context.Target, (this.Statement == null || this.Statement.GetFill() == null) ? null : this.Statement.GetFill().GetIdentifierName(), StringComparison.Ordinal)))
                {
                    completionType = ResultKind2.Normal;
                    return new GraphicsState6(ResultKind2.Normal, lastValue, this.Statement);
                }
                if (result.mode == ResultKind2.Continue && (context.Target == null || string.Equals(context.Target, (this.Statement == null || this.Statement.GetFill() == null) ? null : this.Statement.GetFill().GetIdentifierName(), StringComparison.Ordinal)))
                {
                    continue;
                }
                completionType = result.mode;
                if (result.IsEnabled())
                {
                    closeIterator = true;
                    return result;
                }
            }
        }
        catch
        {
            completionType = ResultKind2.Throw;
            throw;
        }
        finally
        {
            if (closeIterator)
            {
                try
                {
                    iterator.Close(completionType);
                }
                catch
                {
                    if (completionType != ResultKind2.Throw)
                    {
                        throw;
                    }
                }
            }
            engine.UpdateLexicalEnvironment(oldEnvironment);
        }
    }

    private void DeclareBindings(DataValueBase environment)
    {
        KeyedRegistry2 registry = (KeyedRegistry2)environment;
        VariableDeclarationNode declarationNode = (VariableDeclarationNode)this.left;
        List<CachedString> list = new List<CachedString>();
        ConverterHelper.GetBoundNames(declarationNode, list);
        for (int i = 0; i < list.Count; i++)
        {
            CachedString name = list[i];
            // Const names are registered through SetFlag, all other declaration kinds through
            // AssignName.
            if (declarationNode.GetDeclarationKind() == VariableKind.Const)
            {
                registry.SetFlag(name, true);
            }
            else
            {
                registry.AssignName(name, false);
            }
        }
    }

    private readonly ElementBase left;

    private readonly FillableResource body;

    private readonly ListBackedPropertyHost right;

    private readonly ExpressionBinder.SourceMode mode;

    private ResourceResolver6 bodyResolver;

    private ExpressionBase leftExpression;

    private DeclarationSource declaration;

    private ExpressionBase rightExpression;

    private List<CachedString> boundNames;

    private bool isDestructuring;

    private ExpressionBinder.BindKind bindKind;
}

internal sealed class Vector2D
{
    public Vector2D(float x, float y)
    {
        this.X = x;
        this.Y = y;
    }

    /// <summary>
    /// This is the dot product: (1,2)*(3,4) gives 11.
    /// </summary>
    public static float operator *(Vector2D left, Vector2D right)
    {
        return left.X * right.X + left.Y * right.Y;
    }

    public float Length()
    {
        return (float)Math.Sqrt((double)(this.X * this.X + this.Y * this.Y));
    }

    public float Angle()
    {
        // Atan2 returns an angle in the range -π to π.
        return (float)Math.Atan2((double)this.Y, (double)this.X);
    }

    public float AngleTo(Vector2D other)
    {
        // If either vector has zero length, the division gives NaN or infinity, and NaN is
        // returned.
        float num = this * other / (this.Length() * other.Length());
        if (float.IsNaN(num) || float.IsInfinity(num))
        {
            return float.NaN;
        }
        // Acos gives an unsigned angle from 0 to π, so the direction of the turn is not kept.
        return (float)Math.Acos((double)num);
    }

    public Vector2D Negate()
    {
        return new Vector2D(-this.X, -this.Y);
    }

    /// <summary>
    /// The result takes the given length, not this vector's length. (1,0).Rotate(π/2, 2) is about
    /// (0,2).
    /// </summary>
    public Vector2D Rotate(float angle, float length)
    {
        float num = this.Angle() + angle;
        return new Vector2D(length * (float)Math.Cos((double)num), length * (float)Math.Sin((double)num));
    }

    public readonly float X;

    public readonly float Y;
}
