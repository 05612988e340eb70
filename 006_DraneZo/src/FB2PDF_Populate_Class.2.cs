/*
 * Holds independent helpers for a document rendering pipeline. One parser splits a binary point
 * stream into four-point segments. A record back-patches its length field after its body is
 * written. A page cursor typesets flows and fills fixed regions. A converter maps System.Drawing
 * brushes, and a writer turns exception chains into escaped XML. Two operators and a part-creation
 * routine act on an EvalStack, moving items between its operand side and its execution stack; rule
 * names, element names and messages come from StringTable5 lookups by numeric id.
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
/// Four parallel arrays give the points of each segment: entry i of the first, second, third and
/// fourth arrays belongs to segment i. In the chained kind, the fourth point of one segment is also
/// the first point of the next.
/// </summary>
sealed class CGraphParameters : NameBase3
{
    /// <summary>
    /// Stays null until Read or SetFirstPoints assigns it; the other three arrays behave the same
    /// way.
    /// </summary>
    private PointF[] _Points;
    public PointF[] GetFirstPoints()
    {
        return _Points;
    }
    public void SetFirstPoints(PointF[] value)
    {
        _Points = value;
    }

    private PointF[] _oldPoints;
    public PointF[] GetSecondPoints()
    {
        return _oldPoints;
    }
    public void SetSecondPoints(PointF[] value)
    {
        _oldPoints = value;
    }

    private PointF[] _c1Points;
    public PointF[] GetThirdPoints()
    {
        return _c1Points;
    }
    public void SetThirdPoints(PointF[] value)
    {
        _c1Points = value;
    }

    private PointF[] _c2Points;
    public PointF[] GetFourthPoints()
    {
        return _c2Points;
    }
    public void SetFourthPoints(PointF[] value)
    {
        _c2Points = value;
    }

    /// <summary>
    /// Chosen once by Read from a single byte and used only to pick how the arrays are filled.
    /// </summary>
    private PathPointType _PathType;
    public PathPointType GetKind()
    {
        return _PathType;
    }

    public void SetKind(PathPointType value)
    {
        _PathType = value;
    }

    /// <summary>
    /// For any kind other than the two handled below, the object comes back with its kind set and
    /// all four arrays null.
    /// </summary>
    public static CGraphParameters Read(BinaryDataReader2 initialByteStream)
    {
        CGraphParameters gp = new CGraphParameters();
        // The byte is cast straight to PathPointType, so a byte with no matching member still
        // yields a value and simply matches neither branch.
        gp.SetKind((PathPointType)initialByteStream.ReadMetricsTable().ReadByte());

        if (gp.GetKind() == PathPointType.BEZIER1)
        {
            // Count is the bytes between the buffer's position and its end, divided by the symbol
            // size and then by 4, truncating at each step. For example, 70 bytes and a symbol size
            // of 8 give 70/8 = 8, then 8/4 = 2 segments. The division is integral, so a symbol
            // size of zero throws DivideByZeroException.
            Int64 count = (initialByteStream.GetBuffer().Length - initialByteStream.GetBuffer().Position) / FBEncodingUtils.GetByteCountInSymbol(initialByteStream.GetContext()) / 4;

            gp.SetFirstPoints(new PointF[count]);
            gp.SetSecondPoints(new PointF[count]);
            gp.SetThirdPoints(new PointF[count]);
            gp.SetFourthPoints(new PointF[count]);
            // Points are read interleaved per segment (first, second, third, fourth), so the
            // stream must store them in that order.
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
            // One byte is taken off before dividing, and each segment counts as three reads. For
            // example, 97 bytes and a symbol size of 8 give 96/8 = 12, then 12/3 = 4 segments.
            Int64 count = (initialByteStream.GetBuffer().Length - initialByteStream.GetBuffer().Position - 1) / FBEncodingUtils.GetByteCountInSymbol(initialByteStream.GetContext()) / 3;

            gp.SetFirstPoints(new PointF[count]);
            gp.SetSecondPoints(new PointF[count]);
            gp.SetThirdPoints(new PointF[count]);
            gp.SetFourthPoints(new PointF[count]);
            for (int i = 0; i < count; i++)
            {
                // Only segment 0 reads its own first point; each later segment reuses the previous
                // fourth point, so the loop reads 3 × count + 1 points and the segments join end
                // to start.
                if (i == 0)
                {
                    gp.GetFirstPoints()[i] = initialByteStream.ReadPoint().ToPointF();
                }
                else
                {
                    // PointF is a struct, so this copies the value: editing one array entry later
                    // does not move the matching entry in the other array.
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
/// Registers itself when initialized and does nothing on Apply or Release, so its only visible
/// effect is its entry and the display name looked up from StringTable5.
/// </summary>
sealed class KeywordToken25 : ActionBase3
{
    override public string GetDisplayName()
    {
        return StringTable5.Lookup(-844678829);
    }

    override public void Initialize()
    {
        RegisterAction(this);
    }

    override public void Apply(ChangeArgs args)
    {
    }

    override public void Release(ChangeArgs args)
    {
    }
}

/// <summary>
/// Script-visible wrapper whose one member, compact, is set-only. Assigning it stores the flag
/// through SetStyleValue under AttributeNames.Html.Compact, and with no getter, reading Compact
/// from C# does not compile.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("HTMLDListElement")]
[Priority(PriorityLevel.Normal)]
sealed class HtmlDListElement : HtmlElement
{
    [DomName("compact")]
    public bool Compact
    {
        set
        {
            this.SetStyleValue(AttributeNames.Html.Compact, value);
        }
    }
}

/// <summary>
/// Record made of a header followed by a block of child records. Reading checks the header against
/// the instance-3, type-61729 pair from CreateHeader, and writing rebuilds the header from that
/// pair each time.
/// </summary>
sealed class PackedRecord : RecordBase
{
    private RecordBlock2 body;
    /// <summary>
    /// The header starts non-null, but body stays null until ReadContent or SetBody runs;
    /// WriteContent calls GetBody(), so writing before either throws NullReferenceException.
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
    /// Returns a new builder on every call, so the read check and the written header never share a
    /// builder.
    /// </summary>
    public static ConfigBuilder CreateHeader()
    {
        ConfigBuilder builder = new ConfigBuilder();
        builder.SetInstance(3);
        builder.SetRecordType(61729);
        return builder;
    }

    override protected void ReadContent(BinaryReader reader)
    {
        // On a mismatch a FormatException is thrown before the header is read or the body
        // replaced.
        if (!ConfigBuilder.Matches(CreateHeader(), reader))
        {
            throw new FormatException(StringTable5.Lookup(-843756478));
        }
        GetHeader().Read(reader);
        // The body is sized from the header just read: payload and kind are narrowed to int, and
        // an unchecked cast of a payload above int.MaxValue would wrap.
        SetBody(new RecordBlock2((int)GetHeader().GetPayload(), (int)GetHeader().GetKind()));
        GetBody().Read(reader);
    }

    /// <summary>
    /// Writes a first header, then the body, then seeks back and rewrites the header with the real
    /// payload, so the stream must allow setting Position.
    /// </summary>
    override protected void WriteContent(BinaryWriter writer)
    {
        SetHeader(CreateHeader().Build());
        // Kind carries the child record count cast to short; in an unchecked context more than
        // 32767 records wrap to a negative number.
        GetHeader().SetKind((short)GetBody().GetRecords().Count);
        long start = writer.BaseStream.Position;
        GetHeader().Write(writer);
        GetBody().Write(writer);
        long end = writer.BaseStream.Position;
        writer.BaseStream.Position = start;
        // Payload is the bytes from start to end minus 8; for example, start 100 and end 164 give
        // 56. The second header write must take as many bytes as the first, or it would overwrite
        // the body or leave stale bytes.
        GetHeader().SetPayload(end - start - 8L);
        GetHeader().Write(writer);
        // Restores the end position so later writes follow the body instead of landing on it.
        writer.BaseStream.Position = end;
    }
}

/// <summary>
/// Page-level cursor. BeginScope writes the page record, typesets each flow and fills the fixed
/// regions; EndScope then files the page, its bookmark and its range with the processor and owner.
/// </summary>
sealed class Context6 : FieldCursor
{
    /// <summary>
    /// Source of every container that CreateField returns; a clone made by Clone shares this same
    /// instance.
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

    /// <summary>
    /// Cast of the base cursor's page; throws InvalidCastException if page holds any other node
    /// type.
    /// </summary>
    internal FixedPageNode GetDocument()
    {
        return (FixedPageNode)page;
    }

    /// <summary>
    /// MemberwiseClone is shallow: the clone shares lineCursor, container and every other reference
    /// field with this cursor.
    /// </summary>
    override public Context6 Clone()
    {
        return (Context6)MemberwiseClone();
    }

    /// <summary>
    /// The steps run in this order: index setup, optional stack processing, title request, page
    /// record write, first field, flows, then regions.
    /// </summary>
    override public void BeginScope()
    {
        InitializeIndex();
        if (processor.IsEnabled())
        {
            LayoutBuilder.ProcessStack(GetDocument());
        }
        ActionResult2 result = null;
        if (GetDocument().GetTitle() != null)
        {
            // An InvalidOperationException from the title request is swallowed, leaving result
            // null, so the page record is still written, only without a title result.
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
        // Taken before any flow or region work because RenderRegion later reads
        // container.GetSource().
        container = AdvanceField(false);
        foreach (ElementBase4 flow in GetDocument().GetFlows().Values)
        {
            // ResourceItem2 flows are passed over. Each other flow is cast to EndTagToken, so a
            // flow of a different type throws InvalidCastException.
            if (!(flow is ResourceItem2))
            {
                Typesetter typesetter = new Typesetter(this, (EndTagToken)flow);
                int width = GetPage().GetLayout().GetWidth();
                typesetter.WriteRun(width, null);
            }
        }
        CompleteFields();
    }

    override public void EndScope()
    {
        // A bookmark is collected only when the page has one, so pages without a bookmark add
        // nothing to the list.
        if (page.HasBookmark())
        {
            bookmarks.Add(page.GetBookmark());
        }
        // The range starts at index - count + 1; for example, index 12 and count 3 give 10, passed
        // as (12, 10), and the page is added to the processor at 10.
        page.GetOwner().SetPageRange(index, index - count + 1);
        processor.AddAt(page, index - count + 1);
        // Flows are cleared only after the page has been handed to the processor.
        GetDocument().ClearFlows();
        string masterName = GetDocument().GetMasterReference();
        // A master reference that matches no master is ignored; only a found master is marked
        // used.
        ViewState2 master = page.GetOwner().GetMasters().Find(masterName);
        if (master != null)
        {
            master.MarkUsed();
        }
    }

    /// <summary>
    /// Every field comes from lineCursor in absolute mode, using the requested page index and
    /// direction.
    /// </summary>
    override protected LayoutContainer CreateField(int pageIndex, bool forward)
    {
        return lineCursor.GetLine(forward, pageIndex, LineCursor.ModeAbsolute);
    }

    /// <summary>
    /// Returns the base field unchanged and adds no behaviour of its own.
    /// </summary>
    override public LayoutContainer AdvanceField(bool forward)
    {
        LayoutContainer field = base.AdvanceField(forward);
        return field;
    }

    /// <summary>
    /// Looks up a region by numeric id in the current container's source and runs the built action
    /// only when the extent and the static content named by its label both exist. A missing extent
    /// or missing content skips the region, and a non-null item that is not an ExtentElement throws
    /// InvalidCastException.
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

    override protected void CompleteFields()
    {
        // The four regions are rendered in this fixed order and before base.CompleteFields.
        RenderRegion(57);
        RenderRegion(56);
        RenderRegion(61);
        RenderRegion(59);
        base.CompleteFields();
    }

    /// <summary>
    /// Adds one to an odd number when the page kind is 43 or 40, and to an even number when it is
    /// 99 or 41. For example, 5 with kind 40 gives 6, 4 with kind 41 gives 5, and 4 with kind 40
    /// stays 4. In C# -3 % 2 is -1, so negative odd numbers also take the odd branch.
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

/// <summary>
/// Lookups return the attribute's text rather than the Attribute2 object.
/// </summary>
sealed class AttributeList5
{
    /// <summary>
    /// Keyed by GetName() at registration time; renaming an attribute later does not re-key it.
    /// </summary>
    private Dictionary<string, Attribute2> Entries = new Dictionary<string, Attribute2>();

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
        // Behaves exactly like Find; a null key throws ArgumentNullException from ContainsKey.
        if (Entries.ContainsKey(key))
        {
            return Entries[key].GetText();
        }
        return null;
    }
    /// <summary>
    /// Inserts a new <see cref="Attribute2"/> into the <see cref="AttributeList5"/>.
    /// </summary>
    /// <param name="value">The <see cref="Attribute2"/> to insert.</param>
    public void Register(Attribute2 value)
    {
        // Dictionary.Add rejects a name that is already present with ArgumentException instead of
        // replacing it, and a null name with ArgumentNullException.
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
        return null;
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
/// Handles solid, texture and linear gradient brushes. Any other type throws NotSupportedException
/// whose message begins with the brush's type name, and a null brush fails at GetType() with
/// NullReferenceException.
/// </summary>
sealed class BrushConverter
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
            // The texture image is cast to Bitmap and re-encoded as JPEG, so a Metafile texture
            // throws InvalidCastException and any alpha channel is dropped.
            ImageAsset asset = new ImageAsset(BitmapEncoder.BitmapToBytes((Bitmap)texture.Image, ImageFormat.Jpeg), texture.WrapMode);
            if (texture.Transform != null)
            {
                // Math.Abs on elements 0 and 3, the two diagonal terms, turns a mirrored texture
                // into an unmirrored one; the other four elements are copied as they are.
                asset.SetTransform(new TransformMatrix2(Math.Abs(texture.Transform.Elements[0]), texture.Transform.Elements[1], texture.Transform.Elements[2], Math.Abs(texture.Transform.Elements[3]), texture.Transform.Elements[4], texture.Transform.Elements[5]));
            }
            return asset;
        }
        if (brush is LinearGradientBrush)
        {
            LinearGradientBrush gradient = (LinearGradientBrush)brush;
            // Only the rectangle and the two LinearColors entries are passed on; blend settings
            // and the brush transform are not carried over.
            return new BoundsProvider(gradient.Rectangle, ColorMapper.ToZplColor(gradient.LinearColors[0]), ColorMapper.ToZplColor(gradient.LinearColors[1]));
        }
        throw new NotSupportedException(brush.GetType().Name + StringTable5.Lookup(-845042773));
    }
}

/// <summary>
/// Turns an exception and its inner-exception chain into nested XML, escaping characters that XML
/// 1.0 cannot hold.
/// </summary>
sealed class ExceptionXmlFormatter
{
    public static string ToXml(Exception exception)
    {
        if (exception == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-845110749));
        }
        StringWriter output = new StringWriter();
        // Disposing the XmlWriter flushes it, so output is read only after the using block ends.
        using (XmlWriter writer = XmlWriter.Create(output))
        {
            WriteExceptionElement(writer, StringTable5.Lookup(-845110744), exception);
        }
        return output.ToString();
    }

    /// <summary>
    /// Writes one element with three text children, then recurses into InnerException; the null
    /// check ends the recursion, so nesting depth equals the chain length.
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
    /// Returns the same string instance when every character is valid, and creates a builder only
    /// at the first invalid one. For example, "a", U+0001, "b" creates the builder at i = 1 holding
    /// "a", appends the escape for code 1, then "b".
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
            // A well-formed surrogate pair is kept whole and the index skips its low half; a lone
            // surrogate falls through, is rejected by IsValidXmlChar and is escaped.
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
                    // The prefix text[0..i) is copied first because earlier valid characters were
                    // not appended while no builder existed; the extra 16 leaves room for a few
                    // escapes.
                    builder = new StringBuilder(text.Length + 16).Append(text, 0, i);
                }
                builder.Append(StringTable5.Lookup(-845015854));
                int code = ch;
                // Formatted with the invariant culture so the escape text never depends on the
                // current culture.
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
    /// Accepts tab, line feed, carriage return, U+0020 to U+D7FF and U+E000 to U+FFFD, the XML 1.0
    /// ranges within one UTF-16 unit. Other control characters, surrogates, U+FFFE and U+FFFF
    /// return false.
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
sealed class GetAttributeOperator : CommandBase6
{
    private Boolean initialized = false;
    public GetAttributeOperator() : base()
    {
        // initialized is an instance field reset to false for each new object, so
        // InitializeClasses runs on every construction.
        if (!initialized)
        {
            InitializeClasses();
            initialized = true;
        }
    }
    override public string GetRuleName()
    {
        return StringTable5.Lookup(-844231931);
    }

    private void InitializeClasses()
    {
        exceptionsForCatch = new System.Type[]
                {
                    typeof(AttributeBase)
                };
    }

    /// <summary>
    /// Replaces an attribute taken from the operand stack with its value and always returns true.
    /// </summary>
    override public Boolean Execute(EvalStack stack)
    {
        AttributeBase attribute = stack.PopAttribute();
        stack.Push(attribute.GetValue());
        return true;
    }
}

[Serializable()]
sealed class IfOperator : MarkerFormatterBase
{
    private Boolean initialized = false;
    public IfOperator() : base()
    {
        if (!initialized)
        {
            InitializeClasses();
            initialized = true;
        }
    }
    override public string GetRuleName()
    {
        return StringTable5.Lookup(-845026294);
    }

    private void InitializeClasses()
    {
        exceptionsForCatch = new System.Type[]
                {
                    typeof(BoolValue),
                    typeof(ValueList3)
                };
    }

    /// <summary>
    /// When the condition is true, the top of the execution stack is popped, the procedure is
    /// pushed in its place, and false is returned. When it is false, the execution stack is left as
    /// it is and true is returned.
    /// </summary>
    override public Boolean Execute(EvalStack stack)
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

sealed class ReaderFactory2
{
    /// <summary>
    /// Returns false only when a part was created and pushed. A null part, or a caught IOException,
    /// ScriptErrorException or ScriptInterruptException, returns true, and other exception types
    /// propagate. Parts with children go to the operand stack, the rest to the execution stack.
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
            // The error is stored as a two-element array, code then message, in the session
            // dictionary under a fixed key before the abort is reported.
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
/// Twenty-four offsets that start at -1 and keep that value until their setters run, plus a running
/// total and a list of archive entries.
/// </summary>
sealed class Environment2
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
    /// Capacity 3 only sizes the first allocation; the list grows as entries are added.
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
    /// Adds to the running total; int addition is unchecked by default, so an overflow wraps to a
    /// negative value.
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
    /// Returns the live list rather than a copy, so changes made through it are seen by later
    /// AddItem and GetItems calls.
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
