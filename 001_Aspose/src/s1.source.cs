/// <summary>
/// Gathers unrelated internal helpers: a preset shape renderer, a DER-encoded settings structure, a
/// formula pattern node, binary record writers, a key-exchange buffer opener, a token-driven record
/// reader, formula slot nodes, metafile page renderers, a byte decompressor, and small collection,
/// codec and constraint types. None of the shown types calls another; each works through its base
/// class or its static entry points. The TaggedBlock writers set the tag, then the size, then
/// allocate Data from GetSize, so the size must be set before Data is built. The metafile renderers
/// share one order: open the recorder, set up its graphics, draw, dispose the recorder, then patch
/// or rewind the stream.
/// </summary>
internal sealed class ShapeGeometry4 : ShapeBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[2];

	internal ShapeGeometry4(RenderContext context, float x, float y, ShapeRenderer2 renderer)
		: base(context, x, y, (ShapeObject)renderer)
	{
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly System.Drawing.Point[] vertices = new System.Drawing.Point[10]
	{
		new System.Drawing.Point(0, 0),
		new System.Drawing.Point(int.MinValue, 0),
		new System.Drawing.Point(-2147483647, -2147483646),
		new System.Drawing.Point(-2147483647, -2147483645),
		new System.Drawing.Point(-2147483647, -2147483644),
		new System.Drawing.Point(-2147483643, -2147483642),
		new System.Drawing.Point(-2147483641, -2147483642),
		new System.Drawing.Point(-2147483640, -2147483642),
		new System.Drawing.Point(21600, -2147483639),
		new System.Drawing.Point(21600, 21600)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly ushort[] segmentInfo = new ushort[2] { 8195, 32768 };

	/// <summary>
	/// Passed with vertices and segmentInfo to ShapeGeometry2; the first operand of several entries
	/// is 327 or 328, the same keys RenderShape reads from the frame adjustments.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[10]
	{
		new PathCommand3(8193, 327, 1, 2),
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(8193, 328, 1, 4),
		new PathCommand3(8193, 328, 1, 2),
		new PathCommand3(8193, 328, 3, 4),
		new PathCommand3(24578, 327, 1031, 0),
		new PathCommand3(8192, 328, 0, 0),
		new PathCommand3(8194, 327, 21600, 0),
		new PathCommand3(8194, 1031, 21600, 0),
		new PathCommand3(8194, 328, 21600, 0)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly System.Drawing.Point[] connectionPoints = new System.Drawing.Point[0];

	internal override void RenderShape()
	{
		int left = (int)buci.GetLeft();
		int top = (int)buci.GetTop();
		int width = (int)buci.GetWidth();
		int height = (int)buci.GetHeight();
		System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(left, top, width, height);
		System.Collections.ArrayList adjustments = buci.GetFrame().buyr;
		int firstAdjust = 0;
		int secondAdjust = 0;
		// Scans every adjustment pair and keeps the row of the pair whose column is 327 as the
		// first value and 328 as the second; if a column repeats, the later pair wins, and a
		// column that is absent stays 0.
		if (adjustments.Count > 0)
		{
			foreach (object item in adjustments)
			{
				IndexPair2 pair = (IndexPair2)item;
				if (pair.GetColumn() == 327)
				{
					firstAdjust = System.Convert.ToInt32(pair.GetRow());
				}
				if (pair.GetColumn() == 328)
				{
					secondAdjust = System.Convert.ToInt32(pair.GetRow());
				}
			}
			adjustValues = new int[2] { firstAdjust, secondAdjust };
		}
		// The geometry works on a 21600 by 21600 coordinate space, and the renderer maps it onto
		// the left, top, width and height read from buci.
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustValues, (PointPair[])null, 21600, 21600, int.MinValue, int.MinValue, connectionPoints);
		ShapeRenderer3 renderer = new ShapeRenderer3((ShapeKind4)39, left, top, width, height, buci.GetRightHandle().berc(), buci.GetRightHandle().berj(), buci.GetLeftHandle().aqmc(), geometry);
		// Three kzo overloads are chosen by argument type: the float rotation, the locked flag,
		// and finally the draw call with buce, buci and the float bounds.
		renderer.kzo((float)buci.GetRotation());
		renderer.kzp(buci.IsPrinted());
		renderer.kzo(buci.IsLocked2());
		renderer.kzo(buce, buci, bounds);
	}
}
internal sealed partial class ProtectionSettings : WritableContent
{
	private readonly ValueItem provider;

	private readonly Asn1Collection locators;

	private readonly Asn1Collection identifiers;

	private readonly BinaryValue label;

	private readonly BodyBlock policy;

	/// <summary>
	/// Each key is built once, at type initialization, from a StringTable entry passed through
	/// ValueItem.buka.ausj.
	/// </summary>
	public static readonly ObjectIdentifier LookupKey01 = ValueItem.buka.ausj(StringTable.xjd(-301362082));

	public static readonly ObjectIdentifier LookupKey02 = ValueItem.buka.ausj(StringTable.xjd(-301377800));

	public static readonly ObjectIdentifier LookupKey03 = ValueItem.buka.ausj(StringTable.xjd(-301262335));

	public static readonly ObjectIdentifier LookupKey04 = ValueItem.buka.ausj(StringTable.xjd(-301293011));

	public static readonly ObjectIdentifier LookupKey05 = ValueItem.buka.ausj(StringTable.xjd(-301075442));

	public static readonly ObjectIdentifier LookupKey06 = ValueItem.buka.ausj(StringTable.xjd(-300957604));

	public static readonly ObjectIdentifier LookupKey07 = ValueItem.buka.ausj(StringTable.xjd(-300956103));

	public static readonly ObjectIdentifier LookupKey08 = ValueItem.buka.ausj(StringTable.xjd(-300955727));

	public static readonly ObjectIdentifier LookupKey09 = ValueItem.buka.ausj(StringTable.xjd(-300956589));

	public static readonly ObjectIdentifier LookupKey10 = ValueItem.buka.ausj(StringTable.xjd(-301111621));

	public static readonly ObjectIdentifier LookupKey11 = ValueItem.buka.ausj(StringTable.xjd(-300942414));

	public static readonly ObjectIdentifier LookupKey12 = ValueItem.buka.ausj(StringTable.xjd(-301973530));

	public static readonly ObjectIdentifier LookupKey13 = ValueItem.buka.ausj(StringTable.xjd(-301319801));

	public static readonly ObjectIdentifier LookupKey14 = ValueItem.buka.ausj(StringTable.xjd(-301973539));

	public static readonly ObjectIdentifier LookupKey15 = ValueItem.buka.ausj(StringTable.xjd(-301973548));

	public static readonly ObjectIdentifier LookupKey16 = ValueItem.buka.ausj(StringTable.xjd(-301973565));

	public static readonly ObjectIdentifier LookupKey17 = ValueItem.buka.ausj(StringTable.xjd(-301973702));

	public static readonly ObjectIdentifier LookupKey18 = ValueItem.buka.ausj(StringTable.xjd(-301973711));

	public static readonly ObjectIdentifier LookupKey19 = ValueItem.buka.ausj(StringTable.xjd(-301973720));

	/// <summary>
	/// Wraps the locator and identifier arrays in DER sequences through btpp and btpq; label
	/// becomes a BinaryValue only when it is not null, so GetLabel later yields null for a missing
	/// label.
	/// </summary>
	public ProtectionSettings(ValueItem provider, Locator[] locators, ObjectIdentifier[] identifiers, string label, BodyBlock policy)
	{
		this.provider = provider;
		WritableContent[] items = locators;
		this.locators = DerSequence.btpp(items);
		items = identifiers;
		this.identifiers = DerSequence.btpq(items);
		this.label = ((label == null) ? null : new BinaryValue(label, true));
		this.policy = policy;
	}

	/// <summary>
	/// Returns null for null input and returns an existing ProtectionSettings unchanged; any other
	/// object is converted with Asn1Collection.FromObject and wrapped in a new instance.
	/// </summary>
	public static ProtectionSettings FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		if (source is ProtectionSettings result)
		{
			return result;
		}
		return new ProtectionSettings(Asn1Collection.FromObject(source));
	}

	public static ProtectionSettings FromSource(CellRangeExpression source, bool explicitTagging)
	{
		return new ProtectionSettings(Asn1Collection.FromStream(source, explicitTagging));
	}

	/// <summary>
	/// Differs from FromSource only in reading through Asn1Collection.FromStreamOptional instead of
	/// FromStream.
	/// </summary>
	public static ProtectionSettings FromReadOnlySource(CellRangeExpression source, bool explicitTagging)
	{
		return new ProtectionSettings(Asn1Collection.FromStreamOptional(source, explicitTagging));
	}

	public BodyBlock GetPolicy()
	{
		return policy;
	}

	public ValueItem GetProvider()
	{
		return provider;
	}

	public string GetLabel()
	{
		return label?.ToStringValue();
	}

	/// <summary>
	/// Encodes the five members into a DER sequence in a fixed order: provider as the entry tagged
	/// 0, then locators, identifiers, label and policy. Changing this order changes the encoding
	/// that readers expect.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(5);
		vector.aguv(true, 0, provider);
		vector.aguv(locators);
		vector.agux(identifiers);
		vector.agux(label);
		vector.agux(policy);
		return new DerSequence(vector);
	}
}
internal abstract partial class PatternNodeBase : VisitableNode2
{
	/// <summary>
	/// Holds flags merged in by FromIndex; zero means no flags, and every output method skips its
	/// flag step when this is zero.
	/// </summary>
	internal int flagBits;

