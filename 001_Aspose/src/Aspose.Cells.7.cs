/// <summary>
/// Wraps a result packet for evaluation checks, indexes the row blocks of a cell store by row,
/// builds several binary records, places an image on the first worksheet, sets up chart axis parts,
/// checks web responses by status, seals and opens byte records with a two-way cipher, and holds
/// cipher key bytes. In FormulaHandle every Evaluate variant ends in Calculate, which checks a
/// request against a sequence built from the packet's handle and signer. RowIndexBase caches the
/// last block, row and per-block cell position, so repeated lookups in one row skip the search.
/// AeadRecordCipher sets up both transforms and both base nonces once in its constructor, and each
/// record call then builds a per-record nonce from the sequence number it is given.
/// </summary>
sealed class FormulaHandle
{
	readonly ResultPacket packet;

	/// <summary>
	/// Throws ArgumentException when the source reports no packet; otherwise keeps the packet it
	/// returns.
	/// </summary>
	public FormulaHandle(PacketSource c)
	{
		if (!c.HasPacket())
		{
			throw new System.ArgumentException(StringTable.Get(-301788203), StringTable.Get(-301788369));
		}
		packet = c.GetPacket();
	}

	/// <summary>
	/// Rejects a packet whose handle has no function, so for objects built here GetValue does not
	/// return null.
	/// </summary>
	public FormulaHandle(ResultPacket c)
	{
		if (c.GetHandle().GetFunction() == null)
		{
			throw new System.ArgumentException(StringTable.Get(-301788380), StringTable.Get(-301788411));
		}
		packet = c;
	}

	public StreamHandle GetSource()
	{
		return packet.GetHandle();
	}

	public SignerInfo GetOwner()
	{
		return packet.GetSigner();
	}

	public ResultPacket GetSourceHandle()
	{
		return packet;
	}

	/// <summary>
	/// EvaluateInto applies this same test as its precondition.
	/// </summary>
	public bool IsSupportedType()
	{
		return ContentType.Supported.IsSameAs((BinaryObject)GetValue().GetExpression());
	}

	public FunctionWrapper GetValue()
	{
		return packet.GetHandle().GetFunction();
	}

	/// <summary>
	/// Returns an empty array instead of null when the packet has no tags; each tag is handed back
	/// as a DataSource unchanged.
	/// </summary>
	public DataSource[] GetItems()
	{
		Asn1Tag[] c = packet.GetTags();
		if (c == null)
		{
			return new DataSource[0];
		}
		return System.Array.ConvertAll<Asn1Tag, DataSource>(c, delegate(Asn1Tag item)
		{
			return item;
		});
	}

	/// <summary>
	/// Both this and EvaluateWith wrap the function from GetValue into a CalculationRequest and
	/// pass it to Calculate.
	/// </summary>
	public bool Evaluate(FlagOperand c)
	{
		return Calculate((CalculationRequest)new SourceReader(GetValue(), c));
	}

	public bool EvaluateWith(EvaluationContext c)
	{
		return Calculate(c.Bind(GetValue()));
	}

	/// <summary>
	/// Checks the request against a fresh sequence from CreateSequence and the packet's options.
	/// </summary>
	public bool Calculate(CalculationRequest c)
	{
		return ConversionHelper2.Check(c, (WritableContent)CreateSequence(), packet.GetOptions());
	}

	/// <summary>
	/// Throws InvalidOperationException unless the function's expression matches
	/// ContentType.Supported. The function's parent is set on c before e is parsed, so the parse
	/// runs with that expression in place.
	/// </summary>
	public bool EvaluateInto(DataSource2 c, char[] e)
	{
		FunctionWrapper g = GetValue();
		if (!ContentType.Supported.IsSameAs((BinaryObject)g.GetExpression()))
		{
			throw new System.InvalidOperationException(StringTable.Get(-301788302));
		}
		FourPartExpression i = FourPartExpression.FromObject((object)g.GetParent());
		c.SetExpression(i);
		return ConversionHelper2.Check(c.Parse(e), (WritableContent)CreateSequence(), packet.GetOptions());
	}

	/// <summary>
	/// Builds a new sequence on each call, with the handle before the signer; DER sequences keep
	/// element order, so swapping them changes the encoding.
	/// </summary>
	private DerSequence CreateSequence()
	{
		return DerSequence.Create((WritableContent)packet.GetHandle(), (WritableContent)packet.GetSigner());
	}
}

/// <summary>
/// Indexes only the nodes of the cell store that MatchesRow accepts. RowSearch.Find results below
/// zero are read as -r-1, giving the insertion index r.
/// </summary>
abstract class RowIndexBase : IRowIndex, RowCollection3
{
	/// <summary>
	/// Depth of the last matched node, or -1 when none matched; it is returned by both
	/// FirstRowNumber and LastRowNumber.
	/// </summary>
	readonly int rowNumber;
	[FieldFlag]
	Aspose.Cells.Cells cells;
	[FieldFlag]
	Aspose.Cells.RowCollection rows;
	[FieldFlag]
	CellCollection cellStore;
	/// <summary>
	/// State arrays of the matched nodes. The second-to-last entry of each is read as its value and
	/// the last entry as its row end.
	/// </summary>
	int[][] blocks;
	/// <summary>
	/// Remembered cell position per block, the same length as blocks and starting at 0. GetCell and
	/// GetCellWith update it, so the next search in that block resumes there.
	/// </summary>
	int[] cellPositions;
	TreeNode currentNode;
	Aspose.Cells.Row currentRow;
	int currentIndex;

	/// <summary>
	/// Decides whether a node is indexed; the constructor stops scanning a node's positions at its
	/// first match.
	/// </summary>
	protected abstract bool MatchesRow(TreeNode node, int position);

