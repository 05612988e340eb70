internal sealed partial class ConfigRules : BaseFieldMapping
{
    static ConfigRules() { targetType = typeof(TargetType); }

    /// <inheritdoc />
    public override void InitializeFunctions()
    {
        fplc(StringTable.foup(618910086), (BindingKind)3);
        fplc(StringTable.foup(618907546), (BindingKind)3);
        fplc(StringTable.foup(618907500), (BindingKind)3);
        // The last two names registered here are also registered, with the same kind and in the
        // same order, at the end of RuleSet and GroupRule.
        fplc(StringTable.foup(619431210), (BindingKind)3);
        fplc(StringTable.foup(618910524), (BindingKind)3);
    }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type TargetType() { return targetType; }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type ParentType() { return ObjectPrototype2.ObjectType; }
}
internal sealed partial class ElementHost2 : BaseNode
{
    /// <summary>
    /// The constructor builds the body first and then wraps it, so the two buffers can refer to a
    /// fully constructed body.
    /// </summary>
    public ElementHost2(Context context, ExecutionAgent agent, ArrayFunctions arrayFunctions, FunctionLibrary2 library)
        : base(context, agent, hostName)
    {
        // The ArrayFunctions argument becomes the owner, while the FunctionLibrary2 is passed only
        // to the new body.
        this.owner = arrayFunctions;
        this.SetBody(new FormSchema(context, agent, this, library));
        this.startBuffer = new CellValue((Value)ValueFactory.erfb, (BindingMode)16);
        // This must run after SetBody: before that the body field still holds its default and
        // endBuffer would wrap that value instead of the new body.
        this.endBuffer = new CellValue((Value)this.GetBody(), (BindingMode)42);
    }

    /// <summary>
    /// hostName is filled once per class by the static constructor, which runs before the first
    /// instance constructor, so it is already set when each constructor passes it to the base
    /// class.
    /// </summary>
    static ElementHost2() { hostName = new StringValue2(StringTable.foup(620525988)); }

    internal FormSchema GetBody()
    {
        return this.body;
    }

    private void SetBody(FormSchema value) { this.body = value; }
}
internal sealed partial class ShapeNode : BaseShape
{
    /// <summary>
    /// The base is always given -1 and (bqh)0 no matter which constructor is used; only this
    /// overload receives a layout, position and label.
    /// </summary>
    internal ShapeNode(PageContext context, Image2 layout, float x, float y, float z, string label)
        : base(context, -1, (bqh)0)
    {
        this.x = 0.0f;
        this.y = 0.0f;
        this.z = 0.0f;
        // fpyw is called on the incoming layout before it is stored, in the same way GetLayout
        // calls it on every read.
        layout.fpyw();
        this.layout = layout;
        this.x = x;
        this.y = y;
        this.z = z;
        this.label = label;
    }

    /// <summary>
    /// This overload leaves layout, label and the attribute fields unset, so SetLayout has to be
    /// called before GetLayout, Release or CopyFrom, which use the layout.
    /// </summary>
    internal ShapeNode(PageContext context)
        : base(context, -1, (bqh)0)
    {
        this.x = 0.0f;
        this.y = 0.0f;
        this.z = 0.0f;
    }

    /// <inheritdoc />
    internal override void Accept(ShapeVisitor visitor)
    {
        // The two visitor callbacks bracket ApplyTo: the first runs before the base part and the
        // binding are visited, the second after both.
        visitor.__n0061c3bdb1f90e939b7ed286(this);
        this.ApplyTo(visitor);
        visitor.__nfed87e3d39262cd671fec73e(this);
    }

    /// <inheritdoc />
    internal override void ApplyTo(ShapeVisitor visitor)
    {
        base.ApplyTo(visitor);
        // The binding is optional, so a node with none is visited through the base class alone.
        if (this.binding != null) this.binding.afhr(visitor);
    }

    /// <inheritdoc />
    internal override void Reset(bool deep = true)
    {
        // Reset works in the reverse order of ApplyTo: the binding is reset before the base state.
        if (this.binding != null) this.binding.afhq(deep);
        base.Reset(deep);
    }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    internal override ChangeKind GetChangeKinds()
    {
        // Flag 1 is ORed onto whatever the base reports, so the base kinds are kept and this kind
        // is always added.
        ChangeKind kinds = base.GetChangeKinds() | (ChangeKind)1;
        return kinds;
    }