	protected Token2 innerNode;

	public override bool CanContinue()
	{
		return innerNode != null;
	}

	public override ValueKind6 Peek()
	{
		return (ValueKind6)64;
	}

	/// <summary>
	/// Keeps the given token as the wrapped child and reports success; CanContinue turns true once
	/// a child is stored.
	/// </summary>
	public override bool ReportError(Token2 token, FormulaParser3 parser)
	{
		innerNode = token;
		return true;
	}

	public override int Index()
	{
		return flagBits;
	}

	/// <summary>
	/// Combines the new flags into flagBits through BitOps.awxh and returns this node; passing 0
	/// leaves the flags unchanged.
	/// </summary>
	public override Token2 FromIndex(int flags)
	{
		if (flags != 0)
		{
			flagBits = BitOps.awxh(flagBits, flags);
		}
		return this;
	}

	public override Token2 Reset()
	{
		flagBits = 0;
		return this;
	}

	/// <summary>
	/// Reduces the wrapped child first; if that yields null, no match expression is made, otherwise
	/// the subclass's CreateMatch result wraps the child value.
	/// </summary>
	public override FormulaValue2 ReduceTo(char[] text, FormulaParser3 parser)
	{
		FormulaValue2 value = innerNode.ReduceTo(text, parser);
		if (value == null)
		{
			return null;
		}
		ForwardingExpression expression = CreateMatch();
		expression.SetInner(value);
		return expression;
	}

