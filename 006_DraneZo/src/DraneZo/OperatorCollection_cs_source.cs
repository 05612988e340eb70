using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo.Operators;

namespace DraneZo
{
	/// <summary>
	/// Represents a collection of <see cref="Operator"/> objects within PDF document <see cref="Page.Contents">contents</see>.
	/// </summary>
	public partial class OperatorCollection : BaseOperatorCollection, IDisposable
	{
        private bool isFilterResult;		// when returned by Filter
        private List<Operator> operators;
        private byte[] cachedBytes;
        private int balanceState;		// 0 - unknown, 1 - yes, -1 - no
        /// <summary>
        /// suppressCount is the nesting depth of SuppressUpdate calls. pendingUpdates counts the
        /// commits skipped while it is above zero.
        /// </summary>
        private int suppressCount;
        private int pendingUpdates;
        private volatile bool isDirty;
        /// <summary>
        /// Set by IndexOf and cleared whenever the dirty flag is set or reset.
        /// </summary>
        internal volatile bool indexRequested;
        internal readonly IPageContent owner;

		/// <summary>
		/// Represents a reference to responsible stream container.
		/// </summary>
		internal INode2 source;
        private IDocumentContext documentContext;
        private bool fastTextExtractionMode;

		/// <summary>
		/// This constructor is necessary for encapsulation of arrays of operators to be read from PDF stream as page contents.
		/// </summary>
		/// <param name="source">Reference to responsible stream container.</param>
		/// <param name="owner">Page content which owns the collection.</param>
		internal OperatorCollection(INode2 source, IPageContent owner = null) : this(((ContentAdapter)source).Parent(), source)
		{
			this.owner = owner;
		}

		#region thread-safe feature

		private object updateLock = new object();
		private object indexLock = new object();
        private OperatorCache operatorCache = new OperatorCache();
		private HashSet<IStreamContext> streamContexts = new HashSet<IStreamContext>();

		/// <summary>
		/// This constructor start lazy operators initialization.
		/// </summary>
		/// <param name="context">Document context of the collection.</param>
		/// <param name="source">Represents a reference to responsible stream container.</param>
		internal OperatorCollection(IDocumentContext context, INode2 source)
		{
			if (source != null)
			{
				// References are resolved so that source is always the stream or array itself.
				if (source.IsIndirect())
				{
					source = source.GetTarget().Resolve();
				}
                this.source = source;
				AttachStreamContexts(source);
			}
            documentContext = context;
		}

		internal bool IsDirty()
		{
			return isDirty;
		}
		internal void SetDirty(bool found)
		{
			isDirty = found;
			indexRequested = false;
		}

		/// <summary>
		/// Provides last internal filter state in order to fail dangerous updates.
		/// </summary>
		/// <returns>A boolean value which indicates that current <see cref="Filter"/> method is heavy.</returns>
		internal bool IsLocked()
		{
			return isFilterResult;
		}
		/// <summary>
		/// Accepts internal filter state on demand.
		/// </summary>
		/// <param name="b">New filter mode state to accept.</param>
		internal void SetLocked(bool b)
		{
			isFilterResult = b;
		}
		#endregion

		#region BaseOperatorCollection's Members

		/// <summary>
		/// Gets a flag value which indicates that current operator collection is read-only.
		/// </summary>
		/// <value>The field is always true when current operator collection is a result of internal filter.</value>
		public override bool IsReadOnly
		{
			get { return isFilterResult; }
		}
		/// <summary>
		/// Gets a reference to responsible stream container.
		/// </summary>
		/// <returns>Represents a reference to responsible stream container.</returns>
		internal INode2 GetSource()
		{
			return source;
		}
		/// <summary>
		/// Provides filtered objects value most resent information.
		/// </summary>
		/// <returns>Contains a list of item references contained within returned range.</returns>
		internal OperatorCache GetOperatorCache()
		{
			return operatorCache;
		}