    public int GetOrder()
    {
        int result = this.order;
        return result;
    }

    public void SetOrder(int value) { this.order = value; }

    public void Bind(dvw value)
    {
        // The binding field is passed by ref so that the call on emmu.gdxf can replace it,
        // together with a looked-up name and the new value.
        this.emmu.gdxf.arel<dvw>(this, ref this.binding, StringTable.foup(619307520), value);
    }

    public Image2 GetLayout()
    {
        // emne runs before the layout is read, and fpyw is called on the layout on every read,
        // just as in the constructor.
        this.emne();
        this.layout.fpyw();
        Image2 result = this.layout;
        return result;
    }

    internal void SetLayout(Image2 value) { this.layout = value; }

    public float GetX()
    {
        float result = this.x;
        return result;
    }

    public void SetX(float value) { this.x = value; }

    internal string GetRawAttributes()
    {
        string result = this.rawAttributes;
        return result;
    }

    internal void SetRawAttributes(string value) { this.rawAttributes = value; }

    public float GetY()
    {
        float result = this.y;
        return result;
    }

    public void SetY(float value) { this.y = value; }

    public float GetZ()
    {
        float result = this.z;
        return result;
    }

    public void SetZ(float value) { this.z = value; }

    public bool IsVisible()
    {
        bool result = this.visible;
        return result;
    }

    public void SetVisible(bool value) { this.visible = value; }

    public string GetLabel()
    {
        string result = this.label;
        return result;
    }

    public void SetLabel(string value) { this.label = value; }

    internal string GetRawText()
    {
        string result = this.rawText;
        return result;
    }

    /// <summary>
    /// Attributes are parsed lazily. Unparsed rawText is turned into the list once and then
    /// cleared, so later calls and Serialize use the list. With no text, an empty list is created
    /// on first use and kept.
    /// </summary>
    internal global::System.Collections.Generic.SortedList<int, wwc> GetAttributes()
    {
        if (this.rawText != null)
        {
            this.ParseAttributes(this.rawText);
            this.rawText = null; return this.attributes;
        }
        else return this.attributes ?? (this.attributes = new global::System.Collections.Generic.SortedList<int, wwc>());
    }

    internal void SetAttributes(global::System.Collections.Generic.SortedList<int, wwc> value) { this.attributes = value; }

    internal void ParseAttributes(string text)
    {
        // A list that already exists is reused, so parsed entries go into it; because keys start
        // at 0, a list that already holds one of those keys makes SortedList.Add throw.
        this.attributes = this.attributes != null ? this.attributes : new global::System.Collections.Generic.SortedList<int, wwc>();
        // Text containing the looked-up string is split on ';', otherwise it is kept as a single
        // part. Each part's position becomes its key, and a part for which wwc.ftce returns null
        // leaves a gap. Example: "a;;b" gives positions 0, 1, 2; if the empty part yields null,
        // only keys 0 and 2 are stored.
        string[] parts = text.Contains(StringTable.foup(619632620)) ? text.Split(';') : new string[] { text }; int index = 0; while (index < parts.Length) { wwc attribute = wwc.ftce(parts[index]); if (attribute != null) this.attributes.Add(index, attribute); index += 1; }
    }

    internal string Serialize()
    {
        // Text that was never parsed is returned exactly as it was stored.
        if (this.rawText != null) return this.rawText;
        if (this.attributes == null || this.attributes.Count == 0) return string.Empty;
        // Every integer from 0 up to the largest key is walked, because SortedList keeps its keys
        // sorted and the last one is the largest. A ';' is written between positions even where a
        // key is missing, so gaps come back as empty segments. Example: keys 0 and 2 serialize as
        // "A;;C", where A and C are the ftcb output of each entry. Negative keys are never
        // written.
        global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder(); int key = 0; int lastKey = this.attributes.Keys[this.attributes.Keys.Count - 1]; while (key <= lastKey)
        { wwc attribute; if (this.attributes.TryGetValue(key, out attribute)) builder.Append(attribute.ftcb()); if (key < lastKey) builder.Append(';'); key++; }
        return builder.ToString();
    }