	public abstract string GetText();

	protected abstract ForwardingExpression CreateMatch();

	/// <summary>
	/// Factory for the concrete wrappers; the default variant is ParenthesizedToken, the others are
	/// the nested private subclasses.
	/// </summary>
	public static PatternNodeBase CreateDefault()
	{
		return new ParenthesizedToken();
	}

	public static PatternNodeBase CreateGroup()
	{
		return new GroupNode();
	}

	public static PatternNodeBase CreateLookahead()
	{
		return new LookaheadNode();
	}

	public static PatternNodeBase CreateNegated()
	{
		return new NegatedNode();
	}

	public Token2 GetInner()
	{
		return innerNode;
	}

	public void ReplaceInner(Token2 token)
	{
		innerNode = token;
	}

	public override void VisitChildren(PassThroughFilter visitor)
	{
		innerNode = innerNode.Accept(visitor);
	}

	/// <summary>
	/// Each resolve or reduce step replaces innerNode with the child's result and returns null as
	/// soon as the child returns null, so a failed child fails the whole node.
	/// </summary>
	public override Token2 ResolveSelf(char[] text, FormulaParser3 parser)
	{
		innerNode = innerNode.ResolveSelf(text, parser);
		if (innerNode == null)
		{
			return null;
		}
		return this;
	}

	public override Token2 Resolve(char[] text, FormulaParser3 parser, FrameBuffer frame)
	{
		// After the child succeeds, writes the flags into the frame when any are set and counts
		// one more payload slot for this node.
		innerNode = innerNode.Resolve(text, parser, frame);
		if (innerNode == null)
		{
			return null;
		}
		if (flagBits != 0)
		{
			BitOps.awxg(flagBits, frame);
		}
		frame.PayloadSize++;
		return this;
	}

	public override Token2 ReduceWith(char[] text, FormulaParser3 parser, FrameBuffer frame)
	{
		// Forces parseFlags to 64 while the child is reduced unless the current value is 96, and
		// restores the saved value once the child has succeeded.
		ValueKind6 savedFlags = parser.parseFlags;
		if (savedFlags != (ValueKind6)96)
		{
			parser.parseFlags = (ValueKind6)64;
		}
		innerNode = innerNode.ReduceWith(text, parser, frame);
		if (innerNode == null)
		{
			return null;
		}
		parser.parseFlags = savedFlags;
		if (flagBits != 0)
		{
			BitOps.awxg(flagBits, frame, 0);
		}
		// Appends this node's own PeekByte value after the child's output, advancing PayloadSize
		// by one.
		frame.Buffer[frame.PayloadSize++] = PeekByte();
		return this;
	}

	/// <summary>
	/// Writes the child first, then any flags, then this node's GetText, so the node's text follows
	/// its operand.
	/// </summary>
	public override void AppendTo(char[] text, FormulaParser3 parser, System.Text.StringBuilder builder)
	{
		if (innerNode != null)
		{
			innerNode.AppendTo(text, parser, builder);
		}
		if (flagBits != 0)
		{
			BitOps.awxg(flagBits, builder);
		}
		builder.Append(GetText());
	}

	public override void AppendTo(System.Text.StringBuilder builder)
	{
		if (innerNode != null)
		{
			innerNode.AppendTo(builder);
		}
		if (flagBits != 0)
		{
			BitOps.awxg(flagBits, builder);
		}
		builder.Append(GetText());
	}

	private sealed partial class GroupNode : PatternNodeBase
	{
	}

	private sealed partial class NegatedNode : PatternNodeBase
	{
	}

	private sealed partial class LookaheadNode : PatternNodeBase
	{
	}
}
internal sealed class CacheFieldWriter : TaggedBlock
{
	/// <summary>
	/// Builds record 249 from the page: a 2-byte length of cafe, a 2-byte count of caff, then the
	/// cafe bytes. With 6 bytes in cafe the size is 10 and bytes 4 to 9 hold the copy.
	/// </summary>
	internal CacheFieldWriter(PageRef page)
	{
		SetTag((short)249);
		if (page.cafe != null)
		{
			SetSize((short)(page.cafe.Length + 4));
		}
		else
		{
			// With no cafe bytes the record still has the 4-byte header; any count field left
			// unset stays zero from the new array.
			SetSize(4);
		}
		Data = new byte[GetSize()];
		if (page.cafe != null)
		{
			// BitConverter writes the length in the machine's byte order; casting to ushort keeps
			// only the low 16 bits of a larger value.
			System.Array.Copy(System.BitConverter.GetBytes((ushort)page.cafe.Length), 0, Data, 0, 2);
		}
		if (page.caff != null)
		{
			System.Array.Copy(System.BitConverter.GetBytes((ushort)page.caff.Count), 0, Data, 2, 2);
		}
		if (page.cafe != null)
		{
			System.Array.Copy(page.cafe, 0, Data, 4, page.cafe.Length);
		}
	}

	/// <summary>
	/// Same layout as the page constructor, taking FormulaTokens as the payload and the FieldRefs
	/// count as the second header field.
	/// </summary>
	internal CacheFieldWriter(CacheField field)
	{
		SetTag((short)249);
		if (field.FormulaTokens != null)
		{
			SetSize((short)(field.FormulaTokens.Length + 4));
		}
		else
		{
			SetSize(4);
		}
		Data = new byte[GetSize()];
		if (field.FormulaTokens != null)
		{
			System.Array.Copy(System.BitConverter.GetBytes((ushort)field.FormulaTokens.Length), 0, Data, 0, 2);
		}
		if (field.FieldRefs != null)
		{
			System.Array.Copy(System.BitConverter.GetBytes((ushort)field.FieldRefs.Count), 0, Data, 2, 2);
		}
		if (field.FormulaTokens != null)
		{
			System.Array.Copy(field.FormulaTokens, 0, Data, 4, field.FormulaTokens.Length);
		}
	}
}
internal sealed class KeyExchangeEncryptor : IBufferOpener
{
	private readonly RandomSource3 random;

