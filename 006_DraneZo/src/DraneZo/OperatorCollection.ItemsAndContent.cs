/*
 * Keeps a content stream's operators as a 1-based list, parsed lazily from a single stream or an
 * array of streams, and writes every change back as one Flate-compressed stream. Public Add,
 * Insert, Delete and Replace calls set each operator's Index and then go through PerformOperation.
 * That changes the list, calls Update to reserialize, marks the indices dirty and resets the
 * cached save/restore balance state. SuppressUpdate and ResumeUpdate defer Update: while
 * suppressed, calls are only counted, and one Update runs when the last level resumes. The writers
 * of the source streams call InvalidateOperators so the parsed list is dropped and reparsed. In
 * read-only mode, items are read by offset through the parser instead of from a built list.
 */
namespace DraneZo
{
    using DraneZo.Operators;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Provides array of operators.
    /// </summary>
    public partial class OperatorCollection : BaseOperatorCollection, IDisposable
    {
        #region Fields

        /// <summary>
        /// When true, Count, Get and GetAt read operators from modifyCollection by position and
        /// never fill the operators list.
        /// </summary>
        bool isReadOnly;
        List<Operator> operators;
        /// <summary>
        /// Raw content bytes that Update writes instead of serializing the operator list; set by
        /// SetCachedBytes.
        /// </summary>
        byte[] contents;
        /// <summary>
        /// Nesting depth of SuppressUpdate; while above zero Update only increments updateCount and
        /// returns.
        /// </summary>
        int suppressUpdate;
        /// <summary>
        /// Number of Update calls skipped while suppressed; ResumeUpdate runs one real Update when
        /// this is above zero and the depth is back to zero.
        /// </summary>
        int updateCount;
        /// <summary>
        /// Cached result for IsBalanced: 0 means not yet computed, 1 means the check passed, -1
        /// means it failed; every PerformOperation resets it to 0.
        /// </summary>
        int isSavePaired;
        /// <summary>
        /// Dirty flag behind IsDirty/SetDirty; RefreshIndices reads it once outside and once inside
        /// its lock.
        /// </summary>
        private volatile bool _observableUpdate = false;
        /// <summary>
        /// Set by FindPosition and cleared by every SetDirty call.
        /// </summary>
        internal volatile bool needsReindex = false;
        internal readonly ContentContext2 owner;
        /// <summary>
        /// Content stream or array of content streams that Update writes to; null makes
        /// LoadOperators yield an empty list and Update do nothing.
        /// </summary>
        internal PdfObject source;
        /// <summary>
        /// Container passed to each operator before its operands are written, and returned by
        /// GetResources.
        /// </summary>
        private INodeContainer pageBase;

        #endregion

        #region Service fields

        /// <summary>
        /// Passed to the parser; in this mode LoadOperators swallows parse exceptions instead of
        /// rethrowing.
        /// </summary>
        private bool isFastTextExtractionMode;

        #endregion

        #region Ctors

        /// <summary>
        /// Chains to the other constructor with a clone of the object as the resources container
        /// and the object itself as the source, then records the owner.
        /// </summary>
        internal OperatorCollection(PdfObject dictionary, ContentContext2 owner = null)
            : this(((PdfArrayElement)dictionary).Clone(), dictionary)
        {
            this.owner = owner;
        }

        internal OperatorCollection(INodeContainer page, PdfObject dictionary)
        {
            if (dictionary != null)
            {
                // A reference is replaced by its flow node's parent before being stored as the
                // source.
                if (dictionary.IsReference())
                    dictionary = dictionary.GetFlowNode().GetParent();
                this.source = dictionary;
                // Registers InvalidateOperators on the writer of each source stream.
                AddResourcesSubscriber(dictionary);
            }
            this.pageBase = page;
        }

        #endregion

        #region Observable Internal

        /// <summary>
        /// Held by Update for the whole write-back so two updates never write the source at once.
        /// </summary>
        private object observableLock = new object();
        /// <summary>
        /// Parser state used in read-only mode; LoadOperators replaces it, and until then it has no
        /// offsets, so Count triggers a load.
        /// </summary>
        private OperatorParser modifyCollection = new OperatorParser();
        /// <summary>
        /// Writers on which InvalidateOperators was registered with WriteHeader; the set keeps each
        /// writer registered once.
        /// </summary>
        private HashSet<IPackageWriter> observableSubscriptions = new HashSet<IPackageWriter>();

        /// <summary>
        /// Returns true when the indices of the operators have to be refreshed.
        /// </summary>
        /// <returns></returns>
        internal bool IsDirty()
        {
            return _observableUpdate;
        }

        /// <summary>
        /// Marks the indices of the operators as stale (true) or actual (false).
        /// </summary>
        /// <param name="value"></param>
        internal void SetDirty(bool value)
        {
            _observableUpdate = value;
            // needsReindex is cleared whether the collection is marked dirty or clean.
            needsReindex = false;
        }