	internal RowIndexBase(Aspose.Cells.Cells c, Aspose.Cells.RowCollection e)
	{
		cells = c;
		rows = e;
		cellStore = e.cellCollection;
		// Sized to the store's size as an upper bound and trimmed once scanning ends.
		blocks = new int[cellStore.GetSize()][];
		TreeNode g;
		int i;
		int o;
		int v = -1;
		if (blocks.Length != 0)
		{
			i = 0;
			int[][] x;
			// Position() is called until it returns a negative value, which ends the walk.
			IPositionCursor y = cellStore.FindSegment(-1, -1, false);
			g = null;
			while (true)
			{
				o = y.Position();
				if (o < 0)
				{
					break;
				}
				g = cellStore.GetNode(o, true);
				// Nodes with no entries are never offered to MatchesRow.
				if (g.GetSize() > 0)
				{
					IPositionCursor cursor = g.FindSegment(-1, -1, false);
					bool matched = false;
					while (true)
					{
						o = cursor.Position();
						if (o < 0)
						{
							break;
						}
						if (MatchesRow(g, o))
						{
							matched = true;
							break;
						}
					}
					if (matched)
					{
						// v is overwritten on each match, so it ends as the depth of the last
						// matched node.
						blocks[i++] = (int[])g.GetState();
						v = g.GetDepth();
					}
				}
			}
			currentNode = null;
			// The caches start at the last matched block.
			if (i > 0)
			{
				currentIndex = i - 1;
				currentNode = cellStore.GetNode((object)blocks[currentIndex]);
			}
			// Example: a store of size 10 with 3 matches is copied down to 3 blocks, so Count
			// reports 3.
			if (i < blocks.Length)
			{
				x = new int[i][];
				System.Array.Copy((System.Array)blocks, 0, (System.Array)x, 0, i);
				blocks = x;
			}
		}
		// Allocated after trimming, so it always matches blocks in length, including when no block
		// matched.
		cellPositions = new int[blocks.Length];
		rowNumber = v;
	}

	/// <summary>
	/// Caches the node but leaves currentIndex as it is; callers set the index themselves.
	/// </summary>
	internal TreeNode GetBlock(int c)
	{
		currentNode = cellStore.GetNode((object)blocks[c]);
		return currentNode;
	}

	/// <summary>
	/// Creates a new Row on each call and moves its cell list to the block's remembered position.
	/// </summary>
	internal Aspose.Cells.Row GetRow(int c)
	{
		currentRow = new Aspose.Cells.Row(cells, rows, GetBlock(c), false);
		currentRow.CellList.SetPosition(cellPositions[c]);
		return currentRow;
	}

	/// <summary>
	/// The search starts from the cached index. On a miss, currentIndex becomes the insertion
	/// point, so a later search starts near it, and null is returned.
	/// </summary>
	internal TreeNode FindBlock(int c)
	{
		currentIndex = RowSearch.Find((IRowIndex)this, c, currentIndex);
		if (currentIndex < 0)
		{
			currentIndex = -currentIndex - 1;
			return null;
		}
		return GetBlock(currentIndex);
	}

	public int Count
	{
		get
		{
			return blocks.Length;
		}
	}

	public int GetValueAt(int c)
	{
		int[] e = blocks[c];
		return e[e.Length - 2];
	}

	public IAttemptTracker Sheet()
	{
		return new IntArrayEnumerator(this);
	}

	public bool IsHidden
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Gives the same per-block value as GetValueAt for every block.
	/// </summary>
	public int[] Columns()
	{
		int[] c = new int[blocks.Length];
		for (int e = 0; e < c.Length; e++)
		{
			int[] g = blocks[e];
			c[e] = g[g.Length - 2];
		}
		return c;
	}

	public int GetRowEnd(int c)
	{
		int[] e = blocks[c];
		return e[e.Length - 1];
	}

	public bool HasRows
	{
		get
		{
			return true;
		}
	}

	public Aspose.Cells.Cells SheetCells
	{
		get
		{
			return cells;
		}
	}

	public int FirstRowNumber
	{
		get
		{
			return rowNumber;
		}
	}

	public int LastRowNumber
	{
		get
		{
			return rowNumber;
		}
	}

	/// <summary>
	/// Tries the cached node and then the cached row before paying for a search.
	/// </summary>
	public TreeNode GetBlockAt(int c)
	{
		if (currentNode != null && currentNode.GetDepth() == c)
		{
			return currentNode;
		}
		if (currentRow != null && currentRow.Index == c)
		{
			return currentRow.Node;
		}
		return FindBlock(c);
	}

	/// <summary>
	/// Reuses the cached row, or builds a row on the cached node at that block's position, and only
	/// then searches.
	/// </summary>
	public Aspose.Cells.Row GetRowObject(int c)
	{
		if (currentRow != null && currentRow.Index == c)
		{
			return currentRow;
		}
		if (currentNode != null && currentNode.GetDepth() == c)
		{
			currentRow = new Aspose.Cells.Row(cells, rows, currentNode, false);
			currentRow.CellList.SetPosition(cellPositions[currentIndex]);
			return currentRow;
		}
		currentIndex = RowSearch.Find((IRowIndex)this, c, currentIndex);
		if (currentIndex < 0)
		{
			currentIndex = -currentIndex - 1;
			return null;
		}
		return GetRow(currentIndex);
	}

	/// <summary>
	/// Stores the cell list's position back for the block GetRowObject last resolved or reused, so
	/// the next lookup in this row resumes from it.
	/// </summary>
	public Aspose.Cells.Cell GetCell(int c, int e)
	{
		Aspose.Cells.Row g = GetRowObject(c);
		if (g == null)
		{
			return null;
		}
		Aspose.Cells.Cell i = g.CellList.GetOrCreate(e, true, false);
		cellPositions[currentIndex] = g.CellList.GetPosition();
		return i;
	}