	public KeyExchangeEncryptor(RandomSource3 random)
	{
		if (random == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301613979));
		}
		this.random = random;
	}

	/// <summary>
	/// Rejects a null operand and any operand that is not KeyMaterial before deriving key data from
	/// the material's parent context.
	/// </summary>
	public IDisposableBuffer Open(FlagOperand operand)
	{
		if (operand == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301613998));
		}
		if (!(operand is KeyMaterial material))
		{
			throw new System.ArgumentException(StringTable.xjd(-301614001));
		}
		BitPackerContext context = material.GetParentContext().bkqd();
		CurveHelper curveHelper = new CurveHelper(context);
		CurveOperations curveOperations = new CurveOperations(context);
		byte[] encoded = new byte[context.bprk()];
		// The seed length comes from context.ablj(), and the random source supplied at
		// construction fills it.
		byte[] seed = new byte[context.ablj()];
		random.NextBytes(seed);
		ReductionResult reduction = curveHelper.bhel(seed);
		BitPackerBase firstPart = reduction.sku();
		BitPackerBase secondPart = reduction.skv();
		// Writes the two parts from bhel back to back into encoded, the second starting at offset
		// context.bprj(), so encoded must be sized by bprk() to hold both.
		firstPart.bets(encoded, 0);
		secondPart.bets(encoded, context.bprj());
		BufferWriter writer = new BufferWriter(256);
		// The digest buffer has the writer's lrm() length; the writer takes all of encoded and
		// then fills digest through lrl(digest, 0).
		byte[] digest = new byte[writer.lrm()];
		writer.lrl(encoded, 0, encoded.Length);
		writer.lrl(digest, 0);
		// betu is called on the first part before Accumulate combines both parts with the material
		// bytes.
		firstPart.betu();
		byte[] keyMaterial = curveOperations.Accumulate(firstPart, secondPart, material.ToBytes());
		// Takes the first bpre() bytes of the digest as iv, then clears the digest so the full
		// value does not stay in memory.
		byte[] iv = ArrayCopier.acrq(digest, 0, context.bpre());
		System.Array.Clear(digest, 0, digest.Length);
		return new jqm(iv, keyMaterial);
	}
}
internal sealed class ChunkHolder
{
	internal RecordMessage body;

	/// <summary>
	/// Calls bqzm once, then reads tokens until one of kind 0 ends the block. A kind 1 token reads
	/// a RecordMessage into body, so a later one replaces an earlier one; every other kind is
	/// passed with its payload to bqyq.
	/// </summary>
	internal static ChunkHolder Read(RecordReader4 reader)
	{
		ChunkHolder holder = new ChunkHolder();
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return holder;
			case 1:
				holder.body = RecordMessage.Read(reader);
				continue;
			}
			reader.bqyq(token.Payload);
		}
	}
}
internal sealed class ConfigurationTable
{
	/// <summary>
	/// Defaults to kind 19; the parameterless constructor keeps this value and a fresh empty
	/// entries table.
	/// </summary>
	internal PathCommand2 kind = (PathCommand2)19;

	internal System.Collections.Hashtable entries = new System.Collections.Hashtable();

	internal System.Collections.Hashtable extraEntries = new System.Collections.Hashtable();

	/// <summary>
	/// Uses the given table as entries itself, not a copy; extraEntries is always a new empty
	/// table.
	/// </summary>
	public ConfigurationTable(PathCommand2 kind, System.Collections.Hashtable entries)
	{
		this.kind = kind;
		this.entries = entries;
	}

	public ConfigurationTable()
	{
	}
}
internal sealed class ArrayBackedNode : ShapeSegment, ArgumentEvaluator, FormulaCopy
{
	/// <summary>
	/// The one position in the argument array that SetSlot and SetSlotChecked replace and SyncFrom
	/// leaves alone.
	/// </summary>
	private readonly int slot;

	public ArrayBackedNode(EvalContext3 context, FormulaFunction function, FormulaValue2[] values, int index, int count, int slot)
		: base(context, function, values, index, count)
	{
		this.slot = slot;
	}

	public override FormulaCopy CloneWith(EvalContext3 context)
	{
		// The copy has originalPoints.Length entries filled from the current points; a null
		// context keeps this node's own context.
		FormulaValue2[] array = new FormulaValue2[originalPoints.Length];
		System.Array.Copy(points, 0, array, 0, array.Length);
		return new ArrayBackedNode((context == null) ? node : context, sourceState, array, index, count, slot);
	}

	public override void SyncFrom(EvalContext3 context)
	{
		base.SyncFrom(context);
		// With one point or none there is nothing besides the slot to refresh. Otherwise each
		// non-null original argument other than the slot is resolved again against the context.
		if (points.Length <= 1)
		{
			return;
		}
		for (int i = 0; i < originalPoints.Length; i++)
		{
			if (i != slot && originalPoints[i] != null)
			{
				points[i] = originalPoints[i].Resolve(context);
			}
		}
	}

