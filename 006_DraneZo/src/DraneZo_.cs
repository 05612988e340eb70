/*
 * Defines several mostly independent internal types for a document library: a page destination
 * that renders itself as text, a record of two data sections, an evaluator with a fallback, two
 * operands that parse a number from their token text, and a layout builder. The rest are a list
 * producer that hands out indices under a lock, random-number helpers, a named-destination
 * collection and fixed schema and style descriptions. Only LayoutBuilder4 keeps order-sensitive
 * state: its visitor callbacks set flags and fills that EnsureLayout and the final layout steps
 * read, and it clears them again once each pass ends.
 */
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Explicit destination that points at a page index, with an optional fit-to-page flag and zoom
/// code; a zoom code of -1 means none was given.
/// </summary>
internal class RetainChange : ElementBase2 {
    private int pageIndex;
    
    private bool fitToPage;
    
    /// <summary>
    /// Stays -1 unless the six-argument constructor supplies a value, so ToString leaves out the
    /// zoom suffix for destinations built with the shorter constructor.
    /// </summary>
    private int zoomCode = -1;
    
    public RetainChange(int kind, int pageIndex, bool fitToPage, AnnotationEntry entry, bool flag) : 
            base(kind, entry, flag) {
        this.pageIndex = pageIndex;
        this.fitToPage = fitToPage;
    }
    
    /// <summary>
    /// Chains to the five-argument constructor first, then overwrites the default zoom code of -1.
    /// </summary>
    public RetainChange(int kind, int pageIndex, bool fitToPage, int zoomCode, AnnotationEntry entry, bool flag) : 
            this(kind, pageIndex, fitToPage, entry, flag) {
        this.zoomCode = zoomCode;
    }
    
    public static int DefaultZoomCode = 50;
    
    /// <summary>
    /// Shared default: kind 0, page 0, not fit-to-page, no annotation entry, and the flag set to
    /// true.
    /// </summary>
    public static RetainChange DefaultDestination = new RetainChange(0, 0, false, null, true);
    
    private static string FormatCode(int code) {
        return WriterBase2.bbow(code);
    }
    
    /// <summary>
    /// Writes a sign prefix for negative indices, then the magnitude, except that a magnitude equal
    /// to ElementBase2.DefaultLimit is written as a looked-up word instead of digits. For example,
    /// -3 becomes the prefix followed by "3", while -DefaultLimit becomes the prefix followed by
    /// the word.
    /// </summary>
    internal static string FormatPageIndex(int index) {
        string sign = ((index < 0) ? StringTable5.Lookup(-844748075) : string.Empty);
        return sign + ((Math.Abs(index) != ElementBase2.DefaultLimit) ? Math.Abs(index).ToString() : StringTable5.Lookup(-843827652));
    }
    
    public override bool IsExplicit() {
        return true;
    }
    
    public override int GetPageIndex() {
        return this.pageIndex;
    }
    
    public void SetPageIndex(int index) {
        this.pageIndex = index;
    }
    
    public bool IsFitToPage() {
        return this.fitToPage;
    }
    
    /// <summary>
    /// A page index of exactly -DefaultLimit marks a destination with no page. FormatPageIndex
    /// renders that same value with its special word.
    /// </summary>
    public override bool HasNoPage() {
        return this.pageIndex == -ElementBase2.DefaultLimit;
    }
    
    public int GetZoomCode() {
        return this.zoomCode;
    }
    