	/// <summary>
	/// When the row is cached, a cell that already exists is refreshed and its record returned;
	/// otherwise the value is read from the row's node. Without a cached row, the search runs on
	/// the node alone, starting from the remembered position.
	/// </summary>
	public CellRecord4 GetCellWith(int c, CellRecord4 e, int g)
	{
		if (currentRow != null && currentRow.Index == c)
		{
			Aspose.Cells.Cell i = currentRow.CellList.GetCell((int)e.Column);
			if (i != null)
			{
				i.Refresh();
				return i.Record;
			}
			int o = currentRow.FindCellIndex((int)e.Column);
			if (o < 0)
			{
				return null;
			}
			return currentRow.Node.ReadValueAt(o, e, g);
		}
		if (currentNode == null || currentNode.GetDepth() != c)
		{
			currentNode = FindBlock(c);
			if (currentNode == null)
			{
				return null;
			}
		}
		int v = currentNode.FindPositionInRange((int)e.Column, cellPositions[currentIndex]);
		if (v < 0)
		{
			// A miss still moves the hint to the insertion point; for example, v = -4 stores 3.
			cellPositions[currentIndex] = -v - 1;
			return null;
		}
		cellPositions[currentIndex] = v;
		return currentNode.ReadValueAt(v, e, g);
	}

	/// <summary>
	/// g chooses the reverse iterator; both iterators share one way of resolving bounds.
	/// </summary>
	public EmptyRowSource CreateRangeIterator(int c, int e, bool g)
	{
		if (g)
		{
			return new ReverseRowRange(this, c, e);
		}
		return new ForwardRowRange(this, c, e);
	}

	/// <summary>
	/// Turns row arguments e and g into a block index range from startIndex up to, but not
	/// including, endIndex. A negative e starts at the first block and a negative g runs to the
	/// end. Example: if Find misses e with insertion point 1 and finds g at index 2, the range is
	/// [1, 3).
	/// </summary>
	private abstract class RowRangeIterator : EmptyRowSource
	{
		protected readonly RowIndexBase owner;

		protected readonly int startIndex;

		protected readonly int endIndex;

		protected int searchIndex;

		internal RowRangeIterator(RowIndexBase c, int e, int g)
		{
			owner = c;
			if (e < 0)
			{
				startIndex = 0;
				if (g < 0)
				{
					endIndex = c.blocks.Length;
				}
				else
				{
					searchIndex = RowSearch.Find((IRowIndex)c, g, 0);
					if (searchIndex < 0)
					{
						endIndex = -searchIndex - 1;
					}
					else
					{
						endIndex = searchIndex + 1;
					}
				}
			}
			else
			{
				searchIndex = RowSearch.Find((IRowIndex)c, e, 0);
				if (searchIndex < 0)
				{
					startIndex = -searchIndex - 1;
					if (g < 0)
					{
						endIndex = c.blocks.Length;
					}
					else if (g == e)
					{
						// e was missing and g equals e, so the range is empty.
						endIndex = startIndex;
					}
					else
					{
						searchIndex = RowSearch.Find((IRowIndex)c, g, startIndex);
						if (searchIndex < 0)
						{
							endIndex = -searchIndex - 1;
						}
						else
						{
							endIndex = searchIndex + 1;
						}
					}
				}
				else
				{
					startIndex = searchIndex;
					if (g < 0)
					{
						endIndex = c.blocks.Length;
					}
					else if (g == e)
					{
						// e was found and g equals e, so the range is that single block.
						endIndex = startIndex + 1;
					}
					else
					{
						// The search for g starts past startIndex, because g lies after e.
						searchIndex = RowSearch.Find((IRowIndex)c, g, startIndex + 1);
						if (searchIndex < 0)
						{
							endIndex = -searchIndex - 1;
						}
						else
						{
							endIndex = searchIndex + 1;
						}
					}
				}
			}
			// Runs only after all three indices are set.
			Initialize();
		}
	}

	/// <summary>
	/// Adds no members here; CreateRangeIterator picks it when g is false.
	/// </summary>
	sealed class ForwardRowRange : RowIndexBase.RowRangeIterator
	{
		internal ForwardRowRange(RowIndexBase c, int e, int g)
			: base(c, e, g)
		{
		}
	}

	sealed class ReverseRowRange : RowIndexBase.RowRangeIterator
	{
		internal ReverseRowRange(RowIndexBase c, int e, int g)
			: base(c, e, g)
		{
		}
	}
}

/// <summary>
/// Writes record 205 as: the flags byte, the 4-byte Index, a marker byte that is 1 when a label is
/// present, then the label.
/// </summary>
sealed class BinaryRecordHeader : RecordBase
{
	internal BinaryRecordHeader(ObjectStyle c)
	{
		recordType = 205;
		// Six bytes for the fixed fields. A label adds 4 bytes plus 2 per character; for example,
		// a label "AB" gives 6 + 4 + 4 = 14 bytes.
		int e = 6;
		if (c.Label != null)
		{
			e += 4 + c.Label.Length * 2;
		}
		recordData = new byte[e];
		int g = 0;
		// Only the low byte of flags is stored.
		recordData[g] = (byte)c.flags;
		g++;
		System.Array.Copy((System.Array)System.BitConverter.GetBytes(c.Index), 0, (System.Array)recordData, g, 4);
		g += 4;
		if (c.Label != null)
		{
			recordData[g] = 1;
		}
		// The offset advances even without a label, so the marker byte stays 0.
		g++;
		if (c.Label != null)
		{
			BinaryRecordCodec.WriteEmptyableString(recordData, g, c.Label);
		}
	}
}