		/// <summary>
		/// Parses the operator items from the responsible stream container.
		/// </summary>
		internal void LoadOperators()
		{
			operators = new List<Operator>();
			if (source == null)
			{
				return;
			}

            IContentParser parser = new ContentParser();
			parser.SetFastMode(IsFastTextExtractionMode);
			try
			{
				// A filter result keeps its items in the operator cache. The operator list stays
				// empty.
				if (isFilterResult)
				{
					parser.Parse(source, source as IDocumentContext, false, true);
					operatorCache = parser.GetCache();
					operatorCache.SetContext(documentContext);
				}
				else
				{
					List<IOperatorWriter> operatorWriters = parser.Parse(source, source as IDocumentContext);
					// Orders are one-based to match the indexer. Null writers are skipped and do
					// not consume a number.
					int order = 1;
					for (int i = 0, n = operatorWriters.Count; i < n; i++)
					{
						IOperatorWriter operatorWriter = operatorWriters[i];
						if (operatorWriter != null)
						{
							Operator aggregatedOperator = Operator.Create(order++, operatorWriter);
							operators.Add(aggregatedOperator);
							aggregatedOperator.ParentCollection = this;
						}
					}
				}
			}
			catch (Exception) when (parser.IsRecoverable())
			{
				//Some not critical issue appears during lazy operators major initialization!
				//Suppress exceptions to send corrupted objects to user.

				return;
			}
		}
		internal bool HasOperators()
		{
			return operators != null;
		}
		internal List<Operator> GetOperators()
		{
			if (operators == null)
				LoadOperators();

			return operators;
		}

		internal void SetOperators(List<Operator> value)
		{
			operators = value;
			CommitChanges();
		}
		/// <summary>
		/// Prepares a binary form of content stream by specified collection of operator items.
		/// </summary>
		/// <returns>Stream of bytes prepared for write ready.</returns>
		private byte[] BuildContent()
		{
			// Don't regenerate each property get request.
			if (cachedBytes != null)
				return cachedBytes;

			MemoryStream byteContents = new MemoryStream();
			using (IStreamWriter3 si = FontFactory.CreateWriter(byteContents))
			{
				si.Seek(0, SeekOrigin.End);

                List<Operator> loperator = this.GetOperators();
                for (var t = 0; t < loperator.Count; t++)
                {
					Operator tt = loperator[t];
					// Operators set to null, for example through the indexer, are left out of the
					// output.
					if (tt != null)// The collection may contain empty operators.
					{
						tt.SetContext(documentContext);
						tt.GetWriter().Accept(si);
					}
				}
				si.Flush();
			}

			return byteContents.ToArray();
		}
		/// <summary>
		/// Updates operators from specified array of bytes which contains the set of operators without filter applied.
		/// </summary>
		/// <param name="value">Contains bytes of content.</param>
		internal void SetCachedBytes(byte[] value)
		{
			// The bytes are written as they are, and the commit that writes them clears the cache,
			// also when it is deferred. Later commits then serialize the operator list again. The
			// list itself is not reparsed from these bytes here.
			cachedBytes = value;
			CommitChanges();
		}

		internal void SetSourceContent(INode2 contents)
		{
			if (contents.IsStream())
			{
				ApplyResource(contents.AsStream());
			}
			else if (contents.IsArray())
			{
				ApplyResources(contents.AsArray());
			}
		}
		internal byte[] SerializeResource(IPdfStreamMap dict)
		{
			IStreamFilter filter = null;
			// The decoding filter is chosen from the dictionary entry when present; otherwise the
			// bytes pass through unfiltered. All dictionary entries are passed along as filter
			// parameters.
			if (((INameValueMap)dict).ContainsKey(StringTable3.Get(-1479703145)))
			{
				filter = FilterFactory.GetFilter(((INameValueMap)dict)[StringTable3.Get(-1479703145)]);
			}
			else
			{
				filter = FilterFactory.GetFilter(CodecKind.None);
			}

			INameValueMap parms = new ActionDictionary((IDocumentContext)dict);
			foreach (string key in dict.Keys())
			{
				parms.Add(key, ((INameValueMap)dict)[key]);
			}
			using (MemoryStream ms = new MemoryStream())
			{
				filter.Transform(dict.GetStreamContext().GetOutputStream(), ms, 0, new object[]{parms});
				return ms.ToArray();
			}
		}
		internal void ApplyResource(IPdfStreamMap dict)
		{
			SetCachedBytes(SerializeResource(dict));
		}
		internal void ApplyResources(IItemCollection2 array)
		{
			IPdfStreamMap prev = null;
			using (MemoryStream ms = new MemoryStream())
			{
				foreach (INode2 contents in array)
				{
					// Entries that are not streams are skipped. The decoded bytes of the remaining
					// streams are joined in array order.
					prev = contents.AsStream();
                    if (prev == null)
					{
						continue;
					}
					byte[] buffer = SerializeResource(prev);
					ms.Write(buffer, 0, buffer.Length);
				}
				SetCachedBytes(ms.ToArray());
			}
		}
		/// <summary>
		/// Updates operators from specified array of streams; each item must be a stream.
		/// </summary>
		/// <param name="array">Array of streams with operators.</param>
		internal void ApplyResourcesStrict(IItemCollection2 array)
		{
			IPdfStreamMap prev = null;
			using (MemoryStream ms = new MemoryStream())
			{
				foreach (INode2 contents in array)
				{
					// Unlike ApplyResources, any entry that is not a stream aborts the whole
					// update before anything is committed.
					prev = contents.AsStream();
                    if (prev == null)
					{
						throw new ArgumentException(StringTable3.Get(-1480136253));
					}
					byte[] buffer = SerializeResource(prev);
					ms.Write(buffer, 0, buffer.Length);
				}
				SetCachedBytes(ms.ToArray());
			}
		}

