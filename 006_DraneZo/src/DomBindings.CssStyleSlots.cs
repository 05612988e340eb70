internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Registers one string-valued property on the builder. The name comes from StringDecoder2
        /// for the given id, the value type is MessageSchema.StringColumn, and reads and writes go
        /// to GetSlot01 and SetSlot01. The method groups are bound to whatever object Instance
        /// refers to when this method runs, not when the property is later read or written.
        /// </summary>
        internal void BindSlot01(PropertyDefinition.Builder2 builder)
        {
            // The name is decoded each time this method runs, because nothing here caches it. The
            // accessors are then added to the builder returned by the chained calls, so name,
            // value type and accessors all end up on the object the chain yields.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436063)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot01, Instance.SetSlot01);
        }

        /// <summary>
        /// Returns the stored value as it is, with no caching. If style is null, the member access
        /// throws NullReferenceException.
        /// </summary>
        internal string GetSlot01(ICssStyleDeclaration style)
        {
            return style.BorderBottomWidth2;
        }

        /// <summary>
        /// Passes the value straight through with no trimming or checking. Null, empty or malformed
        /// text reaches the style unchanged, and any parsing or rejection is left to the
        /// ICssStyleDeclaration implementation.
        /// </summary>
        internal void SetSlot01(ICssStyleDeclaration style, string value)
        {
            style.BorderBottomWidth2 = value;
        }

        internal void BindSlot02(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436071)).WithValueDatum(MessageSchema.StringColumn);
            // The getter is a lambda that captures no state, so each read simply takes
            // BorderLeftWidth2 from the style passed in. Only the setter goes through a named
            // method on Instance.
            property.WithAccessors<ICssStyleDeclaration, string>(style => style.BorderLeftWidth2, Instance.SetSlot02);
        }

        internal void SetSlot02(ICssStyleDeclaration style, string value)
        {
            style.BorderLeftWidth2 = value;
        }

        /// <summary>
        /// Reads the BorderWidth2 value on each call, so the result always reflects the style's
        /// state at that moment.
        /// </summary>
        internal string GetSlot03(ICssStyleDeclaration style)
        {
            return style.BorderWidth2;
        }

        /// <summary>
        /// Writes BorderWidth2 unchanged, with the same pass-through rules as the other setters.
        /// </summary>
        internal void SetSlot03(ICssStyleDeclaration style, string value)
        {
            style.BorderWidth2 = value;
        }

        internal void BindSlot04(PropertyDefinition.Builder2 builder)
        {
            // Same pattern as BindSlot01, with its own decoder id. Each BindSlot method in this
            // class uses a different id.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580719880)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot04, Instance.SetSlot04);
        }

        internal string GetSlot04(ICssStyleDeclaration style)
        {
            // Plain read of Bottom2, with no conversion from string.
            return style.Bottom2;
        }

        internal void SetSlot04(ICssStyleDeclaration style, string value)
        {
            // Plain write of Bottom2. Validation, if any, happens inside the style object.
            style.Bottom2 = value;
        }

        internal void BindSlot05(PropertyDefinition.Builder2 builder)
        {
            // Same registration pattern, pairing the decoded name with GetSlot05 and SetSlot05.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435999)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot05, Instance.SetSlot05);
        }

        internal string GetSlot05(ICssStyleDeclaration style)
        {
            return style.CaptionSide2;
        }

        internal void SetSlot05(ICssStyleDeclaration style, string value)
        {
            style.CaptionSide2 = value;
        }

        /// <summary>
        /// Reads the member named Clear3, whose suffix differs from the 2-suffixed members used
        /// elsewhere in this class. Keep that name as written when editing.
        /// </summary>
        internal string GetSlot06(ICssStyleDeclaration style)
        {
            return style.Clear3;
        }

        internal void BindSlot07(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580726051)).WithValueDatum(MessageSchema.StringColumn);
            // The setter is an assignment lambda. Its resulting value is not used, so the only
            // effect is the write to Clip2.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot07, (style, value) => style.Clip2 = value);
        }

        internal string GetSlot07(ICssStyleDeclaration style)
        {
            // Plain read of Clip2 for the getter registered above.
            return style.Clip2;
        }

        internal void BindSlot08(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580696711)).WithValueDatum(MessageSchema.StringColumn);
            // Standard pairing of named getter and setter, both bound through Instance at
            // registration time.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot08, Instance.SetSlot08);
        }

        internal string GetSlot08(ICssStyleDeclaration style)
        {
            return style.Color2;
        }

        internal void SetSlot08(ICssStyleDeclaration style, string value)
        {
            style.Color2 = value;
        }

        internal string GetSlot09(ICssStyleDeclaration style)
        {
            // Returns Content2 exactly as stored.
            return style.Content2;
        }

        internal void SetSlot09(ICssStyleDeclaration style, string value)
        {
            // Writes Content2 with no escaping or quoting added here, so the caller's text is
            // stored verbatim.
            style.Content2 = value;
        }

        internal void BindSlot10(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436009)).WithValueDatum(MessageSchema.StringColumn);
            // The getter is an inline lambda over CounterIncrement2 and the setter is the named
            // SetSlot10, so only writes pass through a method of this class.
            property.WithAccessors<ICssStyleDeclaration, string>(style => style.CounterIncrement2, Instance.SetSlot10);
        }

        internal void SetSlot10(ICssStyleDeclaration style, string value)
        {
            style.CounterIncrement2 = value;
        }

        internal void BindSlot11(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436022)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot11, Instance.SetSlot11);
        }

        internal string GetSlot11(ICssStyleDeclaration style)
        {
            // Plain read of CounterReset2.
            return style.CounterReset2;
        }

        internal void SetSlot11(ICssStyleDeclaration style, string value)
        {
            // Plain write of CounterReset2. A null value is passed on unchanged.
            style.CounterReset2 = value;
        }

        internal void BindSlot12(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580654744)).WithValueDatum(MessageSchema.StringColumn);
            // The named getter is paired with an inline setter lambda that writes Cue2 directly.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot12, (style, value) => style.Cue2 = value);
        }

        internal string GetSlot12(ICssStyleDeclaration style)
        {
            return style.Cue2;
        }

        internal void BindSlot13(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436163)).WithValueDatum(MessageSchema.StringColumn);
            // Same registration pattern, pairing the decoded name with GetSlot13 and SetSlot13.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot13, Instance.SetSlot13);
        }

        internal string GetSlot13(ICssStyleDeclaration style)
        {
            return style.CueAfter2;
        }

        internal void SetSlot13(ICssStyleDeclaration style, string value)
        {
            style.CueAfter2 = value;
        }

        internal string GetSlot14(ICssStyleDeclaration style)
        {
            // Returns CueBefore2 as stored, in the same way as GetSlot13 for CueAfter2.
            return style.CueBefore2;
        }

        internal void SetSlot14(ICssStyleDeclaration style, string value)
        {
            // Writes CueBefore2 verbatim.
            style.CueBefore2 = value;
        }

        internal void BindSlot15(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580726068)).WithValueDatum(MessageSchema.StringColumn);
            // Standard pairing for Cursor2. The getter and setter both read or write the style
            // object passed in at call time, not one captured here.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot15, Instance.SetSlot15);
        }

        internal string GetSlot15(ICssStyleDeclaration style)
        {
            return style.Cursor2;
        }

        internal void SetSlot15(ICssStyleDeclaration style, string value)
        {
            style.Cursor2 = value;
        }

        internal void BindSlot16(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580726219)).WithValueDatum(MessageSchema.StringColumn);
            // Standard pairing for Direction2 through GetSlot16 and SetSlot16.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot16, Instance.SetSlot16);
        }

        internal string GetSlot16(ICssStyleDeclaration style)
        {
            return style.Direction2;
        }

        internal void SetSlot16(ICssStyleDeclaration style, string value)
        {
            style.Direction2 = value;
        }

        internal void BindSlot17(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580726235)).WithValueDatum(MessageSchema.StringColumn);
            // Standard pairing for Display2 through GetSlot17 and SetSlot17.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot17, Instance.SetSlot17);
        }

        internal string GetSlot17(ICssStyleDeclaration style)
        {
            return style.Display2;
        }

        internal void SetSlot17(ICssStyleDeclaration style, string value)
        {
            style.Display2 = value;
        }

        internal void BindSlot18(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580633930)).WithValueDatum(MessageSchema.StringColumn);
            // The named getter is paired with an inline setter lambda that writes Elevation2
            // directly.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot18, (style, value) => style.Elevation2 = value);
        }

        internal string GetSlot18(ICssStyleDeclaration style)
        {
            return style.Elevation2;
        }

        internal void BindSlot19(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436192)).WithValueDatum(MessageSchema.StringColumn);
            // The named getter is paired with an inline setter lambda that writes EmptyCells2
            // directly.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot19, (style, value) => style.EmptyCells2 = value);
        }

        internal string GetSlot19(ICssStyleDeclaration style)
        {
            return style.EmptyCells2;
        }

        internal void BindSlot20(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436211)).WithValueDatum(MessageSchema.StringColumn);
            // Both accessors are inline lambdas, and they target CssFloat rather than a 2-suffixed
            // member. Reads and writes for this property therefore go straight to the style
            // object, with no method of this class in between.
            property.WithAccessors<ICssStyleDeclaration, string>(style => style.CssFloat, (style, value) => style.CssFloat = value);
        }

        internal void BindSlot21(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580697201)).WithValueDatum(MessageSchema.StringColumn);
            // Standard pairing for Font2 through GetSlot21 and SetSlot21.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot21, Instance.SetSlot21);
        }

        internal string GetSlot21(ICssStyleDeclaration style)
        {
            return style.Font2;
        }

        internal void SetSlot21(ICssStyleDeclaration style, string value)
        {
            // Writes the Font2 value as given. Any effect on related font members is decided by
            // the style implementation, not here.
            style.Font2 = value;
        }

        internal void BindSlot22(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436096)).WithValueDatum(MessageSchema.StringColumn);
            // The named getter is paired with an inline setter lambda that writes FontFamily2.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot22, (style, value) => style.FontFamily2 = value);
        }

        internal string GetSlot22(ICssStyleDeclaration style)
        {
            return style.FontFamily2;
        }

        internal string GetSlot23(ICssStyleDeclaration style)
        {
            // Returns FontSize2 as stored, with no unit parsing.
            return style.FontSize2;
        }

        internal void SetSlot23(ICssStyleDeclaration style, string value)
        {
            // Writes FontSize2 verbatim, so a value such as "12px" is stored as exactly that text.
            style.FontSize2 = value;
        }

        internal void BindSlot24(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436128)).WithValueDatum(MessageSchema.StringColumn);
            // Standard pairing for FontSizeAdjust2 through GetSlot24 and SetSlot24.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot24, Instance.SetSlot24);
        }

        internal string GetSlot24(ICssStyleDeclaration style)
        {
            return style.FontSizeAdjust2;
        }

        internal void SetSlot24(ICssStyleDeclaration style, string value)
        {
            style.FontSizeAdjust2 = value;
        }

        internal void BindSlot25(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438863)).WithValueDatum(MessageSchema.StringColumn);
            // Standard pairing for FontStretch2 through GetSlot25 and SetSlot25.
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSlot25, Instance.SetSlot25);
        }

        internal string GetSlot25(ICssStyleDeclaration style)
        {
            return style.FontStretch2;
        }

        internal void SetSlot25(ICssStyleDeclaration style, string value)
        {
            style.FontStretch2 = value;
        }

        internal string GetSlot26(ICssStyleDeclaration style)
        {
            // Returns FontStyle2 as stored.
            return style.FontStyle2;
        }

        internal void SetSlot26(ICssStyleDeclaration style, string value)
        {
            // Writes FontStyle2 verbatim.
            style.FontStyle2 = value;
        }

        internal void BindSlot27(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438889)).WithValueDatum(MessageSchema.StringColumn);
            // The getter is an inline lambda over FontVariant2, and writes go through SetSlot27 on
            // Instance.
            property.WithAccessors<ICssStyleDeclaration, string>(style => style.FontVariant2, Instance.SetSlot27);
        }

        internal void SetSlot27(ICssStyleDeclaration style, string value)
        {
            // Writes FontVariant2 unchanged. As with every setter here, a null style throws before
            // anything is stored.
            style.FontVariant2 = value;
        }
    }
}
