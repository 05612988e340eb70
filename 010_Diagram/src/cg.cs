/*
 * Holds small internal pieces that read and write document content. MoveToHandler and
 * ToggleHandler first read attributes from their source, then walk child elements by name and send
 * each match to a public method that updates a wrapped object; RegisterCommands maps the same
 * names to those methods. ItemCollection5 parents each added item to a node it builds for itself,
 * and ImagePartBuilder adds package parts and relations for resolved names and image entries.
 * PrologWriter fills a text stream when it is constructed, and Write later emits that stream with
 * its length; the remaining types are a skew transform, fixed-code records and iterator state
 * holders.
 */
using System.Diagnostics;
/// <summary>
/// Copies a move-to element's attributes and child values into the wrapped moveTo object.
/// </summary>
internal sealed class MoveToHandler : ProcessingHandler
{
	private Aspose.Diagram.RelMoveTo moveTo;
	public MoveToHandler(Aspose.Diagram.RelMoveTo e, DisposableBase f)
		: base(e.GetElement(), f)
	{
		moveTo = e;
	}
	/// <summary>
	/// Reads elements until the reader reports no more within the given element, and sends the two
	/// known child names to MoveToX or MoveToY; any other name is skipped.
	/// </summary>
	protected override void OnEnd()
	{
		TokenReader e = new TokenReader();
		e.CurrentName(string.Empty);
		while (ReaderHelper.ReadToElement(e, StringTable.GetString2(-231419251)))
		{
			if (e.CurrentName() == StringTable.GetString2(-231420291))
			{
				MoveToX();
			}
			else if (e.CurrentName() == StringTable.GetString2(-231420323))
			{
				MoveToY();
			}
		}
	}
	/// <summary>
	/// Binds the same two child names that OnEnd compares against to handler methods, named by
	/// string, on this instance.
	/// </summary>
	protected void RegisterCommands()
	{
		GetOptions().Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)) });
		GetOptions().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)) });
	}
	/// <summary>
	/// Passes the current IX and Del as defaults, so an attribute missing from the source leaves
	/// that value unchanged.
	/// </summary>
	protected override void OnProcess()
	{
		moveTo.IX = GetSource().ReadAttribute(StringTable.GetString2(-231419198), moveTo.IX);
		moveTo.Del = GetSource().ReadAttribute(StringTable.GetString2(-231419205), moveTo.Del);
	}
	public void MoveToX()
	{
		ApplyValue(moveTo.X);
	}
	public void MoveToY()
	{
		ApplyValue(moveTo.Y);
	}
}
internal static class IteratorStates
{
	/// <summary>
	/// Iterator state holder: its constructor stores the starting state and the id of the
	/// constructing thread.
	/// </summary>
	internal sealed class IntIteratorOne : IEnumerableOf<int>, IEnumerableSource, IIndexedEnumerator<int>, IResettable, IEnumeratorBase
	{
		private int state;
		private int current;
		private int initialThreadId;
		private int end;
		public int index;
		private int start;
		private int step;
		private IIndexedEnumerator<int> inner;
		private int offset;
		[DebuggerHidden]
		public IntIteratorOne(int e)
		{
			state = e;
			initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
	}
	internal sealed class IntIteratorTwo : IEnumerableOf<int>, IEnumerableSource, IIndexedEnumerator<int>, IResettable, IEnumeratorBase
	{
		private int state;
		private int current;
		private int initialThreadId;
		private int end;
		public int index;
		private int start;
		private IIndexedEnumerator<int> inner;
		[DebuggerHidden]
		public IntIteratorTwo(int e)
		{
			state = e;
			initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
	}
	internal sealed class IntIteratorThree : IEnumerableOf<int>, IEnumerableSource, IIndexedEnumerator<int>, IResettable, IEnumeratorBase
	{
		private int state;
		private int current;
		private int initialThreadId;
		private int end;
		[DebuggerHidden]
		public IntIteratorThree(int e)
		{
			state = e;
			initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
	}
}
/// <summary>
/// Collection whose items are parented to a node owned by the collection, with an optional
/// alternate node name.
/// </summary>
internal sealed class ItemCollection5 : Aspose.Diagram.Collection<CollectionItem>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ParentContext context;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool useAlternateName;
	internal ItemCollection5(ParentContext e)
	{
		context = new ItemCollectionNode(this, e);
	}
	/// <summary>
	/// useAlternateName must be set before the node is built, because the ItemCollectionNode
	/// constructor calls GetNodeName and reads this flag.
	/// </summary>
	internal ItemCollection5(ParentContext e, bool f)
	{
		useAlternateName = f;
		context = new ItemCollectionNode(this, e);
	}
	internal ParentContext GetNodes()
	{
		return context;
	}
	/// <summary>
	/// Returns the first name unless the collection was built with the flag set to true.
	/// </summary>
	internal string GetNodeName()
	{
		if (!useAlternateName)
		{
			return StringTable.GetString2(-231413604);
		}
		return StringTable.GetString2(-231413947);
	}
	/// <summary>
	/// Re-parents the item's node under this collection's node, then appends it and returns its
	/// index: with two items already present, the new item gets index 2.
	/// </summary>
	public int AddItem(CollectionItem e)
	{
		e.GetNode().SetParent(GetNodes());
		base.InnerList.Add(e);
		int f = base.InnerList.Count - 1;
		return f;
	}
	public void RemoveItem(CollectionItem e)
	{
		base.InnerList.Remove(e);
	}
	/// <summary>
	/// Linear scan that returns the first item with a matching id, or null when none matches or the
	/// list is empty.
	/// </summary>
	public CollectionItem FindItemById(int e)
	{
		foreach (CollectionItem f in base.InnerList)
		{
			if (f.GetId() == e)
			{
				return f;
			}
		}
		return null;
	}
	internal sealed class ItemCollectionNode : ParentContext
	{
		private ItemCollection5 owner;
		/// <summary>
		/// Passes the owner's node name and the given parent to the base; the one-argument overload
		/// passes a null parent.
		/// </summary>
		internal ItemCollectionNode(ItemCollection5 e, ParentContext f)
			: base(e.GetNodeName(), f)
		{
			owner = e;
		}
		internal ItemCollectionNode(ItemCollection5 e)
			: this(e, (ParentContext)null)
		{
		}
	}
}
/// <summary>
/// Collects parts for a package: StartPart opens the current part, and each resolved name or entry
/// adds a relation to that part.
/// </summary>
internal sealed class ImagePartBuilder : NameResolver
{
	private readonly PackageReader2 package;
	private ImagePart currentPart;
	private PositionState options;
	internal ImagePartBuilder(PackageReader2 e)
		: base(StringTable.GetString2(-231356129))
	{
		package = e;
	}
	/// <summary>
	/// Relies on StartPart having been called first, since the relation is added to currentPart.
	/// </summary>
	internal override string ResolveName(FontFace e)
	{
		string f = base.ResolveName(e);
		currentPart.GetRelations().Add(StringTable.GetString2(-231349624), f, false);
		return f;
	}
	/// <summary>
	/// Resolves the bytes through the base class, then records a relation from the current part to
	/// the resolved entry's name.
	/// </summary>
	internal override ResolvedEntry ResolveEntry(byte[] e, ImageCrop f)
	{
		ResolvedEntry i = base.ResolveEntry(e, f);
		currentPart.GetRelations().Add(StringTable.GetString2(-231349624), i.GetName(), false);
		return i;
	}
	/// <summary>
	/// Adds one encoded file for each char map, keyed by its dictionary key, and then one image
	/// part for each cached entry.
	/// </summary>
	internal override void Reset()
	{
		ImagePart by;
		foreach (System.Collections.DictionaryEntry ch in GetCharMaps())
		{
			package.GetParts().Add(KeyedFileExporter.CreateEncodedFile((CharMapper)ch.Value, (string)ch.Key));
		}
		foreach (ResolvedEntry co in GetCacheByHash().Values)
		{
			by = CreatePart(co);
			package.GetParts().Add(by);
		}
	}
	/// <summary>
	/// The index is formatted into the part name; the new part is added to the package and becomes
	/// the target for later relations.
	/// </summary>
	internal void StartPart(int e)
	{
		ImagePart f = new ImagePart(string.Format(StringTable.GetString2(-231349943), (object)e), StringTable.GetString2(-231349980));
		package.GetParts().Add(f);
		currentPart = f;
	}
	/// <summary>
	/// Chooses the content type from the detected payload format and writes the whole payload into
	/// the new part's stream.
	/// </summary>
	private static ImagePart CreatePart(ResolvedEntry e)
	{
		ImageFormat2 f = ImageFormatDetector.DetectFormat(e.GetPayload());
		ImagePart i = new ImagePart(e.GetName(), GetContentType(f));
		i.GetStream().Write(e.GetPayload(), 0, e.GetPayload().Length);
		return i;
	}
	/// <summary>
	/// Only Jpeg, Png and Tiff have content types; any other detected format throws
	/// InvalidOperationException, so Reset fails on such a payload.
	/// </summary>
	private static string GetContentType(ImageFormat2 e)
	{
		ImageFormat2 f = e;
		switch (f)
		{
		case ImageFormat2.Jpeg:
			return StringTable.GetString2(-231459776);
		case ImageFormat2.Png:
			return StringTable.GetString2(-231414139);
		case ImageFormat2.Tiff:
			return StringTable.GetString2(-231349993);
		default:
			throw new System.InvalidOperationException(StringTable.GetString2(-231349792));
		}
	}
	internal PackageReader2 GetDocument()
	{
		return package;
	}
	internal ImagePart GetCurrentPart()
	{
		return currentPart;
	}
	internal PositionState GetOptions3()
	{
		return options;
	}
	internal void SetOptions(PositionState e)
	{
		options = e;
	}
}
internal sealed class DefaultHeaderRecord : LabeledRecord
{
	/// <summary>
	/// Builds the record from a byte array at the given offset; the parameterless overload builds
	/// it without data, and both pass the same label and code.
	/// </summary>
	public DefaultHeaderRecord(byte[] e, int f)
		: base(e, f, StringTable.GetString2(-231447303), 16527)
	{
	}
	public DefaultHeaderRecord()
		: base(StringTable.GetString2(-231447303), 16527)
	{
	}
}
/// <summary>
/// Sets one of two gradient colours: the toggled flag chooses the first colour when true and the
/// second when false.
/// </summary>
internal sealed class ToggleHandler : ProcessorBase
{
	private ColorGradientSource gradient;
	private bool toggled;
	public ToggleHandler(ColorGradientSource e, DisposableBase f)
		: base(e.GetNode(), f)
	{
		gradient = e;
	}
	protected override void OnEnd()
	{
		TokenReader e = new TokenReader();
		e.CurrentName(string.Empty);
		// Reads child elements until the end of the owner's element. The toggle elements must come
		// before the text or dialog elements they are meant to affect, because those use the flag
		// as it stands.
		while (ReaderHelper.ReadElement(e, GetOwner().GetName()))
		{
			if (e.CurrentName() == StringTable.GetString2(-231395602))
			{
				EnableToggle();
			}
			else if (e.CurrentName() == StringTable.GetString2(-231395614))
			{
				DisableToggle();
			}
			else if (e.CurrentName() == StringTable.GetString2(-231446133))
			{
				ApplyText();
			}
			else if (e.CurrentName() == StringTable.GetString2(-231446119))
			{
				ShowDialog();
			}
		}
	}
	protected void RegisterCommands()
	{
		GetOptions().Register(StringTable.GetString2(-231395602), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395594)) });
		GetOptions().Register(StringTable.GetString2(-231395614), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395642)) });
		GetOptions().Register(StringTable.GetString2(-231446133), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446423)) });
		GetOptions().Register(StringTable.GetString2(-231446119), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446412)) });
	}
	public void EnableToggle()
	{
		toggled = true;
	}
	public void DisableToggle()
	{
		toggled = false;
	}
	/// <summary>
	/// An empty or missing attribute leaves both colours unchanged; otherwise a fixed prefix is
	/// added before the text is parsed as an HTML colour.
	/// </summary>
	public void ApplyText()
	{
		string e = GetSource().ReadAttribute(StringTable.GetString2(-231446462), string.Empty);
		if (e.Length > 0)
		{
			if (toggled)
			{
				gradient.FirstColor(DiagramValueConverter.ParseHtmlColor(StringTable.GetString2(-231446444) + e));
			}
			else
			{
				gradient.SecondColor(DiagramValueConverter.ParseHtmlColor(StringTable.GetString2(-231446444) + e));
			}
		}
	}
	/// <summary>
	/// Runs a nested handler on whichever colour the toggle currently selects.
	/// </summary>
	public void ShowDialog()
	{
		if (toggled)
		{
			new SheetNodeHandler(gradient.FirstColor(), GetSource()).Run();
		}
		else
		{
			new SheetNodeHandler(gradient.SecondColor(), GetSource()).Run();
		}
	}
	public void OnLoad()
	{
	}
	public void OnShow()
	{
	}
	public void OnHide()
	{
	}
	public void OnClose()
	{
	}
}
/// <summary>
/// Builds its text content once, in the constructor, from the document properties and the save
/// context.
/// </summary>
internal sealed class PrologWriter : SectionNode
{
	private DocumentProperties2 properties;
	private System.IO.MemoryStream stream;
	public PrologWriter(BlockContext e, DocumentProperties2 f)
		: base(e)
	{
		properties = f;
		// When no creation date is set, the stream is left empty and nothing is written here, so
		// Write emits a zero-length stream for such properties.
		if (properties.CreatedDate() == System.DateTime.MinValue)
		{
			stream = new System.IO.MemoryStream();
			return;
		}
		stream = new System.IO.MemoryStream();
		System.IO.StreamWriter i = new System.IO.StreamWriter(stream);
		i.WriteLine(StringTable.GetString2(-231344959));
		i.WriteLine(StringTable.GetString2(-231345290));
		i.WriteLine(StringTable.GetString2(-231345358));
		i.WriteLine(StringTable.GetString2(-231345206));
		// The two dates are formatted the same way, and each optional field after them is written
		// only when its value is non-null and non-empty.
		i.WriteLine(StringTable.GetString2(-231345256) + ValueFormatter.FormatDate(properties.CreatedDate()) + StringTable.GetString2(-231345561));
		i.WriteLine(StringTable.GetString2(-231345585) + ValueFormatter.FormatDate(properties.ModifiedDate()) + StringTable.GetString2(-231345578));
		if (!string.IsNullOrEmpty(properties.LastAuthor()))
		{
			i.WriteLine(StringTable.GetString2(-231345602) + Escape(properties.LastAuthor()) + StringTable.GetString2(-231345658));
		}
		i.WriteLine(StringTable.GetString2(-231345425));
		i.WriteLine(StringTable.GetString2(-231345424));
		i.WriteLine(StringTable.GetString2(-231345535));
		if (!string.IsNullOrEmpty(properties.Title()))
		{
			i.WriteLine(StringTable.GetString2(-231345802) + Escape(properties.Title()) + StringTable.GetString2(-231345859));
		}
		if (!string.IsNullOrEmpty(properties.Subject()))
		{
			i.WriteLine(StringTable.GetString2(-231345894) + Escape(properties.Subject()) + StringTable.GetString2(-231345674));
		}
		if (!string.IsNullOrEmpty(properties.Author()))
		{
			i.WriteLine(StringTable.GetString2(-231345747) + Escape(properties.Author()) + StringTable.GetString2(-231345774));
		}
		i.WriteLine(StringTable.GetString2(-231345425));
		i.WriteLine(StringTable.GetString2(-231346107));
		if (!string.IsNullOrEmpty(properties.Template()))
		{
			i.WriteLine(StringTable.GetString2(-231346149) + Escape(properties.Template()) + StringTable.GetString2(-231345952));
		}
		if (!string.IsNullOrEmpty(properties.Keywords()))
		{
			i.WriteLine(StringTable.GetString2(-231345970) + Escape(properties.Keywords()) + StringTable.GetString2(-231345957));
		}
		i.WriteLine(StringTable.GetString2(-231345425));
		i.WriteLine(StringTable.GetString2(-231346015));
		// GetConformanceLevel throws when the save context is not IsPdfA1, so constructing this
		// node fails in that case unless no creation date is set.
		i.WriteLine(StringTable.GetString2(-231346355) + GetConformanceLevel(sheet.GetSaveContext()) + StringTable.GetString2(-231346343));
		i.WriteLine(StringTable.GetString2(-231346394) + GetConformancePart(sheet.GetSaveContext()) + StringTable.GetString2(-231346423));
		i.WriteLine(StringTable.GetString2(-231345425));
		i.WriteLine(StringTable.GetString2(-231346195));
		i.WriteLine(StringTable.GetString2(-231346178));
		i.WriteLine(StringTable.GetString2(-231346231));
		i.Flush();
		// Closing the writer also closes the memory stream, but MemoryStream.ToArray still returns
		// its contents after close, which Write relies on.
		i.Close();
	}
	private static int GetConformanceLevel(SaveContext e)
	{
		if (e.IsPdfA1())
		{
			return 1;
		}
		throw new System.ArgumentException(StringTable.GetString2(-231346221) + e.Conformance());
	}
	/// <summary>
	/// Returns one of two fixed strings, chosen by IsPdfA1a.
	/// </summary>
	private static string GetConformancePart(SaveContext e)
	{
		if (!e.IsPdfA1a())
		{
			return StringTable.GetString2(-231412290);
		}
		return StringTable.GetString2(-231420797);
	}
	/// <summary>
	/// Replaces every occurrence of one fixed string with another in the property values written
	/// into the text.
	/// </summary>
	private static string Escape(string e)
	{
		return e.Replace(StringTable.GetString2(-231418275), StringTable.GetString2(-231438978));
	}
	public override void Write(StringTableWriter e)
	{
		e.AddEntry(this);
		e.BeginDictionary();
		e.WriteEntry(StringTable.GetString2(-231352829), StringTable.GetString2(-231353210));
		e.WriteEntry(StringTable.GetString2(-231352604), StringTable.GetString2(-231357454));
		// The length entry is taken from the same byte array that is written after the dictionary,
		// so the two always match.
		byte[] f = stream.ToArray();
		e.WriteToken(StringTable.GetString2(-231354620), f.Length);
		e.EndDictionary();
		e.WriteToken(StringTable.GetString2(-231354598));
		e.WriteBytes(f, 0, f.Length);
		e.WriteToken(StringTable.GetString2(-231354391));
		e.WriteEnd();
	}
}
internal sealed class SkewTransform : IBoundsProvider
{
	private float angle;
	public SkewTransform()
	{
	}
	public float GetAngle()
	{
		return angle;
	}
	public void SetAngle(float e)
	{
		angle = e;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public AnchorKind GetDefaultMode()
	{
		return AnchorKind.Skew;
	}
	/// <summary>
	/// Converts degrees to radians and shifts Y by X times tan(angle); X is kept. At 45 degrees,
	/// (2, 3) becomes (2, 5).
	/// </summary>
	public System.Drawing.PointF TransformPoint(System.Drawing.PointF e)
	{
		double f = (double)angle * System.Math.PI / 180.0;
		float i = e.Y + e.X * (float)System.Math.Tan(f);
		return new System.Drawing.PointF(e.X, i);
	}
	/// <summary>
	/// Transforms the four corners and returns their bounding box. At 45 degrees, rectangle (0, 0,
	/// 2, 1) maps to corners (0,0), (2,2), (0,1), (2,3), giving (0, 0, 2, 3); X extents never
	/// change.
	/// </summary>
	public System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF e)
	{
		System.Drawing.PointF f = TransformPoint(new System.Drawing.PointF(e.X, e.Y));
		System.Drawing.PointF i = TransformPoint(new System.Drawing.PointF(e.X + e.Width, e.Y));
		System.Drawing.PointF v = TransformPoint(new System.Drawing.PointF(e.X, e.Y + e.Height));
		System.Drawing.PointF @as = TransformPoint(new System.Drawing.PointF(e.X + e.Width, e.Y + e.Height));
		float by = System.Math.Min(System.Math.Min(f.X, i.X), System.Math.Min(v.X, @as.X));
		float ch = System.Math.Min(System.Math.Min(f.Y, i.Y), System.Math.Min(v.Y, @as.Y));
		float co = System.Math.Max(System.Math.Max(f.X, i.X), System.Math.Max(v.X, @as.X));
		float @do = System.Math.Max(System.Math.Max(f.Y, i.Y), System.Math.Max(v.Y, @as.Y));
		return new System.Drawing.RectangleF(by, ch, co - by, @do - ch);
	}
}
internal sealed class DefaultRecordType : LabeledIntToken
{
	public DefaultRecordType()
		: base(2, StringTable.GetString2(-231448562), 1073741950)
	{
	}
}
internal sealed class ConcatenatedValue : RecordBase
{
	/// <summary>
	/// Takes the byte after the offset as the first base argument; the parameterless overload
	/// passes 0.
	/// </summary>
	public ConcatenatedValue(byte[] e, int f)
		: base(e[f + 1], 5)
	{
	}
	public ConcatenatedValue()
		: base(0, 5)
	{
	}
	/// <summary>
	/// Joins all arguments with no separator, then places a fixed string and the joined text into a
	/// two-slot format. With no arguments, the joined text is empty.
	/// </summary>
	public override string FormatText(params string[] e)
	{
		string f = string.Empty;
		int i;
		for (i = 0; i < e.Length; i++)
		{
			f += e[i];
		}
		string v = string.Format(StringTable.GetString2(-231419979), StringTable.GetString2(-231418432), f);
		return v;
	}
	/// <summary>
	/// Needs GetLength of at least 5: byte 0 is the tag, and bytes 1 to 4 hold the first four bytes
	/// of GetCode's BitConverter form, in the machine's byte order.
	/// </summary>
	public override byte[] SerializeBytes()
	{
		byte[] e = new byte[GetLength()];
		e[0] = 145;
		System.Array.Copy(System.BitConverter.GetBytes(GetCode()), 0, e, 1, 4);
		return e;
	}
}
internal sealed class NamePair3
{
	internal string first;
	internal string second;
	internal NamePair3(string e, string f)
	{
		first = e;
		second = f;
	}
}
internal sealed class FormattedText : MarkerRecord5
{
	public FormattedText()
	{
	}
	/// <summary>
	/// Passes the argument array directly as the format arguments, so the format string must not
	/// refer to more slots than there are arguments.
	/// </summary>
	public override string FormatText(params string[] e)
	{
		return string.Format(StringTable.GetString2(-231374546), e);
	}
	/// <summary>
	/// Only the tag byte is set; the rest of the GetLength bytes stay zero.
	/// </summary>
	public override byte[] SerializeBytes()
	{
		byte[] e = new byte[GetLength()];
		e[0] = 10;
		return e;
	}
}