		internal override void CommitChanges()
		{
			// While updates are suppressed, each commit is only counted. ResumeUpdate writes them
			// all with a single commit once the nesting count returns to zero.
			if (suppressCount > 0)
			{
				pendingUpdates++;
				return;
			}
			lock (updateLock)
			{
				if (source == null)
					return;

				try
				{
					// Stream callbacks are detached before the write. The finally block attaches
					// them again, even when the write fails, and this also covers the newly added
					// stream.
					NotifyObservers();

					IStreamFilter filter = FilterFactory.GetFilter(CodecKind.Flate);
					IDigestProvider encoder = CodecFactory.GetProvider(CodecKind.Flate);
					IDocumentContext context = source as IDocumentContext;
					INameValueMap parms = new ActionDictionary(context);
					IItemCollection2 array = source.AsArray();
					// Only a single stream contributes its dictionary entries as write parameters.
					// For an array, the parameters stay empty.
					if (array == null || array.GetCount() == 0)
					{
						IPdfStreamMap d0 = source.AsStream();
						foreach (string key in d0.Keys())
						{
							parms.Add(key, ((INameValueMap)d0)[key]);
						}
                    }

					IPdfStreamMap target = null;
					if (source.IsArray())
					{
						// Every existing element is taken from the front and its usage is
						// released. The stream is unregistered once the released count drops to 1
						// or below. The array therefore ends up holding only the one new stream
						// added below.
						int remaining = array.GetCount();
						while (remaining > 0)
						{
							IFontInfo2 item = array[0].GetTarget();
							array.RemoveAt(0);
							remaining--;
							if (item != null)
							{
								ResourceEntry entry = (ResourceEntry)context.Resources()[StringTable3.Get(-1480334914)];
								if (entry.GetUsage().Release(item.GetKey()) <= 1)
								{
									item.Scope().Unregister(item);
									entry.GetUsage().Remove(item.GetKey());
								}
							}
						}
						// target is always null here, so an array source always gets a fresh
						// content stream and a reference to it.
						if (target == null)
						{
							target = new ContentGroup(context);
							IFontInfo2 reference = FontFactory.CreateReference(context, context.Scope().GetNextNumber(), 0, (INode2)target);
							array.Add((INode2)reference);
						}
					}
					else
					{
						target = source.AsStream();
					}

					// The operators are serialized, Flate-encoded and written as the whole content
					// of the target stream.
					byte[] val = encoder.ComputeHash(BuildContent(), new object[] { parms });
					target.GetStreamContext().WriteEntry(filter, parms, new MemoryStream(val));
				}
				finally
				{
					AttachStreamContexts(source);
					cachedBytes = null;
				}
			}
		}
		/// <summary>
		/// Inserts the item at the position given by its index and commits changes.
		/// </summary>
		/// <param name="newOperator">Provides inserted item.</param>
		private void InsertItem(Operator newOperator)
		{
			// Index is one-based, and Insert accepts 1 to Count + 1. Count + 1 places the item at
			// the end.
			GetOperators().Insert(newOperator.GetIndex() - 1, newOperator);
			newOperator.ParentCollection = this;

			// Try to update collection contents never do before exposes! the custom extraction may throw an exception.
			CommitChanges();
		}
		private void InsertItems(IList<Operator> items)
		{
			if (items.Count == 1)
			{
				Operator item = items[0];
				GetOperators().Insert(item.GetIndex() - 1, item);
				item.ParentCollection = this;
			}
			else if (items.Count > 1)
			{
				// Inserting in ascending index order puts each item at its final position after
				// the earlier inserts. Two items with the same index make SortedList.Add throw.
				var sortedItems = new SortedList<int, Operator>();
				foreach (Operator item in items)
				{
					sortedItems.Add(item.GetIndex(), item);
				}
				List<Operator> list = GetOperators();
				for (int i = 0; i < sortedItems.Count; i++)
				{
					Operator op = sortedItems[sortedItems.Keys[i]];
					list.Insert(op.GetIndex() - 1, op);
					op.ParentCollection = this;
				}
			}

			// Try to update collection contents never do before exposes! the custom extraction may throw an exception.
			CommitChanges();
		}