    /// <summary>
    /// Builds the text in a fixed order: an optional prefix when aoum() holds, two fixed parts, the
    /// page index, an optional fit marker, a separator, and then aoun().
    /// </summary>
    public override string ToString() {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);
        if (this.aoum()) {
            stringBuilder.Append(StringTable5.Lookup(-843827778));
        }
        stringBuilder.Append(StringTable5.Lookup(-843658952));
        stringBuilder.Append(StringTable5.Lookup(-843660361));
        stringBuilder.Append(RetainChange.FormatPageIndex(this.pageIndex));
        if (this.fitToPage) {
            stringBuilder.Append(StringTable5.Lookup(-843827507));
        }
        stringBuilder.Append(StringTable5.Lookup(-843827646));
        stringBuilder.Append(this.aoun());
        // The zoom suffix uses one of two openers. A page-less destination always gets it, even
        // when the zoom code is -1; a destination with a page gets it only when its index is
        // non-negative and a zoom code was supplied.
        if (this.HasNoPage()) {
            stringBuilder.Append(StringTable5.Lookup(-843828130)).Append(RetainChange.FormatCode(this.zoomCode)).Append(')');
        } else if (this.pageIndex >= 0 && this.zoomCode != -1) {
            stringBuilder.Append(StringTable5.Lookup(-843828105)).Append(RetainChange.FormatCode(this.zoomCode)).Append(')');
        }
        return stringBuilder.ToString();
    }
}
/// <summary>
/// Record made of two data sections that are serialized one after the other.
/// </summary>
internal sealed class DestinationBundle : RecordBase {
    /// <summary>
    /// Both sections start out as empty instances, so reading into a fresh bundle works without
    /// calling the setters first.
    /// </summary>
    private DataSection primaryList = new DataSection();
    
    private DataSection secondaryList = new DataSection();
    public DestinationBundle() {
    }
    public DataSection GetPrimaryList() {
        return this.primaryList;
    }
    
    public void SetPrimaryList(DataSection section) {
        this.primaryList = section;
    }
    
    public DataSection GetSecondaryList() {
        return this.secondaryList;
    }
    
    public void SetSecondaryList(DataSection section) {
        this.secondaryList = section;
    }
    
    /// <summary>
    /// Reads primary then secondary. WriteToStream uses the same order, and swapping either one
    /// would make a written bundle read back into the wrong sections.
    /// </summary>
    protected override void ReadFromStream(System.IO.BinaryReader reader) {
        this.primaryList.__ncc97784028a2a2ffc65b1930(reader);
        this.secondaryList.__ncc97784028a2a2ffc65b1930(reader);
    }
    
    protected override void WriteToStream(System.IO.BinaryWriter writer) {
        this.primaryList.__ne615c8d6406eccdde53b4a9c(writer);
        this.secondaryList.__ne615c8d6406eccdde53b4a9c(writer);
    }
}
/// <summary>
/// Evaluator that tries a primary expression and evaluates a second one only when the first result
/// is not usable.
/// </summary>
internal sealed class FallbackResolver2 : Evaluator {
    private readonly Evaluator primary;
    private readonly Evaluator fallback;
    
    public FallbackResolver2(ResolverOptions options) : 
            base(options) {
        // Both sub-evaluators are built once from two parts of the options and are reused for
        // every Resolve call.
        this.primary = Evaluator.btje(options.ezys());
        this.fallback = Evaluator.btje(options.ezyu());
    }
    
    /// <summary>
    /// A BoolTerm with ajpk set is returned as is. Otherwise the primary value is returned when
    /// NameFormatter2.fnjx accepts it; only when both checks fail is the fallback evaluated, so the
    /// fallback's cost is paid only then.
    /// </summary>
    protected override object Resolve(PageContext2 context) {
        Value2 value = this.primary.__n9c6a5aa9bc2bd7d9df971a27(context);
        BoolTerm term = (value as BoolTerm);
        if ((term != null) && term.ajpk) {
            return term;
        }
        if (NameFormatter2.fnjx(value)) {
            return value;
        }
        return this.fallback.__n9c6a5aa9bc2bd7d9df971a27(context);
    }
}
/// <summary>
/// Operand that stores a numeric reference index and applies it as the active font id.
/// </summary>
internal sealed class PageNumberOperand : OperandBase2 {
    private int referenceIndex;
    [SpecialName]
    public override string GetOperatorName() {
        return StringTable5.Lookup(-844201437);
    }
    
    public int GetReferenceIndex() {
        return this.referenceIndex;
    }
    
    public void SetReferenceIndex(int index) {
        this.referenceIndex = index;
    }
    
    /// <summary>
    /// Drops the first two characters and the last one of the token and parses what remains, so
    /// "xx12y" yields 12. A token shorter than three characters makes Substring throw, and
    /// non-numeric content makes int.Parse throw.
    /// </summary>
    public override int ParseReference(string text) {
        this.referenceIndex = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }
    