sealed class WorksheetImageInserter
{
	[FieldFlag]
	Aspose.Cells.Workbook workbook;

	internal WorksheetImageInserter(Aspose.Cells.Workbook c)
	{
		workbook = c;
	}

	/// <summary>
	/// Always targets the first worksheet, at the row and column taken from the load options.
	/// </summary>
	internal void AddImage(string c, System.IO.Stream e, Aspose.Cells.LoadOptions g, Aspose.Cells.FileFormatType i)
	{
		ImageLoadOptions o = ImageLoadOptions.FromLoadOptions(g);
		if (i == Aspose.Cells.FileFormatType.Svg)
		{
			// SVG content is read whole into bytes for AddSvg; other formats pass the stream
			// straight to AddPicture.
			byte[] v = StreamUtilities.ReadStreamBytes(e, false);
			workbook.Worksheets[0].GetShapes().AddSvg(o.Row, 0, o.Column, 0, -1, -1, v, null);
		}
		else
		{
			workbook.Worksheets[0].GetShapes().AddPicture(o.Row, o.Column, e, 100, 100);
		}
	}
}

sealed class SheetComponentSet : AxisLayoutData
{
	internal SheetComponentSet(ChartElement c, AxisKind5 e)
		: base(c, e)
	{
		styles = new ElementRenderer(c);
		names = new AreaDefaults((ChartContext2)(object)c);
		fonts = new ElementRenderer(c);
		borders = new ElementRenderer(c);
		// Runs after styles, names, fonts and borders are set but before charts, sortState and
		// pivots, which are constructed with this object.
		InitializeLayout();
		charts = new ChartItemSet((ChartContext2)(object)c, this, ElementKind2.Chart);
		sortState = new StyleFontColor(this);
		pivots = new TextCellRenderer((ChartContext2)(object)c, this, ElementKind2.PivotTable);
	}

	internal ChartContext2 GetContainer()
	{
		return (ChartContext2)(object)container;
	}

	internal ElementRenderer GetStyles()
	{
		return (ElementRenderer)(object)styles;
	}

	internal AreaDefaults GetNames()
	{
		return (AreaDefaults)(object)names;
	}

	internal ElementRenderer GetFonts()
	{
		return (ElementRenderer)(object)fonts;
	}

	internal ElementRenderer GetBorders()
	{
		return (ElementRenderer)(object)borders;
	}

	internal StyleFontColor GetSortState()
	{
		return (StyleFontColor)(object)sortState;
	}

	internal ChartItemSet GetCharts()
	{
		return (ChartItemSet)(object)charts;
	}

	internal TextCellRenderer GetPivots()
	{
		return (TextCellRenderer)(object)pivots;
	}