		private void RemoveItem(Operator item)
		{
			GetOperators().RemoveAt(item.GetIndex() - 1);
			item.ParentCollection = null;

			CommitChanges();
		}

		private void RemoveItems(IList<Operator> items)
		{
			if (items.Count == 1)
			{
				Operator item = items[0];
				GetOperators().RemoveAt(item.GetIndex() - 1);
				item.ParentCollection = null;
			}
			else if (items.Count > 1)
			{
				// Duplicate indexes are removed only once.
				var sortedItems = new SortedList<int, Operator>();
				foreach (Operator item in items)
				{
					if (!sortedItems.ContainsKey(item.GetIndex()))
					{
						sortedItems.Add(item.GetIndex(), item);
					}
				}
				List<Operator> list = GetOperators();
				// Removing from the highest index down keeps lower positions valid. For example,
				// removing 2 and 5: removing 2 first would move 5 to position 4.
				for (int i = sortedItems.Count - 1; i > -1; i--)
				{
					Operator op = sortedItems[sortedItems.Keys[i]];
					list.RemoveAt(op.GetIndex() - 1);
					op.ParentCollection = null;
				}
			}

			// Try to update collection contents never do before exposes! the custom extraction may throw an exception.
			CommitChanges();
		}

		private void ReplaceItem(Operator op)
		{
			int count = GetOperators().Count;
			List<Operator> list = GetOperators();
			if (op != null)
			{
				// An index outside 1..Count leaves the list unchanged, but the content is still
				// committed.
				if (op.GetIndex() > 0 && op.GetIndex() <= count)
				{
					// Explicit replace the item at specified position to avoid phantoms or duplicates.
					list[op.GetIndex() - 1] = op;
					op.ParentCollection = this;
				}
			}

			// Try to update collection contents never do before exposes! the custom extraction may throw an exception.
			CommitChanges();
		}

		private void ReplaceItems(IEnumerable<Operator> op)
		{
			int count = GetOperators().Count;
			List<Operator> list = GetOperators();
			foreach (Operator op1 in op)
			{
				if (op1 != null)
				{
					if (op1.GetIndex() > 0 && op1.GetIndex() <= count)
					{
						// Explicit replace the item at specified position to avoid phantoms or duplicates.
						list[op1.GetIndex() - 1] = op1;
						op1.ParentCollection = this;
					}
				}
			}

			// Try to update collection contents never do before exposes! the custom extraction may throw an exception.
			CommitChanges();
		}

		private void AppendItem(Operator op)
		{
			List<Operator> list = GetOperators();
			if (op != null)
			{
				list.Add(op);
				op.ParentCollection = this;
			}

			// Try to update collection contents never do before exposes! the custom extraction may throw an exception.
			CommitChanges();
		}

		private void AppendItems(IEnumerable<Operator> op)
		{
			List<Operator> list = GetOperators();
			foreach (Operator op1 in op)
			{
				if (op1 != null)
				{
					list.Add(op1);
					op1.ParentCollection = this;
				}
			}

			// Try to update collection contents never do before exposes! the custom extraction may throw an exception.
			CommitChanges();
		}

		private void ApplyChange(IList<Operator> op, ChangeKind operation)
		{
			switch (operation)
			{
				case ChangeKind.Add:
					AppendItems(op);
					break;
				case ChangeKind.Remove:
					RemoveItems(op);
					break;
				case ChangeKind.Insert:
					InsertItems(op);
					break;
				case ChangeKind.Replace:
					ReplaceItems(op);
					break;
			}
			SetDirty(true);
			// Every change makes the balance unknown. It is recomputed lazily by
			// UpdateBalanceFlag.
			balanceState = 0 /* undefined, because new items was added */;
		}
		private void ApplyChange(Operator op, ChangeKind operation)
		{
			switch (operation)
			{
				case ChangeKind.Add:
					AppendItem(op);
					break;
				case ChangeKind.Remove:
					RemoveItem(op);
					break;
				case ChangeKind.Insert:
					InsertItem(op);
					break;
				case ChangeKind.Replace:
					ReplaceItem(op);
					break;
			}
			SetDirty(true);
			balanceState = 0 /* undefined, because new items was added */;
		}