        /// <summary>
        /// Returns ReadOnly value.
        /// </summary>
        /// <returns></returns>
        internal bool GetReadOnly()
        {
            return this.isReadOnly;
        }

        /// <summary>
        /// Sets ReadOnly value.
        /// </summary>
        /// <param name="value"></param>
        internal void SetReadOnly(bool value)
        {
            this.isReadOnly = value;
        }

        public override bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
        }

        /// <summary>
        /// Returns container for current OperatorCollection.
        /// </summary>
        /// <returns></returns>
        internal PdfObject GetSource()
        {
            return this.source;
        }

        /// <summary>
        /// Returns the parser used in read-only mode.
        /// </summary>
        /// <returns></returns>
        internal OperatorParser GetStore()
        {
            return this.modifyCollection;
        }

        /// <summary>
        /// The method is lazy reading and parsing Operators from Dictionary
        /// </summary>
        internal void LoadOperators()
        {
            // The list is replaced first, so a null source or a swallowed parse failure leaves an
            // empty or partly filled list rather than null.
            operators = new List<Operator>();

            if (source == null) return;

            ContentProcessor dictionaryOperatorSelector = new ContentParser();
            dictionaryOperatorSelector.SetMode(this.IsFastTextExtractionMode);

          try
          {
            // Read-only path keeps only the parser, whose offsets give Count and whose
            // ReadOperator returns items on demand.
            if (isReadOnly)
            {
                dictionaryOperatorSelector.GetOperators(source, source as INodeContainer, false, true);
                this.modifyCollection = dictionaryOperatorSelector.GetModifyCollection();
                this.modifyCollection.SetDocument(pageBase);
            }
            else
            {
                var opers = dictionaryOperatorSelector.GetOperators(source, source as INodeContainer);
                // Ids start at 1 and advance only for non-null entries, so they match list
                // positions; parsed entries a, null, b become ids 1 and 2.
                int id = 1;

                for (int i = 0, l = opers.Count; i < l; i++)
                {
                    var oper = opers[i];
                    if (oper == null) continue; // skip NullOperator 
                    Operator op = Operator.Create(id++, oper);
                    operators.Add(op);

                    // Removal paths set this back to null; insert, add and replace paths set it to
                    // this collection.
                    op.collection = this;
                }
            }
          }
          catch (Exception) // in case of any Exception, due to corrupted Content Stream
          {
            // Corrupted content is tolerated only in fast text extraction mode; otherwise the
            // exception propagates.
            if (!dictionaryOperatorSelector.IsFastTextExtractionMode())
              throw;
          }
        }

        /// <summary>
        /// Returns true when operators initialised.
        /// </summary>
        /// <returns></returns>
        internal bool HasOperators()
        {
            return operators != null;
        }

        /// <summary>
        /// Returns list of operators.
        /// </summary>
        /// <returns></returns>
        internal List<Operator> GetOperators()
        {
            // Also reparses after InvalidateOperators or ClearOperators set the list to null.
            if (operators == null)
                LoadOperators();
            return operators;
        }

        /// <summary>
        /// Used for setting list of operators.
        /// </summary>
        /// <param name="list"></param>
        internal void SetOperators(List<Operator> list)
        {
            operators = list;
            // Update writes the new list straight to the source unless updates are suppressed.
            this.Update();
        }

        private byte[] GetOperatorsByteBySelector()
        {
            // Bytes cached by SetCachedBytes take priority over the operator list.
            if (contents != null)
                return contents;

            var ms = new System.IO.MemoryStream();
            using (IBinaryStream os = PdfObjectFactory.CreateBinaryStream(ms))
            {
                os.Seek(0, SeekOrigin.End);
                foreach (var op in this.GetOperators())
                {
                  if (op != null)
                  {
                    // Each operator is synchronized with the resources container before its
                    // operands are written in list order.
                    op.UpdateDictOperandsExec(this.pageBase);
                    op.GetOperands().WriteTo(os);
                  }
                }
                os.Flush();
            }

            // MemoryStream.ToArray still returns the data after the stream has been closed.
            return ms.ToArray();
        }

        internal void SetCachedBytes(byte[] b)
        {
            // Sets the byte cache so GetOperatorsByteBySelector writes these bytes instead of
            // serializing the operator list. It is cleared once written so later updates serialize
            // the list again.
            contents = b;
            // If source is null or updates are suppressed, Update returns before the finally
            // block, so the bytes stay cached until a later Update writes them.
            this.Update();
        }

