/// <summary>
/// Collects several small internal types used in document processing. A registration adds a fixed
/// list of instances and then hands the list to its base. One command pushes and pops an emit state
/// and answers flag-based layout questions. A section-properties class reads footnote and endnote
/// settings from binary sprm values and reports them as named rules. A frame moves by shifting its
/// sort and handler values. Other types hold layout values, copy four bounds values into a handler,
/// or write a field element to an attribute writer.
/// </summary>
internal sealed class ModuleRegistration : aqj.aqn
{
    /// <summary>
    /// Adds nineteen instances, runs the extension chain on the same list, and only then calls the
    /// base, so the base implementation sees every entry added here.
    /// </summary>
    public override void RegisterTypes(AttributeList list)
    {
        list.Add(new wyb());
        list.Add(new LayerVisitor());
        list.Add(new cyq());
        list.Add(new aapv());
        list.Add(new zie());
        list.Add(new igo());
        list.Add(new ServiceModule());
        list.Add(new pdy());
        list.Add(new rid());
        list.Add(new sjw());
        list.Add(new mep());
        list.Add(new zlp());
        list.Add(new ProviderRegistration());
        list.Add(new ServiceRegistration());
        list.Add(new pvl());
        list.Add(new AttributeInjector());
        list.Add(new kdt());
        list.Add(new szj());
        list.Add(new ServiceRegistrar());
        // Each call in this chain takes the result of the one inside it, so the innermost call,
        // jwa.ckzc(list), runs first.
        DocumentExtensions.AppendEmptyItem(CollectionExtensions.cixc(ServiceRegistrationExtensions.AddEntry(jwa.ckzc(list))));
        base.RegisterTypes(list);
    }
}
internal static class TextSourceFactory
{
    /// <summary>
    /// The string overload first turns the text into a slice through StringSpans.hban; the slice
    /// overload wraps the given slice directly.
    /// </summary>
    internal static CharSet2<char> CreateSource(string text) => new(StringSpans.hban(text));

    internal static CharSet2<char> CreateSource(ArraySlice<char> slice) => new(slice);
}
internal sealed class ChangeRules : CommandBase5
{
    /// <summary>
    /// Pushes a Remove group state and sets up the pool. RemoveChange pops and releases that state,
    /// so the two calls must come in pairs or the context stack is left unbalanced. Both return
    /// false.
    /// </summary>
    public override bool ApplyChange(Element6 element, EmitContext context)
    {
        context.PushState(GroupKind.Remove);
        context.GetPool().ampx(context, StringTable5.Lookup(-844736347));
        context.GetPool().ampl(new cfb());
        return false;
    }

    public override bool RemoveChange(Element6 element, EmitContext context)
    {
        context.GetPool().ampn();
        context.PopAndRelease();
        return false;
    }

    /// <summary>
    /// The parent is checked for null first, so a context with no parent answers No instead of
    /// throwing.
    /// </summary>
    public override CompareResult Evaluate(EmitContext context) => context.GetParent() != null && context.GetParent().GetTarget().__n002ea1b40424ad136dd8dff0() ? CompareResult.Yes : CompareResult.No;

    /// <summary>
    /// Answers Yes only when the current target has the Inline flag and the current source is a
    /// Text node. For example, an Inline target over a non-text source gives No.
    /// </summary>
    public override CompareResult __nd0159486ec6ab4fadabc71af(EmitContext current, EmitContext next) => (current.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Inline) == NodeFlags.Inline && current.GetSource().bpit() == NodeKind6.Text ? CompareResult.Yes : CompareResult.No;

    public override bool IsReadOnly() => false;

    /// <summary>
    /// This method and CanSplit test the same KeepTogether flag on the next target and give
    /// opposite answers: Yes here and No in CanSplit. With the flag clear, both return None.
    /// </summary>
    public override CompareResult __nedb3161b0a9bd5f86c176a42(EmitContext current, EmitContext next) => (next.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.KeepTogether) == NodeFlags.KeepTogether ? CompareResult.Yes : CompareResult.None;

    public override CompareResult CanSplit(EmitContext current, EmitContext next) => (next.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.KeepTogether) == NodeFlags.KeepTogether ? CompareResult.No : CompareResult.None;
}
internal class ContextHolder4
{
    /// <summary>
    /// Set once in the constructor; no member here replaces it.
    /// </summary>
    private WriterContext context;

    public ContextHolder4(WriterContext context)
    {
        this.context = context;
    }