    public SimulationStyle GetStyle()
    {
        SimulationStyle result = this.style;
        return result;
    }

    public void SetStyle(SimulationStyle value) { this.style = value; }

    public ShapeNode Clone()
    {
        // The copy is made by the inherited call with true, emmu, a null element and -1, then
        // cast, so that call has to return a ShapeNode.
        ShapeNode clone = (ShapeNode)this.__n8a01598f886420f771a285e5((bool)true, this.emmu, (ReportElementBase)((ReportElementBase)null), (int)-1);
        return clone;
    }

    /// <inheritdoc />
    internal override void CopyFrom(AnchorBase source)
    {
        // The cast throws InvalidCastException if the source is not a ShapeNode.
        ShapeNode other = (ShapeNode)source;
        // The layout object is shared rather than copied, and reading it through GetLayout runs
        // emne and fpyw on the source.
        this.SetLayout(other.GetLayout());
        // A source without a binding passes null to Bind, so any existing binding on this node is
        // replaced by null instead of being kept.
        this.Bind(other.binding == null ? null : other.binding.afhp());
        base.CopyFrom(source);
    }

    /// <inheritdoc />
    internal override void CopyState(AnchorBase source)
    {
        // Plain fields are copied one by one before the base state; the layout and binding are
        // handled in CopyFrom instead.
        ShapeNode other = (ShapeNode)source;
        this.order = other.order;
        this.x = other.x;
        this.rawAttributes = other.rawAttributes;
        this.y = other.y;
        this.z = other.z;
        this.visible = other.visible;
        // Unparsed text is copied as it is and this node's list is left alone. Parsed entries are
        // copied one by one through ftcd under the same keys, so gaps survive Serialize. If the
        // source has neither, this node's attribute state stays as it was.
        if (other.rawText != null) this.rawText = other.rawText;
        else if (other.attributes != null)
        {
            this.attributes = new global::System.Collections.Generic.SortedList<int, wwc>();
            foreach (global::System.Collections.Generic.KeyValuePair<int, wwc> entry in other.attributes) this.attributes.Add(entry.Key, entry.Value.ftcd());
        }
        this.label = other.label;
        this.style = other.style;
        base.CopyState(source);
    }

    /// <inheritdoc />
    internal override void Release()
    {
        // Release frees the binding, drops the unparsed text and empties the list while keeping
        // the list object, calls fpyx on the layout, and runs the base release last.
        if (this.binding != null) this.binding.afht();
        this.rawText = null;
        if (this.attributes != null) this.attributes.Clear();
        this.layout.fpyx();
        base.Release();
    }
}
internal sealed partial class DefaultPalette : DictionaryRegistration
{
    /// <summary>
    /// A single ype instance is created per class and stored in the static field, so every user of
    /// DefaultPalette sees the same object.
    /// </summary>
    static DefaultPalette() { defaultPalette = new ype(); }
}
internal sealed partial class NamedColorMap : BaseColorMap
{
    public NamedColorMap()
    {
        // Seven looked-up names map to fixed System.Drawing colors. The Dictionary uses its
        // default comparer, so name lookups are case-sensitive.
        this.colorTable = new global::System.Collections.Generic.Dictionary<string, global::System.Drawing.Color>() { { StringTable.foup(619613145), global::System.Drawing.Color.Transparent }, { StringTable.foup(619612853), global::System.Drawing.Color.Black }, { StringTable.foup(619612801), global::System.Drawing.Color.Blue }, { StringTable.foup(619585300), global::System.Drawing.Color.Green }, { StringTable.foup(619612790), global::System.Drawing.Color.Red }, { StringTable.foup(619612736), global::System.Drawing.Color.Yellow }, { StringTable.foup(619612765), global::System.Drawing.Color.White } };
    }

    static NamedColorMap() { mapType = typeof(ColorMapType); }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type TargetType() { return mapType; }

    /// <inheritdoc />
    public override void InitializeFunctions()
    {
        // Every key of the color table is registered with kind 1, so the registered names always
        // match the table.
        foreach (string name in this.colorTable.Keys) { this.fplc(name, (BindingKind)1); }
    }