    /// <summary>
    /// Hands the parsed index to the render context's builder as its active font id.
    /// </summary>
    public override void ApplyToBuilder(RenderContext2 context) {
        context.__n44a1b102c91f815ae024bc8d().SetActiveFontId(this.referenceIndex);
    }
    
    /// <summary>
    /// Substitutes the index for a placeholder token in a template and prefixes ValueBase3.bmms.
    /// </summary>
    public override string ToString() {
        string text = ValueBase3.bmms + StringTable5.Lookup(-844201431).Replace(StringTable5.Lookup(-844751025), this.referenceIndex.ToString());
        return text;
    }
}
/// <summary>
/// Builds a LineBox for its host element, lays out the child nodes into it, and collects stroke,
/// clip and fill information through the IDrawingVisitor callbacks.
/// </summary>
internal sealed class LayoutBuilder4 : ContainerBase2, IDrawingVisitor {
    /// <summary>
    /// Created lazily by EnsureLayout and set back to null at the end of each layout pass, so every
    /// pass starts from a fresh box.
    /// </summary>
    private LineBox lineBox;
    
    /// <summary>
    /// The four missing flags are set by the visitor when a stroke or clip value is null;
    /// EnsureLayout passes them on when it builds the box.
    /// </summary>
    private bool primaryStrokeMissing;
    
    private bool secondaryStrokeMissing;
    
    private bool primaryClipMissing;
    
    private bool secondaryClipMissing;
    
    /// <summary>
    /// Fills recorded by VisitFill and passed to the final layout step. They are cleared along with
    /// the flags.
    /// </summary>
    private IntVector3 primaryFill;
    
    private IntVector3 secondaryFill;
    /// <summary>
    /// Width used for the line box instead of the computed one while the element is invisible.
    /// </summary>
    internal int fixedWidth;
    
    private bool invisible;
    /// <summary>
    /// Host node cast to HeadElement; every edge, spacing and layout lookup below goes through it.
    /// </summary>
    protected HeadElement GetHostNode() {
        return ((HeadElement)(this.galu));
    }
    
    public override void BindEdgeSources() {
        this.fxjr = ((INumericValue2)(this.GetHostNode().cktv().cgmd)).Offset(this);
        this.fxjs = ((INumericValue2)(this.GetHostNode().cktv().cgme)).Offset(this);
    }
    
    private void ResetEdgeState() {
        this.primaryStrokeMissing = false;
        this.secondaryStrokeMissing = false;
        this.primaryClipMissing = false;
        this.secondaryClipMissing = false;
        this.primaryFill = null;
        this.secondaryFill = null;
    }
    
    /// <summary>
    /// Clears the edge state before the base class builds the segments, so visitor calls made
    /// during the build start from clean flags. The invisible flag is taken from the style here and
    /// read later by EnsureLayout.
    /// </summary>
    public override System.Collections.Generic.List<IShapeLayer> BuildSegments(ShapeStyle4 style, int depth) {
        this.ResetEdgeState();
        System.Collections.Generic.List<IShapeLayer> collection = base.BuildSegments(style, depth);
        this.invisible = style.IsInvisible();
        int num = ((INumericValue2)(this.GetHostNode().ckua())).Offset();
        // A zero offset leaves the segments untouched; only a non-zero value is applied.
        if (num != 0) {
            SegmentHelper.cnhw(collection, num);
        }
        int num2 = ((INumericValue2)(this.GetHostNode().ckub())).Offset();
        if (num2 != 0) {
            SegmentHelper.cnhx(collection, num2);
        }
        return collection;
    }
    