    /// <summary>
    /// Calls cgrk on the stored context on each request; nothing is cached here.
    /// </summary>
    internal PathEncoder2 GetContextData() => this.context.cgrk();

    internal WriterContext GetContext() => this.context;
}
internal sealed class NumberingProperties2 : IStyleCatalog
{
    internal enum WEdnPosType
    {
        [System.ComponentModel.Description("sect-end")]
        Sect_end,
        [System.ComponentModel.Description("page-bottom")]
        Page_bottom,
        [System.ComponentModel.Description("beneath-text")]
        Beneath_text,
        [System.ComponentModel.Description("doc-end")]
        Doc_end,
        [System.ComponentModel.Description("null value")]
        NullValue
    }

    internal enum WrestartNumberValue
    {
        [System.ComponentModel.Description("continuous")]
        Continuous,
        [System.ComponentModel.Description("eachSect")]
        Each_sect,
        [System.ComponentModel.Description("eachPage")]
        Each_page,
        [System.ComponentModel.Description("null value")]
        NullValue
    }

    /// <summary>
    /// Maps stored numbering codes to format values by array index. Slots 0 and 40 are never
    /// assigned, so they hold the enum's zero value.
    /// </summary>
    private static Aspose.Doc.ML.WnumberFormatValue[] numberFormats;

    /// <summary>
    /// Each property starts as NullValue, or null for startNumber, until TryApply handles the
    /// matching sprm.
    /// </summary>
    private WEdnPosType endnotePosition = WEdnPosType.NullValue;
    private Aspose.Doc.ML.WnumberFormatValue numberFormat = Aspose.Doc.ML.WnumberFormatValue.NullValue;
    private ExtensionList startNumber;
    private WrestartNumberValue restartNumber = WrestartNumberValue.NullValue;

