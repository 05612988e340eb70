/*
 * Holds the graphics operators of a PDF content stream. The list is parsed from the source stream
 * on first use and written back after each change. Public edits first set each operator's
 * one-based Index, then go through ApplyChange, which dispatches to a list helper. Each helper
 * ends with Refresh, which serializes the list (or pending raw bytes), encodes it with Flate and
 * writes it into the source; where the source has a part list, that list is replaced by one new
 * stream. Handlers registered on the source's stream sessions drop the cached list when a stream
 * changes. SuppressUpdate and ResumeUpdate defer Refresh by counting.
 */
using DraneZo.Multimedia;
using DraneZo.Operators;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DraneZo;

/// <summary>
/// Represents a collection of PDF graphic operators. This class provides<br />
/// functionality to manage a set of <see cref="T:DraneZo.Operators.Operator" /> objects that define graphics content in a PDF document.</summary>
public partial class OperatorCollection : BaseOperatorCollection, IDisposable
{
    /// <summary>
    /// When set, Count and the indexers read through parser's offsets instead of the operators
    /// list, and LoadOperators fills parser rather than the list.
    /// </summary>
    private bool isReadOnly;

    /// <summary>
    /// Null means not yet parsed, and GetOperatorList2 loads it on demand. OnStreamChanged and
    /// ClearOperators set it back to null to force a reparse.
    /// </summary>
    private List<Operator> operators;

    /// <summary>
    /// Raw content bytes that SerializeOperators returns instead of encoding the list. Refresh
    /// clears them in its finally block.
    /// </summary>
    private byte[] serializedData;

    /// <summary>
    /// Cached result of IsBalancedGraphicsState: 0 means not yet computed, 1 balanced, -1 not
    /// balanced. Every change resets it to 0, and Clear sets it to 1.
    /// </summary>
    private int balanceState;

    /// <summary>
    /// Nesting depth of SuppressUpdate calls. While it is above zero, Refresh only increments
    /// pendingUpdateCount.
    /// </summary>
    private int suppressCount;

    /// <summary>
    /// Number of Refresh calls skipped while suppressed. ResumeUpdate writes once for all of them
    /// and then zeroes it.
    /// </summary>
    private int pendingUpdateCount;

    /// <summary>
    /// Set after each edit. RenumberOperators rewrites the Index values only while it is true.
    /// </summary>
    private volatile bool isDirty;

    /// <summary>
    /// Set by IndexOfOperator and cleared by every SetDirty call.
    /// </summary>
    internal volatile bool indexDirty;

    /// <summary>
    /// Serializes Refresh, so two writes to the source stream never interleave.
    /// </summary>
    private object updateLock = new object();

    /// <summary>
    /// Guards RenumberOperators, whose dirty check is repeated inside the lock.
    /// </summary>
    private object renumberLock = new object();

    internal readonly IPageContent2 owner;

    internal IStreamObject source;

    private ContentOperatorParser parser = new ContentOperatorParser();

    /// <summary>
    /// Sessions on which OnStreamChanged is registered. Being a set, it holds each session once.
    /// </summary>
    private HashSet<IStreamSession> sessions = new HashSet<IStreamSession>();

    private DocumentContext document;

    private bool isFastTextExtractionMode;

    internal bool IsDirty()
    {
        return isDirty;
    }

    /// <summary>
    /// Clears indexDirty whichever value is written.
    /// </summary>
    internal void SetDirty(bool value)
    {
        isDirty = value;
        indexDirty = false;
    }

    internal bool ReadOnlyFlagSet()
    {
        return isReadOnly;
    }

    internal void SetReadOnlyFlag(bool value)
    {
        isReadOnly = value;
    }

    /// <summary>Gets if collection is read-only. //</summary>
    public override bool IsReadOnly => isReadOnly;

    /// <summary>
    /// Takes the DocumentContext from the source node through NodeBase3, so contentSource must be a
    /// NodeBase3 for the cast to succeed.
    /// </summary>
    internal OperatorCollection(IStreamObject contentSource, IPageContent2 contentOwner = null)
        : this(((NodeBase3)contentSource).__n0e9f92d0fb4668bfadf9d7d9(), contentSource)
    {
        owner = contentOwner;
    }

    internal IStreamObject GetSource()
    {
        return source;
    }

    internal ContentOperatorParser GetOperatorCache()
    {
        return parser;
    }