	/// <summary>
	/// When isDirty is set, leaves this node untouched and returns a new FormulaFunction whose
	/// copied arguments have value in the slot. Otherwise writes the slot in place, clears the
	/// function's cache and returns the same function.
	/// </summary>
	public FormulaValue2 SetSlot(FormulaValue2 value)
	{
		if (isDirty)
		{
			FormulaValue2[] array = new FormulaValue2[points.Length];
			if (array.Length > 1)
			{
				System.Array.Copy(points, 0, array, 0, array.Length);
			}
			array[slot] = value;
			return new FormulaFunction(sourceState.ResultClass(), sourceState.GetToken(), array);
		}
		points[slot] = value;
		sourceState.ClearCache();
		return sourceState;
	}

	/// <summary>
	/// Always writes the slot in place first. With checkDependency set, a dependency on node yields
	/// null; without it, a dirty and dependent function is returned as a new FormulaFunction over a
	/// copy. In other cases the cache is cleared and the function is calculated for node.
	/// </summary>
	public FormulaValue2 SetSlotChecked(FormulaValue2 value, bool checkDependency)
	{
		points[slot] = value;
		if (checkDependency)
		{
			if (sourceState.IsDependent(node, true))
			{
				return null;
			}
		}
		else if (isDirty && sourceState.IsDependent(node, true))
		{
			FormulaValue2[] array = new FormulaValue2[points.Length];
			System.Array.Copy(points, 0, array, 0, array.Length);
			return new FormulaFunction(sourceState.ResultClass(), sourceState.GetToken(), array);
		}
		sourceState.ClearCache();
		return sourceState.Calculate(node);
	}
}
internal sealed class MetafileRenderer
{
	private static float GetScreenDpi()
	{
		return DpiHelper.GetDpi();
	}

	/// <summary>
	/// When both chcr and chcs are positive they act as target pixel sizes, and the DPI becomes
	/// pixels divided by page size. For chcr 800 on a width of 8, horizontalDpi is 100; for chcs
	/// 600 on a height of 4, verticalDpi is 150; with chct set both become 100.
	/// </summary>
	internal static void RenderPageScaled(ListHelper page, System.IO.Stream stream, feh renderer, Aspose.Cells.Rendering.ImageOrPrintOptions options)
	{
		MetafileRecorder recorder = new MetafileRecorder();
		float horizontalDpi = options.HorizontalResolution;
		float verticalDpi = options.VerticalResolution;
		System.Drawing.Rectangle rectangle;
		try
		{
			if (options.chcr > 0 && options.chcs > 0)
			{
				horizontalDpi = (float)((double)options.chcr / page.abui);
				verticalDpi = (float)((double)options.chcs / page.abuj);
				if (options.chct)
				{
					verticalDpi = (horizontalDpi = System.Math.Min(horizontalDpi, verticalDpi));
				}
			}
			// Rounds up so a fractional pixel still gets room: a width of 8.25 at 100 DPI gives
			// 825, and 8.251 gives 826.
			int pixelWidth = (int)System.Math.Ceiling((double)(page.abui * horizontalDpi));
			int pixelHeight = (int)System.Math.Ceiling((double)(page.abuj * verticalDpi));
			recorder.bihx();
			rectangle = new System.Drawing.Rectangle(0, 0, pixelWidth, pixelHeight);
			recorder.bihx(rectangle, options.chdd, stream, true);
			recorder.bihw.SmoothingMode = options.SmoothingMode;
			recorder.bihw.TextRenderingHint = options.TextRenderingHint;
			recorder.bihw.PageUnit = System.Drawing.GraphicsUnit.Pixel;
			// Opaque output gets a white background. For EmfOnly the rectangle is filled with a
			// brush; other types use Clear.
			if (!options.Transparent)
			{
				if (options.chdd == System.Drawing.Imaging.EmfType.EmfOnly)
				{
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
					{
						recorder.bihw.FillRectangle(brush, rectangle);
					}
				}
				else
				{
					recorder.bihw.Clear(System.Drawing.Color.White);
				}
			}
			// The scale maps drawing done at the chosen DPI onto the recorder's own DPI, so the
			// renderer can draw in page units regardless of the device.
			float dx = horizontalDpi / recorder.bihw.DpiX;
			float dy = verticalDpi / recorder.bihw.DpiY;
			recorder.bihw.ScaleTransform(dx, dy);
			renderer.awej(page, recorder.bihw);
			renderer.awel();
		}
		finally
		{
			((System.IDisposable)recorder)?.Dispose();
		}
		// Runs after the recorder is disposed, so the stream holds the finished metafile when nbt
		// adjusts it with the final size and DPI; the stream is then rewound for the caller.
		DisplayGraphics.nbt(stream, rectangle.Width, rectangle.Height, horizontalDpi, verticalDpi);
		stream.Seek(0L, System.IO.SeekOrigin.Begin);
	}