    static NumberingProperties2()
    {
        numberFormats = new Aspose.Doc.ML.WnumberFormatValue[60];
        numberFormats[1] = Aspose.Doc.ML.WnumberFormatValue.Upper_roman;
        numberFormats[2] = Aspose.Doc.ML.WnumberFormatValue.Lower_roman;
        numberFormats[3] = Aspose.Doc.ML.WnumberFormatValue.Upper_letter;
        numberFormats[4] = Aspose.Doc.ML.WnumberFormatValue.Lower_letter;
        numberFormats[5] = Aspose.Doc.ML.WnumberFormatValue.Ordinal;
        numberFormats[6] = Aspose.Doc.ML.WnumberFormatValue.Cardinal_text;
        numberFormats[7] = Aspose.Doc.ML.WnumberFormatValue.Ordinal_text;
        numberFormats[8] = Aspose.Doc.ML.WnumberFormatValue.Hex;
        numberFormats[9] = Aspose.Doc.ML.WnumberFormatValue.Chicago;
        numberFormats[10] = Aspose.Doc.ML.WnumberFormatValue.Ideograph_digital;
        numberFormats[11] = Aspose.Doc.ML.WnumberFormatValue.Japanese_counting;
        numberFormats[12] = Aspose.Doc.ML.WnumberFormatValue.Aiueo;
        numberFormats[13] = Aspose.Doc.ML.WnumberFormatValue.Iroha;
        numberFormats[14] = Aspose.Doc.ML.WnumberFormatValue.Decimal_full_width;
        numberFormats[15] = Aspose.Doc.ML.WnumberFormatValue.Decimal_half_width;
        numberFormats[16] = Aspose.Doc.ML.WnumberFormatValue.Japanese_legal;
        numberFormats[17] = Aspose.Doc.ML.WnumberFormatValue.Japanese_digital_ten_thousand;
        numberFormats[18] = Aspose.Doc.ML.WnumberFormatValue.Decimal_enclosed_circle;
        numberFormats[19] = Aspose.Doc.ML.WnumberFormatValue.Decimal_full_width2;
        numberFormats[20] = Aspose.Doc.ML.WnumberFormatValue.Aiueo_full_width;
        numberFormats[21] = Aspose.Doc.ML.WnumberFormatValue.Iroha_full_width;
        numberFormats[22] = Aspose.Doc.ML.WnumberFormatValue.Decimal_zero;
        numberFormats[23] = Aspose.Doc.ML.WnumberFormatValue.Bullet;
        numberFormats[24] = Aspose.Doc.ML.WnumberFormatValue.Ganada;
        numberFormats[25] = Aspose.Doc.ML.WnumberFormatValue.Chosung;
        numberFormats[26] = Aspose.Doc.ML.WnumberFormatValue.Decimal_enclosed_fullstop;
        numberFormats[27] = Aspose.Doc.ML.WnumberFormatValue.Decimal_enclosed_paren;
        numberFormats[28] = Aspose.Doc.ML.WnumberFormatValue.Decimal_enclosed_circle_chinese;
        numberFormats[29] = Aspose.Doc.ML.WnumberFormatValue.Ideograph_enclosed_circle;
        numberFormats[30] = Aspose.Doc.ML.WnumberFormatValue.Ideograph_traditional;
        numberFormats[31] = Aspose.Doc.ML.WnumberFormatValue.Ideograph_zodiac;
        numberFormats[32] = Aspose.Doc.ML.WnumberFormatValue.Ideograph_zodiac_traditional;
        numberFormats[33] = Aspose.Doc.ML.WnumberFormatValue.Taiwanese_counting;
        numberFormats[34] = Aspose.Doc.ML.WnumberFormatValue.Ideograph_legal_traditional;
        numberFormats[35] = Aspose.Doc.ML.WnumberFormatValue.Taiwanese_counting_thousand;
        numberFormats[36] = Aspose.Doc.ML.WnumberFormatValue.Taiwanese_digital;
        numberFormats[37] = Aspose.Doc.ML.WnumberFormatValue.Chinese_counting;
        numberFormats[38] = Aspose.Doc.ML.WnumberFormatValue.Chinese_legal_simplified;
        numberFormats[39] = Aspose.Doc.ML.WnumberFormatValue.Chinese_counting_thousand;
        numberFormats[41] = Aspose.Doc.ML.WnumberFormatValue.Korean_digital;
        numberFormats[42] = Aspose.Doc.ML.WnumberFormatValue.Korean_counting;
        numberFormats[43] = Aspose.Doc.ML.WnumberFormatValue.Korean_legal;
        numberFormats[44] = Aspose.Doc.ML.WnumberFormatValue.Korean_digital2;
        numberFormats[45] = Aspose.Doc.ML.WnumberFormatValue.Hebrew_1;
        numberFormats[46] = Aspose.Doc.ML.WnumberFormatValue.Arabic_alpha;
        numberFormats[47] = Aspose.Doc.ML.WnumberFormatValue.Hebrew_2;
        numberFormats[48] = Aspose.Doc.ML.WnumberFormatValue.Arabic_abjad;
        numberFormats[49] = Aspose.Doc.ML.WnumberFormatValue.Hindi_vowels;
        numberFormats[50] = Aspose.Doc.ML.WnumberFormatValue.Hindi_consonants;
        numberFormats[51] = Aspose.Doc.ML.WnumberFormatValue.Hindi_numbers;
        numberFormats[52] = Aspose.Doc.ML.WnumberFormatValue.Hindi_counting;
        numberFormats[53] = Aspose.Doc.ML.WnumberFormatValue.Thai_letters;
        numberFormats[54] = Aspose.Doc.ML.WnumberFormatValue.Thai_numbers;
        numberFormats[55] = Aspose.Doc.ML.WnumberFormatValue.Thai_counting;
        numberFormats[56] = Aspose.Doc.ML.WnumberFormatValue.Vietnamese_counting;
        numberFormats[57] = Aspose.Doc.ML.WnumberFormatValue.Number_in_dash;
        numberFormats[58] = Aspose.Doc.ML.WnumberFormatValue.Russian_lower;
        numberFormats[59] = Aspose.Doc.ML.WnumberFormatValue.Russian_upper;
    }

    /// <summary>
    /// Any index up to 59 is read from the table, so 3 gives Upper_letter. Anything above 59 gives
    /// Decimal. A negative index is not guarded and throws IndexOutOfRangeException.
    /// </summary>
    internal static Aspose.Doc.ML.WnumberFormatValue GetNumberFormat(int index) => index <= 59 ? numberFormats[index] : Aspose.Doc.ML.WnumberFormatValue.Decimal;