    /// <summary>
    /// Runs one layout pass. It creates the box, adds any padding, scans the entries, lays out the
    /// child nodes between the two fovq calls, finalizes the box, and then clears the state.
    /// </summary>
    public override void __nc31e9cbbf4630d75d3eced61(IValueCell<AnnotationEntry> entries, ShapeStyle4 style) {
        this.EnsureLayout(null);
        if (style.GetPadding() > 0) {
            // Padding is added only when it is positive; zero or negative padding adds nothing.
            this.fxke(0d, IntVector3.Create(style.GetPadding()));
        }
        this.__n6ee7d9bd17269db2a2645f08();
        ShapeStyle4 childStyle = new ShapeStyle4(0, style);
        AnnotationEntry firstEntry = null;
        AnnotationEntry lastEntry = null;
        ITreeNode firstNode = null;
        ITreeNode lastNode = null;
        System.Collections.Generic.List<AnnotationEntry> list = new System.Collections.Generic.List<AnnotationEntry>();
        // Remembers the first and last entries whose fnqw() is non-negative. For ItemCallbackImpl
        // entries it also gathers the attached node unless that node's fnqu() is this builder,
        // which keeps the builder from laying out itself.
        while (entries.HasValue()) {
            AnnotationEntry entry = entries.GetValue();
            if (entry.fnqw() >= 0) {
                if (firstEntry == null) {
                    firstEntry = entry;
                }
                lastEntry = entry;
            }
            if ((entry is ItemCallbackImpl) && (entry.__nbe29bbae09e053d2b418aa01() != null) && !object.ReferenceEquals(entry.__nbe29bbae09e053d2b418aa01().fnqu(), this)) {
                list.Add(entry.__nbe29bbae09e053d2b418aa01());
                lastNode = entry.__nbe29bbae09e053d2b418aa01().fnqu();
                if (firstNode == null) {
                    firstNode = lastNode;
                }
            }
        }
        this.fovq(true, this.fovl(firstEntry), this.fovm(lastEntry));
        ElementQueue<AnnotationEntry> queue = new ElementQueue<AnnotationEntry>(new ListIterator<AnnotationEntry>(list));
        ITreeNode node;
        while ((node = queue.avjd()) != null) {
            childStyle.SetMiterLimit(style.GetMiterLimit());
            // childStyle is one shared object reused for every child, so each property is set
            // again on every pass. Flag 32 marks the first collected node and flag 128 the last; a
            // single child gets both.
            childStyle.SetFlag(32, object.ReferenceEquals(node, firstNode));
            childStyle.SetFlag(128, object.ReferenceEquals(node, lastNode));
            childStyle.SetLineKind(style.GetLineKind());
            node.__nc31e9cbbf4630d75d3eced61(queue, childStyle);
        }
        // Closes the bracket opened by fovq(true, ...) before the children, using the same first
        // and last entries.
        this.fovq(false, this.fovl(firstEntry), this.fovm(lastEntry));
        LayoutHelper.aged(this.lineBox, this.GetHostNode().cktw(), this);
        LayoutHelper.ageg(this.lineBox, style.GetMiterLimit(), this.primaryFill, this.secondaryFill);
        this.__nebbf844cf0050bb1bd4fe5b9();
        // Dropping the box and clearing the edge state means the next pass calls EnsureLayout
        // against a new box and fresh flags.
        this.lineBox = null;
        this.ResetEdgeState();
        this.fovs(lastEntry);
    }
    
    /// <summary>
    /// Builds the box only once per pass; later calls return the same instance. The missing flags
    /// and the invisible setting must already be set, because they are read only at creation.
    /// </summary>
    public override ArgumentSet EnsureLayout(ArgumentSet target) {
        if (this.lineBox == null) {
            this.lineBox = new LineBox();
            LayoutSetup.__ne460f2bbf1867df8580a19b1(this.lineBox);
            LayoutHelper.agem(this.lineBox, this.GetHostNode().__n778e4ef03615385c4998a8ce());
            LayoutHelper.agdw(this.lineBox, this.GetHostNode().cktw(), this.primaryStrokeMissing, this.secondaryStrokeMissing, false, false, this);
            LayoutHelper.agea(this.lineBox, this.GetHostNode().cktw(), this.primaryClipMissing, this.secondaryClipMissing, false, false, this);
            LayoutHelper.agee(this.lineBox, this.GetHostNode().cktw(), this.GetHostNode().cktv(), this);
            LayoutHelper.agei(this.lineBox, this.GetHostNode().__n00a939a232bb77249df6a129(), this.GetHostNode().__n241cb17b5fd14cff1138a314());
            int num;
            // An invisible element uses the stored fixedWidth; otherwise the width is fxjq minus
            // the value returned by the helper.
            if (this.invisible) {
                num = this.fixedWidth;
            } else {
                num = (this.fxjq - this.__n0d59f8a757cbe155fd887e62());
            }
            this.lineBox.anuo(num);
            this.fxkd(this.lineBox);
        }
        // Decorations are painted only when a decoration source exists and no target was passed;
        // the call from the layout pass passes null.
        if (this.fouz() != null && target == null) {
            DecorationPainter.fovb(this.lineBox, this.fouz(), this.GetStyle());
        }
        return this.lineBox;
    }
    