        /// <summary>
        /// Set content from stream or array of streams
        /// </summary>
        /// <param name="streams"></param>
        internal void SetSource(PdfObject streams)
        {
            // An object that is neither a stream nor an array leaves the content unchanged.
            if (streams.IsStream()) // single stream
            {
                this.SetContent(streams.AsStream());
                return;
            }
            if (streams.IsArray()) // array of streams
            {
                this.SetContents(streams.AsArray());
            }
        }

        /// <summary>
        /// Returns a stream's decoded data: the codec comes from the stream's entry named by
        /// StringTable5.Lookup(-845037200) when present, otherwise no filter is applied.
        /// </summary>
        internal byte[] SerializeContent(Appearance stream)
        {
            ICodec2 data = null;
            if (((INamedNodeCollection)stream).Contains(StringTable5.Lookup(-845037200)))
            {
                data = ArrayFactory.CreateCodec(((INamedNodeCollection)stream)[StringTable5.Lookup(-845037200)]);
            }
            else
            {
              data = ArrayFactory.CreateCodec(FilterKind.None); // without filter
            }

            // Build streams parameters.
            INamedNodeCollection param = new PdfDictionary((INodeContainer)stream);
            foreach (string key in stream.Keys())
            {
                param.Add(key, ((INamedNodeCollection)stream)[key]);
            }

            // Get raw operators data
            var ms2 = new System.IO.MemoryStream();
            // Decodes the stream's raw data into ms2.
            data.Transcode(stream.GetWriter().OpenDataStream(), ms2, 0, new object[] { param });
            return ms2.ToArray();
        }

        /// <summary>
        /// Resets contents using single containerDictionary
        /// </summary>
        /// <param name="stream"></param>
        internal void SetContent(Appearance stream)
        {
            // Decoded bytes replace the content, so the operators are not reparsed here.
            SetCachedBytes(SerializeContent(stream));
        }

        /// <summary>
        /// Resets contents using multiple containerDictionary (on copied ConstraintOperator/ConstraintContainer)
        /// </summary>
        /// <param name="streamsList"></param>
        internal void SetContents(IItemList3 streamsList)
        {
            // Decoded bytes of the streams are appended in array order with nothing between them;
            // a 2-byte and a 3-byte stream give a 5-byte cache, and non-stream items are skipped.
            Appearance stream = null;
            var ms = new System.IO.MemoryStream();

            foreach (PdfObject item in streamsList)
            {
                stream = item.AsStream();
                if (stream == null)
                    continue;
                var data = this.SerializeContent(stream);
                ms.Write(data, 0, data.Length);
            }
            SetCachedBytes(ms.ToArray());
        }


        /// <summary>
        /// Resets contents using multiple containerDictionary (on copied Stream Blocks)
        /// </summary>
        /// <param name="streamsList"></param>
        internal void SetContentsStrict(IItemList3 streamsList)
        {
            // Unlike SetContents, the first non-stream item throws before anything is cached, and
            // data already decoded from earlier streams is discarded.
            Appearance stream = null;
            var ms = new System.IO.MemoryStream();

            foreach (PdfObject item in streamsList)
            {
                stream = item.AsStream();
                if (stream == null)
                    throw new ArgumentException(StringTable5.Lookup(-844452778));
                var data = this.SerializeContent(stream);
                ms.Write(data, 0, data.Length);
            }
            SetCachedBytes(ms.ToArray());
        }

        internal override void Update()
        {
            // Suppressed calls are counted so ResumeUpdate can run a single write for all of them.
            if (this.suppressUpdate > 0)
            {
                this.updateCount++;
                return;
            }

            lock (observableLock)
            {
                if (source == null)
                    return;

                try
                {
                    // Calls WriteEntry with InvalidateOperators on each subscribed writer, the
                    // same call SelectSubscription makes before re-registering; the finally block
                    // registers again.
                    this.DetachListeners();

                    ICodec2 filter = ArrayFactory.CreateCodec(FilterKind.Flate);
                    IBlockTransform serfilter = CipherFactory.CreateTransform(FilterKind.Flate);
                    INodeContainer container = source as INodeContainer;
                    INamedNodeCollection param = new PdfDictionary(container);

                    // Null when the source is a single stream.
                    IItemList3 contentsHolder = source.AsArray();

                    // For a single stream, its dictionary entries become the filter parameters.
                    if (contentsHolder == null || contentsHolder.Count() == 0)
                    {
                        Appearance stream = source.AsStream();
                        foreach (string key in stream.Keys())
                        {
                            param.Add(key, ((INamedNodeCollection)stream)[key]);
                        }
                    }

                    Appearance dictionary = null;

                    // Every block is taken from the front of the array and its reference count is
                    // released; a block down to its last reference is removed and unregistered.
                    // Then one new content stream is appended, so an array of three streams ends
                    // with exactly one.
                    if (source.IsArray())
                    {
                        var contentSize = contentsHolder.Count();
                        while (contentSize > 0)
                        {
                            IFlowNode block = contentsHolder[0].GetFlowNode();
                            contentsHolder.RemoveAt(0);
                            if (block != null)
                            {
                                var resources = (DocumentWriter)container.GetOwner()[StringTable5.Lookup(-844127199)];
                                var remaining = resources.GetReferenceCounter().Release(block.GetDepth());
                                if (remaining <= 1) // 1 stands for the Content Stream Block.
                                {
                                    block.GetStyle().Remove(block);
                                    resources.GetReferenceCounter().Unregister(block.GetDepth());
                                }
                            }

                            contentSize--;
                        }

                        // dictionary is always null at this point, so a new stream wrapper is
                        // always created for the array case.
                        if (dictionary == null)
                        {
                            dictionary = new ItemWrapper(container);
                            IFlowNode sequence = PdfObjectFactory.CreateContentStream(container, container.GetStyle().GetNextId(), 0, (PdfObject)dictionary);
                            contentsHolder.Append((PdfObject)sequence);
                        }
                    }
                    else
                    {
                        dictionary = source.AsStream();
                    }

                    // Flate-encodes the cached bytes, or the serialized operators, with the
                    // collected parameters and writes them through the stream writer with the
                    // Flate codec.
                    byte[] ba = serfilter.Transform(GetOperatorsByteBySelector(), new object[] { param });
                    dictionary.GetWriter().Update(filter, param, new MemoryStream(ba));
                }
                finally
                {
                    // Runs even when writing fails: listeners are registered again and the byte
                    // cache is cleared.
                    AddResourcesSubscriber(source);
                    contents = null;
                }
            }
        }