    /// <inheritdoc />
    protected override Attribute InvokeMember(string name, Attribute target, Attribute[] arguments)
    {
        global::System.Drawing.Color color = default;
        // Only names that start with the looked-up prefix are handled here; the first four
        // characters are dropped and the remainder is looked up in the table.
        if (name.StartsWith(StringTable.foup(619062812)))
        {
            string colorName = name.Substring(4, name.Length - 4);
            if (this.colorTable.ContainsKey(colorName))
            {
                global::System.Drawing.Color found = this.colorTable[colorName];
                color = found;
                // ToArgb packs alpha, red, green and blue into one int. Example: Black is
                // 0xFF000000, which is -16777216 as an int, and Transparent is 0x00FFFFFF, which
                // is 16777215.
                Attribute result = this.dkpv(color.ToArgb());
                return result;
            }
        }

        // Names without the prefix, and prefixed names whose remainder is not in the table, all
        // fall through to dkpo.
        return this.dkpo();
    }
}
internal sealed partial class ConverterTable : AccessorBase
{
    /// <summary>
    /// The converter type is cached once per class, and InitializeFunctions below registers nothing
    /// for it.
    /// </summary>
    static ConverterTable() { converterType = typeof(ConverterType); }

    /// <inheritdoc />
    public override void InitializeFunctions()
    {
    }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type TargetType() { return converterType; }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type ParentType() { return ObjectPrototype2.ObjectType; }
}
internal sealed partial class RuleSet : BaseFieldMapping
{
    static RuleSet() { ruleType = typeof(RuleType); }

    /// <inheritdoc />
    public override void InitializeFunctions()
    {
        fplc(StringTable.foup(618910035), (BindingKind)3);
        fplc(StringTable.foup(618910529), (BindingKind)3);
        fplc(StringTable.foup(618929651), (BindingKind)3);
        fplc(StringTable.foup(618910474), (BindingKind)3);
        fplc(StringTable.foup(619431210), (BindingKind)3);
        fplc(StringTable.foup(618910524), (BindingKind)3);
    }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type TargetType() { return ruleType; }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type ParentType() { return ObjectPrototype2.ObjectType; }

    /// <inheritdoc />
    protected override Attribute InvokeMember(string name, Attribute target, Attribute[] arguments)
    {
        // Member calls are handed to the base class unchanged.
        Attribute result = base.InvokeMember(name, target, arguments);
        return result;
    }
}
internal sealed partial class StringFunctions : BaseNode
{
    /// <summary>
    /// This follows the same order as ElementHost2: owner, then the body, then buffers that wrap
    /// it, so endBuffer refers to the new body rather than the field's default.
    /// </summary>
    public StringFunctions(Context context, ExecutionAgent agent, ArrayFunctions arrayFunctions, FunctionLibrary2 library)
        : base(context, agent, rulesTable)
    {
        this.owner = arrayFunctions;
        this.SetHostBody(new uaa(context, agent, this, library));
        this.startBuffer = new CellValue((Value)ValueFactory.erfc, (BindingMode)16);
        this.endBuffer = new CellValue((Value)this.GetHostBody(), (BindingMode)42);
    }

    static StringFunctions() { rulesTable = new StringValue2(StringTable.foup(619133755)); }

    internal uaa GetHostBody()
    {
        return this.hostBody;
    }

    private void SetHostBody(uaa value) { this.hostBody = value; }

    /// <inheritdoc />
    protected override void RegisterMembers()
    {
        // The table gets three functions, each of arity 1 and each wrapped in two CellValue
        // layers, the outer one with mode 22; the static FromCharCode uses mode 42, the other two
        // mode 16.
        BindingTable table = new BindingTable((int)3, false);
        table[(PropertyKey)StringTable.foup(618862775)] = new CellValue(new CellValue((Value)new NativeFunction(this.hkxo(), StringTable.foup(618862775), new global::System.Func<Value, Value[], Value>(FromCharCode), (int)1, (BindingMode)42), (BindingMode)22));
        table[(PropertyKey)StringTable.foup(620512437)] = new CellValue(new CellValue((Value)new NativeFunction(this.hkxo(), StringTable.foup(620512437), new global::System.Func<Value, Value[], Value>(this.FromCodePoint), (int)1, (BindingMode)16), (BindingMode)22));
        table[(PropertyKey)StringTable.foup(619068050)] = new CellValue(new CellValue((Value)new NativeFunction(this.hkxo(), StringTable.foup(619068050), new global::System.Func<Value, Value[], Value>(this.Raw), (int)1, (BindingMode)16), (BindingMode)22));
        // The filled table is handed to hkxx, which is what makes the three functions available.
        this.hkxx(table);
    }