    /// <summary>
    /// Children that arrive while no box exists are ignored.
    /// </summary>
    public override void AddChildElement(ArgumentSet child) {
        if (this.lineBox == null) {
            return;
        }
        LineBox childBox = (child as LineBox);
        // A child that is not a LineBox is wrapped in a new ActionResult2 and added to the box.
        if (childBox == null) {
            ActionResult2 result = new ActionResult2();
            result.ejck(((GraphNodeBase)(child)));
            result.ejcr();
            this.lineBox.ezob(result);
            return;
        }
        // For a nested LineBox, every ActionResult2 it holds is shifted by the host's ccgm(false,
        // this) value before the box is merged into this one.
        if (childBox.awnn() != null) {
            foreach (ArgumentSet item in childBox.awnn()) {
                ActionResult2 action = (item as ActionResult2);
                if (action != null) {
                    action.ejci(action.ejch() + this.GetHostNode().cktw().ccgm(false, this));
                }
            }
        }
        this.lineBox.__nd0af6a68682d9a1bba438e09(childBox);
    }
    
    public override CompositeNode GetTopSpacing() {
        return this.GetHostNode().cktz();
    }
    
    public override CompositeNode GetBottomSpacing() {
        return this.GetHostNode().ckty();
    }
    
    public override CompositeNode GetRightSpacing() {
        return this.GetHostNode().cktx();
    }
    
    /// <summary>
    /// Any marker other than Marker.PrimaryTag, including null, is stored as the secondary fill.
    /// </summary>
    public void VisitFill(Marker marker, IntVector3 value) {
        if (object.ReferenceEquals(Marker.PrimaryTag, marker)) {
            this.primaryFill = value;
            return;
        }
        this.secondaryFill = value;
    }
    
    /// <summary>
    /// Only a null value is recorded, as a missing stroke on the primary or secondary side;
    /// non-null values are ignored.
    /// </summary>
    public void __n7bc1adeb70953e0863a1e23a(Marker marker, IntVector3 value) {
        if (value == null) {
            if (object.ReferenceEquals(Marker.PrimaryTag, marker)) {
                this.primaryStrokeMissing = true;
                return;
            }
            this.secondaryStrokeMissing = true;
        }
    }
    
    /// <summary>
    /// Same rule as the stroke callback, but for clip values.
    /// </summary>
    public void VisitClip(Marker marker, IntVector3 value) {
        if (value == null) {
            if (object.ReferenceEquals(Marker.PrimaryTag, marker)) {
                this.primaryClipMissing = true;
                return;
            }
            this.secondaryClipMissing = true;
        }
    }
}
/// <summary>
/// Feeds list items to a sink one index at a time; several callers of Reset share one counter, so
/// each index is handed out once.
/// </summary>
internal sealed class ListItemProducer<T> : IGenericProvider<T>, IBoundedCounter<T> where T : class {
    private readonly object syncRoot = new object();

    /// <summary>
    /// Incremented only under syncRoot; it is never reset, so a second Reset call continues from
    /// where the first stopped.
    /// </summary>
    private volatile int nextIndex;

    private readonly System.Collections.Generic.IList<T> items;

    private IFrameSink<T> sink;
    
    /// <summary>
    /// A null list is rejected with ArgumentException instead of failing later on first use.
    /// </summary>
    public ListItemProducer(System.Collections.Generic.IList<T> items) {
        if (items == null) {
            throw new System.ArgumentException(StringTable5.Lookup(-844418737));
        } else {
            this.items = items;
        }
    }
    
    [SpecialName]
    public IFrameSink<T> get_Target() {
        return this.sink;
    }
    
    [SpecialName]
    public void set_Target(IFrameSink<T> target) {
        this.sink = target;
    }
    