        private void InsertItems(Operator op)
        {
            // Index is 1-based, so index 1 inserts at list position 0; Insert has already checked
            // the range 1..Count+1.
            GetOperators().Insert(op.GetIndex() - 1, op);
            op.collection = this;
            this.Update();
        }

        private void InsertItems(IList<Operator> list)
        {
            SortedList<int, Operator> sortedList;
            int i;
            switch (list.Count)
            {
                case 1:
                    var ins = list[0];
                    GetOperators().Insert(ins.GetIndex() - 1, ins);
                    ins.collection = this;
                    break;
                // Several operators are inserted in ascending index order so each lands at its
                // final position; Insert(3, [a, b]) puts a at 3, then b at 4. Equal indices make
                // SortedList.Add throw.
                case int n when n > 1:
                    sortedList = new SortedList<int, Operator>();
                    foreach (var oper in list)
                    {
                        sortedList.Add(oper.GetIndex(), oper);
                    }

                    var operators = GetOperators();
                    for (i = 0; i < sortedList.Count; i++)
                    {
                        var op = sortedList[sortedList.Keys[i]];
                        operators.Insert(op.GetIndex() - 1, op);
                        op.collection = this;
                    }
                    break;
                default:
                    break;
            }
            this.Update();
        }

        private void DeleteItems(Operator op)
        {
            // Removes by the operator's own 1-based index, not by searching for it.
            GetOperators().RemoveAt(op.GetIndex() - 1);
            op.collection = null;
            this.Update();
        }

        private void DeleteItems(IList<Operator> list)
        {
            SortedList<int, Operator> sortedList;
            int i;
            switch (list.Count)
            {
                case 1:
                    var del = list[0];
                    GetOperators().RemoveAt(del.GetIndex() - 1);
                    del.collection = null;
                    break;
                // Duplicate indices are dropped, then removal runs from the highest index down so
                // earlier removals do not shift later ones; with indices 2 and 5, position 5 goes
                // first, then 2.
                case int n when n > 1:
                    sortedList = new SortedList<int, Operator>();
                    foreach (var op in list)
                    {
                        if (!sortedList.ContainsKey(op.GetIndex()))
                        {
                            sortedList.Add(op.GetIndex(), op);
                        }
                    }

                    var operators = GetOperators();
                    for (i = sortedList.Count - 1; i > -1; i--)
                    {
                        var op = sortedList[sortedList.Keys[i]];
                        operators.RemoveAt(op.GetIndex() - 1);
                        op.collection = null;
                    }
                    break;
                default:
                    break;
            }
            this.Update();
        }

        private void ReplaceItems(Operator op)
        {
            int size = GetOperators().Count;
            var operators = GetOperators();
            // A null operator or an index outside 1..Count is ignored, but Update still runs.
            if (op != null && op.GetIndex() > 0 && op.GetIndex() <= size)
            {
                operators[op.GetIndex() - 1] = op;
                op.collection = this;
            }
            this.Update();
        }

        private void ReplaceItems(IEnumerable<Operator> list)
        {
            int size = GetOperators().Count;
            var operators = GetOperators();
            foreach (var op in list)
            {
                // Entries that are null or outside 1..size are skipped individually; the rest
                // replace their positions.
                if (op != null && op.GetIndex() > 0 && op.GetIndex() <= size)
                {
                    operators[op.GetIndex() - 1] = op;
                    op.collection = this;
                }
            }
            this.Update();
        }