    /// <summary>
    /// With no arguments the result is the dpcr string, and with one argument a single char.
    /// Otherwise each argument becomes one UTF-16 unit via asgf's ushort result, with no surrogate
    /// pairing. Example: 72, 105 gives "Hi".
    /// </summary>
    private static Value FromCharCode(Value thisValue, Value[] args)
    {
        int count = args.Length;
        if (count == 0) return StringValue2.dpcr;
        if (args.Length == 1) return StringValue2.dpdk((char)NumberMath.asgf(args[0])); char[] chars = new char[count]; for (int index = 0; index < chars.Length; index++) { ushort code = NumberMath.asgf(args[index]); chars[index] = (char)code; }
        return StringValue2.dpdk(new string(chars));
    }

    private Value FromCodePoint(Value thisValue, Value[] args)
    {
        // The builder starts with a 128-char buffer. Arguments are checked one at a time, and the
        // first invalid one ends the call, discarding the characters already built.
        StringBuilderWrapper builder = new StringBuilderWrapper(new CharBuffer<char>(new char[128]));
        foreach (Value argument in args)
        {
            ValueFactory number = NumberMath.asfx(argument);
            if (Comparer.cswt(number))
            {
                switch ((int)number.eres)
                {
                    // Integer results outside 0 to 1114111 (0x10FFFF, the Unicode maximum) are
                    // logged and end the call with kit.ctbw.
                    case var outOfRange when outOfRange < 0 || outOfRange > 1114111:
                        this.Globals.bdzo(Logger3.ecms(this.hmmo, StringTable.foup(620512409) + number));
                        return kit.ctbw;
                    default:
                        int code = (int)number.eres;
                        // Values up to 65535 are written as one char, lone surrogate values
                        // included. Larger ones become a surrogate pair. Example: 128512 minus
                        // 65536 is 62976; 62976 >> 10 is 61, giving 55357 (0xD83D), and 62976 %
                        // 1024 is 512, giving 56832 (0xDE00).
                        if (code <= 65535) builder.erkm((char)code); else
                        {
                            code -= 65536;
                            builder.erkm((char)((code >> 10) + 55296));
                            builder.erkm((char)((code % 1024) + 56320));
                        }

                        break;
                }
            }
            else
            {
                double value = number.eres;
                // The double path rejects values outside the range, NaN, infinity, and any value
                // that asgd changes, before the value is cast to int.
                if (!(value >= 0) || !(value <= 1114111) || double.IsInfinity(value) || double.IsNaN(value) || NumberMath.asgd((Value)value) != value)
                {
                    this.Globals.bdzo(Logger3.ecms(this.hmmo, StringTable.foup(620512409) + number));
                    return kit.ctbw;
                }

                int point = (int)value;
                // This uses the same surrogate split as the integer path above.
                if (point <= 65535) builder.erkm((char)point); else
                {
                    point -= 65536;
                    builder.erkm((char)((point >> 10) + 55296));
                    builder.erkm((char)((point % 1024) + 56320));
                }
            }
        }

        return StringValue2.dpdk(builder.ToString());
    }

