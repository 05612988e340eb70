/// <summary>
/// Connects a binding registry to the properties of StyleElement. RegisterBindings gives the
/// registry one entry per property, and each entry pairs a key looked up in StringStore with a
/// getter and a setter, all in ReadWrite mode. A getter reads one StyleElement property and wraps
/// it with the inherited CreateValue. A setter turns the incoming StyleValue into a string through
/// ToText and assigns it to the matching property, so every write in this class goes through the
/// same conversion. The class keeps no fields, and each delegate touches only the element passed to
/// it, while BindingKey supplies the key that names the binder as a whole.
/// </summary>
internal sealed class CssStyleBindings : StyleBinderBase<StyleElement> {
    /// <summary>
    /// Returns the binder's key by looking it up in StringStore with a fixed integer id on every
    /// call. Nothing here caches or checks the result, so callers receive whatever the store yields
    /// for that id. The SpecialName attribute only flags the method's name as special to compilers
    /// and tools; it does not change what the override returns.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingKey() {
        return StringStore.Get(-1951044139);
    }
    /// <summary>
    /// Fills the registry with 122 entries, one per line. Each entry is built from a key taken from
    /// StringStore, BindingMode.ReadWrite, a Func that reads a property and an Action that writes
    /// it. The delegates wrap instance methods, so the registry holds a reference to this binder
    /// for as long as it keeps the entries. Nothing here tests whether a key was already
    /// registered, so how a repeated key is handled rests with Register.
    /// </summary>
    protected override void RegisterBindings(BindingHost<StyleElement>.BindingRegistry registry) {
        // Each registration line must pair a getter and a setter for the same StyleElement
        // property. The compiler checks only the delegate signatures, so putting GetBackground
        // beside SetAzimuth would still build, but one key would then read one property and write
        // another. The integer passed to StringStore.Get is the only link between a key and its
        // accessors, so changing that number moves the accessors to a different key with no
        // compile-time error.
        registry.Register(StringStore.Get(-1950886100), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetAzimuth), new System.Action<StyleElement, StyleValue>(SetAzimuth));
        registry.Register(StringStore.Get(-1950927445), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBackground), new System.Action<StyleElement, StyleValue>(SetBackground));
        registry.Register(StringStore.Get(-1951044114), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBackgroundAttachment), new System.Action<StyleElement, StyleValue>(SetBackgroundAttachment));
        registry.Register(StringStore.Get(-1951044219), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBackgroundColor), new System.Action<StyleElement, StyleValue>(SetBackgroundColor));
        registry.Register(StringStore.Get(-1951044193), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBackgroundImage), new System.Action<StyleElement, StyleValue>(SetBackgroundImage));
        registry.Register(StringStore.Get(-1951044175), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBackgroundPosition), new System.Action<StyleElement, StyleValue>(SetBackgroundPosition));
        registry.Register(StringStore.Get(-1951047090), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBackgroundRepeat), new System.Action<StyleElement, StyleValue>(SetBackgroundRepeat));
        // Border has its own key and its own accessor pair, separate from the side-specific border
        // entries registered below. A read or write through this key touches only element.Border.
        registry.Register(StringStore.Get(-1950884477), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorder), new System.Action<StyleElement, StyleValue>(SetBorder));
        registry.Register(StringStore.Get(-1951047071), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderCollapse), new System.Action<StyleElement, StyleValue>(SetBorderCollapse));
        registry.Register(StringStore.Get(-1951047046), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderColor), new System.Action<StyleElement, StyleValue>(SetBorderColor));
        registry.Register(StringStore.Get(-1951047160), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderSpacing), new System.Action<StyleElement, StyleValue>(SetBorderSpacing));
        registry.Register(StringStore.Get(-1951047140), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderStyle), new System.Action<StyleElement, StyleValue>(SetBorderStyle));
        // The four side entries (top, right, bottom, left) each have an independent key. The
        // color, style and width groups that follow repeat the same four-side pattern, which adds
        // twelve more side-specific entries before BorderWidth.
        registry.Register(StringStore.Get(-1951047118), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderTop), new System.Action<StyleElement, StyleValue>(SetBorderTop));
        registry.Register(StringStore.Get(-1951046974), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderRight), new System.Action<StyleElement, StyleValue>(SetBorderRight));
        registry.Register(StringStore.Get(-1951046960), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderBottom), new System.Action<StyleElement, StyleValue>(SetBorderBottom));
        registry.Register(StringStore.Get(-1951046937), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderLeft), new System.Action<StyleElement, StyleValue>(SetBorderLeft));
        registry.Register(StringStore.Get(-1951046924), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderTopColor), new System.Action<StyleElement, StyleValue>(SetBorderTopColor));
        registry.Register(StringStore.Get(-1951047031), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderRightColor), new System.Action<StyleElement, StyleValue>(SetBorderRightColor));
        registry.Register(StringStore.Get(-1951047008), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderBottomColor), new System.Action<StyleElement, StyleValue>(SetBorderBottomColor));
        registry.Register(StringStore.Get(-1951046984), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderLeftColor), new System.Action<StyleElement, StyleValue>(SetBorderLeftColor));
        registry.Register(StringStore.Get(-1951046830), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderTopStyle), new System.Action<StyleElement, StyleValue>(SetBorderTopStyle));
        registry.Register(StringStore.Get(-1951046809), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderRightStyle), new System.Action<StyleElement, StyleValue>(SetBorderRightStyle));
        registry.Register(StringStore.Get(-1951046786), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderBottomStyle), new System.Action<StyleElement, StyleValue>(SetBorderBottomStyle));
        registry.Register(StringStore.Get(-1951046890), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderLeftStyle), new System.Action<StyleElement, StyleValue>(SetBorderLeftStyle));
        registry.Register(StringStore.Get(-1951046872), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderTopWidth), new System.Action<StyleElement, StyleValue>(SetBorderTopWidth));
        registry.Register(StringStore.Get(-1951046851), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderRightWidth), new System.Action<StyleElement, StyleValue>(SetBorderRightWidth));
        registry.Register(StringStore.Get(-1951046700), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderBottomWidth), new System.Action<StyleElement, StyleValue>(SetBorderBottomWidth));
        registry.Register(StringStore.Get(-1951046676), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderLeftWidth), new System.Action<StyleElement, StyleValue>(SetBorderLeftWidth));
        // BorderWidth is registered after the four per-side width entries, not beside BorderColor
        // and BorderStyle. Nothing in this class depends on the order of the Register calls, so
        // moving a line changes only the order in which the registry receives its entries.
        registry.Register(StringStore.Get(-1951046778), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBorderWidth), new System.Action<StyleElement, StyleValue>(SetBorderWidth));
        registry.Register(StringStore.Get(-1950943948), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetBottom), new System.Action<StyleElement, StyleValue>(SetBottom));
        registry.Register(StringStore.Get(-1951046764), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetCaptionSide), new System.Action<StyleElement, StyleValue>(SetCaptionSide));
        registry.Register(StringStore.Get(-1950944215), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetClear), new System.Action<StyleElement, StyleValue>(SetClear));
        registry.Register(StringStore.Get(-1950952836), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetClip), new System.Action<StyleElement, StyleValue>(SetClip));
        registry.Register(StringStore.Get(-1950973931), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetColor), new System.Action<StyleElement, StyleValue>(SetColor));
        registry.Register(StringStore.Get(-1950950282), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetContent), new System.Action<StyleElement, StyleValue>(SetContent));
        registry.Register(StringStore.Get(-1951046742), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetCounterIncrement), new System.Action<StyleElement, StyleValue>(SetCounterIncrement));
        registry.Register(StringStore.Get(-1951046723), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetCounterReset), new System.Action<StyleElement, StyleValue>(SetCounterReset));
        registry.Register(StringStore.Get(-1950930261), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetCue), new System.Action<StyleElement, StyleValue>(SetCue));
        registry.Register(StringStore.Get(-1951047600), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetCueAfter), new System.Action<StyleElement, StyleValue>(SetCueAfter));
        registry.Register(StringStore.Get(-1951047581), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetCueBefore), new System.Action<StyleElement, StyleValue>(SetCueBefore));
        registry.Register(StringStore.Get(-1950952949), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetCursor), new System.Action<StyleElement, StyleValue>(SetCursor));
        registry.Register(StringStore.Get(-1950952940), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetDirection), new System.Action<StyleElement, StyleValue>(SetDirection));
        registry.Register(StringStore.Get(-1950952924), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetDisplay), new System.Action<StyleElement, StyleValue>(SetDisplay));
        registry.Register(StringStore.Get(-1950937236), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetElevation), new System.Action<StyleElement, StyleValue>(SetElevation));
        registry.Register(StringStore.Get(-1951047565), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetEmptyCells), new System.Action<StyleElement, StyleValue>(SetEmptyCells));
        registry.Register(StringStore.Get(-1951047680), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetFloat), new System.Action<StyleElement, StyleValue>(SetFloat));
        // Font is registered ahead of the seven Font-prefixed entries that follow it, and each has
        // its own key. The binder draws no link between Font and FontFamily, FontSize or the rest;
        // each key reaches only its own property.
        registry.Register(StringStore.Get(-1950973461), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetFont), new System.Action<StyleElement, StyleValue>(SetFont));
        registry.Register(StringStore.Get(-1951047661), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetFontFamily), new System.Action<StyleElement, StyleValue>(SetFontFamily));
        registry.Register(StringStore.Get(-1951047648), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetFontSize), new System.Action<StyleElement, StyleValue>(SetFontSize));
        registry.Register(StringStore.Get(-1951047629), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetFontSizeAdjust), new System.Action<StyleElement, StyleValue>(SetFontSizeAdjust));
        registry.Register(StringStore.Get(-1951047484), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetFontStretch), new System.Action<StyleElement, StyleValue>(SetFontStretch));
        registry.Register(StringStore.Get(-1951047462), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetFontStyle), new System.Action<StyleElement, StyleValue>(SetFontStyle));
        registry.Register(StringStore.Get(-1951047446), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetFontVariant), new System.Action<StyleElement, StyleValue>(SetFontVariant));
        registry.Register(StringStore.Get(-1951047432), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetFontWeight), new System.Action<StyleElement, StyleValue>(SetFontWeight));
        // Height, MaxHeight and MinHeight are three independent entries. Nothing in the binder
        // relates their values, so a MinHeight larger than MaxHeight is stored as given.
        registry.Register(StringStore.Get(-1950952805), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetHeight), new System.Action<StyleElement, StyleValue>(SetHeight));
        registry.Register(StringStore.Get(-1950952796), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetLeft), new System.Action<StyleElement, StyleValue>(SetLeft));
        registry.Register(StringStore.Get(-1951047543), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetLetterSpacing), new System.Action<StyleElement, StyleValue>(SetLetterSpacing));
        registry.Register(StringStore.Get(-1951047523), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetLineHeight), new System.Action<StyleElement, StyleValue>(SetLineHeight));
        registry.Register(StringStore.Get(-1951047502), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetListStyle), new System.Action<StyleElement, StyleValue>(SetListStyle));
        registry.Register(StringStore.Get(-1951047358), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetListStyleImage), new System.Action<StyleElement, StyleValue>(SetListStyleImage));
        registry.Register(StringStore.Get(-1951047337), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetListStylePosition), new System.Action<StyleElement, StyleValue>(SetListStylePosition));
        registry.Register(StringStore.Get(-1951047313), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetListStyleType), new System.Action<StyleElement, StyleValue>(SetListStyleType));
        // Margin and the four Margin side entries after it are five separate registrations. A
        // write through the Margin key leaves MarginTop, MarginRight, MarginBottom and MarginLeft
        // as they were.
        registry.Register(StringStore.Get(-1950952590), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMargin), new System.Action<StyleElement, StyleValue>(SetMargin));
        registry.Register(StringStore.Get(-1951047421), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMarginTop), new System.Action<StyleElement, StyleValue>(SetMarginTop));
        registry.Register(StringStore.Get(-1951047405), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMarginRight), new System.Action<StyleElement, StyleValue>(SetMarginRight));
        registry.Register(StringStore.Get(-1951047391), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMarginBottom), new System.Action<StyleElement, StyleValue>(SetMarginBottom));
        registry.Register(StringStore.Get(-1951047372), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMarginLeft), new System.Action<StyleElement, StyleValue>(SetMarginLeft));
        registry.Register(StringStore.Get(-1951047227), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMarkerOffset), new System.Action<StyleElement, StyleValue>(SetMarkerOffset));
        registry.Register(StringStore.Get(-1951047208), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMarks), new System.Action<StyleElement, StyleValue>(SetMarks));
        registry.Register(StringStore.Get(-1951047196), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMaxHeight), new System.Action<StyleElement, StyleValue>(SetMaxHeight));
        registry.Register(StringStore.Get(-1951047180), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMaxWidth), new System.Action<StyleElement, StyleValue>(SetMaxWidth));
        registry.Register(StringStore.Get(-1951047289), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMinHeight), new System.Action<StyleElement, StyleValue>(SetMinHeight));
        registry.Register(StringStore.Get(-1951047273), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetMinWidth), new System.Action<StyleElement, StyleValue>(SetMinWidth));
        registry.Register(StringStore.Get(-1950946162), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetOrphans), new System.Action<StyleElement, StyleValue>(SetOrphans));
        // Outline is registered apart from OutlineColor, OutlineStyle and OutlineWidth. Each of
        // the four keys reads and writes only its own property.
        registry.Register(StringStore.Get(-1950947370), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetOutline), new System.Action<StyleElement, StyleValue>(SetOutline));
        registry.Register(StringStore.Get(-1951047258), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetOutlineColor), new System.Action<StyleElement, StyleValue>(SetOutlineColor));
        registry.Register(StringStore.Get(-1951047243), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetOutlineStyle), new System.Action<StyleElement, StyleValue>(SetOutlineStyle));
        registry.Register(StringStore.Get(-1951046072), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetOutlineWidth), new System.Action<StyleElement, StyleValue>(SetOutlineWidth));
        registry.Register(StringStore.Get(-1950952453), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetOverflow), new System.Action<StyleElement, StyleValue>(SetOverflow));
        // Padding follows the same layout as Margin: one general entry and four side entries, each
        // an independent key with its own accessors.
        registry.Register(StringStore.Get(-1950952566), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPadding), new System.Action<StyleElement, StyleValue>(SetPadding));
        registry.Register(StringStore.Get(-1951046049), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPaddingTop), new System.Action<StyleElement, StyleValue>(SetPaddingTop));
        registry.Register(StringStore.Get(-1951046036), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPaddingRight), new System.Action<StyleElement, StyleValue>(SetPaddingRight));
        registry.Register(StringStore.Get(-1951046141), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPaddingBottom), new System.Action<StyleElement, StyleValue>(SetPaddingBottom));
        registry.Register(StringStore.Get(-1951046121), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPaddingLeft), new System.Action<StyleElement, StyleValue>(SetPaddingLeft));
        // Page and the three page-break entries after it are unrelated as far as this binder goes;
        // each key maps to exactly one StyleElement property.
        registry.Register(StringStore.Get(-1950943481), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPage), new System.Action<StyleElement, StyleValue>(SetPage));
        registry.Register(StringStore.Get(-1951046107), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPageBreakAfter), new System.Action<StyleElement, StyleValue>(SetPageBreakAfter));
        registry.Register(StringStore.Get(-1950946011), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPageBreakBefore), new System.Action<StyleElement, StyleValue>(SetPageBreakBefore));
        registry.Register(StringStore.Get(-1951046082), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPageBreakInside), new System.Action<StyleElement, StyleValue>(SetPageBreakInside));
        // Pause, PauseAfter and PauseBefore are three separate keys. A write to Pause does not
        // fill in the other two.
        registry.Register(StringStore.Get(-1950928994), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPause), new System.Action<StyleElement, StyleValue>(SetPause));
        registry.Register(StringStore.Get(-1951045936), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPauseAfter), new System.Action<StyleElement, StyleValue>(SetPauseAfter));
        registry.Register(StringStore.Get(-1951045919), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPauseBefore), new System.Action<StyleElement, StyleValue>(SetPauseBefore));
        registry.Register(StringStore.Get(-1950946811), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPitch), new System.Action<StyleElement, StyleValue>(SetPitch));
        registry.Register(StringStore.Get(-1951045897), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPitchRange), new System.Action<StyleElement, StyleValue>(SetPitchRange));
        registry.Register(StringStore.Get(-1951046012), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPlayDuring), new System.Action<StyleElement, StyleValue>(SetPlayDuring));
        registry.Register(StringStore.Get(-1950953349), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetPosition), new System.Action<StyleElement, StyleValue>(SetPosition));
        registry.Register(StringStore.Get(-1951045995), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetQuotes), new System.Action<StyleElement, StyleValue>(SetQuotes));
        registry.Register(StringStore.Get(-1950929549), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetRichness), new System.Action<StyleElement, StyleValue>(SetRichness));
        registry.Register(StringStore.Get(-1950943807), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetRight), new System.Action<StyleElement, StyleValue>(SetRight));
        registry.Register(StringStore.Get(-1950942050), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetSize), new System.Action<StyleElement, StyleValue>(SetSize));
        registry.Register(StringStore.Get(-1950929417), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetSpeak), new System.Action<StyleElement, StyleValue>(SetSpeak));
        registry.Register(StringStore.Get(-1951045978), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetSpeakHeader), new System.Action<StyleElement, StyleValue>(SetSpeakHeader));
        registry.Register(StringStore.Get(-1951045964), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetSpeakNumeral), new System.Action<StyleElement, StyleValue>(SetSpeakNumeral));
        registry.Register(StringStore.Get(-1951045813), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetSpeakPunctuation), new System.Action<StyleElement, StyleValue>(SetSpeakPunctuation));
        registry.Register(StringStore.Get(-1951045790), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetSpeechRate), new System.Action<StyleElement, StyleValue>(SetSpeechRate));
        registry.Register(StringStore.Get(-1950932379), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetStress), new System.Action<StyleElement, StyleValue>(SetStress));
        registry.Register(StringStore.Get(-1951045773), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetTableLayout), new System.Action<StyleElement, StyleValue>(SetTableLayout));
        registry.Register(StringStore.Get(-1951045887), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetTextAlign), new System.Action<StyleElement, StyleValue>(SetTextAlign));
        registry.Register(StringStore.Get(-1951045871), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetTextDecoration), new System.Action<StyleElement, StyleValue>(SetTextDecoration));
        registry.Register(StringStore.Get(-1951045846), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetTextIndent), new System.Action<StyleElement, StyleValue>(SetTextIndent));
        registry.Register(StringStore.Get(-1951045829), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetTextShadow), new System.Action<StyleElement, StyleValue>(SetTextShadow));
        registry.Register(StringStore.Get(-1951045688), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetTextTransform), new System.Action<StyleElement, StyleValue>(SetTextTransform));
        registry.Register(StringStore.Get(-1950959195), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetTop), new System.Action<StyleElement, StyleValue>(SetTop));
        registry.Register(StringStore.Get(-1951045668), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetUnicodeBidi), new System.Action<StyleElement, StyleValue>(SetUnicodeBidi));
        registry.Register(StringStore.Get(-1951045646), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetVerticalAlign), new System.Action<StyleElement, StyleValue>(SetVerticalAlign));
        registry.Register(StringStore.Get(-1950953254), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetVisibility), new System.Action<StyleElement, StyleValue>(SetVisibility));
        registry.Register(StringStore.Get(-1951045754), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetVoiceFamily), new System.Action<StyleElement, StyleValue>(SetVoiceFamily));
        registry.Register(StringStore.Get(-1950932027), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetVolume), new System.Action<StyleElement, StyleValue>(SetVolume));
        registry.Register(StringStore.Get(-1951045740), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetWhiteSpace), new System.Action<StyleElement, StyleValue>(SetWhiteSpace));
        registry.Register(StringStore.Get(-1950946152), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetWidows), new System.Action<StyleElement, StyleValue>(SetWidows));
        registry.Register(StringStore.Get(-1950953237), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetWidth), new System.Action<StyleElement, StyleValue>(SetWidth));
        registry.Register(StringStore.Get(-1951045723), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetWordSpacing), new System.Action<StyleElement, StyleValue>(SetWordSpacing));
        // This is the last registration. Adding a property takes three matching pieces: a settable
        // StyleElement property that accepts a string, a getter and setter pair below, and a
        // Register line here with its own StringStore id. A getter and setter pair without a
        // Register line can never be reached through the registry.
        registry.Register(StringStore.Get(-1951045701), BindingMode.ReadWrite, new System.Func<StyleElement, StyleValue>(GetZIndex), new System.Action<StyleElement, StyleValue>(SetZIndex));
    }
    /// <summary>
    /// Converts the raw payload of a StyleValue to a string, and every setter in this class uses
    /// it. Convert.ChangeType returns null for a null payload and returns a string payload
    /// unchanged. It formats other IConvertible payloads with the current culture, so an int 12
    /// becomes "12" while a double 1.5 becomes "1.5" or "1,5" depending on that culture. A payload
    /// that is neither a string nor IConvertible makes ChangeType throw InvalidCastException.
    /// </summary>
    private static string ToText(StyleValue value) {
        // The cast cannot fail once ChangeType returns, because converting to typeof(string)
        // yields either a string or null.
        return (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
    }
    /// <summary>
    /// Every getter below has this shape: read one property of the element and pass it to the
    /// inherited CreateValue, with no conversion or parsing on the way out. The element is used
    /// without a null check, so a null element ends in NullReferenceException inside the delegate.
    /// </summary>
    private StyleValue GetAzimuth(StyleElement element) {
        return CreateValue(element.Azimuth);
    }
    /// <summary>
    /// Every setter below has this shape: ToText runs first and the assignment second. When the
    /// conversion throws, the property keeps its previous value. A null payload assigns null to the
    /// property.
    /// </summary>
    private void SetAzimuth(StyleElement element, StyleValue value) {
        element.Azimuth = ToText(value);
    }
    private StyleValue GetBackground(StyleElement element) {
        // Reading Background does not combine the five Background-prefixed properties; the value
        // handed to CreateValue is element.Background alone.
        return CreateValue(element.Background);
    }
    /// <summary>
    /// Writes only Background. BackgroundAttachment, BackgroundColor, BackgroundImage,
    /// BackgroundPosition and BackgroundRepeat stay as they were and are changed only through their
    /// own setters below.
    /// </summary>
    private void SetBackground(StyleElement element, StyleValue value) {
        element.Background = ToText(value);
    }
    private StyleValue GetBackgroundAttachment(StyleElement element) {
        return CreateValue(element.BackgroundAttachment);
    }
    private void SetBackgroundAttachment(StyleElement element, StyleValue value) {
        element.BackgroundAttachment = ToText(value);
    }
    private StyleValue GetBackgroundColor(StyleElement element) {
        return CreateValue(element.BackgroundColor);
    }
    private void SetBackgroundColor(StyleElement element, StyleValue value) {
        element.BackgroundColor = ToText(value);
    }
    private StyleValue GetBackgroundImage(StyleElement element) {
        return CreateValue(element.BackgroundImage);
    }
    private void SetBackgroundImage(StyleElement element, StyleValue value) {
        element.BackgroundImage = ToText(value);
    }
    private StyleValue GetBackgroundPosition(StyleElement element) {
        return CreateValue(element.BackgroundPosition);
    }
    private void SetBackgroundPosition(StyleElement element, StyleValue value) {
        element.BackgroundPosition = ToText(value);
    }
    private StyleValue GetBackgroundRepeat(StyleElement element) {
        return CreateValue(element.BackgroundRepeat);
    }
    private void SetBackgroundRepeat(StyleElement element, StyleValue value) {
        element.BackgroundRepeat = ToText(value);
    }
    private StyleValue GetBorder(StyleElement element) {
        return CreateValue(element.Border);
    }
    /// <summary>
    /// Assigns element.Border and nothing else. None of the sixteen side-specific border setters
    /// below is called from here.
    /// </summary>
    private void SetBorder(StyleElement element, StyleValue value) {
        element.Border = ToText(value);
    }
    private StyleValue GetBorderCollapse(StyleElement element) {
        return CreateValue(element.BorderCollapse);
    }
    private void SetBorderCollapse(StyleElement element, StyleValue value) {
        element.BorderCollapse = ToText(value);
    }
    private StyleValue GetBorderColor(StyleElement element) {
        return CreateValue(element.BorderColor);
    }
    private void SetBorderColor(StyleElement element, StyleValue value) {
        element.BorderColor = ToText(value);
    }
    private StyleValue GetBorderSpacing(StyleElement element) {
        return CreateValue(element.BorderSpacing);
    }
    private void SetBorderSpacing(StyleElement element, StyleValue value) {
        element.BorderSpacing = ToText(value);
    }
    private StyleValue GetBorderStyle(StyleElement element) {
        return CreateValue(element.BorderStyle);
    }
    private void SetBorderStyle(StyleElement element, StyleValue value) {
        element.BorderStyle = ToText(value);
    }
    private StyleValue GetBorderTop(StyleElement element) {
        return CreateValue(element.BorderTop);
    }
    private void SetBorderTop(StyleElement element, StyleValue value) {
        element.BorderTop = ToText(value);
    }
    private StyleValue GetBorderRight(StyleElement element) {
        return CreateValue(element.BorderRight);
    }
    private void SetBorderRight(StyleElement element, StyleValue value) {
        element.BorderRight = ToText(value);
    }
    private StyleValue GetBorderBottom(StyleElement element) {
        return CreateValue(element.BorderBottom);
    }
    private void SetBorderBottom(StyleElement element, StyleValue value) {
        element.BorderBottom = ToText(value);
    }
    private StyleValue GetBorderLeft(StyleElement element) {
        return CreateValue(element.BorderLeft);
    }
    private void SetBorderLeft(StyleElement element, StyleValue value) {
        element.BorderLeft = ToText(value);
    }
    private StyleValue GetBorderTopColor(StyleElement element) {
        return CreateValue(element.BorderTopColor);
    }
    private void SetBorderTopColor(StyleElement element, StyleValue value) {
        element.BorderTopColor = ToText(value);
    }
    private StyleValue GetBorderRightColor(StyleElement element) {
        return CreateValue(element.BorderRightColor);
    }
    private void SetBorderRightColor(StyleElement element, StyleValue value) {
        element.BorderRightColor = ToText(value);
    }
    private StyleValue GetBorderBottomColor(StyleElement element) {
        return CreateValue(element.BorderBottomColor);
    }
    private void SetBorderBottomColor(StyleElement element, StyleValue value) {
        element.BorderBottomColor = ToText(value);
    }
    private StyleValue GetBorderLeftColor(StyleElement element) {
        return CreateValue(element.BorderLeftColor);
    }
    private void SetBorderLeftColor(StyleElement element, StyleValue value) {
        element.BorderLeftColor = ToText(value);
    }
    private StyleValue GetBorderTopStyle(StyleElement element) {
        return CreateValue(element.BorderTopStyle);
    }
    private void SetBorderTopStyle(StyleElement element, StyleValue value) {
        element.BorderTopStyle = ToText(value);
    }
    private StyleValue GetBorderRightStyle(StyleElement element) {
        return CreateValue(element.BorderRightStyle);
    }
    private void SetBorderRightStyle(StyleElement element, StyleValue value) {
        element.BorderRightStyle = ToText(value);
    }
    private StyleValue GetBorderBottomStyle(StyleElement element) {
        return CreateValue(element.BorderBottomStyle);
    }
    private void SetBorderBottomStyle(StyleElement element, StyleValue value) {
        element.BorderBottomStyle = ToText(value);
    }
    private StyleValue GetBorderLeftStyle(StyleElement element) {
        return CreateValue(element.BorderLeftStyle);
    }
    private void SetBorderLeftStyle(StyleElement element, StyleValue value) {
        element.BorderLeftStyle = ToText(value);
    }
    private StyleValue GetBorderTopWidth(StyleElement element) {
        return CreateValue(element.BorderTopWidth);
    }
    private void SetBorderTopWidth(StyleElement element, StyleValue value) {
        element.BorderTopWidth = ToText(value);
    }
    private StyleValue GetBorderRightWidth(StyleElement element) {
        return CreateValue(element.BorderRightWidth);
    }
    private void SetBorderRightWidth(StyleElement element, StyleValue value) {
        element.BorderRightWidth = ToText(value);
    }
    private StyleValue GetBorderBottomWidth(StyleElement element) {
        return CreateValue(element.BorderBottomWidth);
    }
    private void SetBorderBottomWidth(StyleElement element, StyleValue value) {
        element.BorderBottomWidth = ToText(value);
    }
    private StyleValue GetBorderLeftWidth(StyleElement element) {
        return CreateValue(element.BorderLeftWidth);
    }
    private void SetBorderLeftWidth(StyleElement element, StyleValue value) {
        element.BorderLeftWidth = ToText(value);
    }
    private StyleValue GetBorderWidth(StyleElement element) {
        return CreateValue(element.BorderWidth);
    }
    /// <summary>
    /// Assigns BorderWidth alone, while the per-side width setters above write BorderTopWidth and
    /// the others separately. A caller that wants both updated has to write through two registry
    /// entries.
    /// </summary>
    private void SetBorderWidth(StyleElement element, StyleValue value) {
        element.BorderWidth = ToText(value);
    }
    private StyleValue GetBottom(StyleElement element) {
        return CreateValue(element.Bottom);
    }
    private void SetBottom(StyleElement element, StyleValue value) {
        element.Bottom = ToText(value);
    }
    private StyleValue GetCaptionSide(StyleElement element) {
        return CreateValue(element.CaptionSide);
    }
    private void SetCaptionSide(StyleElement element, StyleValue value) {
        element.CaptionSide = ToText(value);
    }
    private StyleValue GetClear(StyleElement element) {
        return CreateValue(element.Clear);
    }
    private void SetClear(StyleElement element, StyleValue value) {
        element.Clear = ToText(value);
    }
    private StyleValue GetClip(StyleElement element) {
        return CreateValue(element.Clip);
    }
    private void SetClip(StyleElement element, StyleValue value) {
        element.Clip = ToText(value);
    }
    private StyleValue GetColor(StyleElement element) {
        return CreateValue(element.Color);
    }
    private void SetColor(StyleElement element, StyleValue value) {
        element.Color = ToText(value);
    }
    private StyleValue GetContent(StyleElement element) {
        return CreateValue(element.Content);
    }
    private void SetContent(StyleElement element, StyleValue value) {
        element.Content = ToText(value);
    }
    private StyleValue GetCounterIncrement(StyleElement element) {
        return CreateValue(element.CounterIncrement);
    }
    private void SetCounterIncrement(StyleElement element, StyleValue value) {
        element.CounterIncrement = ToText(value);
    }
    private StyleValue GetCounterReset(StyleElement element) {
        return CreateValue(element.CounterReset);
    }
    private void SetCounterReset(StyleElement element, StyleValue value) {
        element.CounterReset = ToText(value);
    }
    private StyleValue GetCue(StyleElement element) {
        return CreateValue(element.Cue);
    }
    /// <summary>
    /// Writes only Cue. CueAfter and CueBefore keep their values unless their own setters below are
    /// used.
    /// </summary>
    private void SetCue(StyleElement element, StyleValue value) {
        element.Cue = ToText(value);
    }
    private StyleValue GetCueAfter(StyleElement element) {
        return CreateValue(element.CueAfter);
    }
    private void SetCueAfter(StyleElement element, StyleValue value) {
        element.CueAfter = ToText(value);
    }
    private StyleValue GetCueBefore(StyleElement element) {
        return CreateValue(element.CueBefore);
    }
    private void SetCueBefore(StyleElement element, StyleValue value) {
        element.CueBefore = ToText(value);
    }
    private StyleValue GetCursor(StyleElement element) {
        return CreateValue(element.Cursor);
    }
    private void SetCursor(StyleElement element, StyleValue value) {
        element.Cursor = ToText(value);
    }
    private StyleValue GetDirection(StyleElement element) {
        return CreateValue(element.Direction);
    }
    private void SetDirection(StyleElement element, StyleValue value) {
        element.Direction = ToText(value);
    }
    private StyleValue GetDisplay(StyleElement element) {
        return CreateValue(element.Display);
    }
    private void SetDisplay(StyleElement element, StyleValue value) {
        element.Display = ToText(value);
    }
    private StyleValue GetElevation(StyleElement element) {
        return CreateValue(element.Elevation);
    }
    private void SetElevation(StyleElement element, StyleValue value) {
        element.Elevation = ToText(value);
    }
    private StyleValue GetEmptyCells(StyleElement element) {
        return CreateValue(element.EmptyCells);
    }
    private void SetEmptyCells(StyleElement element, StyleValue value) {
        element.EmptyCells = ToText(value);
    }
    private StyleValue GetFloat(StyleElement element) {
        return CreateValue(element.Float);
    }
    private void SetFloat(StyleElement element, StyleValue value) {
        element.Float = ToText(value);
    }
    private StyleValue GetFont(StyleElement element) {
        return CreateValue(element.Font);
    }
    /// <summary>
    /// Writes only Font. FontFamily, FontSize and the other Font-prefixed properties are left to
    /// their own setters.
    /// </summary>
    private void SetFont(StyleElement element, StyleValue value) {
        element.Font = ToText(value);
    }
    private StyleValue GetFontFamily(StyleElement element) {
        return CreateValue(element.FontFamily);
    }
    private void SetFontFamily(StyleElement element, StyleValue value) {
        element.FontFamily = ToText(value);
    }
    private StyleValue GetFontSize(StyleElement element) {
        return CreateValue(element.FontSize);
    }
    private void SetFontSize(StyleElement element, StyleValue value) {
        // The payload can be a number as well as text. ToText turns an int 16 into "16" with no
        // unit added, and the setter stores that string as it is.
        element.FontSize = ToText(value);
    }
    private StyleValue GetFontSizeAdjust(StyleElement element) {
        return CreateValue(element.FontSizeAdjust);
    }
    private void SetFontSizeAdjust(StyleElement element, StyleValue value) {
        element.FontSizeAdjust = ToText(value);
    }
    private StyleValue GetFontStretch(StyleElement element) {
        return CreateValue(element.FontStretch);
    }
    private void SetFontStretch(StyleElement element, StyleValue value) {
        element.FontStretch = ToText(value);
    }
    private StyleValue GetFontStyle(StyleElement element) {
        return CreateValue(element.FontStyle);
    }
    private void SetFontStyle(StyleElement element, StyleValue value) {
        element.FontStyle = ToText(value);
    }
    private StyleValue GetFontVariant(StyleElement element) {
        return CreateValue(element.FontVariant);
    }
    private void SetFontVariant(StyleElement element, StyleValue value) {
        element.FontVariant = ToText(value);
    }
    private StyleValue GetFontWeight(StyleElement element) {
        return CreateValue(element.FontWeight);
    }
    private void SetFontWeight(StyleElement element, StyleValue value) {
        element.FontWeight = ToText(value);
    }
    private StyleValue GetHeight(StyleElement element) {
        return CreateValue(element.Height);
    }
    private void SetHeight(StyleElement element, StyleValue value) {
        element.Height = ToText(value);
    }
    private StyleValue GetLeft(StyleElement element) {
        return CreateValue(element.Left);
    }
    private void SetLeft(StyleElement element, StyleValue value) {
        element.Left = ToText(value);
    }
    private StyleValue GetLetterSpacing(StyleElement element) {
        return CreateValue(element.LetterSpacing);
    }
    private void SetLetterSpacing(StyleElement element, StyleValue value) {
        element.LetterSpacing = ToText(value);
    }
    private StyleValue GetLineHeight(StyleElement element) {
        return CreateValue(element.LineHeight);
    }
    private void SetLineHeight(StyleElement element, StyleValue value) {
        // A double payload of 1.2 is written as "1.2" under a culture that uses a period as the
        // decimal separator and as "1,2" under one that uses a comma. The setter stores whichever
        // string ToText returns without normalizing it.
        element.LineHeight = ToText(value);
    }
    private StyleValue GetListStyle(StyleElement element) {
        return CreateValue(element.ListStyle);
    }
    /// <summary>
    /// Writes only ListStyle. ListStyleImage, ListStylePosition and ListStyleType are separate
    /// properties with their own setters.
    /// </summary>
    private void SetListStyle(StyleElement element, StyleValue value) {
        element.ListStyle = ToText(value);
    }
    private StyleValue GetListStyleImage(StyleElement element) {
        return CreateValue(element.ListStyleImage);
    }
    private void SetListStyleImage(StyleElement element, StyleValue value) {
        element.ListStyleImage = ToText(value);
    }
    private StyleValue GetListStylePosition(StyleElement element) {
        return CreateValue(element.ListStylePosition);
    }
    private void SetListStylePosition(StyleElement element, StyleValue value) {
        element.ListStylePosition = ToText(value);
    }
    private StyleValue GetListStyleType(StyleElement element) {
        return CreateValue(element.ListStyleType);
    }
    private void SetListStyleType(StyleElement element, StyleValue value) {
        element.ListStyleType = ToText(value);
    }
    private StyleValue GetMargin(StyleElement element) {
        return CreateValue(element.Margin);
    }
    /// <summary>
    /// Assigns Margin alone. MarginTop, MarginRight, MarginBottom and MarginLeft are written only
    /// through their own entries.
    /// </summary>
    private void SetMargin(StyleElement element, StyleValue value) {
        element.Margin = ToText(value);
    }
    private StyleValue GetMarginTop(StyleElement element) {
        return CreateValue(element.MarginTop);
    }
    private void SetMarginTop(StyleElement element, StyleValue value) {
        element.MarginTop = ToText(value);
    }
    private StyleValue GetMarginRight(StyleElement element) {
        return CreateValue(element.MarginRight);
    }
    private void SetMarginRight(StyleElement element, StyleValue value) {
        element.MarginRight = ToText(value);
    }
    private StyleValue GetMarginBottom(StyleElement element) {
        return CreateValue(element.MarginBottom);
    }
    private void SetMarginBottom(StyleElement element, StyleValue value) {
        element.MarginBottom = ToText(value);
    }
    private StyleValue GetMarginLeft(StyleElement element) {
        return CreateValue(element.MarginLeft);
    }
    private void SetMarginLeft(StyleElement element, StyleValue value) {
        element.MarginLeft = ToText(value);
    }
    private StyleValue GetMarkerOffset(StyleElement element) {
        return CreateValue(element.MarkerOffset);
    }
    private void SetMarkerOffset(StyleElement element, StyleValue value) {
        element.MarkerOffset = ToText(value);
    }
    private StyleValue GetMarks(StyleElement element) {
        return CreateValue(element.Marks);
    }
    private void SetMarks(StyleElement element, StyleValue value) {
        element.Marks = ToText(value);
    }
    private StyleValue GetMaxHeight(StyleElement element) {
        return CreateValue(element.MaxHeight);
    }
    private void SetMaxHeight(StyleElement element, StyleValue value) {
        element.MaxHeight = ToText(value);
    }
    private StyleValue GetMaxWidth(StyleElement element) {
        return CreateValue(element.MaxWidth);
    }
    private void SetMaxWidth(StyleElement element, StyleValue value) {
        element.MaxWidth = ToText(value);
    }
    private StyleValue GetMinHeight(StyleElement element) {
        return CreateValue(element.MinHeight);
    }
    private void SetMinHeight(StyleElement element, StyleValue value) {
        element.MinHeight = ToText(value);
    }
    private StyleValue GetMinWidth(StyleElement element) {
        return CreateValue(element.MinWidth);
    }
    private void SetMinWidth(StyleElement element, StyleValue value) {
        element.MinWidth = ToText(value);
    }
    private StyleValue GetOrphans(StyleElement element) {
        return CreateValue(element.Orphans);
    }
    /// <summary>
    /// An int payload of 3 passes through ToText as "3", so Orphans receives text or null here and
    /// never a number.
    /// </summary>
    private void SetOrphans(StyleElement element, StyleValue value) {
        element.Orphans = ToText(value);
    }
    private StyleValue GetOutline(StyleElement element) {
        return CreateValue(element.Outline);
    }
    /// <summary>
    /// Writes only Outline. OutlineColor, OutlineStyle and OutlineWidth are left untouched by this
    /// call.
    /// </summary>
    private void SetOutline(StyleElement element, StyleValue value) {
        element.Outline = ToText(value);
    }
    private StyleValue GetOutlineColor(StyleElement element) {
        return CreateValue(element.OutlineColor);
    }
    private void SetOutlineColor(StyleElement element, StyleValue value) {
        element.OutlineColor = ToText(value);
    }
    private StyleValue GetOutlineStyle(StyleElement element) {
        return CreateValue(element.OutlineStyle);
    }
    private void SetOutlineStyle(StyleElement element, StyleValue value) {
        element.OutlineStyle = ToText(value);
    }
    private StyleValue GetOutlineWidth(StyleElement element) {
        return CreateValue(element.OutlineWidth);
    }
    private void SetOutlineWidth(StyleElement element, StyleValue value) {
        element.OutlineWidth = ToText(value);
    }
    private StyleValue GetOverflow(StyleElement element) {
        return CreateValue(element.Overflow);
    }
    private void SetOverflow(StyleElement element, StyleValue value) {
        element.Overflow = ToText(value);
    }
    private StyleValue GetPadding(StyleElement element) {
        return CreateValue(element.Padding);
    }
    /// <summary>
    /// Assigns Padding alone. The four Padding side setters below are not called from here.
    /// </summary>
    private void SetPadding(StyleElement element, StyleValue value) {
        element.Padding = ToText(value);
    }
    private StyleValue GetPaddingTop(StyleElement element) {
        return CreateValue(element.PaddingTop);
    }
    private void SetPaddingTop(StyleElement element, StyleValue value) {
        element.PaddingTop = ToText(value);
    }
    private StyleValue GetPaddingRight(StyleElement element) {
        return CreateValue(element.PaddingRight);
    }
    private void SetPaddingRight(StyleElement element, StyleValue value) {
        element.PaddingRight = ToText(value);
    }
    private StyleValue GetPaddingBottom(StyleElement element) {
        return CreateValue(element.PaddingBottom);
    }
    private void SetPaddingBottom(StyleElement element, StyleValue value) {
        element.PaddingBottom = ToText(value);
    }
    private StyleValue GetPaddingLeft(StyleElement element) {
        return CreateValue(element.PaddingLeft);
    }
    private void SetPaddingLeft(StyleElement element, StyleValue value) {
        element.PaddingLeft = ToText(value);
    }
    private StyleValue GetPage(StyleElement element) {
        return CreateValue(element.Page);
    }
    private void SetPage(StyleElement element, StyleValue value) {
        element.Page = ToText(value);
    }
    private StyleValue GetPageBreakAfter(StyleElement element) {
        return CreateValue(element.PageBreakAfter);
    }
    private void SetPageBreakAfter(StyleElement element, StyleValue value) {
        element.PageBreakAfter = ToText(value);
    }
    private StyleValue GetPageBreakBefore(StyleElement element) {
        return CreateValue(element.PageBreakBefore);
    }
    private void SetPageBreakBefore(StyleElement element, StyleValue value) {
        element.PageBreakBefore = ToText(value);
    }
    private StyleValue GetPageBreakInside(StyleElement element) {
        return CreateValue(element.PageBreakInside);
    }
    private void SetPageBreakInside(StyleElement element, StyleValue value) {
        element.PageBreakInside = ToText(value);
    }
    private StyleValue GetPause(StyleElement element) {
        return CreateValue(element.Pause);
    }
    /// <summary>
    /// Writes only Pause. PauseAfter and PauseBefore keep their values.
    /// </summary>
    private void SetPause(StyleElement element, StyleValue value) {
        element.Pause = ToText(value);
    }
    private StyleValue GetPauseAfter(StyleElement element) {
        return CreateValue(element.PauseAfter);
    }
    private void SetPauseAfter(StyleElement element, StyleValue value) {
        element.PauseAfter = ToText(value);
    }
    private StyleValue GetPauseBefore(StyleElement element) {
        return CreateValue(element.PauseBefore);
    }
    private void SetPauseBefore(StyleElement element, StyleValue value) {
        element.PauseBefore = ToText(value);
    }
    private StyleValue GetPitch(StyleElement element) {
        return CreateValue(element.Pitch);
    }
    private void SetPitch(StyleElement element, StyleValue value) {
        element.Pitch = ToText(value);
    }
    private StyleValue GetPitchRange(StyleElement element) {
        return CreateValue(element.PitchRange);
    }
    private void SetPitchRange(StyleElement element, StyleValue value) {
        element.PitchRange = ToText(value);
    }
    private StyleValue GetPlayDuring(StyleElement element) {
        return CreateValue(element.PlayDuring);
    }
    private void SetPlayDuring(StyleElement element, StyleValue value) {
        element.PlayDuring = ToText(value);
    }
    private StyleValue GetPosition(StyleElement element) {
        return CreateValue(element.Position);
    }
    private void SetPosition(StyleElement element, StyleValue value) {
        element.Position = ToText(value);
    }
    private StyleValue GetQuotes(StyleElement element) {
        return CreateValue(element.Quotes);
    }
    private void SetQuotes(StyleElement element, StyleValue value) {
        element.Quotes = ToText(value);
    }
    private StyleValue GetRichness(StyleElement element) {
        return CreateValue(element.Richness);
    }
    private void SetRichness(StyleElement element, StyleValue value) {
        element.Richness = ToText(value);
    }
    private StyleValue GetRight(StyleElement element) {
        return CreateValue(element.Right);
    }
    private void SetRight(StyleElement element, StyleValue value) {
        element.Right = ToText(value);
    }
    private StyleValue GetSize(StyleElement element) {
        return CreateValue(element.Size);
    }
    private void SetSize(StyleElement element, StyleValue value) {
        element.Size = ToText(value);
    }
    private StyleValue GetSpeak(StyleElement element) {
        return CreateValue(element.Speak);
    }
    private void SetSpeak(StyleElement element, StyleValue value) {
        element.Speak = ToText(value);
    }
    private StyleValue GetSpeakHeader(StyleElement element) {
        return CreateValue(element.SpeakHeader);
    }
    private void SetSpeakHeader(StyleElement element, StyleValue value) {
        element.SpeakHeader = ToText(value);
    }
    private StyleValue GetSpeakNumeral(StyleElement element) {
        return CreateValue(element.SpeakNumeral);
    }
    private void SetSpeakNumeral(StyleElement element, StyleValue value) {
        element.SpeakNumeral = ToText(value);
    }
    private StyleValue GetSpeakPunctuation(StyleElement element) {
        return CreateValue(element.SpeakPunctuation);
    }
    private void SetSpeakPunctuation(StyleElement element, StyleValue value) {
        element.SpeakPunctuation = ToText(value);
    }
    private StyleValue GetSpeechRate(StyleElement element) {
        return CreateValue(element.SpeechRate);
    }
    private void SetSpeechRate(StyleElement element, StyleValue value) {
        element.SpeechRate = ToText(value);
    }
    private StyleValue GetStress(StyleElement element) {
        return CreateValue(element.Stress);
    }
    private void SetStress(StyleElement element, StyleValue value) {
        element.Stress = ToText(value);
    }
    private StyleValue GetTableLayout(StyleElement element) {
        return CreateValue(element.TableLayout);
    }
    private void SetTableLayout(StyleElement element, StyleValue value) {
        element.TableLayout = ToText(value);
    }
    private StyleValue GetTextAlign(StyleElement element) {
        return CreateValue(element.TextAlign);
    }
    private void SetTextAlign(StyleElement element, StyleValue value) {
        element.TextAlign = ToText(value);
    }
    private StyleValue GetTextDecoration(StyleElement element) {
        return CreateValue(element.TextDecoration);
    }
    private void SetTextDecoration(StyleElement element, StyleValue value) {
        element.TextDecoration = ToText(value);
    }
    private StyleValue GetTextIndent(StyleElement element) {
        return CreateValue(element.TextIndent);
    }
    private void SetTextIndent(StyleElement element, StyleValue value) {
        element.TextIndent = ToText(value);
    }
    private StyleValue GetTextShadow(StyleElement element) {
        return CreateValue(element.TextShadow);
    }
    private void SetTextShadow(StyleElement element, StyleValue value) {
        element.TextShadow = ToText(value);
    }
    private StyleValue GetTextTransform(StyleElement element) {
        return CreateValue(element.TextTransform);
    }
    private void SetTextTransform(StyleElement element, StyleValue value) {
        element.TextTransform = ToText(value);
    }
    private StyleValue GetTop(StyleElement element) {
        return CreateValue(element.Top);
    }
    private void SetTop(StyleElement element, StyleValue value) {
        element.Top = ToText(value);
    }
    private StyleValue GetUnicodeBidi(StyleElement element) {
        return CreateValue(element.UnicodeBidi);
    }
    private void SetUnicodeBidi(StyleElement element, StyleValue value) {
        element.UnicodeBidi = ToText(value);
    }
    private StyleValue GetVerticalAlign(StyleElement element) {
        return CreateValue(element.VerticalAlign);
    }
    private void SetVerticalAlign(StyleElement element, StyleValue value) {
        element.VerticalAlign = ToText(value);
    }
    private StyleValue GetVisibility(StyleElement element) {
        return CreateValue(element.Visibility);
    }
    private void SetVisibility(StyleElement element, StyleValue value) {
        element.Visibility = ToText(value);
    }
    private StyleValue GetVoiceFamily(StyleElement element) {
        return CreateValue(element.VoiceFamily);
    }
    private void SetVoiceFamily(StyleElement element, StyleValue value) {
        element.VoiceFamily = ToText(value);
    }
    private StyleValue GetVolume(StyleElement element) {
        return CreateValue(element.Volume);
    }
    private void SetVolume(StyleElement element, StyleValue value) {
        element.Volume = ToText(value);
    }
    private StyleValue GetWhiteSpace(StyleElement element) {
        return CreateValue(element.WhiteSpace);
    }
    private void SetWhiteSpace(StyleElement element, StyleValue value) {
        element.WhiteSpace = ToText(value);
    }
    private StyleValue GetWidows(StyleElement element) {
        return CreateValue(element.Widows);
    }
    private void SetWidows(StyleElement element, StyleValue value) {
        // Widows is written independently of Orphans, so setting one has no effect on the other
        // through this binder.
        element.Widows = ToText(value);
    }
    private StyleValue GetWidth(StyleElement element) {
        return CreateValue(element.Width);
    }
    private void SetWidth(StyleElement element, StyleValue value) {
        element.Width = ToText(value);
    }
    private StyleValue GetWordSpacing(StyleElement element) {
        return CreateValue(element.WordSpacing);
    }
    private void SetWordSpacing(StyleElement element, StyleValue value) {
        element.WordSpacing = ToText(value);
    }
    private StyleValue GetZIndex(StyleElement element) {
        // No parsing happens on the way out: whatever ZIndex holds is passed to CreateValue as it
        // is, including null when a null payload was stored.
        return CreateValue(element.ZIndex);
    }
    private void SetZIndex(StyleElement element, StyleValue value) {
        // A negative int payload such as -1 becomes "-1". With a double payload, the current
        // culture decides the decimal separator, as described for ToText.
        element.ZIndex = ToText(value);
    }
}