		private void ApplyChange(IEnumerable<Operator> op)
		{
			AppendItems(op);
			SetDirty(true);
			balanceState = 0 /* undefined, because new items was added */;
		}

		/// <summary>
		/// The member updates operators' index based on items location.
		/// </summary>
		internal void RefreshIndexes()
		{
			//locking is used because we can't predict what thread will reach this method first. It must be operated ONLY once per inconsistency.
			if (IsDirty())
			{
				lock (indexLock)
				{
					if (IsDirty())
					{
						int count2 = GetOperators().Count;
						List<Operator> list2 = GetOperators();
						for (int i = 0; i < count2; i++)
						{
							// Indexes are renumbered one-based from the actual list order.
							list2[i].Index = i + 1;
						}
						
						SetDirty(false);
					}
				}
			}
		}
		/// <summary>
		/// Gets the position of the item within current collection.
		/// </summary>
		/// <param name="item">Provides item which index may be correct or wrong.</param>
		/// <returns>One-based position of the item, or -1 when it isn't found.</returns>
		internal int IndexOf(Operator item)
		{
			indexRequested = true;
			List<Operator> list2 = GetOperators();
			// Items are compared by reference, scanning from the end, so the last occurrence wins.
			// The result is one-based.
			for (int i = list2.Count - 1; i >= 0; i--)
			{
				if (list2[i] == item)
					return i + 1;

				continue;
			}
			return -1;
		}
		#endregion

		#region ICollection and other members

		/// <summary>
		/// Gets the number of items currently within collection.
		/// </summary>
		public override int Count
		{
			get
			{
				if (isFilterResult)
				{
					// An empty filter result is parsed again on every Count call.
					if (operatorCache.GetItems().Count == 0)
					{
						LoadOperators();
					}

					return operatorCache.GetItems().Count;
				}
				return GetOperators().Count;
			}
		}