	internal static void RenderPageAtResolution(ListHelper page, System.IO.Stream stream, feh renderer, Aspose.Cells.Rendering.ImageOrPrintOptions options)
	{
		MetafileRecorder recorder = new MetafileRecorder();
		System.Drawing.Rectangle rectangle;
		try
		{
			recorder.bihx();
			// Adds 0.999 before truncating and then 1 more, so 816 exact pixels become 817 and
			// 816.2 become 818.
			rectangle = new System.Drawing.Rectangle(0, 0, (int)((double)((float)page.abui * options.HorizontalResolution) + 0.9990000128746033) + 1, (int)((double)((float)page.abuj * options.VerticalResolution) + 0.9990000128746033) + 1);
			recorder.bihx(rectangle, System.Drawing.Imaging.EmfType.EmfPlusDual, stream, true);
			recorder.bihw.SmoothingMode = options.SmoothingMode;
			recorder.bihw.TextRenderingHint = options.TextRenderingHint;
			recorder.bihw.PageUnit = System.Drawing.GraphicsUnit.Pixel;
			if (!options.Transparent)
			{
				recorder.bihw.Clear(System.Drawing.Color.White);
			}
			float dx = options.HorizontalResolution / recorder.bihw.DpiX;
			float dy = options.VerticalResolution / recorder.bihw.DpiY;
			recorder.bihw.ScaleTransform(dx, dy);
			renderer.awej(page, recorder.bihw);
			renderer.awel();
		}
		finally
		{
			((System.IDisposable)recorder)?.Dispose();
		}
		// Only when chbj is set is the metafile adjusted, here with the screen DPI for both axes
		// rather than the requested resolution.
		if (options != null && options.chbj)
		{
			DisplayGraphics.nbt(stream, rectangle.Width, rectangle.Height, GetScreenDpi(), GetScreenDpi());
		}
		stream.Seek(0L, System.IO.SeekOrigin.Begin);
	}

	internal static void RenderPageFitted(IDrawable2 drawable, System.IO.Stream stream, Aspose.Cells.Rendering.ImageOrPrintOptions options, int width, int height)
	{
		MetafileRecorder recorder = new MetafileRecorder();
		try
		{
			recorder.bihx();
			// Scale factors are the requested resolution over the screen DPI; at 192 on a 96 DPI
			// screen, a width of 100 becomes 200 pixels.
			float dx = options.HorizontalResolution / DpiHelper.GetDpi();
			float dy = options.VerticalResolution / DpiHelper.GetDpi();
			int pixelWidth = (int)System.Math.Ceiling((double)(float)((float)width * dx));
			int pixelHeight = (int)System.Math.Ceiling((double)(float)((float)height * dy));
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, pixelWidth, pixelHeight);
			recorder.bihx(rect, System.Drawing.Imaging.EmfType.EmfPlusDual, stream, true);
			recorder.bihw.SmoothingMode = options.SmoothingMode;
			recorder.bihw.TextRenderingHint = options.TextRenderingHint;
			recorder.bihw.PageUnit = System.Drawing.GraphicsUnit.Pixel;
			// Clears to Color.Empty, so the background stays transparent whatever the options say.
			recorder.bihw.Clear(System.Drawing.Color.Empty);
			recorder.bihw.ScaleTransform(dx, dy);
			DocumentRenderer documentRenderer = new DocumentRenderer(new DefaultRenderHandler());
			documentRenderer.way(drawable, recorder.bihw);
			documentRenderer.psc();
		}
		finally
		{
			((System.IDisposable)recorder)?.Dispose();
		}
		// Rescales the header bounds after the recorder has written the stream; unlike the other
		// two methods, this one does not rewind the stream.
		DrawingUtils.ScaleEmfHeaderBounds(stream, options.HorizontalResolution, options.VerticalResolution);
	}
}
[System.Serializable]
internal sealed class StreamFormatException : System.IO.IOException
{
	public StreamFormatException()
	{
	}

	public StreamFormatException(string message)
		: base(message)
	{
	}

	public StreamFormatException(string message, System.Exception innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// Serialization constructor, used when an instance is deserialized, as the Serializable
	/// attribute needs.
	/// </summary>
	protected StreamFormatException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
	{
	}
}
internal sealed class CompressedStreamDecoder : IBytesTransformer
{
	/// <summary>
	/// Decodes one byte at a time. Bytes 1 to 8 copy that many following input bytes; 0 and 9 to
	/// 127 are copied as is; 192 and above become a space plus the byte with its top bit cleared;
	/// 128 to 191 start a two-byte back-reference.
	/// </summary>
	public byte[] Transform(byte[] input)
	{
		// Starts the output at one and a half times the input length plus one; the buffer is used
		// as a growing byte list.
		BlockVisitor output = new BlockVisitor((int)((double)input.Length * 1.5) + 1);
		int position = 0;
		while (position < input.Length)
		{
			byte b = input[position];
			position++;
			if (b >= 1 && b <= 8)
			{
				output.aaoe(input, position, b);
				position += b;
			}
			else if (b < 128)
			{
				output.aaoe(b);
			}
			else if (b >= 192)
			{
				// For 0xC1 the output is 0x20 then 0x41.
				output.aaoe((byte)32);
				output.aaoe((byte)(b ^ 0x80));
			}
			else
			{
				// A back-reference marker in the last input byte has no second byte and is
				// skipped.
				if (position >= input.Length)
				{
					continue;
				}
				int pair = (b << 8) | input[position];
				position++;
				// Bits 3 to 13 of the pair give the distance back into the output and the low 3
				// bits plus 3 give a length of 3 to 10. For 0x80 0x4A, pair 0x804A gives distance
				// 9 and length 5.
				int distance = (pair >> 3) & 0x7FF;
				int length = (pair & 7) + 3;
				// When the source run ends before the current end it is copied in one step;
				// otherwise bytes go one at a time so an overlapping run repeats bytes written in
				// this same loop.
				if (distance > length)
				{
					output.aaoe(output, output.aaod() - distance, length);
					continue;
				}
				for (int i = 0; i < length; i++)
				{
					output.aaoe(output[output.aaod() - distance]);
				}
			}
		}
		return output.aaoe(true);
	}
}
internal sealed class ChartDrawingCollection : ItemCollection6
{
	internal ChartDrawingCollection(ChartElement element, DataPoint point)
		: base(element, point)
	{
	}