        private void AddItems(Operator op)
        {
            var operators = GetOperators();
            // A null operator is not added, but Update still runs.
            if (op != null)
            {
                operators.Add(op);
                op.collection = this;
            }
            this.Update();
        }

        private void AddItems(IEnumerable<Operator> list)
        {
            var operators = this.GetOperators();

            foreach (var op in list)
            {
                if (op != null)
                {
                    operators.Add(op);
                    op.collection = this;
                }
            }
            this.Update();
        }

        /// <summary>
        /// Each branch already calls Update; afterwards the indices are marked dirty and the
        /// balance cache is reset. An unlisted kind changes only these two flags.
        /// </summary>
        private void PerformOperation(IList<Operator> list, UpdateKind operationType)
        {
            switch (operationType)
            {
                case UpdateKind.Add:
                    this.AddItems(list as IEnumerable<Operator>);
                    break;
                case UpdateKind.Delete:
                    this.DeleteItems(list);
                    break;
                case UpdateKind.Insert:
                    this.InsertItems(list);
                    break;
                case UpdateKind.Replace:
                    this.ReplaceItems(list as IEnumerable<Operator>);
                    break;
            }
            this.SetDirty(true);
            this.isSavePaired = 0;
        }

        private void PerformOperation(Operator op, UpdateKind operationType)
        {
            switch (operationType)
            {
                case UpdateKind.Add:
                    this.AddItems(op);
                    break;
                case UpdateKind.Delete:
                    this.DeleteItems(op);
                    break;
                case UpdateKind.Insert:
                    this.InsertItems(op);
                    break;
                case UpdateKind.Replace:
                    this.ReplaceItems(op);
                    break;
            }

            this.SetDirty(true);
            this.isSavePaired = 0;
        }

        /// <summary>
        /// Append path used by AddRange, which computes and restores the balance state around it.
        /// </summary>
        private void PerformOperation(IEnumerable<Operator> operators)
        {
            this.AddItems(operators);
            this.SetDirty(true);
            this.isSavePaired = 0;
        }

        /// <summary>
        /// Update Index in Operators
        /// </summary>
        internal void RefreshIndices()
        {
            // Double-checked: the flag is tested again under the lock so only one thread
            // renumbers. After deleting position 2 of four operators, the remaining three get 1, 2
            // and 3.
            if (this.IsDirty())
            {
                lock (updateIndexLock)
                {
                    if (!this.IsDirty())
                        return;

                    var length = GetOperators().Count;
                    var _operators = GetOperators();
                    for (int i = 0; i < length; i++)
                    {
                        _operators[i].Index = i + 1;
                    }
                    this.SetDirty(false);
                }
            }
        }