		/// <summary>
		/// Gets a flag value which indicates that contents have been parsed using Lexer-based mechanism.
		/// </summary>
		public override bool IsFastTextExtractionMode
		{
			get
			{
				return fastTextExtractionMode;
			}
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		internal override void SetFastTextExtractionMode(bool value)
		{
			fastTextExtractionMode = value;
		}


		internal void NotifyObservers()
		{
			foreach (IStreamContext context in streamContexts)
			{
				context.Detach(new RenderCallback(ResetOperators));
			}
		}

		private void AttachStreamContexts(INode2 contents)
		{
			if (contents.IsArray())
			{
				foreach (INode2 element in contents.AsArray())
				{
					AttachStreamContext(element);
				}
			}
			else
			{
				AttachStreamContext(contents);
			}
		}
		private void AttachStreamContext(INode2 contents)
		{
			if (contents.AsStream() != null)
			{
                IStreamContext context = contents.AsStream().GetStreamContext();

				// Re-attach the callback to avoid duplicate subscriptions.
				if (streamContexts.Contains(context))
				{
					context.Detach(new RenderCallback(ResetOperators));
					streamContexts.Remove(context);
				}

				context.Attach(new RenderCallback(ResetOperators));
				streamContexts.Add(context);
			}
		}

		/// <summary>
		/// The next GetOperators call parses the content streams again.
		/// </summary>
		private void ResetOperators()
		{
			operators = null;
		}

		/// <summary>
		/// Copies the entire collection's operators to a compatible one-dimensional System.Array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional System.Array that is the destination of the operator items copied from collection.
		/// The System.Array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		/// <exception cref="System.ArgumentNullException">array is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is less than 0.</exception> 
		/// <exception cref="System.ArgumentException">The System.Array m is multi-dimensional (is not a vector). -or- The number of elements in the source ICollection`1 is greater than the available space from index to the end of the destination array.</exception>
		public override void CopyTo(Operator[] array, int index)
		{
			foreach (Operator op1 in this)
			{
				array.SetValue(op1, index++);
			}
		}

		/// <summary>
		/// Returns an Operator items enumerator that can iterate through the operators in a collection.
		/// </summary>
		/// <returns>An Operator items enumerator for the operators in collection.</returns>
		public override IEnumerator<Operator> GetEnumerator()
		{
			return new OperatorEnumerator(this);
		}

		/// <summary>
		/// This member applies compatible visitor pattern visit method to collection items as is.
		/// </summary>
		/// <param name="visitor">Visitor pattern applicant.</param>
		public void Accept(IOperatorSelector visitor)
		{
			foreach (Operator visit in this)
			{
				visit.Accept(visitor);
			}
		}
		#endregion

		#region IList Members

		/// <summary>
		/// Gets or sets an operator by index value.
		/// </summary>
		/// <value>The index value ranges from <b>1</b> to <see cref="Count"/> and defines the order of the operator in the collection.
		/// There is no zero index value for the operators because a nearest internal list starts from zero. To simplify international users work we have to choose an alternative way.
		/// </value>
		/// <exception cref="System.ArgumentException">When index is out of allowed range or equal to zero.</exception>
		public override Operator this[int index]
		{
			get { return GetOperator(index); }
			set { SetOperator(index, value); }
		}

		private void SetOperator(int index, Operator op)
		{
			if (index < 1 || index > Count)
			{
				throw new System.ArgumentException(StringTable3.Get(-1480136221));
			}

			GetOperators()[index - 1] = op;
			op.ParentCollection = this;
			CommitChanges();
			SetDirty(true);
			balanceState = 0;
		}

		private Operator GetOperator(int index)
		{
			if (index < 1 || index > Count)
			{
				throw new System.ArgumentException(StringTable3.Get(-1480136221));
			}

			if (!isFilterResult)
			{
				return GetOperators()[index - 1];
			}
			return operatorCache.GetAt(index - 1);
		}

		/// <summary>
		/// Gets an operator by index value.
		/// </summary>
		/// <value>The index value ranges from <b>1</b> to <see cref="Count"/> and defines the order of the operator in the collection.
		/// </value>
		/// <exception cref="System.IndexOutOfRangeException">When index is out of allowed range or equal to zero.</exception>
		internal override Operator FetchOperator(int index)
		{
			if (index < 1 || index > Count)
			{
				throw new System.IndexOutOfRangeException(StringTable3.Get(-1480136555));
			}

			if (!isFilterResult)
			{
				return GetOperators()[index - 1];
			}
			return operatorCache.GetAt(index - 1);
		}

		#endregion

		#region IList Overrides and redefined

		/// <summary>
		/// Adds an operator to the end of current collection.
		/// </summary>
		/// <param name="op">Represents a <see cref="Operator"/> object that currently is able to convert its instance to <see cref="Byte" />[] array.</param>
		public override void Add(Operator op)
		{
			// AppendItem ignores this index. Positions are renumbered by RefreshIndexes once the
			// collection is marked dirty.
			op.Index = Count + 1;
			ApplyChange(op, ChangeKind.Add);
		}

		/// <summary>
		/// Removes the operator at the specified index within the OperatorCollection.
		/// </summary>
		/// <param name="index">Contains operators position which is about to be deleted.</param>
		public void Delete(int index)
		{
			if (index < 1 || index > Count)
			{
				throw new System.ArgumentException(StringTable3.Get(-1480136221));
			}

			ApplyChange(this[index], ChangeKind.Remove);
		}
		/// <summary>
		/// Removes the operator at the specified index within the OperatorCollection.
		/// </summary>
		/// <param name="index">Contains operators position which is about to be deleted.</param>
		internal override void RemoveOperator(int index)
		{
			if (index < 1 || index > Count)
			{
				throw new System.ArgumentException(StringTable3.Get(-1480136221));
			}

			ApplyChange(FetchOperator(index), ChangeKind.Remove);
		}

		/// <summary>
		/// Inserts a new operator into an OperatorCollection.
		/// </summary>
		/// <param name="index">Represents new object insertion position.</param>
		/// <param name="op">Represents inserted operator.</param>
		/// <exception cref="System.ArgumentException">Specified index is out of allowed range.</exception>
		public override void Insert(int index, Operator op)
		{
			if (index < 1 || index > Count + 1)
			{
				throw new System.ArgumentException(StringTable3.Get(-1480136637));
			}

			op.Index = index;
			ApplyChange(op, ChangeKind.Insert);
		}

		/// <summary>
		/// Replaces a part of items within current operator collection.
		/// </summary>
		/// <param name="operators">The new items to replace with. Don't expected arguments out of range or with zero index value.</param>
		/// <exception cref="System.ArgumentException">Specified collection contains null or wrong items.</exception>
		public void Replace(IList<Operator> operators)
		{
			int count = Count;
			for (int i = 0, n = operators.Count; i < n; i++)
			{
				Operator op = operators[i];
				if (op == null)
				{
					throw new System.ArgumentException(StringTable3.Get(-1480136667));
				}
				if (op.GetIndex() < 1 || op.GetIndex() > count)
				{
					throw new System.ArgumentException(StringTable3.Get(-1480136221));
				}
			}
			ApplyChange(operators, ChangeKind.Replace);
		}
		/// <summary>
		/// Appends the specified array operators to this OperatorCollection.
		/// </summary>
		/// <param name="ops">Contains sequence of appended bundle.</param>
		public void Add(Operator[] ops)
		{
			int n = Count + 1;
			foreach (Operator op in ops)
			{
				op.Index = n++;
			}
			ApplyChange(ops, ChangeKind.Add);
		}

		/// <summary>
		/// Inserts the given array of operators at the specified position within the collection.
		/// </summary>
		/// <param name="at">Index where at the most lower operator of a new data will be located.</param>
		/// <param name="ops">The array operators to append to instance.</param>
		public void Insert(int at, Operator[] ops)
		{
			int n = at;
			foreach (Operator op in ops)
			{
				op.Index = n++;
			}
			ApplyChange(ops, ChangeKind.Insert);
		}
		#endregion

		#region List Members
		/// <summary>
		/// Removes range of operators.
		/// </summary>
		/// <param name="ops">Contains range of object to remove.</param>
		public void Delete(Operator[] ops)
		{
			ApplyChange(ops, ChangeKind.Remove);
		}

		/// <summary>
		/// Removes specified range of operators.
		/// </summary>
		/// <param name="list">Represents a range of objects to remove.</param>
		public void Delete(IList<Operator> list)
		{
			ApplyChange(list, ChangeKind.Remove);
		}

		/// <summary>
		/// Inserts elements of a collection into the <see cref="OperatorCollection" /> at the specified index.
		/// </summary>
		/// <param name="at">Index (1 based) for the new operators insertion.</param>
		/// <param name="ops">The collection containing the operators to be inserted.</param>
		public void Insert(int at, IList<Operator> ops)
		{
			int previousBalance = balanceState;
			int n = at;
			foreach (Operator op in ops)
			{
				op.Index = n++;
			}
			ApplyChange(ops, ChangeKind.Insert);
			// Inserting a balanced block in front of contents that were already balanced keeps
			// them balanced. This avoids rescanning the whole list. The check must come after
			// ApplyChange, because ApplyChange resets the state to 0.
			if (at == 1 && previousBalance == 1 &&
				IsBalanced(ops)) //checking for balancing in Q-q operators.
				balanceState = 1;
		}

		/// <summary>
		/// Removes all operators from <see cref="OperatorCollection" />.
		/// </summary>
		public override void Clear()
		{
			SetOperators(new List<Operator>());
			// An empty list counts as balanced, just as IsBalanced reports for an empty sequence.
			balanceState = 1;
		}

		/// <summary>
		/// Returns a PDF operators as sequence of lines.
		/// </summary>
		/// <returns>Returns a <see cref="String"/> that contains each operator on its own line.
		/// </returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Operator op in this)
			{
				StreamUtil.AppendLine(sb, op.ToString());
			}
			return sb.ToString();
		}
		#endregion
		#region Optional Members
		
