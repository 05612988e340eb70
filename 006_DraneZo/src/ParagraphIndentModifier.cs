/// <summary>
/// Collects paragraph indents from sprm entries as absolute positions or character counts, then
/// writes them to an RTF container or lists them as named descriptors. TryParseIndentSprm fills the
/// fields one entry at a time. AppendIndentProperties reads those fields to emit TextDefaults
/// items, and BuildEntries exposes all eight fields in a fixed order.
/// </summary>
internal sealed class ParagraphIndentModifier : IResources
{
    private AbsolutePosition _indentLeft;
    private CounterValue2 _indentLeftInChars;
    private AbsolutePosition _indentRight;
    private CounterValue2 _indentRightInChars;
    private AbsolutePosition _hangingIndent;
    private CounterValue2 _hangingIndentInChars;
    private AbsolutePosition _firstLineIndent;
    private CounterValue2 _firstLineIndentInChars;

    public AbsolutePosition GetStartIndent()
    {
        return _indentLeft;
    }

    public void SetStartIndent(AbsolutePosition value)
    {
        _indentLeft = value;
    }

    /// <summary>
    /// Every handled code reads a signed 16-bit value from the start of the entry's operand bytes.
    /// Unhandled codes return false and change no field.
    /// </summary>
    internal bool TryParseIndentSprm(SprmEntry p)
    {
        var isParsed = true;
        var opCode = (SprmOperation)p.GetSprm().GetCode();

        switch (opCode)
        {
            case SprmOperation.sprmPDxcRight:

                _indentRightInChars = new CounterValue2(System.BitConverter.ToInt16(p.ToBytes(), 0));
                break;

            case SprmOperation.sprmPDxcLeft:

                _indentLeftInChars = new CounterValue2(System.BitConverter.ToInt16(p.ToBytes(), 0));
                break;

            case SprmOperation.sprmPDxcLeft1:

                _firstLineIndentInChars = new CounterValue2(System.BitConverter.ToInt16(p.ToBytes(), 0));
                break;

            // These four codes all set the start (left) indent, and a later entry overwrites an
            // earlier one.
            case SprmOperation.sprmPNest80:
            case SprmOperation.sprmPNest:
            case SprmOperation.sprmPDxaLeft80:
            case SprmOperation.sprmPDxaLeft:

                SetStartIndent(new AbsolutePosition(System.BitConverter.ToInt16(p.ToBytes(), 0)));
                break;

            case SprmOperation.sprmPDxaLeft180:
            case SprmOperation.sprmPDxaLeft1:
                {
                    var indentFirst = System.BitConverter.ToInt16(p.ToBytes(), 0);

                    // A negative value denotes a hanging indent.
                    if (indentFirst >= 0)
                    {
                        _firstLineIndent = new AbsolutePosition(indentFirst);
                    }
                    else
                    {
                        _hangingIndent = new AbsolutePosition(-indentFirst);
                    }
                }

                break;

            case SprmOperation.sprmPDxaRight80:
            case SprmOperation.sprmPDxaRight:

                _indentRight = new AbsolutePosition(System.BitConverter.ToInt16(p.ToBytes(), 0));
                break;

            default:

                isParsed = false;
                break;
        }

        return isParsed;
    }

    /// <summary>
    /// A null groupId writes both the left and the right groups; a matching groupId writes only its
    /// own group. Within a group an empty string is written when neither field is set, and the
    /// character count wins over the absolute value when both are set because it is assigned
    /// second.
    /// </summary>
    internal void AppendIndentProperties(RtfContainer container, StyleCatalog2 styles, string groupId)
    {
        if (groupId == null || groupId == StringDecoder2.GetString(1580725851))
        {
            var valueTheme = string.Empty;
            if (_indentLeft != null)
            {
                valueTheme = NumberText.FormatFloatTagged(_indentLeft.Pt());
            }

            if (_indentLeftInChars != null)
            {
                // Character counts are scaled by 0.12, so 200 becomes 24.
                valueTheme = NumberText.FormatFloatTagged(_indentLeftInChars.GetValue() * 0.12f);
            }

            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580718191), valueTheme));
        }

        if (groupId == null || groupId == StringDecoder2.GetString(1580719903))
        {
            var valueTheme = string.Empty;
            if (_indentRight != null)
            {
                valueTheme = NumberText.FormatFloatTagged(_indentRight.Pt());
            }

            if (_indentRightInChars != null)
            {
                valueTheme = NumberText.FormatFloatTagged(_indentRightInChars.GetValue() * 0.12f);
            }

            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580718200), valueTheme));
        }

        // First-line and hanging values are written whatever the groupId, all under the same key,
        // so each set field adds its own item.
        if (_firstLineIndent != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580718091), NumberText.FormatFloatTagged(_firstLineIndent.Pt())));
        }

        if (_firstLineIndentInChars != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580718091), NumberText.FormatFloatTagged(_firstLineIndentInChars.GetValue() * 0.12f)));
        }

        if (_hangingIndent != null)
        {
            // The absolute hanging indent is written negated.
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580718091), NumberText.FormatFloatTagged(-_hangingIndent.Pt())));
        }

        if (_hangingIndentInChars != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580718091), NumberText.FormatFloatTagged(_hangingIndentInChars.GetValue() * 0.12f)));
        }
    }

    /// <summary>
    /// Returns eight descriptors in a fixed order, and any field that is still unset is passed as
    /// null.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        var attribsArray = new System.Collections.Generic.List<ItemDescriptor2>();

        attribsArray.Add(new ItemDescriptor2(StringDecoder2.GetString(1580725851), (IIdentified2)_indentLeft));
        attribsArray.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718101), (IIdentified2)_indentLeftInChars));
        attribsArray.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719903), (IIdentified2)_indentRight));
        attribsArray.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718117), (IIdentified2)_indentRightInChars));
        attribsArray.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718132), (IIdentified2)_hangingIndent));
        attribsArray.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718282), (IIdentified2)_hangingIndentInChars));
        attribsArray.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718295), (IIdentified2)_firstLineIndent));
        attribsArray.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718311), (IIdentified2)_firstLineIndentInChars));

        return attribsArray.ToArray();
    }

    /// <summary>
    /// This modifier has no link entries, so the result is always an empty array.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