    /// <summary>
    /// Returns false for a sprm code not listed here and changes nothing, so callers can tell the
    /// sprm was not used.
    /// </summary>
    internal bool TryApply(BlockItem sprm)
    {
        bool result = true;
        switch ((SprmCode)sprm.cidc().ezvn())
        {
            case SprmCode.sprmSNfcFtnRef:
                // BitConverter.ToInt16 reads the first two operand bytes in platform byte order
                // and throws if fewer than two bytes exist.
                this.numberFormat = GetNumberFormat(System.BitConverter.ToInt16(sprm.cide(), 0));
                break;
            case SprmCode.sprmSNFtn:
                this.startNumber = new ExtensionList((int)System.BitConverter.ToInt16(sprm.cide(), 0));
                break;
            case SprmCode.sprmSRncFtn:
                // Continuous is the fallback. A one-byte operand is cast directly, a two-byte
                // operand is read as Int16, and any other length keeps Continuous. Byte 2 gives
                // Each_page. Values outside 0 to 3 give an enum value with no named member.
                this.restartNumber = WrestartNumberValue.Continuous;
                if (sprm.cide().Length == 1)
                {
                    this.restartNumber = (WrestartNumberValue)sprm.cide()[0];
                }

                if (sprm.cide().Length == 2)
                {
                    this.restartNumber = (WrestartNumberValue)System.BitConverter.ToInt16(sprm.cide(), 0);
                }

                break;
            case SprmCode.sprmSFpc:
                // Only a first byte of 1 gives Page_bottom; 0 or any other byte gives
                // Beneath_text. An empty operand throws.
                this.endnotePosition = (sprm.cide()[0] == 1) ? WEdnPosType.Page_bottom : WEdnPosType.Beneath_text;
                break;
            default:
                result = false;
                break;
        }
        return result;
    }

    public NameValuePair2[] GetSheets() => new NameValuePair2[0];

    ///  <summary>
    ///  Returns array of <see cref="ChildNode2"/>
    /// that represents this object properties.
    ///  </summary>
    public ChildNode2[] GetRules()
    {
        // Four entries always come out in this order: endnote position, number format, start
        // number, restart rule. startNumber is passed as stored, so it is null if no sprmSNFtn was
        // applied.
        var endTable = new System.Collections.Generic.List<ChildNode2> {
            new(StringTable5.Lookup(-844725024)
            , NameValuePair2.fbvs(this.endnotePosition)),
            new(StringTable5.Lookup(-844725002),
                NameValuePair2.fbvs(this.numberFormat)),
            new(StringTable5.Lookup(-844724999),
                this.startNumber),
            new(StringTable5.Lookup(-844725110),
                NameValuePair2.fbvs(this.restartNumber))
        };
        return endTable.ToArray();
    }
}
internal struct LayoutSpec
{
    private ChartFactory.akw anchor;
    private int index;
    private int? limit;
    private float spacingBefore;
    private float spacingAfter;
    private float lineSpacing;
    private System.Collections.Generic.IList<TreeNode3> items;

    public LayoutSpec(ChartFactory.akw anchor, int index, int? limit, float spacingBefore, float spacingAfter, float lineSpacing, System.Collections.Generic.IList<TreeNode3> items)
    {
        // Assigning default first makes every field definitely assigned, which C# requires before
        // a struct constructor may call instance methods such as the setters below.
        this = default(LayoutSpec);
        this.SetAnchor(anchor);
        this.SetIndex(index);
        this.SetLimit(limit);
        this.SetSpacingBefore(spacingBefore);
        this.SetSpacingAfter(spacingAfter);
        this.SetLineSpacing(lineSpacing);
        this.SetItems(items);
    }

    internal ChartFactory.akw GetAnchor() => this.anchor;

    /// <summary>
    /// The setters are private, so a LayoutSpec cannot change after construction except by building
    /// a new one.
    /// </summary>
    private void SetAnchor(ChartFactory.akw value)
    {
        this.anchor = value;
    }

    internal int GetIndex() => this.index;

    private void SetIndex(int value)
    {
        this.index = value;
    }

    /// <summary>
    /// Nullable, so "no limit" is kept apart from a limit of zero.
    /// </summary>
    internal int? GetLimit() => this.limit;

    private void SetLimit(int? value)
    {
        this.limit = value;
    }

    internal float GetSpacingBefore() => this.spacingBefore;

    private void SetSpacingBefore(float value)
    {
        this.spacingBefore = value;
    }

    internal float GetSpacingAfter() => this.spacingAfter;

    private void SetSpacingAfter(float value)
    {
        this.spacingAfter = value;
    }

    internal float GetLineSpacing() => this.lineSpacing;

    private void SetLineSpacing(float value)
    {
        this.lineSpacing = value;
    }

