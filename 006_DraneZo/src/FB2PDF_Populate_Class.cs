/*
 * Gathers helpers for a rendering pipeline: segment parsing from a point stream, a length-patched
 * binary record, page layout with fixed regions, brush conversion, and exception-to-XML output
 * with escaping. Stack-based operators and a part factory step share an EvalStack, choosing
 * between its operand side and its execution stack. The classes keep no state in common; their
 * text comes from StringTable5 lookups by numeric id.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Globalization;
/// <summary>
/// Segment i is described by entry i of each of the four point arrays; the BEZIER2 form links each
/// segment's fourth point to the next segment's first.
/// </summary>
internal sealed class CGraphParameters : NameBase3
{
	/// <summary>
	/// Null until Read or its setter assigns it, as are the other three point arrays.
	/// </summary>
	private System.Drawing.PointF[] _Points;

	private System.Drawing.PointF[] _oldPoints;

	private System.Drawing.PointF[] _c1Points;

	private System.Drawing.PointF[] _c2Points;

	private PathPointType _PathType;

	public PathPointType GetKind()
	{
		return _PathType;
	}

	public void SetKind(PathPointType value)
	{
		_PathType = value;
	}

	public System.Drawing.PointF[] GetFirstPoints()
	{
		return _Points;
	}

	public void SetFirstPoints(System.Drawing.PointF[] value)
	{
		_Points = value;
	}

	public System.Drawing.PointF[] GetSecondPoints()
	{
		return _oldPoints;
	}

	public void SetSecondPoints(System.Drawing.PointF[] value)
	{
		_oldPoints = value;
	}

	public System.Drawing.PointF[] GetThirdPoints()
	{
		return _c1Points;
	}

	public void SetThirdPoints(System.Drawing.PointF[] value)
	{
		_c1Points = value;
	}

	public System.Drawing.PointF[] GetFourthPoints()
	{
		return _c2Points;
	}

	public void SetFourthPoints(System.Drawing.PointF[] value)
	{
		_c2Points = value;
	}

	/// <summary>
	/// For kinds other than BEZIER1 and BEZIER2, only the kind is set and every array stays null.
	/// </summary>
	public static CGraphParameters Read(BinaryDataReader2 initialByteStream)
	{
		CGraphParameters gp = new CGraphParameters();
		// The cast accepts any byte value, including one that names no enum member, and such a
		// value matches neither branch.
		gp.SetKind((PathPointType)initialByteStream.ReadMetricsTable().ReadByte());

		if (gp.GetKind() == PathPointType.BEZIER1)
		{
			// Remaining bytes divided by the symbol size, then by 4, with truncation at each step;
			// for example, 100 bytes and a symbol size of 8 give 12 and then 3 segments. A zero
			// symbol size throws DivideByZeroException.
			Int64 count = (initialByteStream.GetBuffer().Length - initialByteStream.GetBuffer().Position) / FBEncodingUtils.GetByteCountInSymbol(initialByteStream.GetContext()) / 4;

			gp.SetFirstPoints(new System.Drawing.PointF[count]);
			gp.SetSecondPoints(new System.Drawing.PointF[count]);
			gp.SetThirdPoints(new System.Drawing.PointF[count]);
			gp.SetFourthPoints(new System.Drawing.PointF[count]);
			// Each pass reads four points in array order, so the stream must interleave them per
			// segment.
			for (int i = 0; i < count; i++)
			{
				gp.GetFirstPoints()[i] = initialByteStream.ReadPoint().ToPointF();
				gp.GetSecondPoints()[i] = initialByteStream.ReadPoint().ToPointF();
				gp.GetThirdPoints()[i] = initialByteStream.ReadPoint().ToPointF();
				gp.GetFourthPoints()[i] = initialByteStream.ReadPoint().ToPointF();
			}
		}
		else if (gp.GetKind() == PathPointType.BEZIER2)
		{
			// One byte comes off before division by the symbol size and by 3; for example, 49
			// bytes and a symbol size of 4 give 12 and then 4 segments.
			long count = (initialByteStream.GetBuffer().Length - initialByteStream.GetBuffer().Position - 1) / FBEncodingUtils.GetByteCountInSymbol(initialByteStream.GetContext()) / 3;
			gp.SetFirstPoints(new System.Drawing.PointF[count]);
			gp.SetSecondPoints(new System.Drawing.PointF[count]);
			gp.SetThirdPoints(new System.Drawing.PointF[count]);
			gp.SetFourthPoints(new System.Drawing.PointF[count]);
			for (int i = 0; i < count; i++)
			{
				// Only the first segment reads a starting point of its own; the rest copy the
				// previous fourth point, so 3 × count + 1 points are read in total.
				if (i == 0)
				{
					gp.GetFirstPoints()[i] = initialByteStream.ReadPoint().ToPointF();
				}
				else
				{
					gp.GetFirstPoints()[i] = gp.GetFourthPoints()[i - 1];
				}

				gp.GetSecondPoints()[i] = initialByteStream.ReadPoint().ToPointF();
				gp.GetThirdPoints()[i] = initialByteStream.ReadPoint().ToPointF();
				gp.GetFourthPoints()[i] = initialByteStream.ReadPoint().ToPointF();
			}
		}

		return gp;
	}
}
/// <summary>
/// Registers itself in Initialize; Apply and Release leave everything unchanged.
/// </summary>
internal sealed class KeywordToken25 : ActionBase3
{
	public override string GetDisplayName()
	{
		return StringTable5.Lookup(-844678829);
	}

	public override void Initialize()
	{
		RegisterAction(this);
	}

	public override void Apply(ChangeArgs args)
	{
	}

	public override void Release(ChangeArgs args)
	{
	}
}
/// <summary>
/// The compact member can only be assigned, which stores the flag as a style value; C# code cannot
/// read it back through this property.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), Scriptable, DomName("HTMLDListElement"), Priority(PriorityLevel.Normal)]
internal sealed class HtmlDListElement : HtmlElement
{
	[DomName("compact")]
	public bool Compact
	{
		set
		{
			SetStyleValue(AttributeNames.Html.Compact, value);
		}
	}
}
/// <summary>
/// On read, the header is checked against the builder from CreateHeader and drives the body size;
/// on write, it is rebuilt and then patched with the final length.
/// </summary>
internal sealed class PackedRecord : RecordBase
{
	private RecordBlock2 body;

	/// <summary>
	/// Non-null from construction, whereas body is null until ReadContent or SetBody supplies one.
	/// </summary>
	private PackedHeaderRecord header = new PackedHeaderRecord();

	public PackedRecord()
	{
	}

	public PackedHeaderRecord GetHeader()
	{
		return header;
	}

	public void SetHeader(PackedHeaderRecord value)
	{
		header = value;
	}

	public RecordBlock2 GetBody()
	{
		return body;
	}

	public void SetBody(RecordBlock2 value)
	{
		body = value;
	}

	/// <summary>
	/// A fresh builder per call keeps the read check and the write path independent.
	/// </summary>
	public static ConfigBuilder CreateHeader()
	{
		ConfigBuilder builder = new ConfigBuilder();
		builder.SetInstance(3);
		builder.SetRecordType(61729);
		return builder;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		// A header mismatch throws FormatException, leaving body unchanged.
		if (!ConfigBuilder.Matches(CreateHeader(), reader))
		{
			throw new FormatException(StringTable5.Lookup(-843756478));
		}

		GetHeader().Read(reader);
		// The payload and kind are cast to int for the body; an unchecked cast of a payload beyond
		// int.MaxValue wraps.
		SetBody(new RecordBlock2((int)GetHeader().GetPayload(), (int)GetHeader().GetKind()));
		GetBody().Read(reader);
	}

	/// <summary>
	/// Needs a stream that supports setting Position, because the header is rewritten in place once
	/// the body length is known.
	/// </summary>
	protected override void WriteContent(BinaryWriter writer)
	{
		SetHeader(CreateHeader().Build());
		// The record count is narrowed to short, so in an unchecked context counts above 32767
		// wrap.
		GetHeader().SetKind((short)GetBody().GetRecords().Count);
		long start = writer.BaseStream.Position;
		GetHeader().Write(writer);
		GetBody().Write(writer);
		long end = writer.BaseStream.Position;
		writer.BaseStream.Position = start;
		// For example, start 40 and end 120 give a payload of 72. The rewritten header must match
		// the first one's byte length, or the body bytes after it would be overwritten or left
		// misaligned.
		GetHeader().SetPayload(end - start - 8L);
		GetHeader().Write(writer);
		// Moving back to end keeps later writes after the body.
		writer.BaseStream.Position = end;
	}
}
/// <summary>
/// Lays out one fixed page: writes its record, typesets its flows into line-cursor fields and
/// renders static regions, then registers the page on EndScope.
/// </summary>
internal sealed class Context6 : FieldCursor
{
	/// <summary>
	/// Shared by reference with any clone, because Clone copies fields shallowly.
	/// </summary>
	private LineCursor lineCursor;

	public Context6(DocumentProcessor2 processor, FixedPageNode node) : base(processor, node)
	{
		lineCursor = new LineCursor(processor, node);
	}

	public LineCursor GetSurface()
	{
		return lineCursor;
	}

	internal FixedPageNode GetDocument()
	{
		return (FixedPageNode)page;
	}

	/// <summary>
	/// Shallow copy: container, lineCursor and the other reference fields point to the same objects
	/// in both cursors.
	/// </summary>
	public override Context6 Clone()
	{
		return (Context6)MemberwiseClone();
	}

	public override void BeginScope()
	{
		InitializeIndex();
		if (processor.IsEnabled())
		{
			LayoutBuilder.ProcessStack(GetDocument());
		}

		ActionResult2 result = null;
		if (GetDocument().GetTitle() != null)
		{
			// An InvalidOperationException leaves result null, and the page record is still
			// written.
			try
			{
				ItemRequest request = GetSettings().CreateRequest(this, GetDocument().GetTitle());
				result = (ActionResult2)request.Execute(null);
			}
			catch (InvalidOperationException)
			{
			}
		}

		ServiceHost host = processor.GetInnerWriter();
		ActionRecord record = new ActionRecord(result);
		RegisterRecord(record);
		record.SetLanguage(GetDocument().GetLanguage());
		record.SetWrapper(GetDocument().GetWrapper());
		host.Write(record);
		// Set before the flows and regions, since RenderRegion reads container.GetSource().
		container = AdvanceField(false);
		foreach (ElementBase4 flow in GetDocument().GetFlows().Values)
		{
			// Every flow that is not a ResourceItem2 is cast to EndTagToken; any other type throws
			// InvalidCastException.
			if (!(flow is ResourceItem2))
			{
				Typesetter typesetter = new Typesetter(this, (EndTagToken)flow);
				int width = GetPage().GetLayout().GetWidth();
				typesetter.WriteRun(width, null);
			}
		}

		CompleteFields();
	}

	public override void EndScope()
	{
		if (page.HasBookmark())
		{
			bookmarks.Add(page.GetBookmark());
		}

		// With index 7 and count 2, the range is passed as (7, 6) and the page is inserted at 6.
		page.GetOwner().SetPageRange(index, index - count + 1);
		processor.AddAt(page, index - count + 1);
		GetDocument().ClearFlows();
		string masterName = GetDocument().GetMasterReference();
		// An unknown master name is ignored; only a found master is marked used.
		ViewState2 master = page.GetOwner().GetMasters().Find(masterName);
		if (master != null)
		{
			master.MarkUsed();
		}
	}

	/// <summary>
	/// Fields are always requested in absolute mode from the shared line cursor.
	/// </summary>
	protected override LayoutContainer CreateField(int pageIndex, bool forward)
	{
		return lineCursor.GetLine(forward, pageIndex, LineCursor.ModeAbsolute);
	}

	public override LayoutContainer AdvanceField(bool forward)
	{
		LayoutContainer field = base.AdvanceField(forward);
		return field;
	}

	/// <summary>
	/// Skips the region when the extent id is missing or its label has no static content. A
	/// non-null item of another type throws InvalidCastException.
	/// </summary>
	private void RenderRegion(int regionId)
	{
		ExtentElement extent = (ExtentElement)container.GetSource().GetItem(regionId);
		if (extent == null)
		{
			return;
		}

		ResourceItem2 content = GetDocument().GetStaticContent(extent.GetLabel());
		if (content == null)
		{
			return;
		}

		RuleAction action = GetSettings().CreateAction(this, content, extent);
		action.Execute(null);
	}

	/// <summary>
	/// Region renders run in this fixed order, ahead of the base step.
	/// </summary>
	protected override void CompleteFields()
	{
		RenderRegion(57);
		RenderRegion(56);
		RenderRegion(61);
		RenderRegion(59);
		base.CompleteFields();
	}

	/// <summary>
	/// Odd numbers gain one for kinds 43 and 40, and even numbers gain one for kinds 99 and 41. For
	/// example, 7 with kind 43 gives 8, 2 with kind 99 gives 3, and 7 with kind 99 stays 7.
	/// </summary>
	internal int AdjustForParity(int pageNumber)
	{
		int result = pageNumber;
		if (pageNumber % 2 != 0 && (GetDocument().GetPageKind() == 43 || GetDocument().GetPageKind() == 40))
		{
			result++;
		}
		else if (pageNumber % 2 == 0 && (GetDocument().GetPageKind() == 99 || GetDocument().GetPageKind() == 41))
		{
			result++;
		}

		return result;
	}
}
internal sealed class AttributeList5
{
	/// <summary>
	/// Keyed by each attribute's name as returned at registration; a later rename does not change
	/// the stored key.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, Attribute2> Entries = new System.Collections.Generic.Dictionary<string, Attribute2>();

	public AttributeList5()
	{
	}

	/// <summary>
	/// Gets the count of entries in this <see cref="AttributeList5"/>.
	/// </summary>
	public int GetCount()
	{
		return Entries.Count;
	}

	/// <summary>
	/// Gets the value of the <see cref="Attribute2"/> stored under the specified key.
	/// </summary>
	/// <param name="key">The key to find.</param>
	/// <returns>Returns the attribute value if key was found and <b>null</b> otherwise.</returns>
	public string GetValue(string key)
	{
		// Identical in behaviour to Find; a null key throws ArgumentNullException.
		if (Entries.ContainsKey(key))
		{
			return Entries[key].GetText();
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Inserts a new <see cref="Attribute2"/> into the <see cref="AttributeList5"/>.
	/// </summary>
	/// <param name="value">The <see cref="Attribute2"/> to insert.</param>
	public void Register(Attribute2 value)
	{
		// Duplicate names throw ArgumentException rather than replacing the existing entry; a null
		// name throws ArgumentNullException.
		Entries.Add(value.GetName(), value);
	}

	/// <summary>
	/// Finds the value of the <see cref="Attribute2"/> stored under the specified key.
	/// </summary>
	/// <param name="key">The key to find.</param>
	/// <returns>Returns the attribute value if key was found and <b>null</b> otherwise.</returns>
	public string Find(string key)
	{
		if (Entries.ContainsKey(key))
		{
			return Entries[key].GetText();
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Determines is specified key is contained in the <see cref="AttributeList5"/>.
	/// </summary>
	/// <param name="key">The key to find.</param>
	/// <returns>Returns <b>true</b> if key was found and <b>false</b> otherwise.</returns>
	public bool Contains(string key)
	{
		return Entries.ContainsKey(key);
	}
}
/// <summary>
/// Unsupported brush types throw NotSupportedException whose message begins with the type name; a
/// null brush throws NullReferenceException at GetType().
/// </summary>
internal sealed class BrushConverter
{
	internal static BrushBase3 ConvertBrush(Brush brush)
	{
		if (brush is SolidBrush)
		{
			return new ContextBinding(ColorMapper.ToZplColor(((SolidBrush)brush).Color));
		}

		if (brush is TextureBrush)
		{
			TextureBrush texture = (TextureBrush)brush;
			// Requires a Bitmap image, and encoding to JPEG drops any transparency.
			ImageAsset asset = new ImageAsset(BitmapEncoder.BitmapToBytes((Bitmap)texture.Image, ImageFormat.Jpeg), texture.WrapMode);
			if (texture.Transform != null)
			{
				// The absolute values of the diagonal terms remove mirroring; the remaining four
				// matrix elements are kept as they are.
				asset.SetTransform(new TransformMatrix2(Math.Abs(texture.Transform.Elements[0]), texture.Transform.Elements[1], texture.Transform.Elements[2], Math.Abs(texture.Transform.Elements[3]), texture.Transform.Elements[4], texture.Transform.Elements[5]));
			}

			return asset;
		}

		if (brush is LinearGradientBrush)
		{
			LinearGradientBrush gradient = (LinearGradientBrush)brush;
			// Only the rectangle and the two linear colours carry over.
			return new BoundsProvider(gradient.Rectangle, ColorMapper.ToZplColor(gradient.LinearColors[0]), ColorMapper.ToZplColor(gradient.LinearColors[1]));
		}

		throw new NotSupportedException(brush.GetType().Name + StringTable5.Lookup(-845042773));
	}
}
/// <summary>
/// Exceptions become nested XML elements, one per level of the inner-exception chain, with invalid
/// characters escaped.
/// </summary>
internal sealed class ExceptionXmlFormatter
{
	public static string ToXml(Exception exception)
	{
		if (exception == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-845110749));
		}

		StringWriter output = new StringWriter();
		// The output is read only after disposal has flushed the writer.
		using (XmlWriter writer = XmlWriter.Create(output))
		{
			WriteExceptionElement(writer, StringTable5.Lookup(-845110744), exception);
		}

		return output.ToString();
	}

	/// <summary>
	/// Recursion stops at a null InnerException, so the XML depth follows the chain length.
	/// </summary>
	internal static void WriteExceptionElement(XmlWriter writer, string elementName, Exception exception)
	{
		if (exception == null)
		{
			return;
		}

		writer.WriteStartElement(elementName);
		writer.WriteElementString(StringTable5.Lookup(-844764738), EscapeText(exception.Message));
		writer.WriteElementString(StringTable5.Lookup(-845019671), EscapeText(exception.Source));
		writer.WriteElementString(StringTable5.Lookup(-845110728), EscapeText(exception.StackTrace));
		WriteExceptionElement(writer, StringTable5.Lookup(-845110569), exception.InnerException);
		writer.WriteEndElement();
	}

	/// <summary>
	/// Returns the input instance unchanged when every character is valid; otherwise it copies the
	/// valid prefix and escapes each invalid character with its code.
	/// </summary>
	internal static string EscapeText(string text)
	{
		if (text == null)
		{
			return null;
		}

		StringBuilder builder = null;
		for (int i = 0; i < text.Length; i++)
		{
			char ch = text[i];
			// Keeps a proper surrogate pair intact; an unpaired surrogate fails IsValidXmlChar and
			// is escaped.
			if (char.IsHighSurrogate(ch) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
			{
				if (builder != null)
				{
					builder.Append(ch).Append(text[i + 1]);
				}

				i++;
				continue;
			}

			if (IsValidXmlChar(ch))
			{
				if (builder != null)
				{
					builder.Append(ch);
				}
			}
			else
			{
				if (builder == null)
				{
					// The prefix is copied here because no characters were appended before the
					// first invalid one.
					builder = new StringBuilder(text.Length + 16).Append(text, 0, i);
				}

				builder.Append(StringTable5.Lookup(-845015854));
				int code = ch;
				// The invariant culture keeps the escaped number the same under every current
				// culture.
				builder.Append(code.ToString(StringTable5.Lookup(-845015847), CultureInfo.InvariantCulture));
			}
		}

		if (builder != null)
		{
			return builder.ToString();
		}

		return text;
	}

	/// <summary>
	/// Valid: tab, LF, CR, U+0020 to U+D7FF and U+E000 to U+FFFD; everything else, including
	/// surrogates and U+FFFE/U+FFFF, returns false.
	/// </summary>
	private static bool IsValidXmlChar(char ch)
	{
		if (ch == '\t' || ch == '\n' || ch == '\r')
		{
			return true;
		}

		if (ch < ' ' || ch > '\uD7FF')
		{
			return ch >= '\uE000' && ch <= '\uFFFD';
		}

		return true;
	}
}
[Serializable()]
internal sealed class GetAttributeOperator : CommandBase6
{
	private bool initialized = false;
	public GetAttributeOperator()
	{
		// Always true on entry, since the field initializer resets it for each new instance.
		if (!initialized)
		{
			InitializeClasses();
			initialized = true;
		}
	}

	public override string GetRuleName()
	{
		return StringTable5.Lookup(-844231931);
	}

	private void InitializeClasses()
	{
		exceptionsForCatch = new System.Type[] {typeof(AttributeBase)};
	}

	/// <summary>
	/// Pops an attribute, pushes its value, and always returns true.
	/// </summary>
	public override bool Execute(EvalStack stack)
	{
		AttributeBase attribute = stack.PopAttribute();
		stack.Push(attribute.GetValue());
		return true;
	}
}
[Serializable()]
internal sealed class IfOperator : MarkerFormatterBase
{
	private bool initialized = false;
	public IfOperator()
	{
		if (!initialized)
		{
			InitializeClasses();
			initialized = true;
		}
	}

	public override string GetRuleName()
	{
		return StringTable5.Lookup(-845026294);
	}

	private void InitializeClasses()
	{
		exceptionsForCatch = new System.Type[] {typeof(BoolValue), typeof(ValueList3)};
	}

	/// <summary>
	/// A true condition replaces the execution stack's top with the procedure and returns false;
	/// otherwise true is returned and the execution stack is unchanged.
	/// </summary>
	public override bool Execute(EvalStack stack)
	{
		ValueList3 procedure = stack.PeekAsOperation();
		if (stack.PeekAsBoolValue().GetBool())
		{
			stack.GetExecutionStack().Pop();
			((ObjectList)stack.GetExecutionStack()).Push(procedure);
			return false;
		}

		return true;
	}
}
/// <summary>
/// Creates a part and routes it to one of the stack's two sides, turning three known failure types
/// into reported errors.
/// </summary>
internal sealed class ReaderFactory2
{
	/// <summary>
	/// False means a part was pushed. True covers a null part and the three caught exceptions,
	/// while any other exception propagates.
	/// </summary>
	public static bool TryProcess(EvalStack stack, IPartFactory factory)
	{
		bool handled;
		try
		{
			DocumentItem item = factory.CreatePart(stack.IsEnabled(), stack.GetSessionState());
			if (item == null)
			{
				handled = true;
			}
			else
			{
				if (item.HasChildren())
				{
					stack.Push(item);
				}
				else
				{
					((ObjectList)stack.GetExecutionStack()).Push(item);
				}

				handled = false;
			}
		}
		catch (IOException)
		{
			DocumentItem.ReportError(stack, new ErrorInfo());
			handled = true;
		}
		catch (ScriptErrorException e)
		{
			// Stores the error code and message as a two-element array in the session dictionary,
			// then reports the abort.
			ArrayNode details = new ArrayNode(2, stack.IsBusy());
			details.Set(0, new IntegerValue(e.GetErrorCode()));
			details.Set(1, new TextSegment6(e.Message, stack.IsBusy()));
			stack.GetSessionState().GetDictionary().Put(StringTable5.Lookup(-845031347), details);
			DocumentItem.ReportError(stack, new AbortResponse());
			handled = true;
		}
		catch (ScriptInterruptException)
		{
			DocumentItem.ReportError(stack, new EmptyResultMarker());
			handled = true;
		}

		return handled;
	}
}
/// <summary>
/// All twenty-four offsets read -1 until set; total accumulates through AddTotal.
/// </summary>
internal sealed class Environment2
{
	private int total;

	private long offset1 = -1L;

	private long offset2 = -1L;

	private long offset3 = -1L;

	private long offset4 = -1L;

	private long offset5 = -1L;

	private long offset6 = -1L;

	private long offset7 = -1L;

	private long offset8 = -1L;

	private long offset9 = -1L;

	private long offset10 = -1L;

	private long offset11 = -1L;

	private long offset12 = -1L;

	private long offset13 = -1L;

	private long offset14 = -1L;

	private long offset15 = -1L;

	private long offset16 = -1L;

	private long offset17 = -1L;

	private long offset18 = -1L;

	private long offset19 = -1L;

	private long offset20 = -1L;

	private long offset21 = -1L;

	private long offset22 = -1L;

	private long offset23 = -1L;

	private long offset24 = -1L;

	/// <summary>
	/// The capacity of 3 only sizes the initial allocation; the list still grows beyond it.
	/// </summary>
	private List<ArchiveEntry3> items = new List<ArchiveEntry3>(3);

	public Environment2()
	{
	}

	public long GetOffset8()
	{
		return offset8;
	}

	public void SetOffset8(long value)
	{
		offset8 = value;
	}

	public long GetOffset9()
	{
		return offset9;
	}

	public void SetOffset9(long value)
	{
		offset9 = value;
	}

	public long GetOffset10()
	{
		return offset10;
	}

	public void SetOffset10(long value)
	{
		offset10 = value;
	}

	public long GetOffset11()
	{
		return offset11;
	}

	public void SetOffset11(long value)
	{
		offset11 = value;
	}

	public long GetOffset12()
	{
		return offset12;
	}

	public void SetOffset12(long value)
	{
		offset12 = value;
	}

	public long GetOffset13()
	{
		return offset13;
	}

	public void SetOffset13(long value)
	{
		offset13 = value;
	}

	public long GetOffset14()
	{
		return offset14;
	}

	public void SetOffset14(long value)
	{
		offset14 = value;
	}

	public long GetOffset17()
	{
		return offset17;
	}

	public void SetOffset17(long value)
	{
		offset17 = value;
	}

	public long GetOffset21()
	{
		return offset21;
	}

	public void SetOffset21(long value)
	{
		offset21 = value;
	}

	public long GetOffset22()
	{
		return offset22;
	}

	public void SetOffset22(long value)
	{
		offset22 = value;
	}

	public long GetOffset18()
	{
		return offset18;
	}

	public void SetOffset18(long value)
	{
		offset18 = value;
	}

	public long GetOffset19()
	{
		return offset19;
	}

	public void SetOffset19(long value)
	{
		offset19 = value;
	}

	public long GetOffset20()
	{
		return offset20;
	}

	public void SetOffset20(long value)
	{
		offset20 = value;
	}

	public int GetTotal()
	{
		return total;
	}

	/// <summary>
	/// Unchecked int addition by default, so overflow wraps.
	/// </summary>
	public void AddTotal(int value)
	{
		total += value;
	}

	public long GetOffset23()
	{
		return offset23;
	}

	public void SetOffset23(long value)
	{
		offset23 = value;
	}

	public long GetOffset24()
	{
		return offset24;
	}

	public void SetOffset24(long value)
	{
		offset24 = value;
	}

	public long GetOffset15()
	{
		return offset15;
	}

	public void SetOffset15(long value)
	{
		offset15 = value;
	}

	public long GetOffset16()
	{
		return offset16;
	}

	public void SetOffset16(long value)
	{
		offset16 = value;
	}

	public long GetOffset2()
	{
		return offset2;
	}

	public void SetOffset2(long value)
	{
		offset2 = value;
	}

	public long GetOffset3()
	{
		return offset3;
	}

	public void SetOffset3(long value)
	{
		offset3 = value;
	}

	public long GetOffset4()
	{
		return offset4;
	}

	public void SetOffset4(long value)
	{
		offset4 = value;
	}

	public long GetOffset5()
	{
		return offset5;
	}

	public void SetOffset5(long value)
	{
		offset5 = value;
	}

	public long GetOffset6()
	{
		return offset6;
	}

	public void SetOffset6(long value)
	{
		offset6 = value;
	}

	public long GetOffset7()
	{
		return offset7;
	}

	public void SetOffset7(long value)
	{
		offset7 = value;
	}

	public long GetOffset1()
	{
		return offset1;
	}

	public void SetOffset1(long value)
	{
		offset1 = value;
	}

	/// <summary>
	/// Returns the live list, so callers can change it directly.
	/// </summary>
	public List<ArchiveEntry3> GetItems()
	{
		return items;
	}

	public void AddItem(ArchiveEntry3 item)
	{
		items.Add(item);
	}
}