        /// <summary>
        /// Return Index of Operator or -1, when Operator do not found
        /// </summary>
        /// <param name="op">Operator instance</param>
        /// <returns></returns>
        internal int FindPosition(Operator op)
        {
            // Scans from the end and returns the 1-based position of the last match, or -1.
            needsReindex = true;

            var _operators = GetOperators();

            for (int i = _operators.Count - 1; i >= 0; i--)
            {
                if (_operators[i] == op)
                {
                    return i + 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Return Count of Operators
        /// </summary>
        /// <returns>Operators Count</returns>
        public override int Count
        {
            get
            {
                // In read-only mode an empty offset table triggers a parse, so a stream with no
                // operators is parsed again on every Count call.
                if (this.isReadOnly)
                {
                    if (this.modifyCollection.GetOffsets().Count == 0)
                    {
                        LoadOperators();
                    }
                    return this.modifyCollection.GetOffsets().Count;
                }
                else
                {
                    return GetOperators().Count;
                }
            }
        }

        #endregion

        #region FastTextExtraction Internal

        public override bool IsFastTextExtractionMode { get { return this.isFastTextExtractionMode; } }

        internal override void SetFastTextExtractionMode(bool value) { this.isFastTextExtractionMode = value; }

        #endregion

        #region Locking Process

        /// <summary>
        /// Guards RefreshIndices only; Update uses observableLock.
        /// </summary>
        private object updateIndexLock = new object();

        internal void DetachListeners()
        {
            foreach (var subscriber in observableSubscriptions)
                subscriber.WriteEntry(new Callback(InvalidateOperators));
        }

        private void InvalidateOperators()
        {
            // The next GetOperators reparses the operators from the source.
            this.operators = null;
        }

        #endregion

        #region Private methods

        private void AddResourcesSubscriber(PdfObject arg)
        {
            // For an array, each element is subscribed; any other object is subscribed itself.
            if (arg.IsArray())
            {
                foreach (PdfObject item in arg.AsArray())
                {
                    this.SelectSubscription(item);
                }
            }
            else
            {
                this.SelectSubscription(arg);
            }
        }

        private void SelectSubscription(PdfObject arg)
        {
            // Objects that are not streams get no subscription.
            if (arg.AsStream() != null)
            {
                var subscriber = arg.AsStream().GetWriter();

                // A writer seen before gets WriteEntry and is removed from the set before
                // WriteHeader, so repeated calls leave it registered once.
                if (observableSubscriptions.Contains(subscriber))
                {
                    subscriber.WriteEntry(new Callback(InvalidateOperators));
                    observableSubscriptions.Remove(subscriber);
                }
                subscriber.WriteHeader(new Callback(InvalidateOperators));
                observableSubscriptions.Add(subscriber);
            }
        }

        #endregion

        #region BaseOperatorCollection methods
        public override void CopyTo(Operator[] array, int index)
        {
            // Goes through the enumerator and indexer, so read-only collections copy operators
            // read by the parser; a too-short array throws on the write.
            foreach (var oper in this)
            {
                array[index] = oper;
                index++;
            }
        }

        public override IEnumerator<Operator> GetEnumerator()
        {
            // The enumerator reads Count on each step, so it reflects changes made during
            // enumeration.
            return new OperatorEnumerator(this);
        }

        /// <summary>
        /// Accepts visitors
        /// </summary>
        /// <param name="visitor"></param>
        public void Accept(IOperatorSelector visitor)
        {
            foreach (var op in this)
            {
                op.Accept(visitor);
            }
        }

        /// <summary>
        /// Private indexer setter; it writes through Update before the indices are marked dirty.
        /// </summary>
        private void Replace(int index, Operator op)
        {
            if (index < 1 || index > this.Count)
                throw new ArgumentException(StringTable5.Lookup(-844452746));
            GetOperators()[index - 1] = op;
            op.collection = this;
            this.Update();
            this.SetDirty(true);
            this.isSavePaired = 0;
        }

        private Operator Get(int index)
        {
            if (index < 1 || index > this.Count)
                throw new ArgumentException(StringTable5.Lookup(-844452746));

            // Read-only reads go through the parser using a 0-based position.
            if (this.isReadOnly)
                return this.modifyCollection.ReadOperator(index - 1);
            return GetOperators()[index - 1];
        }

        /// <summary>
        /// Add operator at the end of the collection
        /// </summary>
        /// <param name="op"></param>
        public override void Add(Operator op)
        {
            // AddItems appends regardless of Index; setting it to Count + 1 keeps the stored index
            // equal to the final position.
            op.Index = this.Count + 1;
            this.PerformOperation(op, UpdateKind.Add);
        }

        /// <summary>
        /// Delete operator by its index from operator  collection
        /// </summary>
        /// <param name="index">1 based index</param>
        public void Delete(int index)
        {
            if (index < 1 || index > this.Count)
                throw new ArgumentException(StringTable5.Lookup(-844452746));
            // The operator is fetched through the indexer and then removed by its own stored
            // index.
            this.PerformOperation(this[index], UpdateKind.Delete);
        }

        internal override void DeleteAt(int i1)
        {
            if (i1 < 1 || i1 > this.Count)
                throw new ArgumentException(StringTable5.Lookup(-844452746));
            this.PerformOperation(this.GetAt(i1), UpdateKind.Delete);
        }

        /// <summary>
        /// Insert operator at specific index in operator collection
        /// </summary>
        /// <param name="index">1 based index</param>
        /// <param name="op">Operator</param>
        public override void Insert(int index, Operator op)
        {
            // Count + 1 is accepted and appends at the end.
            if (index < 1 || index > this.Count + 1)
                throw new ArgumentException(StringTable5.Lookup(-844452650));
            op.Index = index;
            this.PerformOperation(op, UpdateKind.Insert);
        }

        /// <summary>
        /// Replases operator in operator collection
        /// </summary>
        /// <param name="operators">Operator list</param>
        public void Replace(IList<Operator> operators)
        {
            // All entries are checked before any change, so one bad entry leaves the collection
            // untouched.
            int size = this.Count;
            int currentIndex;
            for (int i = 0, l = operators.Count; i < l; i++)
            {
                var op = operators[i];
                if (op == null)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844452684));
                }
                currentIndex = op.GetIndex();
                if (currentIndex < 1 || currentIndex > size)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844452746));
                }
            }
            this.PerformOperation(operators, UpdateKind.Replace);
        }

        /// <summary>
        /// Add operator at the end of the collection
        /// </summary>
        /// <param name="ops"></param>
        public void Add(Operator[] ops)
        {
            int index = this.Count + 1;
            foreach (var op in ops)
            {
                // Indices are numbered consecutively from the current Count + 1.
                op.Index = index++;
            }
            // AddItems appends in array order, so three operators added to a five-item collection
            // are numbered 6, 7 and 8 and land there.
            this.PerformOperation(ops, UpdateKind.Add);
        }

        /// <summary>
        /// Insert operator at specific index in operator collection
        /// </summary>
        /// <param name="at">1 based index</param>
        /// <param name="ops">Operator array</param>
        public void Insert(int at, Operator[] ops)
        {
            // The start is not checked here; an out-of-range index makes List.Insert throw during
            // InsertItems.
            int index = at;
            foreach (var op in ops)
            {
                op.Index = index++;
            }
            this.PerformOperation(ops, UpdateKind.Insert);
        }

        public override Operator this[int index]
        {
            get => this.Get(index);
            set => this.Replace(index, value);
        }

        internal override Operator GetAt(int index)
        {
            if (index < 1 || index > Count)
                throw new IndexOutOfRangeException(StringTable5.Lookup(-844452604));

            if (this.isReadOnly)
                return this.modifyCollection.ReadOperator(index - 1);
            return GetOperators()[index - 1];
        }

        /// <summary>
        /// Delete operators from operator collection
        /// </summary>
        /// <param name="ops">Operator array</param>
        public void Delete(Operator[] ops)
        {
            // Removal uses each operator's stored index.
            this.PerformOperation(ops, UpdateKind.Delete);
        }

        /// <summary>
        /// Delete operators from operator collection
        /// </summary>
        /// <param name="list">Operator list</param>
        public void Delete(IList<Operator> list)
        {
            this.PerformOperation(list, UpdateKind.Delete);
        }

        /// <summary>
        /// Insert operator at specific index in operator collection
        /// </summary>
        /// <param name="at">1 based index</param>
        /// <param name="ops">Operator List</param>
        public void Insert(int at, IList<Operator> ops)
        {
            // The balance state is read before PerformOperation resets it to 0. It is set back to
            // 1 only for a front insertion into a balanced collection whose inserted operators
            // pass IsSaveSingleOperators.
            var paired = this.isSavePaired;
            var index = at;
            foreach (var op in ops)
            {
                op.Index = index++;
            }

            PerformOperation(ops, UpdateKind.Insert);

            if (at == 1 && paired == 1 && this.IsSaveSingleOperators(ops))
                this.isSavePaired = 1;
        }

        public override void Clear()
        {
            this.SetOperators(new List<Operator>());
            // An empty list counts as balanced.
            this.isSavePaired = 1;
        }

        /// <summary>
        /// Returns string of operators in PDF syntax
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var builder = new StringBuilder();
            foreach (var op in this)
            {
                // Each operator's text is appended through AppendSuffixedName in collection order.
                PdfUtilities.AppendSuffixedName(builder, op.ToString());
            }
            return builder.ToString();
        }

        private void AddRange(IEnumerable<Operator> list)
        {
            // Same balance handling as Insert with a list, but for appends there is no position
            // condition.
            var paired = this.isSavePaired;
            int index = Count + 1;

            foreach (var op in list)
            {
                op.Index = index++;
            }

            this.PerformOperation(list);

            if (paired == 1 && this.IsSaveSingleOperators(list))
                this.isSavePaired = 1;
        }

        public void Add(System.Collections.Generic.ICollection<Operator> ops)
        {
            this.AddRange(ops);
        }

        /// <summary>
        /// GSave raises the depth and GRestore lowers it; any other operator at depth 0 returns
        /// false. So [GSave, X, GRestore] and [GSave, X] give true, [X] and [GSave, GRestore, X]
        /// give false, and an empty sequence gives true.
        /// </summary>
        private bool IsSaveSingleOperators(IEnumerable<Operator> list)
        {
            int gsCount = 0;

            foreach (var op in list)
            {
                if (op is GSave) gsCount += 1;
                if (op is GRestore) gsCount -= 1;
                else if (gsCount == 0) return false;
            }

            return true;
        }
        #endregion

        #region Internal suppress methods

        internal bool IsBalanced()
        {
            // Computed once from the full list and cached until the next PerformOperation resets
            // it to 0.
            if (this.isSavePaired == 0)
                this.isSavePaired = this.IsSaveSingleOperators(this.GetOperators()) ? 1 : -1;
            return this.isSavePaired == 1;
        }

        internal bool IsSuppressed()
        {
            return this.suppressUpdate > 0;
        }

        /// <summary>
        /// Prevents updating collection during the chain of changes.
        /// ResumeUpdate should be called after all the changes performed.
        /// Use SuppressUpdate with pair constructions:
        /// operators.SuppressUpdate();
        /// operators.Add(new Operator());
        /// operators.Delete(1);
        /// operators.ResumeUpdate();
        /// </summary>
        public override void SuppressUpdate()
        {
            // Calls nest; each must be matched by ResumeUpdate or CancelUpdate.
            this.suppressUpdate++;
        }

        /// <summary>
        /// Same as ResumeUpdate, optionally updating the index of each operator first
        /// </summary>
        /// <param name="updateAll">if true updates internal index for each operator</param>
        public void ResumeUpdate(bool updateAll)
        {
            if (updateAll)
            {
                foreach (var op in this)
                {
                    // Each operator refreshes its own index before the deferred write runs.
                    op.UpdateIndex();
                }
            }
            this.ResumeUpdate();
        }

        /// <summary>
        /// Permits the updating of collection.
        /// Should be called after using SuppressUpdate method.
        /// (see SuppressUpdate for details)
        /// </summary>
        public override void ResumeUpdate()
        {
            // The depth never goes below zero here. The deferred write runs only at depth zero and
            // only when not read-only; two Adds while suppressed give updateCount 2 and one
            // Update.
            if (this.suppressUpdate > 0)
            {
                this.suppressUpdate--;
            }
            if (this.suppressUpdate == 0 && !isReadOnly && this.updateCount > 0)
            {
                this.Update();
                this.updateCount = 0;
            }
        }

        /// <summary>
        /// Cancels all the changes occured in collection after its updating were disabled
        /// (see SuppressUpdate method for details)
        /// </summary>
        public override void CancelUpdate()
        {
            // Only the depth is lowered; list edits made meanwhile stay in memory, and no write
            // runs here.
            suppressUpdate--;
        }

        internal override List<Operator> GetOperatorList()
        {
            return this.GetOperators();
        }

        internal override INodeContainer GetResources()
        {
            return this.pageBase;
        }

        internal override bool IsContentEmpty()
        {
            // If operators are already loaded the answer comes from Count; otherwise the stream is
            // parsed without building the list.
            if (this.HasOperators())
            {
                return this.Count == 0;
            }

            ContentProcessor selector = new ContentParser();
            selector.SetMode(this.IsFastTextExtractionMode);

            try
            {
                long length;
                Stream r = selector.GetStream(this.source, out length);
                r.Seek(0, SeekOrigin.Begin);
                ITextReader inputStream = PdfObjectFactory.CreateTextReader(r);

                try
                {
                    // Empty means ParseOperators returned false; the reader is disposed in either
                    // case.
                    return !selector.ParseOperators(this.isReadOnly, new List<OperandValue>(), new List<IOperatorSink>(), inputStream, 0);
                }
                finally
                {
                    if (inputStream != null) inputStream.Dispose();
                }
            }
            catch
            {
                // Any failure while reading or parsing counts as empty content.
                return true;
            }
        }

        /// <summary>
        /// Reloads operators if they were already loaded
        /// </summary>
        internal void EnsureLoaded()
        {
            // Only an already-loaded list is reparsed, which replaces the list and discards
            // in-memory edits.
            if (operators != null)
                LoadOperators();
        }

        /// <summary>
        /// Destroys the cache of operators
        /// </summary>
        internal void ClearOperators()
        {
            if (operators != null)
            {
                // The list is emptied before the field is cleared, so any caller still holding the
                // list returned by GetOperators sees it empty.
                operators.Clear();
                operators = null;
            }
        }

        #endregion

        #region Remove method

        public override bool Remove(Operator op)
        {
            // Contains loads the list if needed; the operator is then removed by its stored index.
            if (this.Contains(op))
            {
                this.Delete(op.GetIndex());
                op.collection = null;
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool Contains(Operator op)
        {
            return GetOperators().Contains(op);
        }

        #endregion

        #region IDisposable implemetationn

        private void Dispose(bool disposing)
        {
            // Unregisters the callbacks from every writer first so none can run after the list is
            // released.
            if (disposing)
            {
                // release managed resources
                this.DetachListeners();
                this.ClearOperators();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Walks the collection through its 1-based indexer with a 0-based cursor; Current is null
        /// before the first MoveNext.
        /// </summary>
        private sealed class OperatorEnumerator : IEnumerator<Operator>
        {
            int curIndex = -1;
            OperatorCollection collection;

            public OperatorEnumerator(OperatorCollection collection)
            {
                this.collection = collection;
            }

            public bool MoveNext()
            {
                curIndex++;
                // Count is read on every call, so adding or deleting during enumeration changes
                // where the walk stops.
                return curIndex < collection.Count;
            }

            public void Reset()
            {
                curIndex = -1;
            }

            public Operator Current
            {
                get
                {
                    // The cursor is 0-based and the indexer is 1-based, hence the + 1.
                    if (curIndex > -1)
                        return collection[curIndex + 1];
                    return null;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    if (curIndex > -1)
                        return collection[curIndex + 1];
                    return null;
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