    [SpecialName]
    public int GetCount() {
        // Reports int.MaxValue as the count, and SetCount below discards its argument.
        return int.MaxValue;
    }
    
    public void SetCount(int count) {
    }
    
    /// <summary>
    /// Requires a sink to be set first, or it throws ArgumentException. It passes each item with
    /// its index to the sink until the list is exhausted or either sink check returns true.
    /// </summary>
    public void Reset() {
        int index;
        if (this.sink == null) {
            throw new System.ArgumentException(StringTable5.Lookup(-844198007));
        }
        try {
            try {
                TraceLog.Write(StringTable5.Lookup(-844750591), this);
                while (!this.sink.fvio() && !this.sink.fvin()) {
                    index = this.TakeNextIndex();
                    if (index >= this.items.Count) {
                        break;
                    }
                    this.sink.__n0e5adb02bc38ca699b6bf8d1(new IntPair(index), this.items[index], string.Format(StringTable5.Lookup(-844418719), index), this);
                }
            }
            catch (System.Exception ex) {
                this.sink.fvij(ex);
            }
        }
        finally {
            this.sink.fvip();
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
        }
    }
    
    /// <summary>
    /// Returns the current index and increments it under the lock. If the thread is interrupted
    /// while waiting for the lock, it retries instead of failing, so the caller always gets an
    /// index.
    /// </summary>
    private int TakeNextIndex() {
        while (true) {
            try {
                lock (this.syncRoot) {
                    return this.nextIndex++;
                }
            }
            catch (System.Threading.ThreadInterruptedException) {
            }
        }
    }
}
/// <summary>
/// Random numbers from the platform's cryptographic generator; each call creates and disposes its
/// own generator.
/// </summary>
internal sealed class SecureRandom {
    public static double NextScaledDouble(int scale) {
        System.Security.Cryptography.RandomNumberGenerator randomNumberGenerator = System.Security.Cryptography.RandomNumberGenerator.Create();
        byte[] data = new byte[4];
        randomNumberGenerator.GetBytes(data);
        randomNumberGenerator.Dispose();
        // Maps a 32-bit unsigned value to a fraction below 1. A raw value of 1 gives 0, 4294967295
        // gives 4294967294/4294967295, and 0 gives 1/4294967295.
        double num = Math.Abs(System.BitConverter.ToUInt32(data, 0) - 1d) / 4294967295d;
        double result = (double)scale * num;
        return result;
    }
    
    public static double NextRangedDouble(int minimum, int maximum) {
        System.Security.Cryptography.RandomNumberGenerator randomNumberGenerator = System.Security.Cryptography.RandomNumberGenerator.Create();
        byte[] data = new byte[4];
        randomNumberGenerator.GetBytes(data);
        randomNumberGenerator.Dispose();
        double num = Math.Abs(System.BitConverter.ToUInt32(data, 0) - 1d) / 4294967295d;
        // Scales the fraction to the width of the range and adds the minimum; for 10 and 20, a
        // fraction of 0.5 gives 15.0.
        double num2 = (double)(maximum - minimum) * num;
        double result = (double)minimum + num2;
        return result;
    }
    
    /// <summary>
    /// The cast truncates toward zero, so a scale of 10 yields 0 through 9.
    /// </summary>
    public static int NextScaledInt(int scale) {
        int result = (int)SecureRandom.NextScaledDouble(scale);
        return result;
    }
    
    /// <summary>
    /// For 10 and 20 the cast yields 10 through 19, because the fraction never reaches 1.
    /// </summary>
    public static int NextRangedInt(int minimum, int maximum) {
        int result = (int)SecureRandom.NextRangedDouble(minimum, maximum);
        return result;
    }
    
    public static byte[] NextRandomBytes(int count) {
        System.Security.Cryptography.RandomNumberGenerator randomNumberGenerator = System.Security.Cryptography.RandomNumberGenerator.Create();
        byte[] array = new byte[count];
        randomNumberGenerator.GetBytes(array);
        randomNumberGenerator.Dispose();
        return array;
    }
}
/// <summary>
/// Exposes a named-destination map of the document as a collection of appointments keyed by name.
/// </summary>
internal sealed class DestinationCollectionAdapter : DraneZo.INamedDestinationCollection {
    private DraneZo.Document document;
    