		private void AppendRange(IEnumerable<Operator> ops)
		{
			int previousBalance = balanceState;
			int n = Count + 1;
			foreach (var op in ops)
			{
				op.Index = n++;
			}
			ApplyChange(ops);
			// Appending a balanced block to balanced contents leaves them balanced. The state is
			// restored after ApplyChange, for the same reason as in Insert.
			if (previousBalance == 1 && IsBalanced(ops))
				balanceState = 1;
		}

		public void Add(ICollection<Operator> ops)
		{
			AppendRange(ops);
		}
		#endregion

		/// <summary>
		/// Checks balancing Q, q operators.
		/// </summary>
		/// <param name="op">Checking list.</param>
		/// <returns>True when the operators are balanced.</returns>
		private bool IsBalanced(IEnumerable<Operator> op)
		{
			// An operator that is not a restore makes the sequence unbalanced if it sits at level
			// zero. For example, q cm Q gives true and cm q Q gives false. An empty sequence gives
			// true.
			int balanceLevel = 0;
			foreach (Operator op1 in op)
			{
				if (op1 is GSave)
					balanceLevel++;
				if (op1 is GRestore)
					balanceLevel--;
				else if (balanceLevel == 0)
					return false; //got at least one balanced operator!
			}
			return true;
		}

		/// <summary>
		/// Checks balancing Q, q operators.
		/// </summary>
		/// <returns>True when the collection operators are balanced.</returns>
		internal bool UpdateBalanceFlag()
		{
			// The result is cached: 1 or -1 is kept until a change resets the state to 0.
			if (this.balanceState == 0 /* undefined */)
				this.balanceState = IsBalanced(this.GetOperators()) ? 1 : -1;

			return this.balanceState == 1;
		}