    internal System.Collections.Generic.IList<TreeNode3> GetItems() => this.items;

    private void SetItems(System.Collections.Generic.IList<TreeNode3> value)
    {
        this.items = value;
    }
}
internal sealed class PositionedFrame : ChartItemList, qfy, IDocumentObject, System.IDisposable, IGraphicsState4
{
    private ElementContainer2 transform;
    private float? lineOffset;
    private float? lineWidth;

    /// <summary>
    /// Takes its mode from the source object. The other constructor takes a ready series and also
    /// sets the text before the transform.
    /// </summary>
    public PositionedFrame(IDocumentObject source, ElementContainer2 transform)
        : base(source.GetMode().cxoq())
    {
        this.SetTransform(transform);
    }

    public PositionedFrame(string text, ChartSeries series, ElementContainer2 transform)
        : base(series)
    {
        this.SetText(text);
        this.SetTransform(transform);
    }

    public override bool IsExpanded() => true;

    public override bool IsSelectable() => true;

    public ElementContainer2 GetTransform() => this.transform;

    public void SetTransform(ElementContainer2 value)
    {
        this.transform = value;
    }

    public override ElementKind10 GetContext() => ElementKind10.Frame;

    public float? __n65deede333746b1f22c3587b() => this.lineOffset;

    public void __n088c9183c7cdec6401b1b000(float? value)
    {
        this.lineOffset = value;
    }

    public float? GetLineWidth() => this.lineWidth;

    public void SetLineWidth(float? value)
    {
        this.lineWidth = value;
    }

    /// <summary>
    /// Both shorter overloads pass false for the options they leave out and end in the
    /// four-argument version, so movement logic lives in one place.
    /// </summary>
    protected override void Offset(float dx, float dy)
    {
        this.Offset(dx, dy, false, false);
    }

    protected override void Offset(float dx, float dy, bool firstOption)
    {
        this.Offset(dx, dy, firstOption, false);
    }

    protected override void Offset(float dx, float dy, bool firstOption, bool secondOption)
    {
        // A zero move returns early and touches neither value.
        if (dx == 0f && dy == 0f)
            return;
        // dx is added to the sort value and dy to the handler value. Offset(3, -2) raises sort by
        // 3 and lowers handler by 2.
        this.SetSort(this.GetSort() + (ComparableValue)dx);
        this.SetHandler(this.GetHandler() + (ComparableValue)dy);
    }

    /// <summary>
    /// Children come from the transform, not from the frame, so a frame with no transform set
    /// throws here.
    /// </summary>
    public override System.Collections.Generic.IEnumerable<IDocumentObject> GetChildren() => this.GetTransform().GetChildren();
}
internal sealed class FrameBoundsUpdater : GuardedOperation
{
    protected override void Execute()
    {
        // The as cast yields null when the context is not a bci, and the next line then throws
        // NullReferenceException.
        bci bounds = this.GetContext() as bci;
        this.GetCurrentHandler().clfv(bounds.aoan());
        this.GetCurrentHandler().clfx(bounds.aoap());
        // The last two values are cast to float before being passed to the handler.
        this.GetCurrentHandler().clfz((float)bounds.aoar());
        this.GetCurrentHandler().clgb((float)bounds.aoat());
    }
}
internal sealed class FieldElement : IBlock
{
    public FieldElement(DocumentContext5 context, IBlock parent, DataTarget target)
        : base(context, parent, target)
    {
        // Runs after the base constructor, so base setup is done before this value is set.
        this.bpjx(StringTable5.Lookup(-845081112));
    }

    public override void WriteTo(AttributeWriter writer)
    {
        // The writer gets calls in exactly this order, starting with dvyu(this) and ending with
        // dvyv, so moving a step changes what is written or where it lands.
        this.bpjl(writer);
        writer.dvyu(this);
        writer.fjjm();
        writer.fjji(StringTable5.Lookup(-845089204));
        this.bpjm().cwqa(writer);
        // Each fjjo call pairs a looked-up name with a value: first a value from bpjt, then bpjw,
        // then a second looked-up string.
        writer.fjjo(StringTable5.Lookup(-845089502), this.bpjt().gqpn());
        this.bpkg(writer);
        writer.fjjo(StringTable5.Lookup(-845089540), this.bpjw());
        writer.fjjo(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845081484));
        writer.fjjn();
        writer.dvyv();
    }
}
