/// <summary>
/// Holds paragraph spacing before and after, as absolute values, line counts and auto flags, plus
/// line spacing and its rule. ApplyOperand fills fields from binary property modifiers.
/// WriteStyleAttributes turns the fields that are set into key/value items on an RtfContainer.
/// BuildEntries lists every field under a name that depends on the active namespace type. Unset
/// fields stay null, and the rule starts as NullValue, which the writer handles the same way as
/// Auto.
/// </summary>
internal sealed class LineSpacingProperties : IResources {
    private ScoreValue spacingBefore;
    private CounterValue2 spacingBeforeLines;
    private BoolFlagValue beforeAutoFlag;
    private ScoreValue spacingAfter;
    private CounterValue2 spacingAfterLines;
    private BoolFlagValue afterAutoFlag;
    private AbsolutePosition lineSpacing;
    /// <summary>
    /// Starts at NullValue, so a multiple-mode line operand, which never sets the rule, leaves it
    /// apart from Exact and At_least.
    /// </summary>
    private LineSpacingProperties.WlineSpacingRuleValue lineSpacingRule = LineSpacingProperties.WlineSpacingRuleValue.NullValue;
    public LineSpacingProperties() {
    }
    public ScoreValue GetSpacingBefore() {
        return spacingBefore;
    }
    public void SetSpacingBefore(ScoreValue value) {
        spacingBefore = value;
    }
    public CounterValue2 GetSpacingBeforeLines() {
        return spacingBeforeLines;
    }
    public void SetSpacingBeforeLines(CounterValue2 value) {
        spacingBeforeLines = value;
    }
    public BoolFlagValue GetBeforeAutoFlag() {
        return beforeAutoFlag;
    }
    public void SetBeforeAutoFlag(BoolFlagValue value) {
        beforeAutoFlag = value;
    }
    public ScoreValue GetSpacingAfter() {
        return spacingAfter;
    }
    public void SetSpacingAfter(ScoreValue value) {
        spacingAfter = value;
    }
    public CounterValue2 GetSpacingAfterLines() {
        return spacingAfterLines;
    }
    public void SetSpacingAfterLines(CounterValue2 value) {
        spacingAfterLines = value;
    }
    public BoolFlagValue GetAfterAutoFlag() {
        return afterAutoFlag;
    }
    public void SetAfterAutoFlag(BoolFlagValue value) {
        afterAutoFlag = value;
    }
    public AbsolutePosition GetLineSpacing() {
        return lineSpacing;
    }
    public void SetLineSpacing(AbsolutePosition value) {
        lineSpacing = value;
    }
    public LineSpacingProperties.WlineSpacingRuleValue GetLineSpacingRule() {
        return lineSpacingRule;
    }
    public void SetLineSpacingRule(LineSpacingProperties.WlineSpacingRuleValue value) {
        lineSpacingRule = value;
    }
    /// <summary>
    /// Returns true when the modifier's code is one of the five spacing operations handled here and
    /// the matching field was set. Otherwise it returns false so the caller can pass the modifier
    /// on. Each case reads its operand from ToBytes().
    /// </summary>
    internal bool ApplyOperand(SprmEntry entry) {
        SprmOperation operation = (SprmOperation)entry.GetSprm().GetCode();
        switch (operation) {
        case SprmOperation.sprmPFDyaBeforeAuto:
            // Only the first operand byte becomes the flag.
            SetBeforeAutoFlag(new BoolFlagValue((int)entry.ToBytes()[0]));
            return true;
        case SprmOperation.sprmPFDyaAfterAuto:
            SetAfterAutoFlag(new BoolFlagValue((int)entry.ToBytes()[0]));
            return true;
        case SprmOperation.sprmPDyaBefore:
            // Reads the first two operand bytes as an unsigned 16-bit value.
            SetSpacingBefore(new ScoreValue((uint)System.BitConverter.ToUInt16(entry.ToBytes(), 0)));
            return true;
        case SprmOperation.sprmPDyaAfter:
            SetSpacingAfter(new ScoreValue((uint)System.BitConverter.ToUInt16(entry.ToBytes(), 0)));
            return true;
        case SprmOperation.sprmPDyaLine:
            // The operand holds a signed 16-bit line value and then, at offset 2, a 16-bit mode
            // where 1 marks multiple spacing. Only the magnitude is stored, and the sign picks the
            // rule. For example, -240 with mode 0 stores 240 as Exact, and 240 with mode 0 gives
            // At_least. With mode 1 the rule is left as it was.
            short lineValue = System.BitConverter.ToInt16(entry.ToBytes(), 0);
            bool isMultiple = System.BitConverter.ToInt16(entry.ToBytes(), 2) == 1;
            SetLineSpacing(new AbsolutePosition((int)System.Math.Abs(lineValue)));
            if (!isMultiple && lineValue <= 0) {
                SetLineSpacingRule(LineSpacingProperties.WlineSpacingRuleValue.Exact);
            } else if (!isMultiple && lineValue > 0) {
                SetLineSpacingRule(LineSpacingProperties.WlineSpacingRuleValue.At_least);
            }
            return true;
        default:
            return false;
        }
    }
    /// <summary>
    /// Emits items for spacing before, spacing after and line spacing. The before group and the
    /// after group are each skipped when excludedKey equals the decoded string checked for that
    /// group.
    /// </summary>
    internal void WriteStyleAttributes(RtfContainer container, string excludedKey) {
        if (excludedKey != StringDecoder2.GetString(1580716898)) {
            if (spacingBefore != null) {
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580674951), NumberText.FormatFloatTagged(spacingBefore.GetScaledValue())));
            }
            if (spacingBeforeLines != null) {
                // Line-count values are scaled by 0.12, so 100 is written as 12.
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580674951), NumberText.FormatFloatTagged(spacingBeforeLines.GetValue() * 0.12f)));
            }
            // An item is added when the auto flag is unset or disabled, not when it is enabled.
            if (beforeAutoFlag == null || !beforeAutoFlag.IsEnabled()) {
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580674960), StringDecoder2.GetString(1580674994)));
            }
        }
        if (excludedKey != StringDecoder2.GetString(1580674625)) {
            if (spacingAfter != null) {
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580674644), NumberText.FormatFloatTagged(spacingAfter.GetScaledValue())));
            }
            if (spacingAfterLines != null) {
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580674644), NumberText.FormatFloatTagged(spacingAfterLines.GetValue() * 0.12f)));
            }
            if (afterAutoFlag == null || !afterAutoFlag.IsEnabled()) {
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580674662), StringDecoder2.GetString(1580674994)));
            }
        }
        // Exact writes the value as an integer and At_least writes nothing. Auto or NullValue
        // writes the value times 0.0956, so 240 becomes about 22.944.
        if (lineSpacing != null) {
            switch (lineSpacingRule) {
            case LineSpacingProperties.WlineSpacingRuleValue.Exact:
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580725868), NumberText.FormatIntTagged(lineSpacing.GetValue())));
                break;
            case LineSpacingProperties.WlineSpacingRuleValue.At_least:
                break;
            default:
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580725868), NumberText.FormatFloat(lineSpacing.GetValue() * 0.0956f)));
                break;
            }
        }
    }
    /// <summary>
    /// Returns eight descriptors in a fixed field order, null fields included. Four of the names
    /// switch when the namespace type is OpenXml.
    /// </summary>
    public ItemDescriptor2[] BuildEntries() {
        bool isOpenXml = DocumentNamespaces.GetInstance().GetNamespacesType() == DocumentNamespaces.NamespacesType.OpenXml;
        return new System.Collections.Generic.List<ItemDescriptor2>(){new ItemDescriptor2(StringDecoder2.GetString(1580674625), (IIdentified2)spacingBefore), new ItemDescriptor2(isOpenXml ? StringDecoder2.GetString(1580674578) : StringDecoder2.GetString(1580674561), (IIdentified2)spacingBeforeLines), new ItemDescriptor2(isOpenXml ? StringDecoder2.GetString(1580674759) : StringDecoder2.GetString(1580674620), (IIdentified2)beforeAutoFlag), new ItemDescriptor2(StringDecoder2.GetString(1580716898), (IIdentified2)spacingAfter), new ItemDescriptor2(isOpenXml ? StringDecoder2.GetString(1580674809) : StringDecoder2.GetString(1580674799), (IIdentified2)spacingAfterLines), new ItemDescriptor2(isOpenXml ? StringDecoder2.GetString(1580674704) : StringDecoder2.GetString(1580674696), (IIdentified2)afterAutoFlag), new ItemDescriptor2(StringDecoder2.GetString(1580697464), (IIdentified2)lineSpacing), ItemDescriptor2.CreateDescribed<LineSpacingProperties.WlineSpacingRuleValue>(isOpenXml ? StringDecoder2.GetString(1580673353) : StringDecoder2.GetString(1580674745), lineSpacingRule)}.ToArray();
    }
    /// <summary>
    /// Always returns an empty array.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries() {
        return new ItemDescriptor4[0];
    }
    /// <summary>
    /// The Description texts give each rule's written name, and NullValue marks a rule that was
    /// never set.
    /// </summary>
    internal enum WlineSpacingRuleValue : int {
        [System.ComponentModel.Description("auto")]
        Auto = 0,
        [System.ComponentModel.Description("exact")]
        Exact = 1,
        [System.ComponentModel.Description("atLeast")]
        At_least = 2,
        [System.ComponentModel.Description("null value")]
        NullValue = 3,
    }
}
