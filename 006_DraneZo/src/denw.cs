/*
 * Holds several small internal classes that share no state with one another. Tree nodes hand
 * themselves to visitors through double dispatch, and one node rebuilds itself only when its bound
 * references change. Other classes enforce cumulative length caps, flag elements whose ids are
 * duplicated, and parse a document with lazily created helpers. The rest build child matchers by
 * item id, read an index table from a big-endian reader, back a buffer with a growable byte array,
 * and read scale, offset and rotation from a GDI+ matrix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

[Serializable]
internal sealed class ElementList5 : TypeNode
	{
		/// <summary>
		/// Starts as an empty list from the constructor. SetElements stores the given reference as
		/// is, so callers who hold the list returned by GetElements change this node's contents
		/// directly.
		/// </summary>
		private List<ElementBase5> elements;

		public ElementList5()
		{
			SetElements(new List<ElementBase5>());
		}

		public List<ElementBase5> GetElements()
		{
			return elements;
		}

		public void SetElements(List<ElementBase5> value)
		{
			elements = value;
		}

		[System.Diagnostics.DebuggerStepThrough]
		public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
		{
			visitor.VisitUsing(this);
		}

		/// <summary>
		/// Pairs a position with an element; both setters are private, so an entry cannot change
		/// after construction.
		/// </summary>
		private sealed class ElementEntry
		{
			private int index;

			private ElementBase5 element;

			public ElementEntry(int index, ElementBase5 element)
			{
				SetIndex(index);
				SetElement(element);
			}

			public int GetIndex()
			{
				return index;
			}

			private void SetIndex(int value)
			{
				index = value;
			}

			public ElementBase5 GetElement()
			{
				return element;
			}

			private void SetElement(ElementBase5 value)
			{
				element = value;
			}
		}
	}
	

internal sealed class ReturnStatementEmitter : GuardedOperation
	{
		/// <summary>
		/// Precedence: an explicit color on the symbol wins; next, a palette color looked up by
		/// index when state entry 2 holds value 1; otherwise the raw index goes to gqze. The
		/// context is used only through the SymbolReference cast.
		/// </summary>
		protected override void Execute()
		{
			SymbolReference symbol = base.GetContext() as SymbolReference;
			if (symbol.HasColor())
			{
				base.GetState().bcri().gqzr(symbol.GetColor());
				return;
			}
			EntryValue value;
			// The && short-circuits, so value is compared only when bcrz reports the key as
			// present.
			if (base.GetState().bcrz((EntryKey)2, out value) && value == (EntryValue)1)
			{
				base.GetState().bcri().gqzr(PaletteColors.GetColor(symbol.GetIndex()));
				return;
			}
			base.GetState().bcri().gqze(symbol.GetIndex());
		}
	}
	

internal sealed class ImportSpecifierNode : ContextHolderBase2
	{
		private ListBackedPropertyHost target;

		public ImportSpecifierNode(IdentifierExpression2 context, ListBackedPropertyHost target) : base(context, NodeKind5.ImportSpecifier)
		{
			SetTarget(target);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		internal ListBackedPropertyHost GetTarget()
		{
			return target;
		}

		private void SetTarget(ListBackedPropertyHost value)
		{
			target = value;
		}

		internal override ElementBase Build(ref ExpressionContext.NodeEnumerator enumerator)
		{
			// Builds by asking the enumerator to choose between the target and the context.
			return enumerator.NextFirstOrSecond(GetTarget(), GetContext());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static ImportSpecifierNode Create(ListBackedPropertyHost target, IdentifierExpression2 context)
		{
			return new ImportSpecifierNode(context, target);
		}

		protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
		{
			return visitor.VisitTarget(this);
		}

		/// <summary>
		/// Reference equality on both inputs returns this unchanged, so rebinding with identical
		/// objects allocates nothing; any change yields a new node.
		/// </summary>
		public ImportSpecifierNode Bind(ListBackedPropertyHost target, IdentifierExpression2 context)
		{
			if (ReferenceEquals(target, GetTarget()) && ReferenceEquals(context, GetContext()))
			{
				return this;
			}
			return Create(target, context);
		}
	}
	

internal sealed class LengthLimiter : IStringSink
	{
		/// <summary>
		/// Running totals for AppendText and AppendLine, kept separately; no shown code resets
		/// them.
		/// </summary>
		private int textLength;

		private int lineLength;

		private readonly ResolverFactory resolverFactory;

		public LengthLimiter(ResolverFactory resolverFactory)
		{
			this.resolverFactory = resolverFactory;
		}

		public void AppendText(string text)
		{
			// While resolverFactory is active, nothing is counted or checked.
			if (resolverFactory.IsActive())
			{
				return;
			}
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			// Example: after 7 characters, appending "abcd" makes 11, which exceeds 10, so the
			// error is raised with the limit 10 as its argument.
			if (textLength + text.Length > 10)
			{
				ErrorHelper.ThrowError(PacketKinds.eurm, new object[1]
				{
					10
				});
			}
			textLength += text.Length;
		}

		public void AppendLine(string text)
		{
			if (resolverFactory.IsActive())
			{
				return;
			}
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			// Same scheme as AppendText with its own total and a cap of 40; text counted by
			// AppendText does not count here.
			if (lineLength + text.Length > 40)
			{
				ErrorHelper.ThrowError(PacketKinds.eurn, new object[1]
				{
					40
				});
			}
			lineLength += text.Length;
		}
	}
	

internal sealed class DuplicateIdRule : ProviderBase3, IRule
	{
		/// <summary>
		/// The name, description and title all come from StringDecoder2 lookups.
		/// </summary>
		public DuplicateIdRule() : base(StringDecoder2.GetString(1580444414), StringDecoder2.GetString(1580444400))
		{
			SetTitle(StringDecoder2.GetString(1580444290));
		}

		/// <summary>
		/// Selects nodes, casts each to Element6, groups by Id, keeps groups with more than one
		/// member and flattens them. Every member of a duplicated group is reported, not just the
		/// extras: ids a, a, b yield two results, both for a. Each result carries this rule and its
		/// description.
		/// </summary>
		internal override IList<EncodingSource> GetChildren(Document8 document)
		{
			List<EncodingSource> results = new List<EncodingSource>();
			NodeList4 nodes = document.QuerySelectorAll(StringDecoder2.GetString(1580447047));
			IEnumerable<Element6> elements = nodes.Select(DelegateCache.EntityCast ?? (DelegateCache.EntityCast = DelegateCache.Instance.CastToEntity));
			IEnumerable<Element6> duplicates = elements.GroupBy(DelegateCache.IdSelector ?? (DelegateCache.IdSelector = element => element.Id)).Where(DelegateCache.DuplicateFilter ?? (DelegateCache.DuplicateFilter = DelegateCache.Instance.IsDuplicate)).SelectMany(DelegateCache.DuplicateExpander ?? (DelegateCache.DuplicateExpander = DelegateCache.Instance.GetDuplicates));
			if (duplicates.Any())
			{
				foreach (ContentWrapper2 wrapper in duplicates.Select(DelegateCache.ResultSelector ?? (DelegateCache.ResultSelector = DelegateCache.Instance.ToResult)))
				{
					results.Add(new EncodingSource(this, GetDescription(), wrapper));
				}
			}
			return results;
		}

		[Serializable]
		private sealed class DelegateCache
		{
			public static Func<Node4, Element6> EntityCast;

			public static Func<Element6, string> IdSelector;

			public static Func<IGrouping<string, Element6>, bool> DuplicateFilter;

			public static Func<IGrouping<string, Element6>, IEnumerable<Element6>> DuplicateExpander;

			public static Func<Element6, ContentWrapper2> ResultSelector;

			public static readonly DuplicateIdRule.DelegateCache Instance = new DuplicateIdRule.DelegateCache();

			internal Element6 CastToEntity(Node4 node)
			{
				return node as Element6;
			}

			internal bool IsDuplicate(IGrouping<string, Element6> group)
			{
				// True when the id occurs at least twice.
				return group.Count() > 1;
			}

			internal IEnumerable<Element6> GetDuplicates(IGrouping<string, Element6> group)
			{
				return group;
			}

			internal ContentWrapper2 ToResult(Element6 element)
			{
				return new ContentWrapper2((DomElement)element);
			}
		}
	}
	

internal sealed class DocumentParser : IResultProvider
	{
		private IXmlNodeFactory documentStore;

		private StyleParser resolver;

		private yld result;

		private AttributeReader reader;

		private cus formatter;

		public yld Parse(AttributeReader reader)
		{
			// Returns null when the first name read does not match the expected root, and also
			// when any exception occurs during parsing, since the catch swallows it. A successful
			// call overwrites the result from the previous call.
			try
			{
				this.reader = reader;
				if (reader.djqg() != StringDecoder2.GetString(1580275138))
				{
					return null;
				}
				ParseContent();
				return result;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private void ParseContent()
		{
			result = new yld();
			// The parent name is captured once so that djpp can loop over its children. Each child
			// name is then matched against the three handled names.
			string parentName = reader.djqg();
			while (reader.djpp(parentName))
			{
				string name = reader.djqg();
				if (name == StringDecoder2.GetString(1580274837))
				{
					// The created node is cast to ImageRenderer2; a failed cast throws, which
					// Parse turns into null.
					result.gjui((ImageRenderer2)GetDocumentStore().CreateNode(reader));
				}
				else if (name == StringDecoder2.GetString(1580274858))
				{
					GetResolver().ReadPresentationAttributes(reader, result);
				}
				else if (name == StringDecoder2.GetString(1580698838))
				{
					result.ecet(GetFormatter().ReadChildren(reader));
				}
				else if (name == StringDecoder2.GetString(1580275005) || name == StringDecoder2.GetString(1580274823))
				{
					// These two names are passed to djpr exactly like unknown names.
					reader.djpr();
				}
				else
				{
					reader.djpr();
				}
			}
		}

		/// <summary>
		/// These getters create a default helper on first use. A setter called before Parse
		/// replaces it; setting null makes the next get create a fresh default.
		/// </summary>
		public cus GetFormatter()
		{
			if (formatter == null)
			{
				formatter = new NodeReader();
			}
			return formatter;
		}

		public void SetFormatter(cus value)
		{
			formatter = value;
		}

		public IXmlNodeFactory GetDocumentStore()
		{
			if (documentStore == null)
			{
				documentStore = new ElementDeserializer();
			}
			return documentStore;
		}

		public void SetDocumentStore(IXmlNodeFactory value)
		{
			documentStore = value;
		}

		public StyleParser GetResolver()
		{
			if (resolver == null)
			{
				resolver = new StyleParser();
			}
			return resolver;
		}

		public void SetResolver(StyleParser value)
		{
			resolver = value;
		}
	}
	

internal sealed class BindingArrayBuilder : NodeMatcher
	{
		private IFeatureLookup featureLookup;

		internal BindingArrayBuilder(OffsetSegment segment, FontTableKind kind, IFeatureLookup featureLookup, int index) : base(segment, kind, index)
		{
			this.featureLookup = featureLookup;
		}

		protected override void EnsureChildren()
		{
			// One child reader per item of dxex, at the same position. An item with id 2 must be a
			// FixedNameProvider and an item with id 3 a DefaultEntry, otherwise a BindingException
			// names the kind. Any other id throws Table2 with the kind and the id. A throw leaves
			// children partly filled.
			children = new ITokenReader[dxex.GetItems().Count];
			for (int i = 0; i < dxex.GetItems().Count; i++)
			{
				int id = dxex.GetItems()[i].GetId();
				if (id == 2)
				{
					FixedNameProvider provider = dxex.GetItems()[i] as FixedNameProvider;
					if (provider == null)
					{
						throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), dxex.GetKind()));
					}
					children[i] = new ContextualPatternMatcher(provider, dxex, dxey, featureLookup);
				}
				else if (id == 3)
				{
					DefaultEntry entry = dxex.GetItems()[i] as DefaultEntry;
					if (entry == null)
					{
						throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), dxex.GetKind()));
					}
					children[i] = new RangeMatcher(entry, dxex, dxey, featureLookup);
				}
				else
				{
					throw new Table2(string.Format(StringDecoder2.GetString(1580479884), dxex.GetKind(), dxex.GetItems()[i].GetId()));
				}
			}
		}
	}
	

internal sealed class IndexTable : BinaryRecordBase
	{
		/// <summary>
		/// Holds one value fewer than the count stored in the data; see GetExtraIndexCount.
		/// </summary>
		private readonly List<ushort> extraIndices = new List<ushort>();

		private List<ushort> firstIndices;

		private List<ushort> secondIndices;

		private readonly List<IndexPair2> pairs = new List<IndexPair2>();

		internal IndexTable(long offset) : base(offset)
		{
		}

		public int GetFirstIndexCount()
		{
			return firstIndices.Count;
		}

		/// <summary>
		/// ToArray hands out a copy, so callers cannot change the table's lists.
		/// </summary>
		public ushort[] GetFirstIndices()
		{
			return firstIndices.ToArray();
		}

		public int GetExtraIndexCount()
		{
			// Adds 1 so the result equals the stored count, whereas the read loop stores count − 1
			// values. Example: a stored 5 gives 4 values here and a result of 5; a stored 0 reads
			// nothing and returns 1.
			return extraIndices.Count + 1;
		}

		public ushort[] GetExtraIndices()
		{
			return extraIndices.ToArray();
		}

		public int GetSecondIndexCount()
		{
			return secondIndices.Count;
		}

		public ushort[] GetSecondIndices()
		{
			return secondIndices.ToArray();
		}

		public int GetPairCount()
		{
			return pairs.Count;
		}

		public IndexPair2 GetPair(int index)
		{
			return pairs[index];
		}

		public IndexPair2[] GetPairs()
		{
			return pairs.ToArray();
		}

		internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
		{
			// Fields are read in a fixed order: seek to Checksum, then the first list, the extra
			// count and values, the second list, and finally the count-prefixed pairs. The two
			// list fields stay null until this method runs, so their count getters need it first.
			// The pairs are finally validated against GetExtraIndexCount.
			reader.Seek(Checksum);
			firstIndices = BinaryRecordBase.ReadUShortList(reader);
			ushort extraCount = reader.ReadUInt16();
			for (int i = 0; i < extraCount - 1; i++)
			{
				extraIndices.Add(reader.ReadUInt16());
			}
			secondIndices = BinaryRecordBase.ReadUShortList(reader);
			for (int pairCount = reader.ReadUInt16(), i = 0; i < pairCount; i++)
			{
				ushort first = reader.ReadUInt16();
				ushort second = reader.ReadUInt16();
				pairs.Add(new IndexPair2(first, second));
			}
			BoundedSequence.ValidateItemsWithin(pairs, GetExtraIndexCount());
		}
	}
	

internal sealed class ByteBufferStream2 : ByteBuffer7
	{
		private static int initialCapacity = 256;

		private byte[] buffer;

		public ByteBufferStream2() : base(0, 2147483647, true)
		{
			buffer = new byte[initialCapacity];
		}

		protected override void StoreByte(int position, byte value)
		{
			// The buffer grows before the write. Example: with a length of 256, a store at 300
			// grows it to max(301, 512) = 512; a store at 2000 grows it to 2001.
			EnsureCapacity(position + 1);
			buffer[position] = value;
		}

		protected override int StoreBytes(int position, byte[] source, int offset, int count)
		{
			EnsureCapacity(position + count);
			Array.Copy(source, offset, buffer, position, count);
			return count;
		}

		protected override int FetchByte(int position)
		{
			// Reads never grow the buffer; a position at or past its length throws from the array
			// access.
			return buffer[position];
		}

		protected override int FetchBytes(int position, byte[] destination, int offset, int count)
		{
			Array.Copy(buffer, position, destination, offset, count);
			return count;
		}

		public override void Flush()
		{
			buffer = null;
		}

		public override int WriteTo3(StreamWriter writer, int offset, int count)
		{
			// The writer is flushed first so that its pending text reaches BaseStream before the
			// raw bytes.
			writer.Flush();
			Stream stream = writer.BaseStream;
			stream.Write(buffer, offset, count);
			return count;
		}

		/// <summary>
		/// Grows to at least double the current length to reduce repeated copying. The existing
		/// bytes are copied in full.
		/// </summary>
		private void EnsureCapacity(int size)
		{
			if (size <= buffer.Length)
			{
				return;
			}
			size = Math.Max(size, buffer.Length * 2);
			byte[] grown = new byte[size];
			Array.Copy(buffer, 0, grown, 0, buffer.Length);
			buffer = grown;
		}
	}
	

internal sealed class TransformInfo
	{
		private System.Drawing.Drawing2D.Matrix matrix;

		private System.Drawing.RectangleF clipBounds;

		public TransformInfo()
		{
			// A new Matrix is already the identity; Reset keeps it so.
			matrix = new System.Drawing.Drawing2D.Matrix();
			matrix.Reset();
		}

		public TransformInfo(TransformMatrix4 transform)
		{
			matrix = MatrixConverter.bvlf(transform);
		}

		public TransformInfo(System.Drawing.Drawing2D.Matrix matrix)
		{
			// Stores the caller's Matrix object, not a copy, so later changes made through that
			// reference show here.
			this.matrix = matrix;
		}

		public float GetScaleX()
		{
			// Elements is [m11, m12, m21, m22, dx, dy]. When m11 is 0, as in a 90° rotation [0, 1,
			// −1, 0], m21 is returned instead, giving −1.
			float scale = matrix.Elements[0];
			if (scale == 0f)
			{
				scale = matrix.Elements[2];
			}
			return scale;
		}

		public float GetScaleY()
		{
			float scale = matrix.Elements[3];
			if (scale == 0f)
			{
				scale = matrix.Elements[1];
			}
			return scale;
		}

		public float GetOffsetX()
		{
			return matrix.Elements[4];
		}

		public float GetOffsetY()
		{
			return matrix.Elements[5];
		}

		public float GetRotationAngle()
		{
			// Rounds atan(m12 / m11) to whole degrees, so results lie in −90..90 apart from the
			// two vertical cases. Example: 135° (cos −0.707, sin 0.707) gives atan(−1) = −45. When
			// both are 0, 0/0 is NaN and NaN is returned.
			float cos = matrix.Elements[0];
			float sin = matrix.Elements[1];
			if (cos == 0f && sin > 0f)
			{
				return 90f;
			}
			if (cos == 0f && sin < 0f)
			{
				return 270f;
			}
			return (float)System.Math.Round(System.Math.Atan(sin / cos) * 180.0 / 3.1415926535897931);
		}

		public float GetRotationAngleSafe()
		{
			float cos = matrix.Elements[0];
			float sin = matrix.Elements[1];
			if (cos == 0f && sin > 0f)
			{
				return 90f;
			}
			if (cos == 0f && sin < 0f)
			{
				return 270f;
			}
			// Unlike GetRotationAngle, a 180° rotation (m11 = −1, m12 = 0) returns 180 here;
			// otherwise atan(−0 / −1) would yield 0.
			if (sin == 0f && cos < 0f)
			{
				return 180f;
			}
			return (float)System.Math.Round(System.Math.Atan(sin / cos) * 180.0 / 3.1415926535897931);
		}

		public System.Drawing.Drawing2D.Matrix GetMatrix()
		{
			return matrix;
		}

		public void SetMatrix(System.Drawing.Drawing2D.Matrix value)
		{
			matrix = value;
		}

		public System.Drawing.RectangleF GetClipBounds()
		{
			return clipBounds;
		}

		public void SetClipBounds(System.Drawing.RectangleF value)
		{
			clipBounds = value;
		}

		public bool IsIdentity()
		{
			// Requires both an identity matrix and no clip bounds.
			return matrix.IsIdentity && clipBounds.IsEmpty;
		}

		public TransformInfo Clone()
		{
			// The matrix is cloned, so the copy's matrix is independent. An empty clip is left at
			// the default, which is also empty.
			TransformInfo copy = new TransformInfo(matrix.Clone());
			if (!clipBounds.IsEmpty)
			{
				copy.SetClipBounds(new System.Drawing.RectangleF(clipBounds.X, clipBounds.Y, clipBounds.Width, clipBounds.Height));
			}
			return copy;
		}
	}
