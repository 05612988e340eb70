/*
 * Holds several separate types from a document, drawing and signing code base. SigningRequest
 * stores signature metadata with a mutable timeout and cancel flag, and RecordTable5 reads and
 * writes a header followed by a counted list of entries. GradientTextureFill rasterizes a
 * function-based fill over a rectangular domain into a bitmap and wraps it in a texture brush.
 * TextFlowBuilder turns a string into positioned text boxes and break markers. It keeps one
 * running position that each ParseElements or ParseSegment call advances, so consecutive calls
 * continue where the previous one ended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

/// <summary>
/// Every constructor chains down to the five-argument one, so each instance starts with a 3000 ms
/// timeout and no cancellation; values a shorter constructor does not take stay null or false.
/// </summary>
internal sealed class SigningRequest {
    private readonly string signerName;
    private readonly DateTime signingTime;
    private readonly string reason;
    private readonly string location;
    private readonly string contactInfo;
    private readonly DraneZo.TimestampSettings timestampSettings;
    private readonly DraneZo.OcspSettings ocspSettings;
    private readonly IList<SignatureDictionary> chainCertificates;
    private readonly bool validateOnSign;
    private readonly DraneZo.Forms.SignHash signHash;

    /// <summary>
    /// These are the only fields that can change after construction, through SetCancelRequested and
    /// SetTimeoutMs.
    /// </summary>
    private bool cancelRequested;
    private int timeoutMs;

    public SigningRequest(string signerName, DateTime signingTime, string reason, string location, string contactInfo) {
        this.signerName = signerName;
        this.signingTime = signingTime;
        this.reason = reason;
        this.location = location;
        this.contactInfo = contactInfo;

        SetTimeoutMs(3000);
        SetCancelRequested(false);
    }

    /// <summary>
    /// validateOnSign stays false and signHash stays null when this overload is used directly.
    /// </summary>
    public SigningRequest(string signerName, DateTime signingTime, string reason, string location, string contactInfo, IList<SignatureDictionary> chainCertificates, DraneZo.TimestampSettings timestampSettings, DraneZo.OcspSettings ocspSettings) : this(signerName, signingTime, reason, location, contactInfo) {
        this.chainCertificates = chainCertificates;
        this.timestampSettings = timestampSettings;
        this.ocspSettings = ocspSettings;
    }

    public SigningRequest(string signerName, DateTime signingTime, string reason, string location, string contactInfo, IList<SignatureDictionary> chainCertificates, DraneZo.TimestampSettings timestampSettings, DraneZo.OcspSettings ocspSettings, bool validateOnSign, DraneZo.Forms.SignHash signHash) : this(signerName, signingTime, reason, location, contactInfo, chainCertificates, timestampSettings, ocspSettings) {
        this.validateOnSign = validateOnSign;
        this.signHash = signHash;
    }

    public string GetSignerName() {
        return this.signerName;
    }

    public DateTime GetSigningTime() {
        return this.signingTime;
    }

    public string GetReason() {
        return this.reason;
    }

    public string GetLocation() {
        return this.location;
    }

    public string GetContactInfo() {
        return this.contactInfo;
    }

    public DraneZo.TimestampSettings GetTimestampSettings() {
        return this.timestampSettings;
    }

    public DraneZo.OcspSettings GetOcspSettings() {
        return this.ocspSettings;
    }

    public IList<SignatureDictionary> GetChainCertificates() {
        return this.chainCertificates;
    }

    public bool GetValidateOnSign() {
        return this.validateOnSign;
    }

    public DraneZo.Forms.SignHash GetSignHash() {
        return this.signHash;
    }

    public bool IsCancelRequested() {
        return this.cancelRequested;
    }

    public void SetCancelRequested(bool value) {
        cancelRequested = value;
    }

    public int GetTimeoutMs() {
        return this.timeoutMs;
    }

    public void SetTimeoutMs(int value) {
        timeoutMs = value;
    }
}

/// <summary>
/// Both lookups index a static array by the integer value of the token, so a token whose value is
/// at or past the array length throws IndexOutOfRangeException.
/// </summary>
internal sealed class LookupTables7 {
    private static string[] names;
    private static int[] codes;

    public static int GetCode(TokenCode token) {
        return codes[(int)token];
    }

    public static string GetName(TokenCode token) {
        return names[(int)token];
    }
}

/// <summary>
/// The serialized form is a fixed leading record, then a header whose GetMid value is the entry
/// count, then that many SpriteHeader entries in list order.
/// </summary>
internal sealed class RecordTable5 : BinaryRecord10 {
    private List<SpriteHeader> entries;
    private PackedHeader3 header;

    internal RecordTable5() {
        header = new PackedHeader3();
        entries = new List<SpriteHeader>();
    }

    internal List<SpriteHeader> GetEntries() {
        return this.entries;
    }

    internal PackedHeader3 GetHeader() {
        return this.header;
    }

    internal void SetHeader(PackedHeader3 value) {
        this.header = value;
    }

    /// <summary>
    /// ReadContent matches incoming data against this same template and WriteContent builds its
    /// header from it, so a written table passes the read check.
    /// </summary>
    public static RecordFilter CreateDefaultHeader() {
        RecordFilter rec = new RecordFilter();
        rec.SetSecondShort(0);
        rec.SetInt(61722);
        return rec;
    }

    protected override void ReadContent(BinaryReader reader) {
        // The template check comes before any field is read; on a mismatch a FormatException with
        // a decoded message is thrown and no entries are added.
        if (!RecordFilter.Matches(CreateDefaultHeader(), reader))
            throw new FormatException(StringDecoder2.GetString(1579472352));

        GetHeader().ReadFrom(reader);
        // Entries are appended to the existing list, so reading twice into one instance
        // accumulates both sets.
        for (int i = 0; i < GetHeader().GetMid(); i++) {
            SpriteHeader e = new SpriteHeader();
            e.ReadFrom(reader);
            GetEntries().Add(e);
        }
    }

    protected override void WriteContent(BinaryWriter writer) {
        // The header is rebuilt on every write, so anything set through SetHeader is discarded.
        // Example: three entries give a count of 3 and an extra value of 12. The short cast
        // truncates counts above 32767 in the default unchecked context.
        SetHeader(CreateDefaultHeader().Build());
        GetHeader().SetMid((short)GetEntries().Count);
        GetHeader().SetExtra(GetEntries().Count * 4);

        GetHeader().WriteTo(writer);
        foreach (SpriteHeader e in GetEntries()) {
            e.WriteTo(writer);
        }
    }
}

[Serializable()]
internal class StyledElement3 : TransformableNode {
    private TransformMatrix4 appearance;
    private GraphicsPath2 node;
    private ElementKey fill;
    private MultiLineLabel outline;

    public override void Accept(NodeVisitor8 visitor) {
        visitor.EnterRwd(this);
        base.Accept(visitor);
        visitor.LeaveRwd(this);
    }

    public override void Accept(ElementRenderer4 visitor) {
        visitor.EnterRwd(this);
        base.Accept(visitor);
        visitor.LeaveRwd(this);
    }

    public List<Node5> GetItemsOfType(Type type) {
        return FindAllOfType(type);
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public override TransformMatrix4 Appearance {
        get {
            return this.appearance;
        }

        set {
            appearance = value;
        }
    }

    [SpecialName]
    public override GraphicsPath2 GetNode() {
        return this.node;
    }

    [SpecialName]
    public override void SetNode(GraphicsPath2 value) {
        node = value;
    }

    public virtual ElementKey GetFill() {
        return this.fill;
    }

    public virtual void SetFill(ElementKey value) {
        fill = value;
    }

    public virtual MultiLineLabel GetOutline() {
        return this.outline;
    }

    public virtual void SetOutline(MultiLineLabel value) {
        outline = value;
    }

    /// <summary>
    /// MemberwiseClone is shallow: the copy shares the same appearance, node, fill and outline
    /// objects, so releasing one copy's node also affects the other.
    /// </summary>
    public StyledElement3 Clone() {
        return MemberwiseClone() as StyledElement3;
    }

    public void Release() {
        this.ReleaseResources();
    }

    /// <summary>
    /// Returns at once if disposed is already set. The node is released before its reference is
    /// cleared, and the base release runs last.
    /// </summary>
    internal override void ReleaseResources() {
        if (disposed)
            return;
        fill = null;
        outline = null;
        appearance = null;
        if (node != null) {
            node.ReleaseResources();
        }
        node = null;
        base.ReleaseResources();
    }
}

/// <summary>
/// Both scale factors default to 72, so the scale/72 factors in Evaluate are 1 unless a setter
/// changes them; 144 doubles the box used for the inside test.
/// </summary>
internal sealed  class GradientTextureFill : PathEvaluator {
    private float scaleX = 72;
    private float scaleY = 72;

    public GradientTextureFill(EvaluationHandler handler, object[] functions, object state, IBox4 bounds, IMatrix matrix, double[] domain, IByteCursor cursor) : base(handler, functions, state, bounds, domain, cursor, matrix) {
        // A domain that is null or does not hold exactly four values, and an empty function array,
        // are both reported as ArgumentNullException with a decoded message.
        if (domain == null || domain.Length != 4)
            throw new ArgumentNullException(StringDecoder2.GetString(1580231831));

        if (functions.Length == 0)
            throw new ArgumentNullException(StringDecoder2.GetString(1581116248));
    }

    /// <summary>
    /// Rasterizes the domain into a bitmap of one call to EvaluateAt per inside pixel, three bytes
    /// per pixel, and returns it as a single textured path fill.
    /// </summary>
    public override ITransaction Evaluate(IPageContext2 context, double scale, bool flag, RenderFlags2? flags = null) {
        int i;

        // rb holds the bounds of the transformed domain path and sets the pixel grid; r holds the
        // same bounds scaled by the scale factors and is used only for the inside test.
        IBox4 rb = CreateDomainPath().GetSegments(), r;
        int h, o;
        byte[] rgba;
        RgbSwapFilter gen;
        int wd, y;

        PatternRenderer ret = new PatternRenderer();

        r = CreateDomainPath().GetSegments();
        r = ObjectFactory6.CreateColor(r.GetTop() * GetScaleX() / 72, r.GetRight() * GetScaleY() / 72, r.GetBottom() * GetScaleX() / 72, r.GetLeft() * GetScaleY() / 72, RenderFlags2.None);

        // The truncating int casts mean a dimension below 1 becomes 0. Example: a GetLeft value of
        // 0.7 gives zero rows, and the empty renderer is returned with no bitmap allocated.
        o = (int)rb.GetLeft();
        wd = (int)rb.GetBottom();

        if (wd == 0 || o == 0)
            return ret;

        gen = new RgbSwapFilter(wd, o, 96, null, null, null, 1d, 1d);
        gen.Allocate();
        try {
            // The outer loop runs over o rows from GetLeft and the inner loop over wd pixels from
            // GetBottom, with curr_x and curr_y offset by the bounds origin.
            for (i = 0; i < o; i++) {
                Span<byte> rs, bg;
                // rs is written back in the inner finally and the generator is released in the
                // outer finally, so both happen even if EvaluateAt throws partway through a row.
                gen.SplitPixels(i, out rs, out bg);
                try {
                    float curr_x, curr_y;

                    rgba = new byte[wd * 3];
                    h = 0;
                    for (y = 0; y < wd; y++) {
                        curr_x = i + rb.GetRight();
                        curr_y = y + rb.GetTop();
                        if (curr_x > r.GetRight() + r.GetLeft() || curr_x < r.GetRight() || curr_y > r.GetTop() + r.GetBottom() || curr_y < r.GetTop()) {
                            // Outside the rectangle: fallback color
                            Color k = (fallback as ColorValue5).Produce();
                            rgba[h++] = k.R;
                            rgba[h++] = k.G;
                            rgba[h++] = k.B;
                        } else {
                            // Calculate the color at x and y
                            double x, z;
                            // Pixel coordinates are mapped linearly back into the domain: curr_y
                            // across the box's first extent to values[0]..values[1], and curr_x
                            // across the second to values[2]..values[3].
                            x = Interpolate(curr_y, r.GetTop(), r.GetTop() + r.GetBottom(), values[0], values[1]);
                            z = Interpolate(curr_x, r.GetRight(), r.GetRight() + r.GetLeft(), values[2], values[3]);
                            Color k = (EvaluateAt(x, z) as ColorValue5).Produce();
                            rgba[h++] = k.R;
                            rgba[h++] = k.G;
                            rgba[h++] = k.B;
                        }
                    }
                    gen.CopyPixels(rgba, rs, bg);
                } finally {
                    gen.WritePixels(rs);
                }
            }
        } finally {
            gen.Release();
        }
        IImageSource2 image = ObjectFactory6.CreateImageSimple(RenderFlags2.None, gen.GetBitmap(), false);
        ret.Add(new PathFill2(MakeFloatPoint(context).Produce(), new TextureBrush((Image)image.ToBitmap())));

        return ret;
    }

    public float GetScaleX() {
        return this.scaleX;
    }

    public void SetScaleX(float value) {
        scaleX = value;
    }

    public float GetScaleY() {
        return this.scaleY;
    }

    public void SetScaleY(float value) {
        scaleY = value;
    }

    /// <summary>
    /// Builds a closed four-corner path from the domain, then applies the transform built from
    /// target. Example: domain [0, 2, 0, 1] gives a box at (0, 0) with extents 2 and 1 and corners
    /// (0,0), (2,0), (2,1), (0,1).
    /// </summary>
    private IPathBuilder7 CreateDomainPath() {
        IBox4 r;

        r = ObjectFactory6.CreateColor((float)values[0], (float)values[2], (float)(values[1] - values[0]), (float)(values[3] - values[2]), RenderFlags2.None);
        IPathBuilder7 v = ObjectFactory6.CreateBorder(RenderFlags2.None);

        v.MoveTo(r.GetTop(), r.GetRight());
        v.LineTo(r.GetTop() + r.GetBottom(), r.GetRight());
        v.LineTo(r.GetTop() + r.GetBottom(), r.GetRight() + r.GetLeft());
        v.LineTo(r.GetTop(), r.GetRight() + r.GetLeft());
        v.CloseFigure();

        v.ApplyTransform(ObjectFactory6.CreateStyleWithOptions(RenderFlags2.None, target));
        return v;
    }

    /// <summary>
    /// Linear map of value from [start, end] to [from, to]. Example: 5 in [0, 10] mapped to [0, 1]
    /// gives 0.5. Equal start and end divide by zero, which for doubles yields infinity or NaN
    /// rather than an exception.
    /// </summary>
    protected static double Interpolate(double value, double start, double end, double from, double to) {
        double r = from;
        return (r + (value - start) * ((to - from) / (end - start)));
    }

    /// <summary>
    /// The copy is shallow, so it shares the functions, values and other reference fields with this
    /// instance.
    /// </summary>
    public override IByteCursor Duplicate() {
        return (IByteCursor)this.MemberwiseClone();
    }
}

internal sealed class IndexedReference2 {
    private ItemSettings target;
    private uint index;

    public IndexedReference2(ItemSettings target, uint index) {
        this.target = target;
        this.index = index;
    }

    public ItemSettings GetTarget() {
        return this.target;
    }

    public void SetTarget(ItemSettings value) {
        target = value;
    }

    public uint GetIndex() {
        return this.index;
    }

    public void SetIndex(uint value) {
        index = value;
    }
}

internal sealed class NamedValueBase : ShapedTextLine {
    public override string ToString() {
        // The string form is whatever Text() returns, so formatting or logging shows the line's
        // text content.
        return Text();
    }
}

/// <summary>
/// Splits text into words and turns them into BoxLayout fragments, NoOpVisitor2 markers and
/// NullSegment markers. For non-extracted text, adjacent fragments that belong together are grouped
/// into WeightedNodeList entries.
/// </summary>
internal sealed class TextFlowBuilder {
    private readonly ElementFactory factory;
    private readonly AttributeNamespace context;
    private readonly FontSpec font;
    /// <summary>
    /// Copied from the context cursor at construction and then advanced in place, so later calls
    /// start at the right boundary of the last box produced.
    /// </summary>
    private readonly FloatPoint2 position;
    /// <summary>
    /// RemoveIgnoredTokens strips these decoded tokens in array order, so removing the first can
    /// expose an occurrence of the second.
    /// </summary>
    private static readonly string[] ignoredTokens = {StringDecoder2.GetString(1580711058), StringDecoder2.GetString(1580711842)};

    public TextFlowBuilder(AttributeNamespace context) {
        factory = SharedState.GetInstance().GetProvider();
        ValidationHelpers.ThrowIfNull(context, StringDecoder2.GetString(1579465424));
        this.context = context;

        font = context.DocumentMetrics;
        position = new FloatPoint2(context.CursorPosition.X, context.CursorPosition.Y);
    }

    /// <summary>
    /// Extracted text goes straight to ParseSegment per word. Otherwise a word starting with the
    /// decoded prefix is drawn by the context as an ObjectElement at the current position, which
    /// then moves to that element's right edge.
    /// </summary>
    public List<ParseResult> ParseElements(string text, bool extracted) {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580436853));

        List<ParseResult> result = new List<ParseResult>();
        List<string> words = ScriptParser.SplitWords(text, extracted, false);
        if (words.Count == 0)
            return result;

        WeightedNodeList rL = null;
        int i;
        for (i = 0; i < words.Count; i++) {
            if (extracted) {
                // Work with text extracted from PDF file
                result.AddRange(ParseSegment(words[i], extracted));
            } else {
                if (words[i].StartsWith(StringDecoder2.GetString(1580711810))) {
                    ObjectElement o;

                    o = (ObjectElement)context.DrawText(FunctionTokenParser.FindEntry(words[i], true).GetValue());
                    o.SetOffset(new FloatPoint2(position.X, position.Y));

                    position.X = LayoutUtils.GetBoundary((ParseResult)o, LayoutUtils.BoundaryKind.Right);
                    result.Add(o);
                    continue;
                }

                result.AddRange(ParseSegment(words[i], extracted));
            }
        }
        if (result.Count == 0)
            return result;

        if (extracted) {
            // For text need nothing to do more
            return result;
        }

        // Correct whitespaces for lines.
        List<ParseResult> lines = new List<ParseResult>();
        i = 0;
        while (i < result.Count - 1) {
            if (result[i] is NoOpVisitor2) {
                // break/vspaces are fine as is
                lines.Add(result[i++]);
                continue;
            }

            if (rL == null) {
                // && binds tighter than ||, so a group opens when an ObjectElement is followed by
                // an item without a start flag, or when an item without an end flag is followed by
                // an ObjectElement.
                if ((result[i] is ObjectElement
                        && !((ElementInfo2)result[i + 1]).HasStartFlag()) ||
                        !((ElementInfo2)result[i]).HasEndFlag() &&
                        result[i + 1] is ObjectElement)
                {
                    rL = new WeightedNodeList();
                    lines.Add(rL);
                }
            }

            if (rL != null)
                rL.Add(result[i]);
            else
                lines.Add(result[i]);

            if (rL != null) {
                // End a current line when there if a trailing whitspace left.
                if (((ElementInfo2)result[i]).HasEndFlag() || ((ElementInfo2)result[i + 1]).HasStartFlag()) {
                    rL = null;
                }
            }
            i++;
        }
        // The last item joins an open group unless it is a NullSegment. A single-item result skips
        // the loop entirely and is added here on its own.
        if (rL != null && !(result[result.Count - 1] is NullSegment)) {
            rL.Add(result[result.Count - 1]);
        } else {
            lines.Add(result[result.Count - 1]);
        }

        return lines;
    }

    public List<ParseResult> ParseSegment(string text, bool extracted) {
        List<ParseResult> result = new List<ParseResult>();

        // PrepareText runs only for non-extracted text; in collapsed mode a decoded string is also
        // removed before splitting into lines.
        string prepared = extracted ? text : PrepareText(text);
        if (context.IsCollapsed) {
            prepared = prepared.Replace((StringDecoder2.GetString(1580706464)), (""));
        }

        List<string> lines = SplitLines(prepared);

        for (int rm = lines.Count, i = 0; i < rm; i++) {
            string line = lines[i];
            // Blank lines produce nothing except a NullSegment when the blank line is the last
            // one.
            if (IsBlankLine(line)) {
                if (i == rm - 1) {
                    result.Add(NullSegment.GetInstance());
                }

                continue;
            }
            float rn, ry;

            rn = position.X;
            ry = position.Y;

            // A blank-line break inside the line is marked by a NullSegment and the line's leading
            // whitespace is dropped.
            int rz = FindIndentOffset(line);
            if (rz != -1) {
                result.Add(NullSegment.GetInstance());
                line = line.TrimStart();
            }

            if (line.Length == 0)
                continue;

            List<string> esc = new List<string>(line.Split(LayoutUtils.WhitespaceChars));
            // A leading empty entry means the line began with whitespace. Away from the left edge
            // or while paused, the whitespace is kept by prefixing the next word; at the left edge
            // it is dropped.
            if (esc.Count > 1 && string.IsNullOrEmpty(esc[0])) {
                if (!context.IsAtLeftEdge(position) || context.IsPaused) {
                    esc[0] = StringDecoder2.GetString(1580706615) + esc[1];
                    esc.RemoveAt(1);
                } else {
                    esc.RemoveAt(0);
                }
            }
            bool esd = esc.Count > 1 && string.IsNullOrEmpty(esc[esc.Count - 1]);

            int esf = 0;
            // Empty entries are removed. The first fragment is kept as is unless it contains the
            // decoded separator. Every other fragment is re-inserted with the prefix string, and
            // each separator becomes its own entry unless it follows an empty piece after the
            // first position.
            while (esf < esc.Count) {
                if (string.IsNullOrEmpty(esc[esf])) {
                    esc.RemoveAt(esf);
                    continue;
                }

                string esg = esc[esf];
                if (esf == 0 && !esg.Contains((StringDecoder2.GetString(1580267961))))
                {
                    esf++;
                    continue;
                }

                esc.RemoveAt(esf);
                do {
                    int rera = esg.IndexOf((StringDecoder2.GetString(1580267961)));
                    if (rera == -1) {
                        esc.Insert(esf++, StringDecoder2.GetString(1580706615) + esg);
                        break;
                    }

                    string esh = esg.Substring(0, rera);
                    if (!string.IsNullOrEmpty(esh))
                        esc.Insert(esf++, StringDecoder2.GetString(1580706615) + esh);

                    if (esf == 0 || !string.IsNullOrEmpty(esh))
                        esc.Insert(esf++, (StringDecoder2.GetString(1580267961)));

                    esg = esg.Substring(rera + 1);
                } while (!string.IsNullOrEmpty(esg));
            }

            // A line that ended in whitespace gets the suffix on its trimmed last fragment.
            if (esc.Count > 0 & esd) {
                string esj = esc[esc.Count - 1].TrimEnd();
                esc[esc.Count - 1] = esj + (StringDecoder2.GetString(1580706615));
            }

            if ((StringDecoder2.GetString(1580706615)).Equals(line)) {
                esc.Add(StringDecoder2.GetString(1580706615));
            }

            // In collapsed mode all fragments are merged into one, so only a single box is created
            // for the line.
            while (context.IsCollapsed && esc.Count > 1) {
                esc[0] = esc[0] + esc[1];
                esc.RemoveAt(1);
            }

            // Convert each fragment and add it to the line
            foreach (string esk in esc) {
                if (esk == (StringDecoder2.GetString(1580267961))) {
                    result.Add(new NoOpVisitor2());
                    continue;
                }

                PendingFlags p = PendingFlags.None;
                // The trailing flag needs a length above 1, so a one-character " " fragment gets
                // only LeadingSpace.
                if (esk.Length > 0 && esk[0] == ' ') {
                    p |= PendingFlags.LeadingSpace;
                }

                if (esk.Length > 1 && esk[esk.Length - 1] == ' ') {
                    p |= PendingFlags.TrailingSpace;
                }

                BoxLayout rw = CreateBox(esk.Trim(), rn, ry);
                float rx = LayoutUtils.GetUnitWidth(context.DocumentMetrics);
                rw.SetState(p, rx);

                result.Add(rw);
                // Boxes are laid out left to right on one baseline. Each starts at the previous
                // box's right boundary, and only X carries over to the next line.
                rn = LayoutUtils.GetBoundary((ParseResult)rw, LayoutUtils.BoundaryKind.Right);
            }

            position.X = rn;
            position.Y = ry;
        }
        return result;
    }

    private string PrepareText(string text) {
        string s = this.RemoveIgnoredTokens(text);
        // Transliteration runs after token removal, so ignored tokens are matched on the
        // untransliterated text.
        if (context.IsEnabled) {
            s = CyrillicTransliterator.Transliterate(s);
        }
        return s;
    }

    private BoxLayout CreateBox(string text, float left, float top) {
        string fontName = this.font.GetFontName();
        FontStyle style = this.font.GetStyle();

        // In clipping mode the configured font is replaced by a decoded font name in the regular
        // style.
        if (context.IsClipping) {
            fontName = (StringDecoder2.GetString(1579505673));
            style = FontStyle.Regular;
        }

        return factory.CreateFormattedText(text, context.Brush, left, top, fontName, style, font.GetSize(), TextAlignment2.Left);
    }

    internal bool IsBlankLine(string s) {
        // A line is blank only with at least two newlines and nothing but whitespace once outer
        // newlines are trimmed. Example: "\n\n" is blank, while "\n" and "a\n\n" are not.
        if (CountChar(s, '\n') <= 1)
            return false;

        if (LayoutUtils.TrimEndChars(LayoutUtils.TrimLeadingControl(s, '\n'), '\n').Trim().Length == 0)
            return true;

        return false;
    }

    private static int CountChar(string s, char c) {
        int count = 0;
        for (int i = 0; i < s.Length; i++) {
            if (s[i] == c) {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Returns the index of the first newline pair separated only by characters at or below ' ', or
    /// -1. Example: "a\n\nb" gives 1, and "a\nx\n\nb" recurses on "\n\nb" and gives 3 + 0 = 3.
    /// </summary>
    internal int FindIndentOffset(string s) {
        string t = s;

        int i = t.IndexOf('\n');
        if (i == -1)
            return -1;

        int j = t.IndexOf('\n', i + 1);
        if (j == -1)
            return -1;

        for (int k = i + 1; k < j; k++) {
            if (t[k] > ' ') {
                int rest = this.FindIndentOffset(t.Substring(j));
                return rest != -1 ? j + rest : -1;
            }
        }
        return i;
    }

    internal List<string> SplitLines(string text) {
        List<string> result = new List<string>();

        // Skip heading newlines
        string val = LayoutUtils.TrimLeadingControl(text, '\n');
        // Unless the text starts with two newlines, any head before the first blank-line break is
        // emitted as its own line, and splitting continues from the break.
        if (val.Length <= 1 || val[0] != '\n' || val[1] != '\n') {
            int i = this.FindIndentOffset(val);
            if (i == -1) {
                result.Add(KeepLeadingSpace(val, text));
                return result;
            }

            string head = val.Substring(0, i);
            head = LayoutUtils.TrimAndMarkControl(head);
            if (head.Length != 0) {
                result.Add(KeepLeadingSpace(head, text));
            }

            val = val.Substring(i);
        }

        Regex breaks = new Regex((StringDecoder2.GetString(1579465450)));
        val = breaks.Replace(val, (StringDecoder2.GetString(1580688937)));

        Regex paragraphs = new Regex((StringDecoder2.GetString(1579465460)), RegexOptions.Singleline);

        // Each paragraph match has outer newlines trimmed and gets the decoded suffix when
        // trailing newlines were removed. The next search starts at the end of the captured group.
        Match match = paragraphs.Match(val);
        while (match.Success) {
            Group group = match.Groups[1];

            // Remove heading newlines
            string line = LayoutUtils.TrimLeadingControl(group.Value, '\n');
            int length = line.Length;
            // Remove tail newlines
            line = LayoutUtils.TrimEndChars(line, '\n');

            if (line.Length != length) {
                line += StringDecoder2.GetString(1580706615);
            }

            result.Add(line);

            int next = group.Index + group.Value.Length;
            match = paragraphs.Match(val, next);
        }

        // When nothing matched, the untouched original text is returned as the only line.
        if (result.Count == 0)
            result.Add(text);

        return result;
    }

    private static string KeepLeadingSpace(string value, string source) {
        // The prefix string is added only when the source's first character is a space.
        if (source.Length == 0 || source[0] != ' ')
            return value;
        return (StringDecoder2.GetString(1580706615) + value);
    }

    internal string RemoveIgnoredTokens(string text) {

        foreach (string stub in ignoredTokens) {
            text = text.Replace(stub, string.Empty);
        }
        return text;
    }
}