    private StringValueMapper destinations;
    
    public DestinationCollectionAdapter(DraneZo.Document document, StringValueMapper destinations) {
        this.destinations = destinations;
        this.document = document;
    }
    
    /// <summary>
    /// A found entry is converted through the value stored under one key of its dictionary when
    /// that value is present, or else through the entry itself when its other accessor is non-null.
    /// Unknown names and entries with neither give null.
    /// </summary>
    public DraneZo.Annotations.IAppointment this[string name] {
        get {
            PdfObject entry = this.destinations.ckzl(name);
            if (entry != null) {
                if ((entry.__n60ce7a6f460d0f6727ed136b() != null) && (entry.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844728932)] != null)) {
                    return ActionFactory.ToAppointment(entry.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844728932)]);
                }
                if (entry.__n11a3872c28fcfe6b207b95d2() != null) {
                    return ActionFactory.ToAppointment(entry);
                }
            }
            return null;
        }
        // Converts the appointment to a destination against the catalog and wraps it in a new
        // dictionary. The destination goes under the same key that the getter checks first, and a
        // second key gets a fixed name value; the dictionary is stored under the name through an
        // IPropertyOwner.
        set {
            CatalogObject catalog = this.document.coreDocument.__ncbd6926d3dff3920e619abe1();
            PdfObject destination = ActionFactory.ToDestination(catalog, value);
            PdfDictionary dictionary = new PdfDictionary(catalog);
            dictionary.Set(StringTable5.Lookup(-844728932), destination);
            dictionary.Set(StringTable5.Lookup(-844883875), new PdfName(StringTable5.Lookup(-844186968)));
            IPropertyOwner owner = new IPropertyOwner(catalog, catalog.GetStyle().__nef2440aa2bac8786f18bb920(), 0, dictionary);
            IFlowNode node = owner;
            this.destinations.ckzz(name, node);
        }
    }
    
    public int Count {
        get {
            return this.destinations.ckzr();
        }
    }
    
    public void Remove(string name) {
        this.destinations.ckzx(name);
    }
    
    /// <summary>
    /// Shares the indexer setter, so adding works exactly like assigning through the indexer.
    /// </summary>
    public void Add(string name, DraneZo.Annotations.IAppointment appointment) {
        this[name] = appointment;
    }
    
    /// <summary>
    /// Copies the current keys into a new array, so later changes to the map do not alter an array
    /// already returned.
    /// </summary>
    public string[] Names {
        get {
            ResourceMap<string, PdfObject> map = this.destinations.ckzt();
            string[] array = new string[map.Count];
            map.Keys.CopyTo(array, 0);
            return array;
        }
    }
}
/// <summary>
/// Matches when chff().fnuo() equals the options' value measured in Unit.fjbe.
/// </summary>
internal class DimensionMatchRule : RuleBase4 {
    public override bool Matches(IDocumentOptions options) {
        return this.chff().fnuo() == options.__n1db457181a72b0b248176eb8().gewz().ckui(Unit.fjbe);
    }
}
internal sealed class SchemaDefinition : ArgumentListBase {
    [SpecialName]
    public override string GetDisplayName() {
        return StringTable5.Lookup(-844956775);
    }
    
    [SpecialName]
    public override ValueKind3 GetDataKind() {
        return ValueKind3.fmrv;
    }
    
    [SpecialName]
    public override bool IsNullable() {
        return false;
    }
    
    /// <summary>
    /// Builds a new list of the four field names on each call, so a caller that changes it does not
    /// affect later calls.
    /// </summary>
    public override System.Collections.Generic.List<string> GetFieldNames() {
        return new System.Collections.Generic.List<string>(new string[] {
                    StringTable5.Lookup(-844956747),
                    StringTable5.Lookup(-844954552),
                    StringTable5.Lookup(-844956859),
                    StringTable5.Lookup(-844957019)});
    }
}
/// <summary>
/// Operand that parses an integer option from its token and turns it into a boolean setting on the
/// render context.
/// </summary>
internal sealed class OptionOperand : ValueBase3 {
    private int optionValue;
    [SpecialName]
    public override string GetOperatorTag() {
        return StringTable5.Lookup(-844198901);
    }
    