    /// <summary>
    /// When the source has a Wav entry, the stream behind it is used instead. Subscribing here lets
    /// a later change to that stream drop the parsed list.
    /// </summary>
    internal OperatorCollection(DocumentContext context, IStreamObject contentSource)
    {
        if (contentSource != null)
        {
            if (contentSource.HasWav())
            {
                contentSource = contentSource.GetWav().Value();
            }
            source = contentSource;
            Subscribe(contentSource);
        }
        document = context;
    }

    /// <summary>
    /// A fresh empty list is created first, so after this call operators is non-null even when
    /// there is no source or parsing fails.
    /// </summary>
    internal void LoadOperators()
    {
        operators = new List<Operator>();
        if (source == null)
        {
            return;
        }
        AnnotationRendererBase reader = new DefaultRenderSettings();
        reader.SetStreamMode(IsFastTextExtractionMode);
        try
        {
            // In read-only mode the reader fills a parser that the indexers read from, and the
            // operators list stays empty.
            if (isReadOnly)
            {
                reader.ReadContentOperatorsDetailed(source, source as DocumentContext, false, true);
                parser = reader.GetDocument();
                parser.SetContentSource(document);
                return;
            }
            List<IContentWriter2> list = reader.GetPageItems(source, source as DocumentContext);
            // Numbers start at 1 and advance only for non-null items. For items [a, null, b], hjkz
            // receives 1 for a and 2 for b.
            int num = 1;
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                IContentWriter2 item = list[i];
                if (item != null)
                {
                    Operator operator2 = Operator.hjkz(num++, item);
                    operators.Add(operator2);
                    operator2.hjkr = this;
                }
            }
        }
        catch (Exception)
        {
            // When the reader reports ready, the exception is swallowed and the operators parsed
            // so far stay in the list.
            if (!reader.IsReady())
            {
                throw;
            }
        }
    }

    internal bool HasLoadedOperators()
    {
        return operators != null;
    }

    internal List<Operator> GetOperatorList2()
    {
        if (operators == null)
        {
            LoadOperators();
        }
        return operators;
    }

    /// <summary>
    /// Replaces the list wholesale and writes it straight back, without touching the dirty flag or
    /// balanceState.
    /// </summary>
    internal void SetOperatorList(List<Operator> list)
    {
        operators = list;
        Refresh();
    }

    /// <summary>
    /// Pending raw bytes win over the list. Otherwise each non-null operator is prepared with
    /// hjku(document) and written in list order; null entries add nothing.
    /// </summary>
    private byte[] SerializeOperators()
    {
        if (serializedData != null)
        {
            return serializedData;
        }
        using MemoryStream memoryStream = new MemoryStream();
        using (IByteWriter writer = PdfObjectFactory.CreateStreamReader(memoryStream))
        {
            writer.__n2136ea299f38cf5140485b43(0L, SeekOrigin.End);
            List<Operator> list = GetOperatorList2();
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                Operator operator2 = list[i];
                if (operator2 != null)
                {
                    operator2.hjku(document);
                    operator2.__n906493eb79f749ec7d9b73d2().WriteTo(writer);
                }
            }
            writer.__nd7e435e8ab07035f6ae380b3();
        }
        return memoryStream.ToArray();
    }

    /// <summary>
    /// The bytes survive only until the next write, and later refreshes encode the operator list
    /// again. If updates are suppressed, Refresh just counts and the bytes wait for the deferred
    /// write.
    /// </summary>
    internal void SetSerializedData(byte[] data)
    {
        serializedData = data;
        Refresh();
    }

    /// <summary>
    /// A single stream takes priority over a part list. When the source has neither, nothing is
    /// applied.
    /// </summary>
    internal void ApplySource(IStreamObject contentSource)
    {
        if (contentSource.HasAbma())
        {
            ApplyContent(contentSource.GetAbma());
        }
        else if (contentSource.HasSdl())
        {
            ApplyContent(contentSource.GetSdl());
        }
    }

    /// <summary>
    /// Decodes the stream and stores the bytes through SetSerializedData, so the next write carries
    /// them instead of the operator list.
    /// </summary>
    internal void ApplyContent(PdfStream stream)
    {
        using (new MemoryStream())
        {
            SetSerializedData(SerializeContent(stream));
        }
    }

    /// <summary>
    /// The filter comes from the stream's own entry under the looked-up key; when that entry is
    /// absent, the kind-0 filter is used. All of the stream's dictionary entries are copied into
    /// the parameters passed to Transform.
    /// </summary>
    internal byte[] SerializeContent(PdfStream stream)
    {
        IStreamFilter2 filter = null;
        if (((INamedValueMap)stream).ContainsKey(MessageLookup.GetString(1580232699)))
        {
            filter = ResultFactory3.CreateFromDescriptor(((INamedValueMap)stream)[MessageLookup.GetString(1580232699)]);
        }
        else
        {
            filter = ResultFactory3.CreateByKind(0);
        }
        INamedValueMap parameters = new DictionaryNode((DocumentContext)stream);
        foreach (string key in stream.Keys())
        {
            parameters.SetChild(key, ((INamedValueMap)stream)[key]);
        }
        using MemoryStream memoryStream = new MemoryStream();
        filter.Transform(stream.Source().GetBuffer(), memoryStream, 0, parameters);
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Concatenates the decoded bytes of the parts in order. A part without a stream is skipped
    /// silently, whereas ApplyContentStrict throws.
    /// </summary>
    internal void ApplyContent(IMutableNodeList parts)
    {
        MemoryStream memoryStream = new MemoryStream();
        foreach (IStreamObject item in parts)
        {
            PdfStream stream = item.GetAbma();
            if (stream != null)
            {
                byte[] array = SerializeContent(stream);
                memoryStream.Write(array, 0, array.Length);
            }
        }
        SetSerializedData(memoryStream.ToArray());
    }

    /// <summary>
    /// Throws as soon as it meets a part without a stream, before SetSerializedData runs, so the
    /// collection and its pending bytes are left unchanged.
    /// </summary>
    internal void ApplyContentStrict(IMutableNodeList parts)
    {
        MemoryStream memoryStream = new MemoryStream();
        foreach (IStreamObject item in parts)
        {
            PdfStream stream = item.GetAbma();
            if (stream == null)
            {
                throw new ArgumentException(MessageLookup.GetString(1580952183));
            }
            byte[] array = SerializeContent(stream);
            memoryStream.Write(array, 0, array.Length);
        }
        SetSerializedData(memoryStream.ToArray());
    }

    internal override void Refresh()
    {
        // Suppressed refreshes are only counted. The caller's list edit has already happened, and
        // the write waits for ResumeUpdate.
        if (suppressCount > 0)
        {
            pendingUpdateCount++;
            return;
        }
        lock (updateLock)
        {
            // With no source this returns before the try, so serializedData is not cleared and no
            // handlers are re-registered.
            if (source == null)
            {
                return;
            }
            try
            {
                // Handlers are unregistered before the stream is rewritten, and the finally block
                // registers them again through Subscribe.
                NotifySubscribers();
                IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
                ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.FlateDecode);
                DocumentContext context = source as DocumentContext;
                INamedValueMap parameters = new DictionaryNode(context);
                IMutableNodeList parts = source.GetSdl();
                // Only when there are no parts are the single stream's dictionary entries copied
                // into the encoding parameters; with parts, the parameters stay empty.
                if (parts == null || parts.GetCount() == 0)
                {
                    PdfStream stream = source.GetAbma();
                    foreach (string item in stream.Keys())
                    {
                        parameters.SetChild(item, ((INamedValueMap)stream)[item]);
                    }
                }
                PdfStream content = null;
                if (source.HasSdl())
                {
                    // Each pass removes parts[0]. When it has a channel, flem runs once, and the
                    // extra cleanup runs only if it reports 1 or less.
                    for (int num = parts.GetCount(); num > 0; num--)
                    {
                        IChannelState channel = parts[0].GetWav();
                        parts.RemoveAt(0);
                        if (channel != null)
                        {
                            SecuredPdfDocument secured = (SecuredPdfDocument)context.GetResolvedSettings()[MessageLookup.GetString(1581146909)];
                            if (secured.GetAttachments().flem(channel.__n36ed031f86baed71a7a0b0b7()) <= 1)
                            {
                                channel.__nbf4de1c10f1baece75e16c6f().__n1baf642a5d1548acdc6a6f73(channel);
                                secured.GetAttachments().fleq(channel.__n36ed031f86baed71a7a0b0b7());
                            }
                        }
                    }
                    // content is still null here, so a new LayeredContent is always created. It is
                    // wrapped in a dictionary object and appended, leaving the emptied part list
                    // with exactly this one entry.
                    if (content == null)
                    {
                        content = new LayeredContent(context);
                        IChannelState channel2 = PdfObjectFactory.CreateDictionaryWithParent(context, context.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)content);
                        parts.Add((IStreamObject)channel2);
                    }
                }
                else
                {
                    content = source.GetAbma();
                }
                // The serialized bytes are encoded by the Flate codec with the same parameters and
                // then written through the Flate filter into the target stream.
                byte[] array = codec.__n05e90b80aeaa85553735c909(SerializeOperators(), parameters);
                content.Source().Write(filter, parameters, new MemoryStream(array));
            }
            finally
            {
                // Runs even when writing fails. Pending raw bytes are dropped, so the next Refresh
                // encodes the operator list again.
                Subscribe(source);
                serializedData = null;
            }
        }
    }

    /// <summary>
    /// The operator goes to list slot hjkv() - 1. List.Insert throws ArgumentOutOfRangeException
    /// when that slot is past the end.
    /// </summary>
    private void InsertOperators(Operator op)
    {
        GetOperatorList2().Insert(op.hjkv() - 1, op);
        op.hjkr = this;
        Refresh();
    }

    private void InsertOperators(IList<Operator> ops)
    {
        int count = ops.Count;
        if (count == 1)
        {
            Operator operator2 = ops[0];
            GetOperatorList2().Insert(operator2.hjkv() - 1, operator2);
            operator2.hjkr = this;
        }
        else if (count > 1)
        {
            // Operators are inserted in ascending position order, so each earlier insert is
            // already in place. Inserting x at 2 and y at 3 into [a,b,c] gives [a,x,b,c] and then
            // [a,x,y,b,c]. SortedList.Add throws on two operators with the same position.
            SortedList<int, Operator> sortedList = new SortedList<int, Operator>();
            foreach (Operator item in ops)
            {
                sortedList.Add(item.hjkv(), item);
            }
            List<Operator> list = GetOperatorList2();
            for (int i = 0; i < sortedList.Count; i++)
            {
                Operator operator3 = sortedList[sortedList.Keys[i]];
                list.Insert(operator3.hjkv() - 1, operator3);
                operator3.hjkr = this;
            }
        }
        Refresh();
    }

    private void RemoveOperators(Operator op)
    {
        GetOperatorList2().RemoveAt(op.hjkv() - 1);
        op.hjkr = null;
        Refresh();
    }

    /// <summary>
    /// Removal is by position, not by identity. An empty list removes nothing but still refreshes.
    /// </summary>
    private void RemoveOperators(IList<Operator> ops)
    {
        int count = ops.Count;
        if (count == 1)
        {
            Operator operator2 = ops[0];
            GetOperatorList2().RemoveAt(operator2.hjkv() - 1);
            operator2.hjkr = null;
        }
        else if (count > 1)
        {
            SortedList<int, Operator> sortedList = new SortedList<int, Operator>();
            foreach (Operator item in ops)
            {
                // Duplicate positions are ignored, so one slot is never removed twice.
                if (!sortedList.ContainsKey(item.hjkv()))
                {
                    sortedList.Add(item.hjkv(), item);
                }
            }
            List<Operator> list = GetOperatorList2();
            // Positions are removed from highest to lowest so earlier removals do not shift later
            // ones. Removing 2 and 4 from [a,b,c,d,e] takes d first, giving [a,b,c,e], then b,
            // giving [a,c,e].
            for (int num = sortedList.Count - 1; num > -1; num--)
            {
                Operator operator3 = sortedList[sortedList.Keys[num]];
                list.RemoveAt(operator3.hjkv() - 1);
                operator3.hjkr = null;
            }
        }
        Refresh();
    }

    /// <summary>
    /// A null operator, or one whose position is outside 1..Count, is ignored without error, yet
    /// Refresh still runs.
    /// </summary>
    private void ReplaceOperators(Operator op)
    {
        int count = GetOperatorList2().Count;
        List<Operator> list = GetOperatorList2();
        if (op != null && op.hjkv() > 0 && op.hjkv() <= count)
        {
            list[op.hjkv() - 1] = op;
            op.hjkr = this;
        }
        Refresh();
    }

    private void ReplaceOperators(IEnumerable<Operator> ops)
    {
        int count = GetOperatorList2().Count;
        List<Operator> list = GetOperatorList2();
        foreach (Operator item in ops)
        {
            if (item != null && item.hjkv() > 0 && item.hjkv() <= count)
            {
                list[item.hjkv() - 1] = item;
                item.hjkr = this;
            }
        }
        Refresh();
    }

    /// <summary>
    /// A null operator is skipped, but the stream is rewritten anyway.
    /// </summary>
    private void AppendOperators(Operator op)
    {
        List<Operator> list = GetOperatorList2();
        if (op != null)
        {
            list.Add(op);
            op.hjkr = this;
        }
        Refresh();
    }

    private void AppendOperators(IEnumerable<Operator> ops)
    {
        List<Operator> list = GetOperatorList2();
        foreach (Operator item in ops)
        {
            if (item != null)
            {
                list.Add(item);
                item.hjkr = this;
            }
        }
        Refresh();
    }

    /// <summary>
    /// The helpers have already refreshed the stream. Afterwards the indexes are marked for
    /// renumbering and the balance cache is reset to unknown.
    /// </summary>
    private void ApplyChange(IList<Operator> ops, ChangeKind kind)
    {
        switch (kind)
        {
            case ChangeKind.Add:
                AppendOperators(ops);
                break;
            case ChangeKind.Remove:
                RemoveOperators(ops);
                break;
            case ChangeKind.Insert:
                InsertOperators(ops);
                break;
            case ChangeKind.Replace:
                ReplaceOperators(ops);
                break;
        }
        SetDirty(true);
        balanceState = 0;
    }

    private void ApplyChange(Operator op, ChangeKind kind)
    {
        switch (kind)
        {
            case ChangeKind.Add:
                AppendOperators(op);
                break;
            case ChangeKind.Remove:
                RemoveOperators(op);
                break;
            case ChangeKind.Insert:
                InsertOperators(op);
                break;
            case ChangeKind.Replace:
                ReplaceOperators(op);
                break;
        }
        SetDirty(true);
        balanceState = 0;
    }

    private void ApplyChange(IEnumerable<Operator> ops)
    {
        AppendOperators(ops);
        SetDirty(true);
        balanceState = 0;
    }

    /// <summary>
    /// The flag is checked again inside the lock, so a second waiting caller returns without
    /// redoing the work. Indexes are rewritten 1..n in list order, so a list [x, y] gets x.Index =
    /// 1 and y.Index = 2.
    /// </summary>
    internal void RenumberOperators()
    {
        if (!IsDirty())
        {
            return;
        }
        lock (renumberLock)
        {
            if (!IsDirty())
            {
                return;
            }
            int num = GetOperatorList2().Count;
            List<Operator> list = GetOperatorList2();
            for (int i = 0; i < num; i++)
            {
                list[i].Index = i + 1;
            }
            SetDirty(false);
        }
    }

    /// <summary>
    /// Compares by == from the end, so the last occurrence wins. The result is one-based, or -1
    /// when the operator is not found.
    /// </summary>
    internal int IndexOfOperator(Operator op)
    {
        indexDirty = true;
        List<Operator> list = GetOperatorList2();
        for (int num = list.Count - 1; num >= 0; num--)
        {
            if (list[num] == op)
            {
                return num + 1;
            }
        }
        return -1;
    }

    /// <summary>Gets number of objects in collection. //</summary>
    public override int Count
    {
        get
        {
            // In read-only mode the count comes from the parser's offsets. While that count is
            // zero, LoadOperators runs again on every read.
            if (isReadOnly)
            {
                if (parser.GetOffsets().Count == 0)
                {
                    LoadOperators();
                }
                return parser.GetOffsets().Count;
            }
            return GetOperatorList2().Count;
        }
    }

    /// <summary> Gets and sets the value indicating whether <see cref="P:DraneZo.OperatorCollection.IsFastTextExtractionMode" /> should be turned on.<br />
    /// If the parameter is set to <c>true</c>, <see cref="T:DraneZo.OperatorCollection" /> can't be modified and text extraction is much faster!</summary>
    public override bool IsFastTextExtractionMode => isFastTextExtractionMode;

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetFastTextExtractionMode(bool value)
    {
        isFastTextExtractionMode = value;
    }

    /// <summary>
    /// Unregisters OnStreamChanged from each session but keeps the sessions in the set.
    /// SubscribeStream copes with entries that are already present.
    /// </summary>
    internal void NotifySubscribers()
    {
        foreach (IStreamSession item in sessions)
        {
            item.Unregister(new Callback(OnStreamChanged));
        }
    }

    /// <summary>
    /// For a part list each part is subscribed. Otherwise the source stream itself is subscribed.
    /// </summary>
    private void Subscribe(IStreamObject contentSource)
    {
        if (contentSource.HasSdl())
        {
            {
                foreach (IStreamObject item in contentSource.GetSdl())
                {
                    SubscribeStream(item);
                }
                return;
            }
        }
        SubscribeStream(contentSource);
    }

    /// <summary>
    /// A session already in the set is unregistered first, so the handler ends up registered on it
    /// once. A source without a stream is skipped.
    /// </summary>
    private void SubscribeStream(IStreamObject contentSource)
    {
        if (contentSource.GetAbma() != null)
        {
            IStreamSession session = contentSource.GetAbma().Source();
            if (sessions.Contains(session))
            {
                session.Unregister(new Callback(OnStreamChanged));
                sessions.Remove(session);
            }
            session.Register(new Callback(OnStreamChanged));
            sessions.Add(session);
        }
    }

    private void OnStreamChanged()
    {
        // Drops the parsed list, so the next access reparses the changed stream.
        operators = null;
    }

    /// <summary>Copies the entire collection to a compatible one-dimensional <see cref="T:System.Array" />,<br /> starting at the specified index of the target array.</summary>
    /// <param name="array">The one-dimensional <see cref="T:System.Array" /> that is the destination of the elements copied from collection.<br /> The <see cref="T:System.Array" /> must have zero-based indexing.</param>
    /// <param name="index">The zero-based index in array at which copying begins.</param>
    public override void CopyTo(Operator[] array, int index)
    {
        // Goes through the enumerator and the one-based indexer. The target array's length is not
        // checked before writing.
        foreach (Operator item in this)
        {
            array.SetValue(item, index++);
        }
    }

    /// <summary>Returns enumerator, which iterates elements of the collection.</summary>
    /// <returns>Enumerator.</returns>
    public override IEnumerator<Operator> GetEnumerator()
    {
        return new OperatorEnumerator(this);
    }

    /// <summary>Executes operators visitor.</summary>
    /// <param name="visitor">Visitor to be executed.</param>
    public void Accept(IOperatorSelector visitor)
    {
        foreach (Operator item in this)
        {
            item.Accept(visitor);
        }
    }

    private void SetOperator(int index, Operator op)
    {
        // Valid indexes are 1..Count. The slot is overwritten and the stream refreshed before the
        // collection is marked dirty.
        if (index < 1 || index > Count)
        {
            throw new ArgumentException(MessageLookup.GetString(1580952087));
        }
        GetOperatorList2()[index - 1] = op;
        op.hjkr = this;
        Refresh();
        SetDirty(true);
        balanceState = 0;
    }

    private Operator GetOperator(int index)
    {
        if (index < 1 || index > Count)
        {
            throw new ArgumentException(MessageLookup.GetString(1580952087));
        }
        if (isReadOnly)
        {
            // The parser is addressed from zero, so index 1 reads its entry 0.
            return parser.ReadOperator(index - 1);
        }
        return GetOperatorList2()[index - 1];
    }

    /// <summary>Adds operator at the end of the collection</summary>
    /// <param name="op">Operator to add.</param>
    public override void Add(Operator op)
    {
        // The new operator is numbered as the next position after the current end.
        op.Index = Count + 1;
        ApplyChange(op, ChangeKind.Add);
    }

    /// <summary>Deletes operator from collection by index.</summary>
    /// <param name="index">Index of the operator to be deleted.</param>
    public void Delete(int index)
    {
        if (index < 1 || index > Count)
        {
            throw new ArgumentException(MessageLookup.GetString(1580952087));
        }
        ApplyChange(this[index], ChangeKind.Remove);
    }

    internal override void RemoveAt2(int index)
    {
        if (index < 1 || index > Count)
        {
            throw new ArgumentException(MessageLookup.GetString(1580952087));
        }
        // Same range check as Delete, but reads through GetOperatorAt rather than the indexer.
        ApplyChange(GetOperatorAt(index), ChangeKind.Remove);
    }

    /// <summary>Inserts the specified operator at the specified position in the list.</summary>
    /// <param name="index">Index in collection.</param>
    /// <param name="op">Operator to insert.</param>
    public override void Insert(int index, Operator op)
    {
        // Count + 1 is accepted, which makes the insert an append.
        if (index < 1 || index > Count + 1)
        {
            throw new ArgumentException(MessageLookup.GetString(1580952311));
        }
        op.Index = index;
        ApplyChange(op, ChangeKind.Insert);
    }

    /// <summary>Replaces all the operators from the list.</summary>
    /// <param name="operators">Operators that will be replaced the old ones.</param>
    public void Replace(IList<Operator> operators)
    {
        int count = Count;
        int count2 = operators.Count;
        // Every operator is validated before anything changes, so a single null or out-of-range
        // position leaves the collection untouched.
        for (int i = 0; i < count2; i++)
        {
            Operator operator2 = operators[i];
            if (operator2 == null)
            {
                throw new ArgumentException(MessageLookup.GetString(1580954961));
            }
            if (operator2.hjkv() < 1 || operator2.hjkv() > count)
            {
                throw new ArgumentException(MessageLookup.GetString(1580952087));
            }
        }
        ApplyChange(operators, ChangeKind.Replace);
    }

    /// <summary>Add operators to the end of the collection.</summary>
    /// <param name="ops">Operators to add.</param>
    public void Add(Operator[] ops)
    {
        // With 3 operators present, the new ones are numbered 4, 5 and so on in array order.
        int num = Count + 1;
        Operator[] array = ops;
        foreach (Operator operator2 in array)
        {
            operator2.Index = num++;
        }
        ApplyChange(ops, ChangeKind.Add);
    }

    /// <summary>Insert operators into the specified position in the list.</summary>
    /// <param name="at">Position in the collection to insert to.</param>
    /// <param name="ops">Operators to insert.</param>
    public void Insert(int at, Operator[] ops)
    {
        int num = at;
        Operator[] array = ops;
        foreach (Operator operator2 in array)
        {
            // Operators are numbered at, at + 1 and onward, and InsertOperators puts each one at
            // its number.
            operator2.Index = num++;
        }
        ApplyChange(ops, ChangeKind.Insert);
    }

    /// <summary>Gets or sets the operator by specified index.</summary>
    /// <param name="index"> Index in collection.</param>
    public override Operator this[int index]
    {
        get
        {
            return GetOperator(index);
        }
        set
        {
            SetOperator(index, value);
        }
    }

    internal override Operator GetOperatorAt(int index)
    {
        if (index < 1 || index > Count)
        {
            // Throws IndexOutOfRangeException, whereas the public indexer throws ArgumentException
            // for the same range.
            throw new IndexOutOfRangeException(MessageLookup.GetString(1580954913));
        }
        if (isReadOnly)
        {
            return parser.ReadOperator(index - 1);
        }
        return GetOperatorList2()[index - 1];
    }

    /// <summary>Deletes list of operators from collection.</summary>
    /// <param name="ops">Operator to be deleted.</param>
    public void Delete(Operator[] ops)
    {
        // Each operator is removed at its hjkv() position, so those positions must match where the
        // operators currently sit.
        ApplyChange(ops, ChangeKind.Remove);
    }

    /// <summary>Deletes list of operators from collection.</summary>
    /// <param name="list">Operator to be deleted.</param>
    public void Delete(IList<Operator> list)
    {
        ApplyChange(list, ChangeKind.Remove);
    }

    /// <summary>Inserts list of operators into the specified position in the list.</summary>
    /// <param name="at">Position in the collection to insert to.</param>
    /// <param name="ops">Operators to insert.</param>
    public void Insert(int at, IList<Operator> ops)
    {
        // balanceState is captured first because ApplyChange resets it to 0. It is restored to 1
        // only for a front insert into a collection already known to be balanced.
        int num = balanceState;
        int num2 = at;
        foreach (Operator item in ops)
        {
            item.Index = num2++;
        }
        ApplyChange(ops, ChangeKind.Insert);
        if (at == 1 && num == 1 && IsBalanced(ops))
        {
            balanceState = 1;
        }
    }

    /// <summary>Clears the collection.</summary>
    public override void Clear()
    {
        // Writes the empty list back to the stream and marks the graphics state as balanced.
        SetOperatorList(new List<Operator>());
        balanceState = 1;
    }

    /// <summary> Converts the collection into string. </summary>
    /// <returns>&gt;String representation of the collection.</returns>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (Operator item in this)
        {
            CommonHelpers.AppendFormattedValue(stringBuilder, item.ToString());
        }
        return stringBuilder.ToString();
    }

    private void AddRange(IEnumerable<Operator> ops)
    {
        // Mirrors Insert(int, IList): the saved balance state is restored when the appended
        // operators pass IsBalanced.
        int num = balanceState;
        int num2 = Count + 1;
        foreach (Operator item in ops)
        {
            item.Index = num2++;
        }
        ApplyChange(ops);
        if (num == 1 && IsBalanced(ops))
        {
            balanceState = 1;
        }
    }

    /// <summary>Adds list of operators to the end of the collection.</summary>
    /// <param name="ops">Operators to add.</param>
    public void Add(ICollection<Operator> ops)
    {
        AddRange(ops);
    }

    /// <summary>
    /// Every operator other than GRestore must sit inside an open GSave. [GSave, cm, GRestore]
    /// returns true, while [cm] and [GSave, GRestore, cm] return false; an empty sequence returns
    /// true.
    /// </summary>
    private bool IsBalanced(IEnumerable<Operator> ops)
    {
        int num = 0;
        foreach (Operator item in ops)
        {
            if (item is GSave)
            {
                num++;
            }
            if (item is GRestore)
            {
                num--;
                continue;
            }
            if (num == 0)
            {
                return false;
            }
        }
        return true;
    }

    internal bool IsBalancedGraphicsState()
    {
        if (balanceState == 0)
        {
            // Computed over the whole list only when the cache is unknown.
            balanceState = (IsBalanced(GetOperatorList2()) ? 1 : (-1));
        }
        return balanceState == 1;
    }

    internal bool HasSuppressedUpdates()
    {
        return suppressCount > 0;
    }

    /// <summary>Stops the collection from updating<br />until method ResumeUpdate() is not called.</summary>
    public override void SuppressUpdate()
    {
        suppressCount++;
    }

    /// <summary>Resumes the collection update.</summary>
    /// <param name="updateAll">Specifies the need in updating of all operators.</param>
    public void ResumeUpdate(bool updateAll)
    {
        // Each operator's hjkw runs before the counter is decremented, whether or not updates are
        // still suppressed.
        if (updateAll)
        {
            foreach (Operator item in this)
            {
                item.hjkw();
            }
        }
        ResumeUpdate();
    }

    /// <summary>Resumes the collection update.</summary>
    public override void ResumeUpdate()
    {
        if (suppressCount > 0)
        {
            suppressCount--;
        }
        // However many refreshes were skipped, only one write happens. In read-only mode the
        // pending count is kept and nothing is written.
        if (suppressCount == 0 && !isReadOnly && pendingUpdateCount > 0)
        {
            Refresh();
            pendingUpdateCount = 0;
        }
    }

    /// <summary>Cancels all updates performed with the operators collection since SuppressUpdate() method had been called.</summary>
    public override void CancelUpdate()
    {
        // Unlike ResumeUpdate, it does not stop at zero and leaves pendingUpdateCount as it is.
        suppressCount--;
    }

    internal override List<Operator> GetOperatorList()
    {
        return GetOperatorList2();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override DocumentContext GetContentOwner()
    {
        return document;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool HasPendingUpdate()
    {
        // Once the list is loaded, this answers whether it is empty. Otherwise it probes the raw
        // stream and returns true when the first token does not parse or any exception occurs.
        if (HasLoadedOperators())
        {
            return Count == 0;
        }
        try
        {
            AnnotationRendererBase reader = new DefaultRenderSettings();
            reader.SetStreamMode(IsFastTextExtractionMode);
            Stream stream = reader.OpenStream(source, out var _);
            stream.Seek(0L, SeekOrigin.Begin);
            using IStreamReader2 streamReader = PdfObjectFactory.OpenDocumentStreamLazy(stream);
            return !reader.ParseToken(isReadOnly, new List<PdfValue>(), new List<IContentWriter2>(), streamReader, 0L);
        }
        catch
        {
            return true;
        }
    }

    /// <summary>
    /// Reparses from the source only when a list already exists. When operators is null, loading is
    /// left to the next GetOperatorList2 call.
    /// </summary>
    internal void EnsureLoaded()
    {
        if (operators != null)
        {
            LoadOperators();
        }
    }

    internal void ClearOperators()
    {
        if (operators != null)
        {
            // The list object is emptied before being released, so any reference obtained earlier
            // from GetOperatorList2 also sees it empty.
            operators.Clear();
            operators = null;
        }
    }

    /// <summary>Removes the first occurrence of specified operator.</summary>
    /// <param name="op">Operator to be removed.</param>
    /// <returns>Whether operator was removed.</returns>
    public override bool Remove(Operator op)
    {
        if (Contains(op))
        {
            // Removal goes by op.hjkv(), so that position must point at this operator. Delete
            // throws when it is outside 1..Count.
            Delete(op.hjkv());
            op.hjkr = null;
            return true;
        }
        return false;
    }

    /// <summary>Determines whether the specified operator is the part of the collection.</summary>
    /// <param name="op">Operator to be checked.</param>
    /// <returns>Whether operator is contained in the collection.</returns>
    public override bool Contains(Operator op)
    {
        return GetOperatorList2().Contains(op);
    }

    private void Dispose(bool disposing)
    {
        // Stops listening to the stream sessions and releases the parsed list.
        if (disposing)
        {
            NotifySubscribers();
            ClearOperators();
        }
    }

    /// <summary>Dispose the opertators collection.</summary>
    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
