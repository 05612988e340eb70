/*
 * Keeps a page's content as an ordered, 1-based list of Operator objects and writes edits back
 * into the source's content stream. Operators are parsed lazily from the source on first access; a
 * read-only collection fills an OperatorCache instead of the list. Every add, insert, delete or
 * replace edits the list, then calls OperatorsUpdate, which serializes the operators (or raw bytes
 * set by SetContent) and writes them with Flate encoding. SuppressUpdate and ResumeUpdate batch
 * edits into one write. Change handlers registered on the source's resource streams drop the
 * parsed list so it is re-read later.
 */
namespace DraneZo
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using DraneZo.Operators;

    public class OperatorCollection : BaseOperatorCollection, System.IDisposable
    {
        /// <summary>
        /// Chains to the main constructor with a clone of the source as the content stream, then
        /// records the optional parent.
        /// </summary>
        internal OperatorCollection(IPage source, IPageContent3 parent = null)
            : this(((IContentAdapter)(object)source).Clone(), source)
        {
            this.parent = parent;
        }

        /// <summary>
        /// When true, parsing fills cache rather than operators, and Count and Get read from the
        /// cache.
        /// </summary>
        private bool isReadOnly;
        private List<Operator> operators;
        /// <summary>
        /// Raw content bytes from SetContent; SerializeOperators returns them in place of encoding
        /// the list.
        /// </summary>
        private byte[] data;
        // 0 - not checked, 1 - operators are wrapped by independent state modifiers, -1 - they are not
        private int independentState;
        /// <summary>
        /// Nesting depth of SuppressUpdate calls; OperatorsUpdate only writes while it is zero.
        /// </summary>
        private int suppressUpdateCount;
        // count of operators collection updates made while updating was suppressed
        private int operatorsUpdateCount;
        /// <summary>
        /// Volatile because RenumberOperators tests it outside its lock and again inside.
        /// </summary>
        internal volatile bool isDirty;
        internal readonly IPageContent3 parent;
        internal IPage source;
        private IContentNode2 contentStream;
        private bool isFastTextExtractionMode;
        /// <summary>
        /// Serializes whole write-backs in OperatorsUpdate.
        /// </summary>
        private object lockOperators = new object();
        /// <summary>
        /// Guards renumbering so two threads do not reassign indexes together.
        /// </summary>
        private object lockIndex = new object();
        private OperatorCache cache = new OperatorCache();
        /// <summary>
        /// Streams that currently have ResetCache registered, so DetachListeners can remove it from
        /// each.
        /// </summary>
        private HashSet<IPackageStream> adapters = new HashSet<IPackageStream>();

        internal OperatorCollection(IContentNode2 contentStream, IPage source)
        {
            if (source != null)
            {
                if (source.HasAnnotations())
                {
                    // A source with annotations is replaced by GetParent3 of its parent contents,
                    // and that object is what gets stored and watched.
                    source = source.GetParentContents().GetParent3();
                }
                this.source = source;
                RegisterAdapters(source);
            }
            this.contentStream = contentStream;
        }

        internal bool GetReadOnly()
        {
            return this.isReadOnly;
        }

        internal void SetReadOnly(bool value)
        {
            this.isReadOnly = value;
        }

        public override bool IsReadOnly
        {
            get { return this.isReadOnly; }
        }

        internal IPage GetSource()
        {
            return this.source;
        }

        internal OperatorCache GetCache()
        {
            return this.cache;
        }

        internal void LoadOperators()
        {
            // The list is reset first, so a null source or the read-only path both leave an empty,
            // non-null list and GetOperators does not reparse.
            this.operators = new List<Operator>();

            if (this.source == null)
            {
                return;
            }

            IOperatorParser parser = new OperatorParser();
            // Passes the fast text extraction flag to the parser before parsing.
            parser.bpda(IsFastTextExtractionMode);

            try
            {
                if (this.isReadOnly)
                {
                    // Read-only path parses into the parser's cache, which replaces this.cache and
                    // is tied to contentStream; operators stays empty.
                    parser.__n58b4e063944ffa86999e6ca9(this.source, this.source as IContentNode2, false, true);
                    this.cache = parser.bpcw();
                    this.cache.gsij(this.contentStream);
                    return;
                }

                List<IContentStream> tokens = parser.__n58b4e063944ffa86999e6ca9(this.source, this.source as IContentNode2);

                // build new operator items
                int index = 1;
                for (int i = 0, n = tokens.Count; i < n; i++)
                {
                    IContentStream token = tokens[i];
                    if (token != null)
                    {
                        Operator newOp = Operator.hbtm(index++, token);
                        operators.Add(newOp);
                        // Each parsed operator gets this collection in hbtd, as every edit path
                        // below does for added operators.
                        newOp.hbtd = this;
                    }
                }
            }
            catch (System.Exception)
            {
                // The exception is swallowed only when the parser reports true here; operators
                // added before the failure then stay in the list.
                if (!parser.__n320880817e4c3e192a2f7578())
                {
                    throw;
                }
            }
        }

        internal bool HasOperators()
        {
            return this.operators != null;
        }

        // Returns operators collection retrieved from internal array 
        internal List<Operator> GetOperators()
        {
            // Lazy load: after ResetCache or ClearCache sets the list to null, the next call
            // reparses the source.
            if (this.operators == null)
                LoadOperators();

            return this.operators;
        }

        internal void SetOperators(List<Operator> operators)
        {
            // Replaces the whole list and writes it back at once (or defers while suppressed);
            // indexes of the given operators are not touched.
            this.operators = operators;
            OperatorsUpdate();
        }

        /// <summary>
        /// While SetContent is running, data holds raw content bytes and they are returned as they
        /// are, without encoding the operators. If updates are suppressed at that moment, data is
        /// kept until the deferred update writes it; each write clears it.
        /// </summary>
        private byte[] SerializeOperators()
        {
            if (this.data != null)
                return data;

            // Null entries in the list are skipped, so they never reach the output.
            MemoryStream memoryStream = new MemoryStream();
            using (IByteSink writer = ContentWriterFactory.bnun(memoryStream))
            {
                writer.Seek(0L, SeekOrigin.End);

                List<Operator> list = GetOperators();

                for (int i = 0, n = list.Count; i < n; i++)
                {
                    Operator op = list[i];
                    if (op != null)
                    {
                        // Each operator is given the content stream before it writes itself.
                        op.hbtg(this.contentStream);
                        op.__n7d3489440742335bd353412a().__nbbce449269e8beddf0fc02aa(writer);
                    }
                }

                writer.Flush();
            }

            return memoryStream.ToArray();
        }

        internal void SetContent(byte[] bytes)
        {
            this.data = bytes;
            this.OperatorsUpdate();
        }

        internal void SetContentFromItem(IPage item)
        {
            // A rotated item takes content from its own resources only; otherwise only a visible
            // item contributes, from its page list, and any other item changes nothing.
            if (item.IsRotated())
            {
                ApplyContent(item.GetResources());
                return;
            }
            if (item.IsVisible())
            {
                ApplyContentList(item.GetPageList());
            }
        }

        internal byte[] SerializeContent(IDictionaryResource resource)
        {
            // The compressor is chosen from the resource dictionary's entry under a looked-up key
            // when present, else from the default EncodingKind.
            ICompressor compressor = null;
            if (((IPdfDictionary)resource).__ndf80df78e2868621e7fa627a(ResourceStrings.GetText(-924345627)))
            {
                compressor = CodecKindMap.dgni(((IPdfDictionary)resource)[ResourceStrings.GetText(-924345627)]);
            }
            else
            {
                compressor = CodecKindMap.dgni(default(EncodingKind));
            }

            // The copied dictionary is passed as the compressor's argument while it processes the
            // resource's stream entry into output.
            IPdfDictionary copy = new DictionaryObject((IContentNode2)resource);
            foreach (string key in resource.__n5d3c5fe75f2046e359460b56())
            {
                copy.Add(key, ((IPdfDictionary)resource)[key]);
            }

            MemoryStream output = new MemoryStream();
            compressor.__ncef65cd96e83aad4c27095a7(resource.__nd2a5a4afc292e38fd66fdac5().OpenEntry(), output, 0, new object[] { copy });
            return output.ToArray();
        }

        internal void ApplyContent(IDictionaryResource resource)
        {
            SetContent(SerializeContent(resource));
        }

        internal void ApplyContentList(IPageList pages)
        {
            // Pages without resources are skipped, and the remaining pages' bytes are concatenated
            // in list order.
            MemoryStream stream = new MemoryStream();
            foreach (IPage page in pages)
            {
                IDictionaryResource resources = page.GetResources();
                if (resources == null)
                {
                    continue;
                }
                byte[] bytes = SerializeContent(resources);
                stream.Write(bytes, 0, bytes.Length);
            }
            SetContent(stream.ToArray());
        }

        internal void ApplyContentListStrict(IPageList pages)
        {
            MemoryStream stream = new MemoryStream();
            foreach (IPage page in pages)
            {
                IDictionaryResource resources = page.GetResources();
                if (resources == null)
                {
                    // Unlike ApplyContentList, a page without resources aborts the whole call
                    // before SetContent, so the content is left unchanged.
                    throw new ArgumentException(ResourceStrings.GetText(-924015972));
                }
                byte[] bytes = SerializeContent(resources);
                stream.Write(bytes, 0, bytes.Length);
            }
            SetContent(stream.ToArray());
        }

        // Get/set operator stream-content
        internal override void OperatorsUpdate()
        {
            // While suppressed, the call is only counted; ResumeUpdate performs one write for all
            // deferred calls.
            if (suppressUpdateCount > 0)
            {
                operatorsUpdateCount++;
                return;
            }

            lock (lockOperators)
            {
                if (source == null)
                    return;

                try
                {
                    // Change handlers are removed for the duration of the write; the finally block
                    // registers them again even if the write throws.
                    DetachListeners();

                    ICompressor compressor = CodecKindMap.dgni(EncodingKind.Flate);
                    IHashComputer encoder = CodecFactory.fdgl(EncodingKind.Flate);
                    IContentNode2 node = source as IContentNode2;
                    IPdfDictionary dictionary = new DictionaryObject(node);
                    IPageList pages = source.GetPageList();

                    // With no pages, the new stream dictionary starts as a copy of the source
                    // resources' entries.
                    if (pages == null || pages.Count() == 0)
                    {
                        IDictionaryResource resources = source.GetResources();
                        foreach (string key in resources.__n5d3c5fe75f2046e359460b56())
                        {
                            dictionary.Add(key, ((IPdfDictionary)resources)[key]);
                        }
                    }

                    IDictionaryResource target = null;
                    if (source.IsVisible())
                    {
                        int count = pages.Count();
                        // Empties the page list from the front; for a page with a parent link,
                        // dxkh is called with the link's depth, and when it returns at most 1 the
                        // link is also passed to its kind and to dxkl.
                        while (count > 0)
                        {
                            INodeLink2 link = pages[0].GetParentContents();
                            if (link != null)
                            {
                                IResourceEntry entry = (IResourceEntry)node.GetReader()[ResourceStrings.GetText(-924218968)];
                                var remaining = entry.__nfb7336f29570393745250469().dxkh(link.GetDepth());
                                pages.RemoveAt(0);
                                if (remaining <= 1)
                                {
                                    link.GetKind().__n6750772c1984da9d3c4b57ef(link);
                                    entry.__nfb7336f29570393745250469().dxkl(link.GetDepth());
                                }
                                count--;
                            }
                            else
                            {
                                pages.RemoveAt(0);
                                count--;
                            }
                        }

                        if (target == null)
                        {
                            // The content is then written to a single new ContentWrapper, added to
                            // the emptied page list through a new link.
                            target = new ContentWrapper(node);
                            INodeLink2 newLink = ContentWriterFactory.bnsw(node, node.GetKind().__n1447e44da045b0edf28ff3ec(), 0, (IPage)target);
                            pages.Add((IPage)newLink);
                        }
                    }
                    else
                    {
                        // A non-visible source writes straight into its own resources.
                        target = source.GetResources();
                    }

                    // Serialized operators, or raw bytes from SetContent, pass through the Flate
                    // encoder with the new dictionary and are stored with the Flate compressor.
                    byte[] bytes = encoder.ComputeHash(SerializeOperators(), new object[] { dictionary });
                    target.__nd2a5a4afc292e38fd66fdac5().__nc039e1cedf815ecaa6522cea(compressor, dictionary, new MemoryStream(bytes));
                }
                finally
                {
                    RegisterAdapters(source);
                    // Clearing data here means raw bytes from SetContent are written once; later
                    // updates encode the operator list again.
                    data = null;
                }
            }
        }

        private void InsertOperators(IList<Operator> ops)
        {
            int count = ops.Count;
            if (count == 1)
            {
                Operator op = ops[0];
                // Index is 1-based, so an operator with Index 1 goes to list position 0.
                GetOperators().Insert(op.Index - 1, op);
                op.hbtd = this;
            }
            else if (count > 1)
            {
                // Inserting in ascending Index order puts each operator at its final position:
                // Index 3 and 1 into [a,b,c] gives [x,a,b,c], then [x,a,y,b,c]. A duplicate Index
                // makes SortedList.Add throw.
                SortedList<int, Operator> sorted = new SortedList<int, Operator>();
                foreach (Operator item in ops)
                {
                    sorted.Add(item.Index, item);
                }
                List<Operator> list = GetOperators();
                for (int i = 0; i < sorted.Count; i++)
                {
                    Operator op = sorted[sorted.Keys[i]];
                    list.Insert(op.Index - 1, op);
                    op.hbtd = this;
                }
            }
            OperatorsUpdate();
        }

        private void DeleteOperators(IList<Operator> ops)
        {
            int count = ops.Count;
            if (count == 1)
            {
                Operator op = ops[0];
                // Removes whatever sits at op.Index - 1, so the operator's Index must match its
                // current position.
                GetOperators().RemoveAt(op.Index - 1);
                op.hbtd = null;
            }
            else if (count > 1)
            {
                SortedList<int, Operator> sorted = new SortedList<int, Operator>();
                foreach (Operator item in ops)
                {
                    // Duplicate indexes are ignored so the same position is not removed twice.
                    if (!sorted.ContainsKey(item.Index))
                    {
                        sorted.Add(item.Index, item);
                    }
                }
                List<Operator> list = GetOperators();
                // Removing from the highest index down keeps lower positions valid: deleting 2 and
                // 4 from [a,b,c,d,e] removes d, then b, leaving [a,c,e].
                for (int i = sorted.Count - 1; i > -1; i--)
                {
                    Operator op = sorted[sorted.Keys[i]];
                    list.RemoveAt(op.Index - 1);
                    op.hbtd = null;
                }
            }
            OperatorsUpdate();
        }

        private void ReplaceOperators(IEnumerable<Operator> ops)
        {
            int count = GetOperators().Count;
            List<Operator> list = GetOperators();
            foreach (Operator op in ops)
            {
                // Null operators and indexes outside 1..Count are skipped silently here; the
                // public Replace rejects them before getting this far.
                if (op != null && op.Index > 0 && op.Index <= count)
                {
                    list[op.Index - 1] = op;
                    op.hbtd = this;
                }
            }
            OperatorsUpdate();
        }

        private void AppendOperators(IEnumerable<Operator> ops)
        {
            List<Operator> list = GetOperators();
            foreach (Operator op in ops)
            {
                if (op == null)
                {
                    continue;
                }
                list.Add(op);
                op.hbtd = this;
            }
            OperatorsUpdate();
        }

        /// <summary>
        /// After any edit, indexes must be renumbered and the GSave/GRestore wrapping is unknown
        /// again; OperatorsUpdate has already run by the time these flags are set.
        /// </summary>
        private void SetOperatorsArray(IList<Operator> ops, OperationKind kind)
        {
            switch (kind)
            {
                case OperationKind.Add:
                    AppendOperators(ops);
                    break;
                case OperationKind.Delete:
                    DeleteOperators(ops);
                    break;
                case OperationKind.Insert:
                    InsertOperators(ops);
                    break;
                case OperationKind.Replace:
                    ReplaceOperators(ops);
                    break;
            }
            isDirty = true;
            independentState = 0;
        }

        private void SetOperatorsArray(IEnumerable<Operator> ops)
        {
            AppendOperators(ops);
            isDirty = true;
            independentState = 0;
        }

        internal void RenumberOperators()
        {
            if (isDirty)
            {
                lock (lockIndex)
                {
                    // Second check inside the lock so a thread that waited does not renumber
                    // again.
                    if (isDirty)
                    {
                        int count = GetOperators().Count;
                        List<Operator> list = GetOperators();
                        for (int i = 0; i < count; i++)
                        {
                            // Restores the rule that each operator's Index equals its list
                            // position plus one, which Delete, Insert and Remove rely on.
                            list[i].Index = i + 1;
                        }
                        isDirty = false;
                    }
                }
            }
        }

        public override int Count
        {
            get
            {
                if (isReadOnly)
                {
                    // An empty cache triggers a parse, so a read-only collection with no operators
                    // reparses on each Count.
                    if (cache.gsig().Count == 0)
                    {
                        LoadOperators();
                    }
                    return cache.gsig().Count;
                }
                return GetOperators().Count;
            }
        }

        public override bool IsFastTextExtractionMode
        {
            get { return this.isFastTextExtractionMode; }
        }

        internal override void SetFastTextExtractionMode(bool value)
        {
            this.isFastTextExtractionMode = value;
        }

        internal void DetachListeners()
        {
            foreach (IPackageStream stream in adapters)
            {
                // Removes the ResetCache handler from each tracked stream; the set itself is not
                // cleared.
                stream.RemoveEntry(new ChangeHandler(ResetCache));
            }
        }

        private void RegisterAdapters(IPage item)
        {
            // A visible item watches every page in its list; otherwise the item's own resources
            // are watched.
            if (item.IsVisible())
            {
                foreach (IPage page in item.GetPageList())
                {
                    RegisterAdapter(page);
                }
            }
            else
            {
                RegisterAdapter(item);
            }
        }

        private void RegisterAdapter(IPage item)
        {
            if (item.GetResources() != null)
            {
                IPackageStream stream = item.GetResources().__nd2a5a4afc292e38fd66fdac5();
                // Removing before adding keeps one ResetCache registration per stream when sources
                // are registered again after each write.
                if (adapters.Contains(stream))
                {
                    stream.RemoveEntry(new ChangeHandler(ResetCache));
                    adapters.Remove(stream);
                }
                stream.AddEntry(new ChangeHandler(ResetCache));
                adapters.Add(stream);
            }
        }

        private void ResetCache()
        {
            // Dropping the list makes the next GetOperators reparse the changed source.
            this.operators = null;
        }

        public override void CopyTo(Operator[] array, int index)
        {
            // Walks the collection through its enumerator, so read-only collections copy from the
            // cache.
            foreach (Operator op in this)
            {
                array[index++] = op;
            }
        }

        public override IEnumerator<Operator> GetEnumerator()
        {
            return new OperatorEnumerator(this);
        }

        public void Accept(IOperatorSelector visitor)
        {
            foreach (Operator op in this)
            {
                op.Accept(visitor);
            }
        }

        private void Set(int index, Operator op)
        {
            // Valid range is 1..Count; the new operator takes that slot and the content is written
            // back.
            if ((index < 1) || index > Count)
            {
                throw new ArgumentException(ResourceStrings.GetText(-924015940));
            }
            GetOperators()[index - 1] = op;
            op.hbtd = this;
            OperatorsUpdate();
            isDirty = true;
            independentState = 0;
        }

        private Operator Get(int index)
        {
            if ((index < 1) || index > Count)
            {
                throw new ArgumentException(ResourceStrings.GetText(-924015940));
            }

            if (!isReadOnly)
            {
                return GetOperators()[index - 1];
            }

            // Read-only collections serve operators from the cache, converted to a 0-based
            // position.
            return cache.gsid(index - 1);
        }

        // Add content operator
        public override void Add(Operator op)
        {
            // New operator gets the next 1-based position, so with 5 operators it becomes number
            // 6.
            op.Index = this.Count + 1;
            this.SetOperatorsArray(new List<Operator>(new Operator[] { op }), OperationKind.Add);
        }

        public void Delete(int index)
        {
            if ((index < 1) || index > Count)
            {
                throw new ArgumentException(ResourceStrings.GetText(-924015940));
            }
            // Looks the operator up through the indexer, then deletes by its Index.
            SetOperatorsArray(new List<Operator> { this[index] }, OperationKind.Delete);
        }

        /// <summary>
        /// internal method, 1-based
        /// </summary>   
        internal override void DeleteAt(int index)
        {
            if ((index < 1) || index > Count)
            {
                throw new ArgumentException(ResourceStrings.GetText(-924015940));
            }

            this.SetOperatorsArray(new List<Operator> { this.GetOperatorByIndex(index) }, OperationKind.Delete);
        }

        // Insert content operator
        // [idx] is [1 .. collection.Count + 1]
        public override void Insert(int index, Operator op)
        {
            // Count + 1 is accepted so an operator can be inserted at the end.
            if ((index < 1) || (index > Count + 1))
            {
                throw new ArgumentException(ResourceStrings.GetText(-924015844));
            }
            op.Index = index;
            this.SetOperatorsArray(new List<Operator> { op }, OperationKind.Insert);
        }

        /// <summary>
        /// Replaces a list of operators by new ones at the corresponding position in the page content. The operators to place are specified by a custom sequence of Operator objects with the correct index values.
        /// </summary>
        /// <param name="operators">The list of operators that will replace a corresponding range of old ones. Each operator contains position in Index property.</param>
        public void Replace(IList<Operator> operators)
        {
            // Every operator is checked before any change, so one bad entry leaves the collection
            // untouched.
            int count = Count;

            for (int i = 0, cnt = operators.Count; i < cnt; i++)
            {
                Operator op = operators[i];
                if (op == null)
                {
                    throw new ArgumentException(ResourceStrings.GetText(-924015746));
                }
                if ((op.Index < 1) || (op.Index > count))
                {
                    throw new ArgumentException(ResourceStrings.GetText(-924015940));
                }
            }

            SetOperatorsArray(operators, OperationKind.Replace);
        }

        public void Add(Operator[] ops)
        {
            // Operators get consecutive indexes after the last one; with 3 existing, an array of
            // two is numbered 4 and 5.
            int k = Count + 1;
            foreach (Operator op in ops)
            {
                op.Index = k++;
            }

            SetOperatorsArray(ops, OperationKind.Add);
        }

        public void Insert(int at, Operator[] ops)
        {
            // Numbering starts at at with no range check; InsertOperators uses these indexes as
            // list positions.
            int i = at;
            foreach (Operator op in ops)
            {
                op.Index = i++;
            }

            SetOperatorsArray(ops, OperationKind.Insert);
        }

        public override Operator this[int index]
        {
            get { return Get(index); }
            set { Set(index, value); }
        }

        // Select op by 1-based index
        internal override Operator GetOperatorByIndex(int index)
        {
            if ((index < 1) || (index > Count))
            {
                // Unlike Get, an out-of-range index throws IndexOutOfRangeException rather than
                // ArgumentException.
                throw new IndexOutOfRangeException(ResourceStrings.GetText(-924015666));
            }

            if (!isReadOnly)
            {
                return GetOperators()[index - 1];
            }

            return cache.gsid(index - 1);
        }

        // Delete op-s by indexes
        public void Delete(Operator[] ops)
        {
            this.SetOperatorsArray((IList<Operator>)ops, OperationKind.Delete);
        }

        // Delete op-s by indexes
        public void Delete(IList<Operator> list)
        {
            this.SetOperatorsArray(list, OperationKind.Delete);
        }

        // Insert op-s by index
        public void Insert(int at, IList<Operator> ops)
        {
            // SetOperatorsArray resets the wrapping state to unknown, so whether it was 1 is saved
            // first.
            bool isResetCn = this.independentState == 1;
            int i = at;
            foreach (Operator op in ops)
            {
                op.Index = i++;
            }

            SetOperatorsArray(ops, OperationKind.Insert);

            // Content that was fully wrapped stays so only when a self-wrapped group is placed at
            // the start.
            if ((at == 1) && isResetCn && IsOperatorsWithIndependentStateModifiers((IEnumerable<Operator>)ops))
            {
                this.independentState = 1;
            }
        }

        // Clear all contents and make stream empty
        public override void Clear()
        {
            this.SetOperators(new List<Operator>());
            // An empty collection counts as wrapped by independent state modifiers.
            this.independentState = 1;
        }

        // Returns stream content
        public override string ToString()
        {
            var sb = new StringBuilder();

            foreach (Operator op in this)
            {
                // Each operator's text is passed with the builder to DoubleComparer.ayqc.
                DoubleComparer.ayqc(sb, op.ToString());
            }
            return sb.ToString();
        }

        private void Add(IEnumerable<Operator> ops)
        {
            // Same pattern as Insert: a fully wrapped collection remains so after appending a
            // self-wrapped group.
            bool isResetCn = independentState == 1;
            int index = this.Count + 1;
            foreach (Operator op in ops)
            {
                op.Index = index++;
            }

            SetOperatorsArray(ops);

            if (isResetCn && IsOperatorsWithIndependentStateModifiers(ops))
            {
                this.independentState = 1;
            }
        }

        public void Add(System.Collections.Generic.ICollection<Operator> ops)
        {
            Add(ops as IEnumerable<Operator>);
        }

        private bool IsOperatorsWithIndependentStateModifiers(IEnumerable<Operator> ops)
        {
            // Fails as soon as a non-GRestore operator occurs at depth zero: [GSave, X, GRestore]
            // passes, [X, GSave, GRestore] fails on X. An empty sequence passes, and the final
            // depth is not required to be zero.
            int gcount = 0;
            foreach (Operator op in ops)
            {
                if (op is GSave)
                {
                    gcount++;
                }
                if (op is GRestore)
                {
                    gcount--;
                }
                else if (gcount == 0)
                {
                    return false;
                }
            }
            return true;
        }

        // Check whether all appended content (for the moment) contains independent graphics stated changing operators, such GSave/GRestore
        internal bool IsBalanced()
        {
            if (this.independentState == 0)
            {
                // Computed once and cached until an edit resets it to 0.
                independentState = (IsOperatorsWithIndependentStateModifiers(GetOperators()) ? 1 : -1);
            }
            return independentState == 1;
        }

        // Check update suppressing count
        internal bool IsSuppressed()
        {
            return this.suppressUpdateCount > 0;
        }

        // Disable operators update until ResumeUpdate() is called
        public override void SuppressUpdate()
        {
            suppressUpdateCount++;
        }

        public void ResumeUpdate(bool updateAll)
        {
            if (updateAll)
            {
                // With updateAll, hbti is called on each operator before updates resume.
                foreach (Operator op in this)
                {
                    op.hbti();
                }
            }
            ResumeUpdate();
        }

        // Re-enables operators update disabled by SuppressUpdate()
        public override void ResumeUpdate()
        {
            if (suppressUpdateCount > 0)
            {
                // Never drops below zero, so extra ResumeUpdate calls are harmless.
                suppressUpdateCount--;
            }
            // Only the outermost resume writes, once, and only when something was deferred; a
            // read-only collection keeps its deferred count.
            if (suppressUpdateCount == 0 && !isReadOnly)
            {
                if (operatorsUpdateCount > 0)
                {
                    OperatorsUpdate();
                    operatorsUpdateCount = 0;
                }
            }
        }

        public override void CancelUpdate()
        {
            // Leaves the suppression level without writing; the deferred count stays for a later
            // ResumeUpdate.
            --this.suppressUpdateCount;
        }

        // Returns the [Operators] array
        internal override List<Operator> GetOperatorList()
        {
            return GetOperators();
        }

        internal override IContentNode2 GetOwner()
        {
            return this.contentStream;
        }

        internal void RefreshOperators()
        {
            // Reparses only if operators were already loaded; otherwise loading stays lazy.
            if (this.operators != null)
            {
                this.LoadOperators();
            }
        }

        internal void ClearCache()
        {
            if (this.operators != null)
            {
                this.operators.Clear();
                this.operators = null;
            }
        }

        public override bool Remove(Operator op)
        {
            // Contains uses List.Contains, then Delete removes the position stored in op.Index.
            if (this.Contains(op))
            {
                this.Delete(op.Index);
                op.hbtd = null;
                return true;
            }

            return false;
        }

        public override bool Contains(Operator op)
        {
            return this.GetOperators().Contains(op);
        }

        #region IDisposable Pattern Implementation

        private void OperatorCollectionDispose(bool disposing)
        {
            // Stops watching the resource streams and drops the parsed operators.
            if (disposing)
            {
                //dispose managed state (managed objects).
                this.DetachListeners();
                this.ClearCache();
            }
        }

        /// <summary>
        /// Implements IDisposable interface
        /// </summary>
        public void Dispose()
        {
            this.OperatorCollectionDispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        private enum OperationKind
        {
            Delete = 0,
            Insert = 1,
            Add = 2,
            Replace = 3
        }

        private sealed class OperatorEnumerator : System.Collections.Generic.IEnumerator<Operator>, System.Collections.IEnumerator, System.IDisposable
        {
            private OperatorCollection collection;
            /// <summary>
            /// 0-based position; -1 means before the first element.
            /// </summary>
            private int position = -1;

            public OperatorEnumerator(OperatorCollection collection)
            { 
                this.collection = collection;
            }

            public bool MoveNext()
            {
                position++;
                // Count is read on every step, so edits made during enumeration change where
                // iteration stops.
                return position < collection.Count;
            }

            public void Reset()
            {
                position = -1;
            }

            public Operator Current
            {
                // Converts the 0-based position to the collection's 1-based indexer; null before
                // the first MoveNext.
                get { return position > -1 ? collection[position + 1] : null; }
            }

            object IEnumerator.Current
            {
                get { return position > -1 ? collection[position + 1] : null; }
            }

            public void Dispose() { }
        }
    }
}