    public int GetOptionValue() {
        return this.optionValue;
    }
    
    public void SetOptionValue(int value) {
        this.optionValue = value;
    }
    
    /// <summary>
    /// Uses the same slicing as PageNumberOperand: two leading characters and one trailing
    /// character are dropped before parsing.
    /// </summary>
    public override int ParseOption(string text) {
        this.optionValue = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }
    
    /// <summary>
    /// Zero turns the setting on and any other value, negative ones included, turns it off.
    /// </summary>
    public override void ApplyToFlags(RenderContext2 context) {
        if (this.optionValue == 0) {
            context.__naa54a89f045013730e6cedd7().__n72b11a66adcc55eb7e43cedb(true);
        } else {
            context.__naa54a89f045013730e6cedd7().__n72b11a66adcc55eb7e43cedb(false);
        }
    }
    
    public override string ToString() {
        string text = ValueBase3.bmms + StringTable5.Lookup(-844198895).Replace(StringTable5.Lookup(-844751025), this.optionValue.ToString());
        return text;
    }
}
internal sealed partial class StyleSettings2 : IBlockProvider {
    private BrushValue2 primaryBrush;
    
    private BrushValue2 secondaryBrush;
    
    private BrushValue2 tertiaryBrush;
    
    private BrushValue2 accentBrush;
    
    /// <summary>
    /// The three style kinds start from fixed defaults, while the brushes start as null until a
    /// setter assigns them.
    /// </summary>
    private LineStyleKind lineStyle = LineStyleKind.gssu;
    
    private FillStyleKind fillStyle = FillStyleKind.gssy;
    
    private TextStyleKind textStyle = TextStyleKind.gssv;
    public StyleSettings2() {
    }
    internal BrushValue2 GetPrimaryBrush() {
        return this.primaryBrush;
    }
    
    internal void SetPrimaryBrush(BrushValue2 brush) {
        this.primaryBrush = brush;
    }
    
    internal BrushValue2 GetSecondaryBrush() {
        return this.secondaryBrush;
    }
    
    internal void SetSecondaryBrush(BrushValue2 brush) {
        this.secondaryBrush = brush;
    }
    
    internal BrushValue2 GetTertiaryBrush() {
        return this.tertiaryBrush;
    }
    
    internal void SetTertiaryBrush(BrushValue2 brush) {
        this.tertiaryBrush = brush;
    }
    
    internal BrushValue2 GetAccentBrush() {
        return this.accentBrush;
    }
    
    internal void SetAccentBrush(BrushValue2 brush) {
        this.accentBrush = brush;
    }
    
    internal TextStyleKind GetTextStyle() {
        return this.textStyle;
    }
    
    internal void SetTextStyle(TextStyleKind style) {
        this.textStyle = style;
    }

    /// <summary>
    /// Always returns three entries in the order line, fill, text, each formatted by its own
    /// converter.
    /// </summary>
    public QualifiedName2[] GetTables() {
        return new System.Collections.Generic.List<QualifiedName2>(3) {
            new QualifiedName2(StringTable5.Lookup(-844724320), LineStyleFormatter.atba(this.lineStyle)),
            new QualifiedName2(StringTable5.Lookup(-844736966), PropertyValueConverter.ToName(this.fillStyle)),
            new QualifiedName2(StringTable5.Lookup(-844724301), TextStyleFormatter.cdyp(this.textStyle))
        }.ToArray();
    }

    /// <summary>
    /// Always returns four entries in the order primary, secondary, tertiary, accent; a brush that
    /// was never set is passed on as null.
    /// </summary>
    public ChildNode[] GetGlyphs() {
        return new System.Collections.Generic.List<ChildNode>(4) { 
            new ChildNode(StringTable5.Lookup(-844748791), this.primaryBrush),
            new ChildNode(StringTable5.Lookup(-844736838), this.secondaryBrush),
            new ChildNode(StringTable5.Lookup(-844726677), this.tertiaryBrush),
            new ChildNode(StringTable5.Lookup(-844726658), this.accentBrush)
        }.ToArray();
    }
}