    private Value Raw(Value thisValue, Value[] args)
    {
        // The first argument, or whatever ArgumentHelper.eyqe gives when it is absent, is
        // converted with ashc, and its sjv.eqbw member is read to get the parts list.
        Value strings = NumberMath.ashc(this.hmmo, ArgumentHelper.eyqe(args, 0)).fxug((Value)sjv.eqbw);
        qac parts = qac.dzfr(this.hmmo, strings, false);
        uint length = parts.__nc44ce6d84a5a56b493d68456();
        // An empty parts list returns the dpcr string without looking at the substitution
        // arguments.
        if (length <= 0) return StringValue2.dpcr;
        StringBuilderWrapper builder = new StringBuilderWrapper(0);
        for (int index = 0; index < (long)length; index++)
        {
            // Argument i goes before part i, starting at i = 1, so substitutions only ever fall
            // between parts. Example: parts "a", "b", "c" with arguments x, 1, 2 give "a1b2c".
            // Arguments past the last part are ignored, and absent ones or those for which cswi is
            // true add nothing.
            if (index > 0 && index < args.Length && !Comparer.cswi(args[index])) builder.erkm(NumberMath.asgw(args[index]));
            builder.erkm(NumberMath.asgw(parts.__n8ad09bccc6d72425bad3786b((ulong)index)));
        }

        return (Value)builder.ToString();
    }

    /// <inheritdoc />
    public override Value ToText(Value thisValue, Value[] args)
    {
        // With no argument the result is the dpcr string; object values use their own ToString,
        // and every other value goes through asgw.
        if (args.Length == 0) return StringValue2.dpcr; Value first = args[0];
        ObjectValue objectValue = first as ObjectValue;
        string text = objectValue != null ? objectValue.ToString() : NumberMath.asgw(first);
        return StringValue2.dpdk(text);
    }

    /// <inheritdoc />
    public override dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd Construct(Value[] args, Value newTarget)
    {
        StringValue2 text;
        if (args.Length == 0) text = StringValue2.dpcr;
        else
        {
            Value first = ArgumentHelper.eyqe(args, 0);
            // When cswi holds for newTarget and csww holds for the first argument, the text is
            // taken from the object's ToString and the host body is used as the prototype,
            // skipping asha.
            if (Comparer.cswi(newTarget)) if (Comparer.csww(first)) return this.CreateInstance(StringValue2.dpdk(((ObjectValue)first).ToString()), this.GetHostBody());
            text = NumberMath.asha(args[0]);
        }

        // When cswi holds for newTarget, the host body is the prototype; otherwise hmmx picks it
        // from newTarget, with GetFrameHostBody as the callback for the frame case.
        if (Comparer.cswi(newTarget)) return this.CreateInstance(text, this.GetHostBody());
        return this.CreateInstance(text, this.hmmx(newTarget, new global::System.Func<Frame, dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd>(GetFrameHostBody)));
    }

    private static dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd GetFrameHostBody(Frame frame)
    {
        Frame current = frame;
        // The host body is read from the StringFunctions returned by the frame's dwkl.
        uaa body = current.dwkl().GetHostBody();
        return body;
    }

    public dje_z6T4LUKMFKYUV7VFAMWYK4WQNSXMQ_ejd Construct(StringValue2 text)
    {
        StringValue2 value = text;
        // This overload skips argument handling and always uses this instance's host body as the
        // prototype.
        dje_z6T4LUKMFKYUV7VFAMWYK4WQNSXMQ_ejd result = this.CreateInstance(value, this.GetHostBody());
        return result;
    }

    private dje_z6T4LUKMFKYUV7VFAMWYK4WQNSXMQ_ejd CreateInstance(StringValue2 text, dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd prototype)
    {
        dje_z6T4LUKMFKYUV7VFAMWYK4WQNSXMQ_ejd instance = new dje_z6T4LUKMFKYUV7VFAMWYK4WQNSXMQ_ejd(this.hkxo(), text);
        dje_z6T4LUKMFKYUV7VFAMWYK4WQNSXMQ_ejd target = instance;
        dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd body = prototype;
        // The prototype is stored in the new instance's owner field only after construction, so
        // the constructor itself never sees it.
        target.owner = body;
        return instance;
    }
}
internal sealed partial class GroupRule : BaseFieldMapping
{
    /// <summary>
    /// The group type is cached once per class; only the two names shared with ConfigRules and
    /// RuleSet are registered for it.
    /// </summary>
    static GroupRule() { groupType = typeof(GroupType); }

    /// <inheritdoc />
    public override void InitializeFunctions()
    {
        fplc(StringTable.foup(619431210), (BindingKind)3);
        fplc(StringTable.foup(618910524), (BindingKind)3);
    }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type TargetType() { return groupType; }

    /// <inheritdoc />
    [global::System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type ParentType() { return ObjectPrototype2.ObjectType; }
}