	/// <summary>
	/// Category axes look at the categories and series axes look at the series; any other kind
	/// always counts as empty.
	/// </summary>
	internal bool IsEmpty()
	{
		if (GetKind() == AxisKind5.Category)
		{
			if (container.GetPoints().GetCategories().Count != 0)
			{
				return false;
			}
		}
		else if (GetKind() == AxisKind5.Series && container.GetPoints().GetSeries().Count != 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// On a logarithmic axis, this edge and the other four report Log10Safe of the raw value;
	/// otherwise they report the raw value.
	/// </summary>
	internal override double Left
	{
		get
		{
			if (IsLogarithmic())
			{
				return DrawingUtils.Log10Safe(GetRawLeft());
			}
			return GetRawLeft();
		}
	}

	internal override double Top
	{
		get
		{
			if (IsLogarithmic())
			{
				return DrawingUtils.Log10Safe(GetRawTop());
			}
			return GetRawTop();
		}
	}

	internal override double Right
	{
		get
		{
			if (IsLogarithmic())
			{
				return DrawingUtils.Log10Safe(GetRawRight());
			}
			return GetRawRight();
		}
	}

	internal override double Bottom
	{
		get
		{
			if (IsLogarithmic())
			{
				return DrawingUtils.Log10Safe(GetRawBottom());
			}
			return GetRawBottom();
		}
	}

	internal override double Depth
	{
		get
		{
			if (IsLogarithmic())
			{
				return DrawingUtils.Log10Safe(GetRawDepth());
			}
			return GetRawDepth();
		}
	}
}

/// <summary>
/// Send records the request method and Receive decides from that method and the status whether to
/// raise an error.
/// </summary>
sealed class RestResponseHandler : IWebTransport
{
	/// <summary>
	/// Null until Send runs, so before that only the OK rule in Receive applies.
	/// </summary>
	string method;

	public RestResponseHandler()
	{
	}

	/// <summary>
	/// Returns its input unchanged.
	/// </summary>
	public string Fetch(string c)
	{
		return c;
	}

	public void Send(System.Net.WebRequest c, System.IO.Stream e)
	{
		method = c.Method;
	}

	/// <summary>
	/// Three method and status pairs are accepted, one with NoContent and two with Created. Apart
	/// from those, any status other than OK goes to ThrowError.
	/// </summary>
	public void Receive(System.Net.HttpWebResponse c, System.IO.Stream e)
	{
		if (method == StringTable.Get(-301934732) && c.StatusCode == System.Net.HttpStatusCode.NoContent)
		{
			return;
		}
		if (method == StringTable.Get(-301934847) && c.StatusCode == System.Net.HttpStatusCode.Created)
		{
			return;
		}
		if (method == StringTable.Get(-301934722) && c.StatusCode == System.Net.HttpStatusCode.Created)
		{
			return;
		}
		if (c.StatusCode != System.Net.HttpStatusCode.OK)
		{
			ThrowError(c, e);
		}
	}

	void ThrowError(System.Net.HttpWebResponse c, System.IO.Stream e)
	{
		try
		{
			// An empty body gives an exception built from the status description alone.
			if (e.Length == 0L)
			{
				throw new UnsupportedMethodException(c.StatusDescription, HttpResults.InvalidRequest.Code, c.StatusCode, (string)null);
			}
			// Rewinds the stream, because the body may already have been read up to its end.
			e.Position = 0L;
			System.IO.StreamReader streamReader = new System.IO.StreamReader(e);
			try
			{
				string text = streamReader.ReadToEnd();
				ErrorResponse response = (ErrorResponse)JsonSerializer.Deserialize(text, typeof(ErrorResponse));
				// A body that does not parse into an error is kept as raw text inside a new
				// exception.
				if (response == null || response.Error == null)
				{
					response = new ErrorResponse();
					response.Error = new UnsupportedMethodException(text, HttpResults.InvalidRequest.Code, c.StatusCode, (string)null);
				}
				throw response.Error;
			}
			finally
			{
				((System.IDisposable)streamReader).Dispose();
			}
		}
		catch (UnsupportedMethodException)
		{
			// Exceptions of this type, including one built above, pass through unchanged.
			throw;
		}
		catch (System.Exception)
		{
			// Any other failure, including a parsed error of another exception type, is replaced
			// with one built from the status description.
			throw new UnsupportedMethodException(c.StatusDescription, HttpResults.InvalidRequest.Code, c.StatusCode, (string)null);
		}
	}
}

/// <summary>
/// The constructor takes the receive transform as e and the send transform as g.
/// </summary>
sealed class AeadRecordCipher : CipherBase, IRecordCipher
{
	protected readonly ViewAdapter source;

	protected readonly int headerLength;

	protected readonly int prefixLength;

	protected readonly int nonceLength;

	/// <summary>
	/// Number of bytes of the per-record nonce carried in front of the ciphertext: 8 for version 1,
	/// none for version 2.
	/// </summary>
	protected readonly int tagLength;

	protected readonly CryptoTransformBase sendCipher;

	protected readonly CryptoTransformBase receiveCipher;

	protected readonly byte[] sendNonce;

	protected readonly byte[] receiveNonce;

	protected readonly byte[] sendKeyMaterial;

	protected readonly byte[] receiveKeyMaterial;

	protected readonly bool hasSendPadding;

	protected readonly bool hasReceivePadding;

	protected readonly bool isLegacy;

	protected readonly int version;

	/// <summary>
	/// Requires the counter-sign flag on the fill and throws code 80 without it. Padding is on for
	/// legacy mode or when that side's key material is not empty.
	/// </summary>
	public AeadRecordCipher(ViewAdapter c, CryptoTransformBase e, CryptoTransformBase g, int i, int o, int v)
	{
		CellBorder outline = c.GetOutline();
		CellFill fill = outline.GetFill();
		if (!SignatureVerifier.HasCounterSignFlag(fill))
		{
			throw new ShortCodeException((short)80);
		}
		isLegacy = SignatureVerifier.HasArchiveFlag(fill);
		version = ResolveVersion(isLegacy, v);
		sendKeyMaterial = outline.GetLocalData();
		receiveKeyMaterial = outline.GetRemoteData();
		hasSendPadding = isLegacy || !ArrayCopier.IsNullOrEmpty(sendKeyMaterial);
		hasReceivePadding = isLegacy || !ArrayCopier.IsNullOrEmpty(receiveKeyMaterial);
		switch (version)
		{
		case 1:
			nonceLength = 4;
			tagLength = 8;
			break;
		case 2:
			nonceLength = 12;
			tagLength = 0;
			break;
		default:
			throw new ShortCodeException((short)80);
		}
		source = c;
		headerLength = i;
		prefixLength = o;
		sendCipher = g;
		receiveCipher = e;
		sendNonce = new byte[nonceLength];
		receiveNonce = new byte[nonceLength];
		bool isInitiator = c.IsVisible();
		if (isLegacy)
		{
			InitializeSendState();
			InitializeReceiveState();
			return;
		}
		// The key block is split as two keys of i bytes followed by two nonces. IsVisible decides
		// which half goes to which side, so two peers with opposite visibility get mirrored
		// assignments. Example: i = 16 with version 1 gives 40 bytes, with g at 0–15, e at 16–31,
		// sendNonce at 32–35 and receiveNonce at 36–39.
		int keyBlockLength = 2 * i + 2 * nonceLength;
		byte[] keyBlock = SignatureVerifier.ComputeDigest(c, keyBlockLength);
		int offset = 0;
		if (isInitiator)
		{
			g.Init(keyBlock, offset, i);
			offset += i;
			e.Init(keyBlock, offset, i);
			offset += i;
			System.Array.Copy((System.Array)keyBlock, offset, (System.Array)sendNonce, 0, nonceLength);
			offset += nonceLength;
			System.Array.Copy((System.Array)keyBlock, offset, (System.Array)receiveNonce, 0, nonceLength);
			offset += nonceLength;
		}
		else
		{
			e.Init(keyBlock, offset, i);
			offset += i;
			g.Init(keyBlock, offset, i);
			offset += i;
			System.Array.Copy((System.Array)keyBlock, offset, (System.Array)receiveNonce, 0, nonceLength);
			offset += nonceLength;
			System.Array.Copy((System.Array)keyBlock, offset, (System.Array)sendNonce, 0, nonceLength);
			offset += nonceLength;
		}
		if (offset != keyBlockLength)
		{
			throw new ShortCodeException((short)80);
		}
	}

	/// <summary>
	/// Example: version 1 with prefixLength 16 and padding on turns 100 into 100 + 1 + 16 + 8 =
	/// 125.
	/// </summary>
	public int ComputeCipherLength(int c)
	{
		return c + (hasSendPadding ? 1 : 0) + prefixLength + tagLength;
	}

	/// <summary>
	/// Caps the length c at e before adding the overhead.
	/// </summary>
	public int ComputeMinLength(int c, int e)
	{
		e = System.Math.Min(c, e);
		return e + (hasReceivePadding ? 1 : 0) + prefixLength + tagLength;
	}

	public int ComputeSealedLength(int c)
	{
		return ComputeClearLength(c);
	}

	public int ComputeOverhead(int c)
	{
		return c - prefixLength - tagLength - (hasSendPadding ? 1 : 0);
	}

	public int ComputeClearLength(int c)
	{
		return c - prefixLength - tagLength - (hasReceivePadding ? 1 : 0);
	}

	/// <summary>
	/// Uses the receiveCipher and receiveNonce fields. Output holds i reserved leading bytes, then
	/// the carried nonce bytes, then the sealed data, which is processed in place.
	/// </summary>
	public ByteSegment EncryptRecord(long c, short e, CellFill g, int i, byte[] o, int v, int x)
	{
		// Version 1 appends the 8-byte sequence number c to the 4-byte base nonce. Version 2
		// writes c into the last 8 of 12 bytes and XORs in the base nonce.
		byte[] nonce = new byte[receiveNonce.Length + tagLength];
		switch (version)
		{
		case 1:
			System.Array.Copy((System.Array)receiveNonce, 0, (System.Array)nonce, 0, receiveNonce.Length);
			BinaryHelper3.WriteUInt64(c, nonce, receiveNonce.Length);
			break;
		case 2:
		{
			BinaryHelper3.WriteUInt64(c, nonce, nonce.Length - 8);
			for (int k = 0; k < receiveNonce.Length; k++)
			{
				nonce[k] ^= receiveNonce[k];
			}
			break;
		}
		default:
			throw new ShortCodeException((short)80);
		}
		// With padding on, the original type byte goes after the payload and the outer type
		// becomes 23 or 25.
		int plainLength = x + (hasReceivePadding ? 1 : 0);
		receiveCipher.SetNonce(nonce, prefixLength, (byte[])null);
		int outputSize = receiveCipher.GetOutputSize(plainLength);
		int sealedLength = tagLength + outputSize;
		// Example: i = 5 and tagLength 8, if GetOutputSize returns 27, give a 40-byte buffer.
		byte[] output = new byte[i + sealedLength];
		int position = i;
		if (tagLength != 0)
		{
			System.Array.Copy((System.Array)nonce, nonce.Length - tagLength, (System.Array)output, position, tagLength);
			position += tagLength;
		}
		short recordType = e;
		if (hasReceivePadding)
		{
			recordType = (isLegacy ? ((short)23) : ((short)25));
		}
		byte[] header = BuildHeaderWithSalt(c, recordType, g, sealedLength, plainLength, receiveKeyMaterial);
		try
		{
			System.Array.Copy((System.Array)o, v, (System.Array)output, position, x);
			if (hasReceivePadding)
			{
				output[position + x] = (byte)e;
			}
			position += receiveCipher.Process(header, output, position, plainLength, output, position);
		}
		catch (System.IO.IOException)
		{
			throw;
		}
		catch (System.Exception ex)
		{
			throw new ShortCodeException((short)80, ex);
		}
		// Checks that the reserved bytes, carried nonce bytes and sealed output fill the whole
		// buffer exactly.
		if (position != output.Length)
		{
			throw new ShortCodeException((short)80);
		}
		return new ByteSegment(output, 0, output.Length, recordType);
	}

	/// <summary>
	/// Uses the sendCipher and sendNonce fields and decrypts i in place, starting after the carried
	/// nonce bytes.
	/// </summary>
	public DecodedRecord DecryptRecord(long c, short e, CellFill g, byte[] i, int o, int v)
	{
		// Records too short to hold the overhead throw code 50 before any cipher work.
		if (ComputeOverhead(v) < 0)
		{
			throw new ShortCodeException((short)50);
		}
		byte[] nonce = new byte[sendNonce.Length + tagLength];
		switch (version)
		{
		case 1:
			System.Array.Copy((System.Array)sendNonce, 0, (System.Array)nonce, 0, sendNonce.Length);
			// Version 1 takes the explicit nonce part from the record itself, at o.
			System.Array.Copy((System.Array)i, o, (System.Array)nonce, nonce.Length - tagLength, tagLength);
			break;
		case 2:
		{
			BinaryHelper3.WriteUInt64(c, nonce, nonce.Length - 8);
			for (int j = 0; j < sendNonce.Length; j++)
			{
				nonce[j] ^= sendNonce[j];
			}
			break;
		}
		default:
			throw new ShortCodeException((short)80);
		}
		sendCipher.SetNonce(nonce, prefixLength, (byte[])null);
		int start = o + tagLength;
		int cipherLength = v - tagLength;
		int outputSize = sendCipher.GetOutputSize(cipherLength);
		byte[] additionalAuthenticatedData = BuildHeaderWithSalt(c, e, g, v, outputSize, sendKeyMaterial);
		int written;
		try
		{
			written = sendCipher.Process(additionalAuthenticatedData, i, start, cipherLength, i, start);
		}
		catch (System.IO.IOException)
		{
			throw;
		}
		catch (System.Exception ex)
		{
			throw new ShortCodeException((short)20, ex);
		}
		// A transform that writes a length other than GetOutputSize's is rejected with code 80.
		if (written != outputSize)
		{
			throw new ShortCodeException((short)80);
		}
		short recordType = e;
		int length = outputSize;
		if (hasSendPadding)
		{
			byte last;
			// Strips trailing zero bytes and takes the last non-zero byte as the record type. For
			// example, 41 42 05 00 00 gives length 2 and type 5. A record of only zero bytes
			// throws code 10.
			do
			{
				if (--length < 0)
				{
					throw new ShortCodeException((short)10);
				}
				last = i[start + length];
			}
			while (last == 0);
			recordType = (short)(last & 0xFF);
		}
		return new DecodedRecord(i, start, length, recordType);
	}

	public void InitializeSendState()
	{
		InitializeKey(source.GetOutline(), sendCipher, sendNonce, !source.IsVisible());
	}

	public void InitializeReceiveState()
	{
		InitializeKey(source.GetOutline(), receiveCipher, receiveNonce, source.IsVisible());
	}

	public bool IsSivMode
	{
		get
		{
			return isLegacy;
		}
	}

	/// <summary>
	/// The legacy header is 5 bytes: type, the two-byte fill, then length i. Otherwise it is 13
	/// bytes: the 8-byte sequence, type, fill, then length o.
	/// </summary>
	protected byte[] BuildHeader(long c, short e, CellFill g, int i, int o)
	{
		if (isLegacy)
		{
			byte[] header = new byte[5];
			BinaryHelper3.WriteValue(e, header, 0);
			BinaryHelper3.WriteValue(g, header, 1);
			BinaryHelper3.WriteUInt16(i, header, 3);
			return header;
		}
		byte[] header2 = new byte[13];
		BinaryHelper3.WriteUInt64(c, header2, 0);
		BinaryHelper3.WriteValue(e, header2, 8);
		BinaryHelper3.WriteValue(g, header2, 9);
		BinaryHelper3.WriteUInt16(o, header2, 11);
		return header2;
	}

	/// <summary>
	/// With non-empty salt v, the layout is: 8 bytes of -1, then 25, the salt length as one byte,
	/// 25 again, the fill at 11–12, the sequence at 13–20, the salt from 21, and length o last. For
	/// example, a 4-byte salt gives 27 bytes.
	/// </summary>
	protected byte[] BuildHeaderWithSalt(long c, short e, CellFill g, int i, int o, byte[] v)
	{
		if (ArrayCopier.IsNullOrEmpty(v))
		{
			return BuildHeader(c, e, g, i, o);
		}
		int saltLength = v.Length;
		byte[] header = new byte[23 + saltLength];
		BinaryHelper3.WriteUInt64(-1L, header, 0);
		BinaryHelper3.WriteValue((short)25, header, 8);
		BinaryHelper3.WriteValue(saltLength, header, 9);
		BinaryHelper3.WriteValue((short)25, header, 10);
		BinaryHelper3.WriteValue(g, header, 11);
		BinaryHelper3.WriteUInt64(c, header, 13);
		System.Array.Copy((System.Array)v, 0, (System.Array)header, 21, saltLength);
		BinaryHelper3.WriteUInt16(o, header, 21 + saltLength);
		return header;
	}

	/// <summary>
	/// Allowed only in legacy mode. i chooses the local secret over the remote one, and a missing
	/// secret throws code 80.
	/// </summary>
	protected void InitializeKey(CellBorder c, CryptoTransformBase e, byte[] g, bool i)
	{
		if (!isLegacy)
		{
			throw new ShortCodeException((short)80);
		}
		Decoder secret = (i ? c.GetLocalSecret() : c.GetRemoteSecret());
		if (secret == null)
		{
			throw new ShortCodeException((short)80);
		}
		ExportKey(e, g, secret, c.GetAlgorithm());
	}

	/// <summary>
	/// headerLength serves as the key size here, just as i sizes each key in the constructor's
	/// split. The nonce uses a second label and nonceLength bytes.
	/// </summary>
	protected void ExportKey(CryptoTransformBase c, byte[] e, Decoder g, int i)
	{
		byte[] key = DeriveSecret(g, i, StringTable.Get(-301143396), headerLength).ToArray();
		c.Init(key, 0, headerLength);
		System.Array.Copy((System.Array)DeriveSecret(g, i, StringTable.Get(-300958934), nonceLength).ToArray(), 0, (System.Array)e, 0, nonceLength);
	}

	/// <summary>
	/// Values 1 and 3 map to version 1 outside legacy mode and to version 2 in it; value 2 always
	/// maps to 2, and anything else throws code 80.
	/// </summary>
	static int ResolveVersion(bool c, int e)
	{
		switch (e)
		{
		case 1:
		case 3:
			if (!c)
			{
				return 1;
			}
			return 2;
		case 2:
			return 2;
		default:
			throw new ShortCodeException((short)80);
		}
	}

	static Decoder DeriveSecret(Decoder c, int e, string g, int i)
	{
		return KeyLength.Derive(c, e, g, BinaryHelper3.DefaultHash, i);
	}
}

sealed class StyleAwareWriter : StyledWriterBase
{
	public StyleAwareWriter()
	{
	}

	/// <summary>
	/// Sets the style only after the base step, so it takes whatever CurrentStyle holds once base
	/// has run.
	/// </summary>
	internal override void ApplyStyle(Visitor c)
	{
		base.ApplyStyle(c);
		c.SetStyle(c.CurrentStyle);
	}
}

/// <summary>
/// Record 33 is built in two passes, sizing and then writing, and the per-type byte counts in both
/// must agree. Null entries take no bytes.
/// </summary>
sealed class ValueArraySerializer : RecordBase
{
	internal ValueArraySerializer(object[] c)
	{
		recordType = 33;
		// Example: {5, true, "ab"} takes 4 + 1 + (4 + 4) = 13 bytes.
		int size = 0;
		object value = null;
		for (int i = 0; i < c.Length; i++)
		{
			value = c[i];
			if (value is int)
			{
				size += 4;
			}
			else if (value is double)
			{
				size += 8;
			}
			else if (value is System.DateTime)
			{
				size += 8;
			}
			else if (value is string)
			{
				size += ((string)value).Length * 2 + 4;
			}
			else if (value is short)
			{
				size += 2;
			}
			else if (value is bool)
			{
				size++;
			}
			else if (value != null)
			{
				size += 4;
			}
		}
		recordData = new byte[size];
		int offset = 0;
		for (int j = 0; j < c.Length; j++)
		{
			value = c[j];
			if (value is int)
			{
				System.Array.Copy((System.Array)System.BitConverter.GetBytes((int)value), 0, (System.Array)recordData, offset, 4);
				offset += 4;
			}
			else if (value is double)
			{
				System.Array.Copy((System.Array)System.BitConverter.GetBytes((double)value), 0, (System.Array)recordData, offset, 8);
				offset += 8;
			}
			else if (value is System.DateTime)
			{
				// Eight bytes: the low 2 bytes of year and month, then one low byte each for day,
				// hour, minute and second.
				System.DateTime dateTime = (System.DateTime)value;
				System.Array.Copy((System.Array)System.BitConverter.GetBytes(dateTime.Year), 0, (System.Array)recordData, offset, 2);
				offset += 2;
				System.Array.Copy((System.Array)System.BitConverter.GetBytes(dateTime.Month), 0, (System.Array)recordData, offset, 2);
				offset += 2;
				System.Array.Copy((System.Array)System.BitConverter.GetBytes(dateTime.Day), 0, (System.Array)recordData, offset, 1);
				offset++;
				System.Array.Copy((System.Array)System.BitConverter.GetBytes(dateTime.Hour), 0, (System.Array)recordData, offset, 1);
				offset++;
				System.Array.Copy((System.Array)System.BitConverter.GetBytes(dateTime.Minute), 0, (System.Array)recordData, offset, 1);
				offset++;
				System.Array.Copy((System.Array)System.BitConverter.GetBytes(dateTime.Second), 0, (System.Array)recordData, offset, 1);
				offset++;
			}
			else if (value is string)
			{
				// The writer returns the next offset, which replaces the running one.
				offset = BinaryRecordCodec.WriteEmptyableString(recordData, offset, (string)value);
			}
			else if (value is short)
			{
				System.Array.Copy((System.Array)System.BitConverter.GetBytes((short)value), 0, (System.Array)recordData, offset, 2);
				offset += 2;
			}
			else if (value is bool)
			{
				if ((bool)value)
				{
					recordData[offset] = 1;
				}
				offset++;
			}
			else if (value != null)
			{
				System.Array.Copy((System.Array)System.BitConverter.GetBytes((int)value), 0, (System.Array)recordData, offset, 4);
				offset += 4;
			}
		}
	}

	ValueArraySerializer()
	{
	}

	/// <summary>
	/// A null operand gives an EmptyValueRecord. A kind not listed gives null, and e reaches only
	/// the array record.
	/// </summary>
	internal static RecordBase Create(Operand2 c, bool e)
	{
		if (c == null)
		{
			return new EmptyValueRecord(c);
		}
		RecordBase result = null;
		switch (c.GetKind())
		{
		case ValueKind7.Reference:
			result = new ReferenceValueRecord(c);
			break;
		case ValueKind7.Text:
			result = new TextValueRecord(c);
			break;
		case ValueKind7.Array:
			result = new ArrayValueRecord(c, e);
			break;
		case ValueKind7.Number:
			result = new LineSettings(c);
			break;
		case ValueKind7.Boolean:
			result = new ConnectionKeyBuffer(c);
			break;
		case ValueKind7.Error:
			result = new ErrorValueRecord(c);
			break;
		case ValueKind7.Empty:
			result = new EmptyValueRecord(c);
			break;
		}
		return result;
	}
}

sealed class CipherKeyMaterial : ByteSequenceBase
{
	private readonly byte[] key;

	private readonly bool ivEnabled;

	private readonly int keySize;

	private readonly byte[] iv;

	/// <summary>
	/// A null key throws ArgumentNullException and a null iv becomes an empty array. The key size
	/// must be 8, 16, 24 or 32.
	/// </summary>
	private CipherKeyMaterial(byte[] c, byte[] e, int g, bool i)
	{
		if (c == null)
		{
			throw new System.ArgumentNullException(StringTable.Get(-301848905), StringTable.Get(-301848877));
		}
		key = ArrayCopier.Clone(c);
		if (e == null)
		{
			iv = new byte[0];
		}
		else
		{
			iv = ArrayCopier.Clone(e);
		}
		switch (g)
		{
		case 8:
		case 16:
		case 24:
		case 32:
			keySize = g;
			ivEnabled = i;
			return;
		}
		throw new System.ArgumentException(StringTable.Get(-301848947));
	}

	private static readonly int DefaultKeySize = 32;

	/// <summary>
	/// Sets the iv flag; CreateDefault clears it and uses a key size of 32.
	/// </summary>
	public static CipherKeyMaterial CreateWithKeySize(byte[] c, byte[] e, int g)
	{
		return new CipherKeyMaterial(c, e, g, true);
	}

	public static CipherKeyMaterial CreateDefault(byte[] c, byte[] e)
	{
		return new CipherKeyMaterial(c, e, DefaultKeySize, false);
	}

	/// <summary>
	/// Returns the key through ArrayCopier.Clone, as GetIv does for the iv.
	/// </summary>
	public byte[] GetKey()
	{
		return ArrayCopier.Clone(key);
	}

	public bool IsIvEnabled()
	{
		return ivEnabled;
	}

	public int GetKeySize()
	{
		return keySize;
	}

	public byte[] GetIv()
	{
		return ArrayCopier.Clone(iv);
	}
}