	internal ChartTitle GetTitle()
	{
		return (ChartTitle)(object)bulv;
	}

	public ChartSeriesNode GetSeries()
	{
		return (ChartSeriesNode)(object)bulu;
	}

	internal DrawingContainer GetDrawing(int index)
	{
		return (DrawingContainer)InnerList[index];
	}

	/// <summary>
	/// Wraps the value in a new DrawingContainer tied to the title bulv and this collection,
	/// appends it and returns its zero-based position.
	/// </summary>
	public override int GetPriority(ItemValue value)
	{
		DrawingContainer container = new DrawingContainer((ChartTitle)(object)bulv, this);
		container.zer(value);
		InnerList.Add((object)container);
		return InnerList.Count - 1;
	}

	/// <summary>
	/// Like GetPriority, but also gives the new container the name before adding it.
	/// </summary>
	public int AddWithName(ItemValue value, string name)
	{
		DrawingContainer container = new DrawingContainer((ChartTitle)(object)bulv, this);
		container.zer(value);
		container.zer(name);
		InnerList.Add((object)container);
		return InnerList.Count - 1;
	}
}
internal static class IntegerCodec
{
	/// <summary>
	/// Chooses where the 8-byte value sits by type code: mrz reads the last 8 bytes, msa and msb
	/// read the first 8, and any other code returns 0 without reading.
	/// </summary>
	public static long ReadByTypeCode(int typeCode, byte[] data)
	{
		if (typeCode == OwnerHandle.mrz)
		{
			return ReadEndValue(data);
		}
		if (typeCode == OwnerHandle.msa)
		{
			return ReadStartValueCompat(data);
		}
		if (typeCode == OwnerHandle.msb)
		{
			return ReadStartValue(data);
		}
		return 0L;
	}

	public static long ReadStartValue(byte[] data)
	{
		return ReadAtStart(data);
	}

	public static long ReadStartValueCompat(byte[] data)
	{
		return ReadAtStart(data);
	}

	public static long ReadEndValue(byte[] data)
	{
		return ReadAtEnd(data);
	}

	public static long ReadAtStart(byte[] data)
	{
		return ReadAt(data, 0);
	}

	public static long ReadAtEnd(byte[] data)
	{
		// Reads the final 8 bytes; for a 12-byte array the offset is 4.
		return ReadAt(data, data.Length - 8);
	}

	/// <summary>
	/// acsd is called with the offset and a length of 8 before the 8 bytes are read and returned as
	/// a long.
	/// </summary>
	public static long ReadAt(byte[] data, int offset)
	{
		ArrayCopier.acsd(data, offset, 8);
		return (long)ByteConverter2.bujp(data, offset);
	}

	/// <summary>
	/// The value is passed as its unsigned bit pattern, so negative numbers keep their bits.
	/// </summary>
	public static void WriteAt(long value, byte[] data, int offset)
	{
		ArrayCopier.acsd(data, offset, 8);
		ByteConverter2.bujj((ulong)value, data, offset);
	}
}
internal sealed class ArrayElementReference : atp
{
	private System.Array array;

	private long index;

	/// <summary>
	/// Type code 24 marks this variant kind; CopyFrom accepts only sources with that code.
	/// </summary>
	public ArrayElementReference()
		: base(24)
	{
	}

	public System.Array GetArray()
	{
		return array;
	}

	public void SetArray(System.Array value)
	{
		array = value;
	}

	public long GetIndex()
	{
		return index;
	}

	public void SetIndex(long value)
	{
		index = value;
	}

	public override object ReadValue()
	{
		return array.GetValue(index);
	}

	public override void WriteValue(object value)
	{
		array.SetValue(value, index);
	}

	/// <summary>
	/// Copies the agxa value first, then requires the source to have code 24 and copies its array,
	/// index and wbv value; any other code throws ArgumentOutOfRangeException after that first copy
	/// has been made.
	/// </summary>
	public override VariantBase CopyFrom(VariantBase other)
	{
		this.agxb(other.agxa());
		if (other.agwz() == 24)
		{
			ArrayElementReference source = (ArrayElementReference)(object)other;
			SetArray(source.GetArray());
			SetIndex(source.GetIndex());
			wbv(source.wbv());
		}
		else
		{
			throw new System.ArgumentOutOfRangeException();
		}
		return this;
	}

	/// <summary>
	/// The copy points at the same array object, so writes through either reference change the same
	/// element.
	/// </summary>
	public override VariantBase Clone()
	{
		ArrayElementReference copy = new ArrayElementReference();
		copy.SetArray(array);
		copy.SetIndex(index);
		copy.wbv(wbv());
		copy.agxb(agxa());
		return copy;
	}

	/// <summary>
	/// Two references match when the index is equal and both refer to the very same array object,
	/// since == on System.Array compares references.
	/// </summary>
	public override bool IsSameAs(atp other)
	{
		ArrayElementReference reference = (ArrayElementReference)(object)other;
		if (GetIndex() == reference.GetIndex())
		{
			return GetArray() == reference.GetArray();
		}
		return false;
	}
}
internal sealed class NameDefinition
{
	public string Prefix;

	public string Target;

	public bool IsHidden;

	/// <summary>
	/// Parts and Indexes start as empty lists, never null, so callers can add to them at once.
	/// </summary>
	public System.Collections.Generic.List<string> Parts = new System.Collections.Generic.List<string>();