		/// <summary>
		/// Specifies that current object are not allowed to notify <see cref="Page.Contents"/> by changes.
		/// </summary>
		internal bool IsSuppressed()
		{
			return suppressCount > 0;
		}

		/// <summary>
		/// Begin collection updates.
		/// </summary>
		public override void SuppressUpdate()
		{
			suppressCount++;
		}
		/// <summary>
		/// Finish updates and applies changes if required.
		/// </summary>
		/// <param name="updateAll">Indicates that all items must be updated.</param>
		public void ResumeUpdate(bool updateAll)
		{
			if (updateAll)
			{
				foreach (Operator op in this)
				{
					op.Update();
				}
			}
			ResumeUpdate();
		}

		/// <summary>
		/// Finish updates and applies changes if required.
		/// </summary>
		public override void ResumeUpdate()
		{
			if (suppressCount > 0)
				suppressCount--;

			// Filter results never write content back. Their pending count is kept as it is.
			if (suppressCount == 0 && !isFilterResult && pendingUpdates > 0)
			{
                CommitChanges();

                pendingUpdates = 0;
			}
		}

		/// <summary>
		/// Cancels updates.
		/// </summary>
		public override void CancelUpdate()
		{
			// No commit happens here. Updates counted while suppressed are written by the next
			// ResumeUpdate that brings the count to zero.
			suppressCount--;
		}

		/// <summary>
		/// Gets the list of operators, loading it on demand.
		/// </summary>
		/// <returns>A <see cref="Operator"/> list.</returns>
		internal override List<Operator> GetOperatorList()
		{
			return GetOperators();
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal override IDocumentContext GetOwner()
		{
			return documentContext;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal override bool IsEmptyContent()
		{
			if (HasOperators())
			{
				return Count == 0;
			}

			IContentParser parser = new ContentParser();
			parser.SetFastMode(IsFastTextExtractionMode);
			try
			{
				long len;
				Stream stream = parser.OpenStream(source, out len);
				stream.Seek(0, SeekOrigin.Begin);
				ITextReader2 reader = FontFactory.CreateReader(stream);
				try
				{
					// Only the first operator is parsed: content is empty when none can be read.
					// Any failure to open or parse the content also counts as empty.
					return !parser.ParseNext(isFilterResult, new List<ResourceRef>(), new List<IOperatorWriter>(), reader, 0);
                }
				finally
				{
					if (reader != null)
						reader.Dispose();
				}
			}
			catch
			{
				return true;
			}
		}

		/// <summary>
		/// Reloads list of operators when it has been loaded before.
		/// <remarks>For internal purposes</remarks>
		/// </summary>
		internal void EnsureOperators()
		{
			// The list is reparsed only if it was loaded before. An unloaded list stays lazy.
			if (operators != null)
				LoadOperators();
		}

		/// <summary>
		/// Clears list of operators.
		/// <remarks>For internal purposes</remarks>
		/// </summary>
		internal void ClearOperatorCache()
		{
			if (operators != null)
			{
				// Drop operator items to free up memory.
				operators.Clear();
				operators = null;
			}
		}

		public override bool Remove(Operator op)
		{
			if(Contains(op))
			{
				// Deletion uses the operator's stored index, so that index must match its current
				// position.
				Delete(op.GetIndex());
				op.ParentCollection = null;
				return true;
			}
			return false;
		}

		public override bool Contains(Operator op)
		{
			return GetOperators().Contains(op);
		}

		private void ReleaseResources(bool v)
		{
			if (v)
			{
                NotifyObservers();

                ClearOperatorCache();
            }
		}


		public void Dispose()
		{
			ReleaseResources(true);

			GC.SuppressFinalize(this);
		}

		private sealed class OperatorEnumerator : IEnumerator<Operator>
		{
			int index = -1;
			OperatorCollection instance;

			public OperatorEnumerator(OperatorCollection instance)
			{
				this.instance = instance;
			}

			public bool MoveNext()
			{
				index++;
				return index < instance.Count;
			}

			public void Reset()
			{
				index = -1;
			}
			public Operator Current
			{
				// The indexer is one-based, so the zero-based enumerator position is shifted by
				// one. Count is read again on every MoveNext, so adding or removing items while
				// enumerating changes how far the loop runs.
				get { return (index > -1) ? instance[index + 1] : null; }
			}

			object IEnumerator.Current
			{
				get { return (index > -1) ? instance[index + 1] : null; }
			}

			public void Dispose()
			{
			}
		}
	}
}