	public System.Collections.Generic.List<int> Indexes = new System.Collections.Generic.List<int>();
}
internal sealed class FixedLengthConstraint : IQueryBuilder, IComparableName
{
	private readonly int length;

	public FixedLengthConstraint(int length)
	{
		this.length = length;
	}

	/// <summary>
	/// Both builder methods ignore their argument and return a new constraint with the same length.
	/// </summary>
	public IQueryBuilder Where(string text)
	{
		return new FixedLengthConstraint(length);
	}

	public IQueryBuilder Filter(StringValue2 value)
	{
		return new FixedLengthConstraint(length);
	}

	/// <summary>
	/// True when the text has at least length characters; for length 3, "abc" passes and "ab"
	/// fails.
	/// </summary>
	public bool FitsText(string text)
	{
		return text.Length >= length;
	}

	public bool IsActive()
	{
		return true;
	}

	public string Label()
	{
		// Puts length question marks between two copies of the same StringTable entry.
		return StringTable.xjd(-301358173) + new string('?', length) + StringTable.xjd(-301358173);
	}

	public bool Matches(StringValue2 value)
	{
		return value.bzic().Length >= length;
	}

	/// <summary>
	/// Returns 1 when the text is shorter than length and 0 otherwise; for length 3, "ab" gives 1
	/// and "abcd" gives 0.
	/// </summary>
	public int IndexOfName(string text)
	{
		if (length - text.Length > 0)
		{
			return 1;
		}
		return 0;
	}

	public int CountMatches(StringValue2 value)
	{
		if (length - value.bzic().Length > 0)
		{
			return 1;
		}
		return 0;
	}
}
internal sealed class PaneRecord : TaggedBlock
{
	internal PaneRecord()
	{
		// Tag 65; the size and data come from one of the write methods, which must be called
		// before the record is used.
		SetTag((short)65);
	}

	/// <summary>
	/// Lays out 10 bytes: four 16-bit values from cgfm, cgfl, cgfj and cgfk at offsets 0, 2, 4 and
	/// 6, the cgfi byte at 8, and byte 9 left zero.
	/// </summary>
	internal void WriteFrozenPane(Aspose.Cells.PaneCollection panes)
	{
		SetSize(10);
		Data = new byte[10];
		System.Array.Copy(System.BitConverter.GetBytes((ushort)panes.cgfm()), 0, Data, 0, 2);
		System.Array.Copy(System.BitConverter.GetBytes((ushort)panes.cgfl()), 0, Data, 2, 2);
		System.Array.Copy(System.BitConverter.GetBytes((ushort)panes.cgfj()), 0, Data, 4, 2);
		System.Array.Copy(System.BitConverter.GetBytes((ushort)panes.cgfk()), 0, Data, 6, 2);
		Data[8] = panes.cgfi();
	}

	/// <summary>
	/// Writes the same 10-byte layout as WriteFrozenPane from the same pane values.
	/// </summary>
	internal void WriteSplitPane(Aspose.Cells.PaneCollection panes)
	{
		SetSize(10);
		Data = new byte[10];
		System.Array.Copy(System.BitConverter.GetBytes((ushort)panes.cgfm()), 0, Data, 0, 2);
		System.Array.Copy(System.BitConverter.GetBytes((ushort)panes.cgfl()), 0, Data, 2, 2);
		System.Array.Copy(System.BitConverter.GetBytes((ushort)panes.cgfj()), 0, Data, 4, 2);
		System.Array.Copy(System.BitConverter.GetBytes((ushort)panes.cgfk()), 0, Data, 6, 2);
		Data[8] = panes.cgfi();
	}
}
/// <summary>
/// A live view of the owner's children: every member walks from bcpq() along bcps(), so results
/// follow the current chain and nothing is cached.
/// </summary>
internal class NodeChain : System.Collections.IEnumerable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlagAttribute]
	private readonly Node owner;

	public NodeChain(Node owner)
	{
		this.owner = owner;
	}

	public virtual System.Collections.IEnumerator GetEnumerator()
	{
		return new NodeListEnumerator(owner);
	}

	/// <summary>
	/// Returns the number of items in the collection.
	/// </summary>
	public virtual int Count()
	{
		// Walks the whole chain on each call, so its cost grows with the number of children.
		int count = 0;
		for (Node node = owner.bcpq(); node != null; node = node.bcps())
		{
			count++;
		}
		return count;
	}

	/// <summary>
	/// Returns the item at the specified position.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public virtual Node this[int position]
	{
		get
		{
			// Returns null for a negative position or one past the last child, rather than
			// throwing.
			if (position >= 0)
			{
				Node node = owner.bcpq();
				while (node != null)
				{
					if (position == 0)
					{
						return node;
					}
					node = node.bcps();
					position--;
				}
			}
			return null;
		}
	}

	public virtual Node FindByName(string name)
	{
		Node node;
		for (node = owner.bcpq(); node != null; node = node.bcps())
		{
			// A name with a colon is compared with bcpo(), and one without a colon with bcpg.
			bool flag = name.IndexOf(':') == -1;
			if (((!flag) ? node.bcpo() : node.bcpg) == name)
			{
				return node;
			}
		}
		return null;
	}

	/// <summary>
	/// Matches only localName against bcpg and returns the first such child, or null.
	/// </summary>
	public virtual Node FindByLocalName(string name, string localName)
	{
		for (Node node = owner.bcpq(); node != null; node = node.bcps())
		{
			if (node.bcpg == localName)
			{
				return node;
			}
		}
		return null;
	}
}
