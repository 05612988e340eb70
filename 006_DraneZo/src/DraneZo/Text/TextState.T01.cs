/*
 * Holds the visual settings of a piece of text (font, size, spacing, colours, decorations,
 * rendering mode, alignment) and, once attached to a rendered text through AttachContext, mirrors
 * changes into it. Most setters store the value locally, mark the property as explicitly set, and,
 * when the binding state is Fully, call segment.hkxm() and then a renderedText or segment.hkxs()
 * method to push the change. Getters in that state usually read back from stateSource or
 * renderedText instead of the local field. The set flags let ApplyInitialState, ApplyChangesFrom
 * and CloneState copy only properties that were set explicitly. Changes that affect width clear
 * the per-string measure cache and may raise the fontChanged or layoutChanged handlers.
 */
using System;
using System.Collections.Generic;

#pragma warning disable CS1591
namespace DraneZo.Text
{
    public partial class TextState
    {
        /// <summary>
        /// Assigns through the public properties, so each one also marks its set flag and runs the
        /// setter's side effects. FontStyle is assigned before Font, so at that point IsFontSet is
        /// still false and the style setter stores the style without looking up a matching font.
        /// The Font assignment that follows then stores the given font unchanged. fontPending stays
        /// false here, so GetFont returns the passed font even when it is null.
        /// </summary>
        internal TextState(Color backgroundColor, Color foregroundColor, FontStyles fontStyle, Font font,
            float fontSize)
        {
            BackgroundColor = backgroundColor;
            ForegroundColor = foregroundColor;
            FontStyle = fontStyle;
            this.Font = font;
            FontSize = fontSize;
        }

        /// <summary>
        /// Creates a new TextState instance.
        /// </summary>
        public TextState() { SetBindingState(BindingState.Empty); fontPending = true; }

        internal TextState(TextStateSource source) { }

        /// <summary>
        /// Links the segment and this state in both directions before attaching, because
        /// AttachContext runs setters for already-set properties, and those setters call segment
        /// methods when bound. When the segment reports BindingState.Fully, the state attaches to
        /// segment.hkxs(). It then overwrites character spacing, horizontal scaling, text matrix,
        /// word spacing and rendering mode with the values stateSource holds, marking each one as
        /// set. Otherwise the state stays unbound.
        /// </summary>
        internal TextState(TextSegment textSegment)
        {
            segment = textSegment;
            textSegment.TextState = this;
            if (textSegment.hkxc() == BindingState.Fully)
            {
                AttachContext(textSegment.hkxs());
                // stateSource is only assigned inside AttachContext, so these reads must come
                // after that call.
                SetCharacterSpacing(stateSource.bgtc());
                IsCharacterSpacingSet = true;
                horizontalScaling = stateSource.bgua();
                IsHorizontalScalingSet = true;
                SetTextMatrix(new Matrix(stateSource.bguc().gvuh()));
                IsTextMatrixSet = true;
                SetWordSpacing(stateSource.bguk());
                IsWordSpacingSet = true;
                // A source mode value of 3 counts as invisible, and only then is the invisibility
                // flag marked; the rendering-mode flag below is marked either way.
                SetInvisible(stateSource.bgte() == 3);
                if (GetInvisible())
                    IsInvisibilitySet = true;
                SetRenderingMode((TextRenderingMode)stateSource.bgte());
                IsRenderingModeSet = true;
            }
            else
                SetBindingState(BindingState.Empty);
        }

        /// <summary>TextState class constructor (use and change the default style font)</summary>
        /// <param name="fontFamily">The name of the font family to use.</param>
        /// <param name="bold">If the font should be bold.</param>
        /// <param name="italic">If the font should be italic.</param>
        public TextState(string fontFamily, bool bold, bool italic) : this()
        {
            // With both flags the result is Bold | Italic. With italic alone, Italic is OR-ed onto
            // Regular.
            FontStyles fontStyle = FontStyles.Regular;
            if (bold)
                fontStyle = FontStyles.Bold;
            if (italic)
                fontStyle |= FontStyles.Italic;
            // Assigned through the Font property, so IsFontSet becomes true and the measure cache
            // is cleared. The chained constructor left the state unbound, so nothing is pushed to
            // rendered text.
            this.Font = FontRepository.FindFont(fontFamily, fontStyle);
        }

        internal bool GetUnderlineFlag()
        {
            return underline;
        }

        internal void SetUnderlineFlag(bool value)
        {
            underline = value;
        }

        internal bool GetStrikeOutFlag()
        {
            return strikeOut;
        }

        internal void SetStrikeOutFlag(bool value)
        {
            strikeOut = value;
        }

        internal bool GetBoldStyleFlag()
        {
            return bold;
        }

        internal void SetBoldStyleFlag(bool value)
        {
            bold = value;
        }

        internal bool GetItalicStyleFlag()
        {
            return italic;
        }

        internal void SetItalicStyleFlag(bool value)
        {
            italic = value;
        }

        internal Color GetBackgroundColor()
        {
            return backgroundColor;
        }

        internal void SetBackgroundColor(Color value)
        {
            backgroundColor = value;
        }

        internal float GetCharacterSpacing()
        {
            return characterSpacing;
        }

        internal void SetCharacterSpacing(float value)
        {
            characterSpacing = value;
        }

        internal float GetLineSpacing()
        {
            return lineSpacing;
        }

        internal void SetLineSpacing(float value)
        {
            lineSpacing = value;
        }

        /// <summary>
        /// Resolves the default font lazily. On the first call after the public constructor set
        /// fontPending, a null font is replaced by DefaultFontProvider.gcwq(). fontPending is
        /// cleared either way, so a font later set to null is returned as null instead of being
        /// replaced.
        /// </summary>
        internal Font GetFont()
        {
            if (fontPending)
            {
                if (font == null)
                    font = DefaultFontProvider.gcwq();
                fontPending = false;
            }
            return font;
        }

        internal void SetFont(Font value)
        {
            font = value;
        }

        internal Matrix GetTextMatrix()
        {
            return textMatrix;
        }

        internal void SetTextMatrix(Matrix value)
        {
            textMatrix = value;
        }

        internal float GetWordSpacing()
        {
            return wordSpacing;
        }

        internal void SetWordSpacing(float value)
        {
            wordSpacing = value;
        }

        internal bool GetInvisible()
        {
            return invisible;
        }

        internal void SetInvisible(bool value)
        {
            invisible = value;
        }

        internal TextRenderingMode GetRenderingMode()
        {
            return renderingMode;
        }

        internal void SetRenderingMode(TextRenderingMode value)
        {
            renderingMode = value;
        }

        internal FontStyles GetFontStyle()
        {
            return fontStyle;
        }

        internal void SetFontStyle(FontStyles value)
        {
            fontStyle = value;
        }

        internal float GetFontSize()
        {
            return fontSize;
        }

        internal void SetFontSize(float value)
        {
            fontSize = value;
        }

        internal bool GetHasKerning()
        {
            return hasKerning;
        }

        internal void SetHasKerning(bool value)
        {
            hasKerning = value;
        }

        internal Dictionary<int, double> GetKerningPairs()
        { return kerningPairs; }

        internal void SetKerningPairs(Dictionary<int, double> value)
        { kerningPairs = value; }


        /// <summary>Gets the tab leader character and space as text.</summary>
        public string TabTag => StringTable2.GetString2(-1500382710);

        /// <summary>
        /// Created on demand because ClearMeasureCache drops the dictionary to null; code in this
        /// class reads the cache through here rather than through the field.
        /// </summary>
        private Dictionary<string, double> GetMeasureCache()
        {
            if (measureCache == null)
            {
                measureCache = new Dictionary<string, double>();
            }
            return measureCache;
        }

        private void SetMeasureCache(Dictionary<string, double> value)
        { measureCache = value; }


        ///<summary>Returns the resultant background colour.</summary>
        internal Color GetBackgroundColorIfSet()
        {
            //If the colour is set directly, return it.
            if (IsBackgroundColorSet)
            {
                return GetBackgroundColor();
            }
            return null;
        }

        /// <summary>Gets flag indicating that BackgroundColor is defined directly on this state.</summary>
        protected bool IsBackgroundColorSet {
            // Bit 1 of propertySetFlags. Each Is...Set property owns one bit: 2 underline, 4
            // character spacing, 8 line spacing, 0x10 font, 0x20 foreground, 0x40 horizontal
            // scaling, 0x80 text matrix, 0x100 word spacing, 0x200 font style, 0x400 font size,
            // 0x800 horizontal alignment, 0x1000 vertical alignment, 0x2000 strike-out, 0x4000
            // sub/superscript, 0x8000 stroking colour and 0x10000 rendering mode. Invisibility
            // uses its own bool field instead.
            get { return (propertySetFlags & 1) != 0; } 
            
            set {
                // Setting ORs the bit in and clearing ANDs with its complement, so the other bits
                // are untouched; for example, flags 0x21 cleared with false become 0x20.
                if (value)
                    propertySetFlags |= 1;
                else
                    propertySetFlags &= ~1;
            } 
        }

        /// <summary>
        /// null means underline was not set on this state, which is different from an explicit
        /// false.
        /// </summary>
        internal bool? GetUnderlineIfSet()
        {
            if (IsUnderlineSet)
            {
                return GetUnderlineFlag();
            }

            return null;
        }

        /// <summary>Gets flag indicating that Underline is defined directly on this state.</summary>
        protected bool IsUnderlineSet {
            get { return (propertySetFlags & 2) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 2;
                else
                    propertySetFlags &= ~2;
            } 
        }

        internal bool? GetStrikeOutIfSet()
        {
            if (IsStrikeOutSet)
            {
                return GetStrikeOutFlag();
            }
            return null;
        }

        /// <summary>Gets flag indicating that StrikeOut is defined directly on this state.</summary>
        protected bool IsStrikeOutSet {
            get { return (propertySetFlags & 0x2000) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x2000;
                else
                    propertySetFlags &= ~0x2000;
            } 
        }

        internal float? GetCharacterSpacingIfSet()
        {
            if (IsCharacterSpacingSet)
            {
                return GetCharacterSpacing();
            }
            return null;
        }

        /// <summary>Gets flag indicating that CharacterSpacing is defined directly on this state.</summary>
        protected bool IsCharacterSpacingSet {
            get { return (propertySetFlags & 0x0004) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0004;
                else
                    propertySetFlags &= ~0x0004;
            } 
        }

        internal float? GetLineSpacingIfSet()
        {
            if (IsLineSpacingSet)
            {
                return GetLineSpacing();
            }
            return null;
        }

        /// <summary>Gets flag indicating that LineSpacing is defined directly on this state.</summary>
        protected bool IsLineSpacingSet {
            get { return (propertySetFlags & 8) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 8;
                else
                    propertySetFlags &= ~8;
            } 
        }

        /// <summary>
        /// Goes through GetFont, so a pending default font is resolved here.
        /// </summary>
        internal Font GetFontIfSet()
        {
            if (IsFontSet)
            {
                return GetFont();
            }
            return null;
        }

        /// <summary>Gets flag indicating that font is defined directly on this state.</summary>
        protected bool IsFontSet {
            get { return (propertySetFlags & 0x0010) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0010;
                else
                    propertySetFlags &= ~0x0010;
            } 
        }
        /// <summary>
        /// Reads the field directly rather than the ForegroundColor getter, so a bound state does
        /// not re-read the colour from stateSource here.
        /// </summary>
        internal Color GetForegroundColorIfSet()
        {
            if (IsForegroundColorSet)
            {
                return foregroundColor;
            }
            return null;
        }

        /// <summary>Gets flag indicating that ForegroundColor is defined directly on this state.</summary>
        protected bool IsForegroundColorSet {
            get { return (propertySetFlags & 0x0020) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0020;
                else
                    propertySetFlags &= ~0x0020;
            } 
        }

        /// <summary>
        /// Like the foreground case, this reads the stored field and not the bound value from
        /// stateSource.
        /// </summary>
        internal Color GetStrokingColorIfSet()
        {
            if (IsStrokingColorSet)
            {
                return strokingColor;
            }
            return null;
        }

        /// <summary>Gets flag indicating that StrokingColor is defined directly on this state.</summary>
        protected bool IsStrokingColorSet {
            get { return (propertySetFlags & 0x8000) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x8000;
                else
                    propertySetFlags &= ~0x8000;
            } 
        }

        internal float? GetHorizontalScalingIfSet()
        {
            if (IsHorizontalScalingSet)
            {
                return horizontalScaling;
            }
            return null;
        }

        /// <summary>Gets flag indicating that HorizontalScaling is defined directly on this state.</summary>
        protected bool IsHorizontalScalingSet {
            get { return (propertySetFlags & 0x0040) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0040;
                else
                    propertySetFlags &= ~0x0040;
            } 
        }
        internal Matrix GetTextMatrixIfSet()
        {
            if (IsTextMatrixSet)
            {
                return GetTextMatrix();
            }
            return null;
        }

        /// <summary>Gets flag indicating that TextMatrix is defined directly on this state.</summary>
        protected bool IsTextMatrixSet {
            get { return (propertySetFlags & 0x0080) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0080;
                else
                    propertySetFlags &= ~0x0080;
            } 
        }

        internal float? GetWordSpacingIfSet()
        {
            if (IsWordSpacingSet)
            {
                return GetWordSpacing();
            }

            return null;
        }

        /// <summary>Gets flag indicating that WordSpacing is defined directly on this state.</summary>
        protected bool IsWordSpacingSet {
            get { return (propertySetFlags & 0x0100) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0100;
                else
                    propertySetFlags &= ~0x0100;
            } 
        }

        internal FontStyles? GetFontStyleIfSet()
        {
            if (IsFontStyleSet)
            {
                return GetFontStyle();
            }
            return null;
        }

        /// <summary>Gets flag indicating that FontStyle is defined directly on this state.</summary>
        protected bool IsFontStyleSet {
            get { return (propertySetFlags & 0x0200) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0200;
                else
                    propertySetFlags &= ~0x0200;
            } 
        }

        internal float? GetFontSizeIfSet()
        {
            if (IsFontSizeSet)
            {
                return GetFontSize();
            }
            return null;
        }

        /// <summary>Gets flag indicating that FontSize is defined directly on this state.</summary>
        protected bool IsFontSizeSet {
            get { return (propertySetFlags & 0x0400) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0400;
                else
                    propertySetFlags &= ~0x0400;
            } 
        }
        
        internal HorizontalAlignment? GetHorizontalAlignmentIfSet()
        {
            if (IsHorizontalAlignmentSet)
            {
                return horizontalAlignment;
            }
            return null;
        }

        /// <summary>Gets flag indicating that HorizontalAlignment is defined directly on this state.</summary>
        protected bool IsHorizontalAlignmentSet {
            get { return (propertySetFlags & 0x0800) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0800;
                else
                    propertySetFlags &= ~0x0800;
            } 
        }

        internal VerticalAlignment? GetVerticalAlignmentIfSet()
        {
            if (IsVerticalAlignmentSet)
            {
                return verticalAlignment;
            }
            return null;
        }

        /// <summary>Gets flag indicating that VerticalAlignment is defined directly on this state.</summary>
        protected bool IsVerticalAlignmentSet {
            get { return (propertySetFlags & 0x1000) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x1000;
                else
                    propertySetFlags &= ~0x1000;
            } 
        }
        /// <summary>Gets flag indicating that Subscript and Superscript is defined directly on this state.</summary>
        protected bool IsSubSuperscriptSet {
            get { return (propertySetFlags & 0x4000) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x4000;
                else
                    propertySetFlags &= ~0x4000;
            } 
        }

        internal TextRenderingMode? GetRenderingModeIfSet()
        {
            if (IsRenderingModeSet)
            {
                return GetRenderingMode();
            }
            return null;
        }

        /// <summary>Gets flag indicating that RenderingMode is defined directly on this state.</summary>
        protected bool IsRenderingModeSet {
            get { return (propertySetFlags & 0x0001_0000) != 0; } 
            
            set {
                if (value)
                    propertySetFlags |= 0x0001_0000;
                else
                    propertySetFlags &= ~0x0001_0000;
            } 
        }

        /// <summary>
        /// Tests the separate invisibilitySet field rather than a propertySetFlags bit, so
        /// SetPropertySetFlags does not change this answer.
        /// </summary>
        internal bool? GetInvisibilityIfSet()
        {
            if (IsInvisibilitySet)
            {
                return GetInvisible();
            }
            return null;
        }

        /// <summary>Gets flag indicating that Invisibility is defined directly on this state.</summary>
        protected bool IsInvisibilitySet { get { return invisibilitySet; } set { invisibilitySet = value; } }

        internal BindingState GetBindingState()
        {
            return bindingState;
        }

        internal void SetBindingState(BindingState value)
        {
            bindingState = value;
        }

        /// <summary>
        /// Binding is marked Fully first so that the setters ApplyInitialState calls for
        /// already-set properties push their values into the new rendered text. For those pushes,
        /// segment must already be assigned. Sub/superscript is taken from value only when this
        /// state has not set it, so an explicit choice survives attaching.
        /// </summary>
        internal void AttachContext(RenderedText value)
        {
            SetBindingState(BindingState.Fully);
            renderedText = value;
            stateSource = value.ecbx();
            updateScope = value.ebzr;
            if (!IsSubSuperscriptSet)
            {
                superscript = value.ecaw;
                subscript = value.ecax;
            }
            // fontSizeInfo is what the bound FontSize getter reads and the setter updates, so it
            // must be in place before ApplyInitialState runs.
            fontSizeInfo = value.ecfy();
            // Passes this instance as the state, so values already set here are re-applied to the
            // rendered text and unset ones are filled from value.ecbx().
            ApplyInitialState(this, value.ecbx());
        }

        /// <summary>
        /// Drops the references so later getters and setters work only on local fields. The stored
        /// values and their set flags are kept.
        /// </summary>
        internal void DetachContext()
        {
            SetBindingState(BindingState.Empty);
            renderedText = null;
            stateSource = null;
            updateScope = null;
            fontSizeInfo = null;
        }

        /// <summary>
        /// Hands the updated fontSizeInfo back to renderedText; the FontSize setter calls this
        /// after fontSizeInfo.agif.
        /// </summary>
        private void UpdateFontSizeInfo()
        {
            renderedText.ecfx(fontSizeInfo);
        }

        /// <summary>
        /// Runs between updateScope.gtpk() and updateScope.gtpl(); the finally block makes gtpl run
        /// even when a step throws. For each property, when state has it set, the public setter
        /// re-applies it and pushes it when bound. When it is not set, the raw Set... method stores
        /// the source value and the flag is marked, without a push. Line spacing, font style,
        /// background, underline and strike-out have no source value and are copied only when set.
        /// </summary>
        private void ApplyInitialState(TextState state, TextStateSource source)
        {
            updateScope.gtpk();
            try
            {
                if (state.IsFontSet)
                {
                    // A font flagged as set but null is replaced by TextStamp.hlfi() before it is
                    // applied.
                    if (state.GetFont() == null)
                        state.SetFont(TextStamp.hlfi());
                    this.Font = state.GetFont();
                }
                else
                {
                    // Builds a font from the source's font dictionary bgto() together with the
                    // node obtained from renderedText.ebzs when there is a dictionary; otherwise
                    // TextStamp.hlfi() is used.
                    SetFont(source.bgto() != null ? new Font((IDocumentNode)renderedText.ebzs.__ne48a4028515ea3e35964c379(), source.bgto()) : TextStamp.hlfi());
                    IsFontSet = true;
                }

                if (state.IsFontSizeSet)
                    FontSize = state.GetFontSize();
                else
                {
                    // A source size whose magnitude is at most 1e-06 counts as absent and
                    // TextStamp.hlfd is used instead: 0 gives hlfd, while 12 or -12 is kept
                    // unchanged.
                    SetFontSize(Math.Abs(source.bgtq()) > 1e-06 ? source.bgtq() : TextStamp.hlfd);
                    IsFontSizeSet = true;
                }

                if (state.IsCharacterSpacingSet)
                    CharacterSpacing = state.GetCharacterSpacing();
                else
                {
                    SetCharacterSpacing(source.bgtc());
                    IsCharacterSpacingSet = true;
                }

                if (state.IsForegroundColorSet)
                    ForegroundColor = state.foregroundColor;
                else
                {
                    // Converted through ToColor, so a source colour that is not RGB, CMYK or gray
                    // becomes black.
                    foregroundColor = ToColor(source.bgtu());
                    IsForegroundColorSet = true;
                }

                if (state.IsStrokingColorSet)
                    StrokingColor = state.strokingColor;
                else
                {
                    strokingColor = ToColor(source.bgtw());
                    IsStrokingColorSet = true;
                }

                // Line spacing has no source default, so an unset value stays unset.
                if (state.IsLineSpacingSet)
                    LineSpacing = state.GetLineSpacing();

                if (state.IsHorizontalScalingSet)
                    HorizontalScaling = state.horizontalScaling;
                else
                {
                    horizontalScaling = source.bgua();
                    IsHorizontalScalingSet = true;
                }

                if (state.IsTextMatrixSet)
                    SetTextMatrixValue(state.GetTextMatrix());
                else
                {
                    SetTextMatrix(new Matrix(source.bguc().gvuh()));
                    IsTextMatrixSet = true;
                }

                if (state.IsWordSpacingSet)
                    WordSpacing = state.GetWordSpacing();
                else
                {
                    SetWordSpacing(source.bguk());
                    IsWordSpacingSet = true;
                }

                if (state.IsFontStyleSet)
                    FontStyle = state.GetFontStyle();
                if (state.IsBackgroundColorSet)
                    BackgroundColor = state.GetBackgroundColor();
                if (state.IsUnderlineSet)
                    Underline = state.GetUnderlineFlag();
                if (state.IsStrikeOutSet)
                    StrikeOut = state.GetStrikeOutFlag();

                if (state.IsInvisibilitySet)
                    Invisible = state.GetInvisible();
                else
                {
                    // When the source mode value is 3, both the invisibility and rendering-mode
                    // flags are marked. When state is this instance, as in AttachContext, that
                    // newly marked flag makes the next step take the setter path with the mode
                    // just stored.
                    SetInvisible(source.bgte() == 3);
                    if (GetInvisible())
                    {
                        IsInvisibilitySet = true;
                        IsRenderingModeSet = true;
                        SetRenderingMode((TextRenderingMode)source.bgte());
                    }
                }

                if (state.IsRenderingModeSet)
                    RenderingMode = state.GetRenderingMode();
                else
                {
                    // The source mode is stored in this branch but flagged only when it differs
                    // from FillText. A source in Invisible mode also marks invisibility.
                    SetRenderingMode((TextRenderingMode)source.bgte());
                    if (GetRenderingMode() != TextRenderingMode.FillText)
                    {
                        IsRenderingModeSet = true;
                        if (GetRenderingMode() == TextRenderingMode.Invisible)
                            IsInvisibilitySet = true;
                    }
                }

                // fontSizeScaled is copied before the setters so that they see whether the size
                // already applied is reduced, and the size ends up reduced only once.
                if (state.IsSubSuperscriptSet)
                {
                    fontSizeScaled = state.fontSizeScaled;
                    Superscript = state.Superscript;
                    Subscript = state.Subscript;
                }

                // The kerning table is copied into a new dictionary, so later edits to state's
                // table do not reach this one.
                if (state.IsKerningEnabled() && state.GetKerningTable() != null)
                {
                    SetKerningEnabled(true);
                    SetKerningTable(new Dictionary<int, double>(state.GetKerningTable()));
                }
            }
            finally
            {
                updateScope.gtpl();
            }
        }

        /// <summary>
        /// Merges textState into this state. A bound state takes everything through ApplyAllFrom
        /// and returns. An unbound state copies only properties that textState has explicitly set.
        /// When textState is a TextFragmentState whose fragment has segments, a property left unset
        /// on textState falls back to the state of the fragment's segment at index 1. Kerning is
        /// merged last on both unbound paths.
        /// </summary>
        public virtual void ApplyChangesFrom(TextState textState)
        {
            if (GetBindingState() == BindingState.Fully)
            {
                ApplyAllFrom(textState);
                return;
            }

            TextFragmentState fragmentState = textState as TextFragmentState;

            if (fragmentState != null && fragmentState.GetFragment().Segments.Count > 0)
            {
                // segmentState supplies fallbacks. Each pair below prefers textState's own value
                // and uses segmentState only where textState left the property unset.
                TextState segmentState = fragmentState.GetFragment().Segments[1].TextState;

                if (textState.IsFontSet)
                    this.Font = textState.GetFont();
                else if (segmentState.IsFontSet)
                    this.Font = segmentState.GetFont();

                if (textState.IsFontSizeSet)
                    FontSize = textState.GetFontSize();
                else if (segmentState.IsFontSizeSet)
                    FontSize = segmentState.FontSize;

                if (textState.IsCharacterSpacingSet)
                    CharacterSpacing = textState.GetCharacterSpacing();
                else if (segmentState.IsCharacterSpacingSet)
                    CharacterSpacing = segmentState.CharacterSpacing;

                if (textState.IsForegroundColorSet)
                    ForegroundColor = textState.foregroundColor;
                else if (segmentState.IsForegroundColorSet)
                    ForegroundColor = segmentState.ForegroundColor;

                if (textState.IsStrokingColorSet)
                    StrokingColor = textState.strokingColor;
                else if (segmentState.IsStrokingColorSet)
                    StrokingColor = segmentState.StrokingColor;

                if (textState.IsLineSpacingSet)
                    LineSpacing = textState.GetLineSpacing();
                else if (segmentState.IsLineSpacingSet)
                    LineSpacing = segmentState.LineSpacing;

                if (textState.IsHorizontalScalingSet)
                    HorizontalScaling = textState.horizontalScaling;
                else if (segmentState.IsHorizontalScalingSet)
                    HorizontalScaling = segmentState.HorizontalScaling;

                // Goes through SetTextMatrixValue, which also marks the matrix flag and pushes the
                // matrix when bound.
                if (textState.IsTextMatrixSet)
                    SetTextMatrixValue(textState.GetTextMatrix());
                else if (segmentState.IsTextMatrixSet)
                    SetTextMatrixValue(segmentState.GetTextMatrixValue());

                if (textState.IsWordSpacingSet)
                    WordSpacing = textState.GetWordSpacing();
                else if (segmentState.IsWordSpacingSet)
                    WordSpacing = segmentState.WordSpacing;

                if (textState.IsFontStyleSet)
                    FontStyle = textState.GetFontStyle();
                else if (segmentState.IsFontStyleSet)
                    FontStyle = segmentState.GetFontStyle();

                if (textState.IsBackgroundColorSet)
                    BackgroundColor = textState.GetBackgroundColor();
                else if (segmentState.IsBackgroundColorSet)
                    BackgroundColor = segmentState.GetBackgroundColor();

                if (textState.IsUnderlineSet)
                    Underline = textState.GetUnderlineFlag();
                else if (segmentState.IsUnderlineSet)
                    Underline = segmentState.Underline;

                if (textState.IsStrikeOutSet)
                    StrikeOut = textState.GetStrikeOutFlag();
                else if (segmentState.IsStrikeOutSet)
                    StrikeOut = segmentState.StrikeOut;

                if (textState.IsInvisibilitySet)
                    Invisible = textState.GetInvisible();
                else if (segmentState.IsInvisibilitySet)
                    Invisible = segmentState.Invisible;

                if (textState.IsRenderingModeSet)
                    RenderingMode = textState.GetRenderingMode();
                else if (segmentState.IsRenderingModeSet)
                    RenderingMode = segmentState.RenderingMode;

                if (textState.IsHorizontalAlignmentSet)
                    this.HorizontalAlignment = textState.horizontalAlignment;
                else if (segmentState.IsHorizontalAlignmentSet)
                    this.HorizontalAlignment = segmentState.horizontalAlignment;

                // SetVerticalAlignmentValue marks the vertical-alignment flag as well as storing
                // the value.
                if (textState.IsVerticalAlignmentSet)
                    SetVerticalAlignmentValue(textState.verticalAlignment);
                else if (segmentState.IsVerticalAlignmentSet)
                    SetVerticalAlignmentValue(segmentState.verticalAlignment);
            }
            else
            {
                if (textState.IsFontSet)
                    this.Font = textState.GetFont();
                if (textState.IsFontSizeSet)
                    FontSize = textState.GetFontSize();
                if (textState.IsCharacterSpacingSet)
                    CharacterSpacing = textState.GetCharacterSpacing();
                if (textState.IsForegroundColorSet)
                    ForegroundColor = textState.foregroundColor;
                if (textState.IsStrokingColorSet)
                    StrokingColor = textState.strokingColor;
                if (textState.IsLineSpacingSet)
                    LineSpacing = textState.GetLineSpacing();
                if (textState.IsHorizontalScalingSet)
                    HorizontalScaling = textState.horizontalScaling;
                if (textState.IsTextMatrixSet)
                    SetTextMatrixValue(textState.GetTextMatrix());
                if (textState.IsWordSpacingSet)
                    WordSpacing = textState.GetWordSpacing();
                if (textState.IsFontStyleSet)
                    FontStyle = textState.GetFontStyle();
                if (textState.IsBackgroundColorSet)
                    BackgroundColor = textState.GetBackgroundColor();
                if (textState.IsUnderlineSet)
                    Underline = textState.GetUnderlineFlag();
                if (textState.IsStrikeOutSet)
                    StrikeOut = textState.GetStrikeOutFlag();
                if (textState.IsInvisibilitySet)
                    Invisible = textState.GetInvisible();
                if (textState.IsRenderingModeSet)
                    RenderingMode = textState.GetRenderingMode();
                if (textState.IsHorizontalAlignmentSet)
                    this.HorizontalAlignment = textState.horizontalAlignment;
                if (textState.IsVerticalAlignmentSet)
                    SetVerticalAlignmentValue(textState.verticalAlignment);

                // The baseline offset is taken only when this state has none (magnitude below
                // 0.001) and textState has one above 0.001. For example, own 0 and other 2.5 gives
                // 2.5, while own 1 keeps 1.
                if (Math.Abs(GetBaselineOffset()) < 0.001 && Math.Abs(textState.GetBaselineOffset()) > 0.001)
                    SetBaselineOffset(textState.GetBaselineOffset());

                // Tab position uses a 0.1 threshold in the same way, and the leader is copied
                // together with the position: own 0 and other 36 gives 36 with textState's leader,
                // while own 20 keeps both its own values.
                if (Math.Abs(GetTabPosition()) < 0.1 && Math.Abs(textState.GetTabPosition()) > 0.1)
                {
                    SetTabPosition(textState.GetTabPosition());
                    SetTabLeader(textState.GetTabLeader());
                }

                // fontSizeScaled is copied first because FontSize was already copied in reduced
                // form. Take a textState that is a subscript with size 7, copied into a state that
                // was not a subscript. Superscript = false divides the size to about 12.007, and
                // Subscript = true multiplies it back to 7, so the size ends up reduced once.
                if (textState.IsSubSuperscriptSet)
                {
                    fontSizeScaled = textState.fontSizeScaled;
                    Superscript = textState.Superscript;
                    Subscript = textState.Subscript;
                }
            }

            // Reached from both unbound paths; the bound path returns early and merges kerning
            // inside ApplyAllFrom.
            if (textState.IsKerningEnabled() && textState.GetKerningTable() != null)
            {
                this.SetKerningEnabled(true);
                this.SetKerningTable(new Dictionary<int, double>(textState.GetKerningTable()));
            }
        }
        
        /// <summary>
        /// Used when this state is bound. Font, size, character spacing, foreground colour,
        /// horizontal scaling, text matrix and word spacing are copied whether or not textState set
        /// them. They are read through textState's getters, so a bound textState supplies its
        /// rendered values. The remaining properties are copied only when set. The property
        /// assignments go through setters, so each value is pushed into this state's rendered text.
        /// </summary>
        private void ApplyAllFrom(TextState textState)
        {
            this.Font = textState.Font;
            FontSize = textState.FontSize;
            CharacterSpacing = textState.CharacterSpacing;
            ForegroundColor = textState.ForegroundColor;
            HorizontalScaling = textState.HorizontalScaling;
            SetTextMatrixValue(textState.GetTextMatrixValue());
            WordSpacing = textState.WordSpacing;

            if (textState.IsFontStyleSet)
                FontStyle = textState.GetFontStyle();
            if (textState.IsBackgroundColorSet)
                BackgroundColor = textState.GetBackgroundColor();
            if (textState.IsUnderlineSet)
                Underline = textState.GetUnderlineFlag();
            if (textState.IsStrikeOutSet)
                StrikeOut = textState.GetStrikeOutFlag();
            if (textState.IsInvisibilitySet)
                Invisible = textState.GetInvisible();
            if (textState.IsRenderingModeSet)
                RenderingMode = textState.GetRenderingMode();

            if (textState.IsSubSuperscriptSet)
            {
                fontSizeScaled = textState.fontSizeScaled;
                Superscript = textState.Superscript;
                Subscript = textState.Subscript;
            }

            if (textState.IsKerningEnabled() && textState.GetKerningTable() != null)
            {
                this.SetKerningEnabled(true);
                this.SetKerningTable(new Dictionary<int, double>(textState.GetKerningTable()));
            }
        }

        /// <summary>
        /// Re-runs the setters for background colour, underline and strike-out with their current
        /// values. When bound, this pushes them again after a font, size, scaling or
        /// sub/superscript change. Decorations that were never set are left alone.
        /// </summary>
        private void ReapplyDecorations()
        {
            if (IsBackgroundColorSet)
            {
                BackgroundColor = GetBackgroundColor();
            }

            if (IsUnderlineSet)
            {
                Underline = GetUnderlineFlag();
            }

            if (IsStrikeOutSet)
            {
                StrikeOut = GetStrikeOutFlag();
            }
        }
        
        /// <summary>
        /// Maps a source colour object to a Color by its runtime type. Any other type, or null,
        /// fails every is test and becomes black.
        /// </summary>
        private static Color ToColor(INodeHost colorSpace)
        {
            if (colorSpace is RgbColor)
            {
                return ConvertRgbToColor((RgbColor)colorSpace);
            }
            else if (colorSpace is CmykColor)
            {
                return ConvertCmykToColor((CmykColor)colorSpace);
            }
            else if (colorSpace is GrayColor)
            {
                return ConvertGrayToColor((GrayColor)colorSpace);
            }
            else
            {
                return Color.FromRgb(System.Drawing.Color.Black);
            }
        }

        /// <summary>
        /// A colour with a pattern colour space is resolved by renderedText.ecel within
        /// constraintRect. Any other colour is converted by its component count through
        /// ResolveColorSpace. Both branches read a field that only AttachContext assigns, so this
        /// needs a bound state.
        /// </summary>
        internal INodeHost ResolvePatternOrColorSpace(Color color, Rectangle constraintRect)
        {
            INodeHost result;
            if (color.PatternColorSpace != null)
            {
                result = renderedText.ecel(color.PatternColorSpace, constraintRect);
            }
            else
            {
                result = ResolveColorSpace(stateSource.bgtu(), color);
            }
            return result;
        }

        internal static INodeHost ResolveColorSpace(INodeHost colorSpace, Color color)
        {
            return ToColorSpace(color);
        }

        /// <summary>
        /// Chooses the colour space by component count: 1 gives gray, 3 gives RGB and 4 gives CMYK.
        /// Any other count, such as 2 or 0, yields black RGB (0, 0, 0).
        /// </summary>
        internal static INodeHost ToColorSpace(Color color)
        {
            if (color.Data.Length == 1)
            {
                return ToGrayColorSpace(color);
            }
            else if (color.Data.Length == 3)
            {
                return ToRgbColorSpace(color);
            }
            else if (color.Data.Length == 4)
            {
                return ToCmykColorSpace(color);
            }
            return new RgbColor(0d, 0d, 0d);
        }

        /// <summary>
        /// Converts through color.hdvi() first, so the three components come from that result
        /// rather than from color.Data directly.
        /// </summary>
        internal static RgbColor ToRgbColorSpace(Color color)
        {
            var rgb = color.hdvi();
            return new RgbColor(rgb.Data[0], rgb.Data[1], rgb.Data[2]);
        }

        internal static Color ConvertRgbToColor(RgbColor color)
        {
            return Color.FromRgb(color.aghm(), color.agho(), color.aghq());
        }

        internal static GrayColor ToGrayColorSpace(Color color)
        {
            // Takes the single component from color.hdvj() rather than from color.Data.
            return new GrayColor(color.hdvj().Data[0]);
        }

        internal static Color ConvertGrayToColor(GrayColor color)
        {
            return Color.FromGray(color.fgiq());
        }

        internal static CmykColor ToCmykColorSpace(Color color)
        {
            // Like the RGB case, the four components come from color.hdvk() rather than from
            // color.Data.
            var cmyk = color.hdvk();
            return new CmykColor(cmyk.Data[0], cmyk.Data[1], cmyk.Data[2], cmyk.Data[3]);
        }

        internal static Color ConvertCmykToColor(CmykColor color)
        {
            return Color.FromCmyk(color.hafv(), color.hafx(), color.hafz(), color.hagb());
        }

        internal virtual Matrix GetTextMatrixValue()
        {
            return GetTextMatrix();
        }

        /// <summary>
        /// Stores the matrix and marks it set even when unbound. When bound, it calls
        /// segment.hkxm() and passes the six components A to F to renderedText.eccx, then stores
        /// the matrix again only when that call returns true.
        /// </summary>
        internal virtual void SetTextMatrixValue(Matrix value)
        {
            IsTextMatrixSet = true;
            SetTextMatrix(value);
            if (GetBindingState() == BindingState.Fully)
            {
                segment.hkxm();
                if (renderedText.eccx(new double[] { value.A, value.B, value.C, value.D, value.E, value.F }))
                    SetTextMatrix(value);
            }
        }

        #region Public Properties

        /// <summary>Specifies the space on the left side of textfragment.</summary>
        public virtual float CharacterSpacing
        {
            get
            {
                return GetCharacterSpacing();
            }
            // Flags and stores the value locally first. When bound, it calls segment.hkxm(),
            // stores the value again and pushes it through segment.hkxs().ecfu. The measure cache
            // is cleared in either case because MeasureText adds CharacterSpacing once per
            // character.
            set
            {
                IsCharacterSpacingSet = true;

                SetCharacterSpacing(value);

                if (GetBindingState() == BindingState.Fully)
                {
                    segment.hkxm();
                    SetCharacterSpacing(value);
                    segment.hkxs().ecfu(value);
                }

                ClearMeasureCache();
            }
        }

        /// <summary>Specifies distance between baselines of adjacent text lines.</summary>
        public virtual float LineSpacing
        {
            get
            {
                return GetLineSpacing();
            }

            // Only stored and flagged. Nothing is pushed to rendered text and the measure cache is
            // kept, because MeasureText does not use line spacing.
            set
            {
                IsLineSpacingSet = true;

                SetLineSpacing(value);
            }
        }

        /// <summary>Specifies the horizontal scaling.</summary>
        public virtual float HorizontalScaling
        {
            get
            {
                return horizontalScaling;
            }

            // A percentage, 100 by default; MeasureText multiplies widths by value / 100, so 50
            // turns a width of 40 into 20. When bound, the value goes to segment.hkxs().eccu.
            // Afterwards decorations are re-pushed, the cache is cleared and layoutChanged is
            // raised.
            set
            {
                IsHorizontalScalingSet = true;
                horizontalScaling = value;

                if (GetBindingState() == BindingState.Fully)
                {
                    segment.hkxm();
                    segment.hkxs().eccu(value);
                    horizontalScaling = value;
                }

                ReapplyDecorations();
                ClearMeasureCache();
                layoutChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets or gets a value indicating whether the text is a subscript. 
        /// </summary>
        public virtual bool Subscript
        {
            get
            {
                return subscript;
            }
            // Subscript and superscript exclude each other: setting one to true first sets the
            // other to false. The font size is multiplied by 0.583 once when either becomes true
            // and divided back when both are false; fontSizeScaled tracks which form is current.
            // Sizes below 0.01 in magnitude are not changed. Example: 12 becomes 6.996, and
            // clearing the flag restores 12.
            set
            {
                IsSubSuperscriptSet = true;
                if (value)
                {
                    // Runs before subscript is updated, so the Superscript setter still sees the
                    // old Subscript value. Switching from superscript to subscript therefore
                    // restores the full size first and reduces it again below, leaving a single
                    // reduction.
                    Superscript = false;
                }

                subscript = value;

                if (value)
                {
                    if (!fontSizeScaled && Math.Abs(FontSize) >= 0.01)
                    {
                        // Goes through the FontSize setter, so the size is flagged, pushed when
                        // bound, and layoutChanged is raised.
                        FontSize = (float)(FontSize * 0.583);
                        fontSizeScaled = true;
                    }
                }

                if (!value && !Superscript && fontSizeScaled && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    fontSizeScaled = false;
                }

                // The flag is pushed through segment.hkxs().ecgg after any size change above, so
                // the rendered text receives the new size first.
                if (GetBindingState() == BindingState.Fully)
                {
                    segment.hkxm();
                    segment.hkxs().ecgg(value);
                }

                ReapplyDecorations();
                ClearMeasureCache();
            }
        }

        /// <summary>
        /// Sets or gets a value indicating whether the text is a superscript.
        /// </summary>
        public virtual bool Superscript
        {
            get
            {
                return superscript;
            }
            // Mirrors Subscript with the roles swapped. The same 0.583 factor and fontSizeScaled
            // guard apply, and the flag is pushed through segment.hkxs().ecgf when bound.
            set
            {
                IsSubSuperscriptSet = true;
                if (value)
                {
                    Subscript = false;
                }

                superscript = value;

                if (value)
                {
                    if (!fontSizeScaled && Math.Abs(FontSize) >= 0.01)
                    {
                        FontSize = (float)(FontSize * 0.583);
                        fontSizeScaled = true;
                    }
                }

                if (!value && !Subscript && fontSizeScaled && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    fontSizeScaled = false;
                }

                if (GetBindingState() == BindingState.Fully)
                {
                    segment.hkxm();
                    segment.hkxs().ecgf(value);
                }

                ReapplyDecorations();
                ClearMeasureCache();
            }
        }

        /// <summary>
        /// Clears the dictionary and then drops it. GetMeasureCache creates an empty one on next
        /// use, so calling this when the cache is already null still works.
        /// </summary>
        private void ClearMeasureCache()
        {
            GetMeasureCache().Clear();
            SetMeasureCache(null);
        }

        /// <summary>Specifies space between the words.</summary>
        public virtual float WordSpacing
        {
            get
            {
                return GetWordSpacing();
            }
            // When bound, the value pushed to ecfv is read back through GetWordSpacing. The
            // measure cache is not cleared because MeasureText does not use word spacing.
            set
            {
                IsWordSpacingSet = true;

                SetWordSpacing(value);

                if (GetBindingState() == BindingState.Fully)
                {
                    segment.hkxm();
                    SetWordSpacing(value);
                    segment.hkxs().ecfv(GetWordSpacing());
                }
            }
        }

        /// <summary>Specifies whether to show the textsegment or not.</summary>
        public virtual bool Invisible
        {
            // Only a bound state with invisible false and no explicit flag asks the rendered text,
            // through segment.hkxs().echb over the segment's StartCharIndex to EndCharIndex range.
            // The answer is stored in invisible without marking the flag. A false answer is
            // therefore queried again next time, while a true one short-circuits.
            get
            {
                if (GetInvisible() || IsInvisibilitySet || GetBindingState() != BindingState.Fully)
                {
                    return GetInvisible();
                }
                SetInvisible(segment.hkxs().echb(segment.StartCharIndex, segment.EndCharIndex));
                return GetInvisible();
            }
            // Invisibility and rendering mode are kept in step: true selects Invisible, false
            // selects FillText, and both flags are marked. When bound, the mode is pushed through
            // ecfw only if it differs from the source's mode value.
            set
            {
                IsInvisibilitySet = true;
                SetInvisible(value);
                IsRenderingModeSet = true;
                SetRenderingMode(value ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
                if (GetBindingState() == BindingState.Fully)
                {
                    segment.hkxm();
                    SetInvisible(value);

                    if (segment.hkxs().ecbx().bgte() != (int)GetRenderingMode())
                    {
                        segment.hkxs().ecfw(GetInvisible() ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
                    }
                }
            }
        }

        /// <summary>Specifies the text rendering mode. See TextRenderingMode.</summary>
        public virtual TextRenderingMode RenderingMode
        {
            // A bound state reports the source's mode from stateSource.bgte() and ignores the
            // locally stored one.
            get
            {
                if (GetBindingState() != BindingState.Fully)
                {
                    return GetRenderingMode();
                }
                return (TextRenderingMode)stateSource.bgte();
            }
            // Invisible as the mode marks invisibility true. Any other mode clears both the
            // invisibility flag and the value, so setting FillText after Invisible leaves
            // invisibility unset and false. When bound, segment.hkxm() and the ecfw push happen
            // only when the source mode differs.
            set
            {
                IsRenderingModeSet = true;
                SetRenderingMode(value);
                if (value == TextRenderingMode.Invisible)
                {
                    IsInvisibilitySet = true;
                    SetInvisible(true);
                }
                else
                {
                    IsInvisibilitySet = false;
                    SetInvisible(false);
                }
                if (GetBindingState() == BindingState.Fully)
                {
                    SetRenderingMode(value);

                    if (segment.hkxs().ecbx().bgte() != (int)GetRenderingMode())
                    {
                        segment.hkxm();
                        segment.hkxs().ecfw(value);
                    }
                }
            }
        }

        internal virtual bool IsKerningEnabled()
        { return GetHasKerning(); }

        internal virtual void SetKerningEnabled(bool value)
        { SetHasKerning(value); }

        internal virtual Dictionary<int, double> GetKerningTable()
        { return GetKerningPairs(); }

        /// <summary>
        /// A null table also turns kerning off. The cache is cleared because MeasureText adds
        /// kerning values to widths.
        /// </summary>
        internal virtual void SetKerningTable(Dictionary<int, double> value)
        { SetKerningPairs(value); SetHasKerning(GetKerningPairs() != null); ClearMeasureCache(); }
        #endregion
        
        /// <summary>
        /// Gets or sets font size for the text. To see more specific information about font size,
        /// please refer to the Working with Fonts section.
        /// </summary>
        public virtual float FontSize
        {
            // When bound, the size is read from fontSizeInfo.agie() and the local fontSize field
            // is not consulted.
            get
            {
                if (GetBindingState() == BindingState.Fully)
                {
                    return fontSizeInfo.agie();
                }
                return GetFontSize();
            }
            // Flags and stores the size. When bound, it updates fontSizeInfo through agif and
            // hands it to renderedText through UpdateFontSizeInfo. Afterwards decorations are
            // re-pushed, the cache is cleared and layoutChanged is raised.
            set
            {
                IsFontSizeSet = true;

                SetFontSize(value);

                if (GetBindingState() == BindingState.Fully)
                {
                    segment.hkxm();
                    fontSizeInfo.agif(value);
                    UpdateFontSizeInfo();
                }

                ReapplyDecorations();
                ClearMeasureCache();

                layoutChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// When bound, it maps two metrics from the source's font dictionary at the current size
        /// through bgue().gvuf and returns y2 - y1. When bgue().gvtq() and gvtw() are both within
        /// 0.001 of zero, the x results replace the y results. When unbound, it returns the
        /// geometry's Sine minus its Cosine at FontSize.
        /// </summary>
        internal virtual float GetVerticalMetricOffset()
        {
            if (GetBindingState() == BindingState.Fully)
            {
                double x1 = 0d;
                double x2 = 0d;
                double y1;
                renderedText.ecbx().bgue().gvuf(x1, renderedText.ecbx().bgto().__nb499dca4a7de3abc32181339(FontSize), out x1, out y1);
                double y2;
                renderedText.ecbx().bgue().gvuf(x2, renderedText.ecbx().bgto().__n1677fda3e7b105cb98f8ff75(FontSize), out x2, out y2);
                if (renderedText.ecbx().bgue().gvtq() > -0.001 && renderedText.ecbx().bgue().gvtq() < 0.001
                    && renderedText.ecbx().bgue().gvtw() > -0.001 && renderedText.ecbx().bgue().gvtw() < 0.001)
                {
                    y1 = x1;
                    y2 = x2;
                }
                return (float)(-y1 + y2);
            }
            return (float)(-this.Font.GetEffectiveProgram().__nb78d9a52111335d451b788aa().Cosine(FontSize) + this.Font.GetEffectiveProgram().__nb78d9a52111335d451b788aa().Sine(FontSize));
        }

        /// <summary>
        /// Gets or sets font to set for the text. To see more specific information about fonts,
        /// please refer to the Working with Fonts section.
        /// </summary>
        public virtual Font Font
        {
            // When bound and the source's font dictionary differs from the stored font's
            // dictionary, the stored font is first reinitialised with the source dictionary, so
            // the returned font reflects the rendered text.
            get
            {
                if (GetBindingState() == BindingState.Fully && stateSource.bgto() != GetFont().GetFontDictionary())
                {
                    GetFont().Initialize(renderedText.ebzs, stateSource.bgto());
                }

                return GetFont();
            }

            // Flags and stores the font. When bound, it builds a text context for the new font:
            // through renderedText.ecci when the active dictionary yields a program and
            // __n36da1198d6bdabc419a8fb68() is true, through eccg otherwise, and through ecci with
            // the effective program when there is no dictionary or no context was produced.
            set
            {
                IsFontSet = true;

                SetFont(value);
                if (GetBindingState() == BindingState.Fully)
                {
                    segment.hkxm();

                    ITextContext newFontType = null;

                    if (value.GetActiveDictionary() != null)
                    {
                        if (value.GetActiveDictionary().__n0501c8bfc66cb30c880ccc7f() != null && value.GetActiveDictionary().__n36da1198d6bdabc419a8fb68())
                        {
                            newFontType = renderedText.ecci(
                                value.GetActiveDictionary().__n0501c8bfc66cb30c880ccc7f(),
                                value.IsEmbedded,
                                value.IsSubset,
                                segment.Text,
                                segment.hkxx(),
                                value.GetActiveDictionary(),
                                value);
                        }
                        else
                        {
                            newFontType = renderedText.eccg(value.GetActiveDictionary(), segment.Text);
                        }
                    }

                    if (newFontType == null)
                    {
                        newFontType = renderedText.ecci(
                            value.GetEffectiveProgram(),
                            value.IsEmbedded,
                            value.IsSubset,
                            segment.Text,
                            segment.hkxx(),
                            null,
                            value);
                    }

                    if (newFontType != null)
                    {
                        // The stored font is reinitialised only when it has no active dictionary
                        // or its key differs from the new context's key.
                        if (GetFont().GetActiveDictionary() == null ||
                            GetFont().GetActiveDictionary().__n85730747a7151fb6688fb2b2() != newFontType.__n85730747a7151fb6688fb2b2())
                        {
                            GetFont().Initialize(renderedText.ebzs, newFontType);
                        }
                    }

                    // When the new context's program differs from the font's effective program,
                    // segment.Text is assigned to itself so that its setter runs again with the
                    // same string.
                    if (newFontType != null && value.GetEffectiveProgram() != newFontType.__ne48a4028515ea3e35964c379())
                    {
                        segment.Text = segment.Text;
                    }
                }

                ReapplyDecorations();
                ClearMeasureCache();

                // Raised on every assignment, whether the state is bound or not, after the cache
                // has been cleared.
                fontChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Has the EventHandler shape, so it can be attached to fontChanged or layoutChanged. When
        /// bound, it re-runs the segment's Text setter with the current text.
        /// </summary>
        private void RefreshText(object sender, System.EventArgs e)
        {
            if (GetBindingState() == BindingState.Fully)
            {
                segment.Text = segment.Text;
            }
        }
        
        /// <summary>
        /// Specifies the foreground's color, that is the color used for paint the symbols. 
        /// This parameter corresponds to the nonstroking color in the PDF graphics state.
        /// </summary>
        public virtual Color ForegroundColor
        {
            // When bound, the colour is re-read from the source on each call and cached in
            // foregroundColor. When the source mode value is 1 and bgts() exceeds a tenth of
            // bgtq(), the stroking colour is returned instead. With bgtq at 12 the limit is 1.2,
            // so bgts 2 picks StrokingColor while bgts 1 keeps the fill colour.
            get
            {
                if (GetBindingState() == BindingState.Fully)
                {
                    foregroundColor = ToColor(stateSource.bgtu());

                    if (stateSource.bgte() == 1)
                    {
                        if (stateSource.bgts() > stateSource.bgtq() / 10f)
                            foregroundColor = StrokingColor;
                    }
                }

                return foregroundColor;
            }

            set
            {
                ApplyForegroundColor(value, null);
            }
        }
        
        /// <summary>
        /// Specifies the stroking color which is used in conjunction with the foreground setting so that the
        /// Text appears to have an outline.
        /// </summary>
        public virtual Color StrokingColor
        {
            get
            {
                if (GetBindingState() != BindingState.Fully)
                    return strokingColor;

                return ToColor(stateSource.bgtw());
            }

            set
            {
                ApplyStrokingColor(value, null);
            }
        }

        /// <summary>
        /// segment.hkxm() is called only when the segment does not span the whole text. For text of
        /// length 10, a segment from 0 to 9 skips it and a segment from 2 to 5 calls it. The
        /// resolved colour space goes to renderedText.eceo with the alpha from color.A;
        /// constraintRect matters only for pattern colours.
        /// </summary>
        internal void ApplyForegroundColor(Color color, Rectangle constraintRect)
        {
            IsForegroundColorSet = true;
            foregroundColor = color;

            if (GetBindingState() == BindingState.Fully)
            {
                if (segment.StartCharIndex != 0 || segment.EndCharIndex != renderedText.ecbu().gcod().Length - 1)
                    segment.hkxm();

                renderedText.eceo(ResolvePatternOrColorSpace(color, constraintRect), color.A);
                foregroundColor = color;
            }
        }

        /// <summary>
        /// Follows the same flow as ApplyForegroundColor but pushes through eceq, which takes no
        /// alpha value.
        /// </summary>
        internal void ApplyStrokingColor(Color color, Rectangle constraintRect)
        {
            IsStrokingColorSet = true;
            strokingColor = color;

            if (GetBindingState() != BindingState.Fully)
                return;

            if (segment.StartCharIndex != 0 || segment.EndCharIndex != renderedText.ecbu().gcod().Length - 1)
                segment.hkxm();
            renderedText.eceq(ResolvePatternOrColorSpace(color, constraintRect));
            strokingColor = color;
        }

        /// <summary>Gets or sets a flag specifying if the text is underlined or not.</summary>
        public virtual bool Underline
        {
            // When bound and not flagged, and the segment's TextEditOptions ask for it, the
            // records from renderedText.ecgt over updateScope.gtow() are searched by ecgq. A hit
            // sets the local value to true. Nothing in the getter resets it to false.
            get
            {
                if (GetBindingState() == BindingState.Fully)
                {
                    if (IsUnderlineSet)
                        return GetUnderlineFlag();
                    if (segment != null && segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource && renderedText != null)
                    {
                        List<TextStateRecord> records = renderedText.ecgt(updateScope.gtow(), false);
                        if (renderedText.ecgq(records) != null)
                        {
                            SetUnderlineFlag(true);
                        }
                    }
                }
                return GetUnderlineFlag();
            }
            // false clears the set flag and true marks it. In either case a bound state calls
            // segment.hkxm(), runs ApplyUnderline when the options ask for source underlines, and
            // then calls ecdr for false or ecdp(true) for true.
            set
            {
                if (!value)
                {
                    IsUnderlineSet = false;
                    SetUnderlineFlag(value);
                    if (GetBindingState() == BindingState.Fully)
                    {
                        segment.hkxm();
                        if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            ApplyUnderline(GetUnderlineFlag());
                        }
                        renderedText.ecdr();
                    }
                }
                else
                {
                    IsUnderlineSet = true;
                    SetUnderlineFlag(value);
                    if (GetBindingState() == BindingState.Fully)
                    {
                        segment.hkxm();
                        if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            ApplyUnderline(GetUnderlineFlag());
                        }
                        renderedText.ecdp(true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as echj() does. Otherwise, if ecgm yields a rectangle, it passes
        /// that rectangle and valueIn to ecgp and returns true; when ecgm fails, it returns false.
        /// </summary>
        internal bool ApplyUnderline(bool valueIn)
        {
            bool applied = this.renderedText.echj();
            if (!applied)
            {
                Rectangle rect;
                if (this.renderedText.ecgm(out rect))
                {
                    this.renderedText.ecgp(rect, valueIn);
                    return true;
                }
            }
            return applied;
        }

        /// <summary>Gets or sets a flag specifying if the text is struck out or not.</summary>
        public virtual bool StrikeOut
        {
            // Uses the same lookup as Underline but through ecgr and without the TextEditOptions
            // check. A found record sets the local value to true until the setter changes it.
            get
            {
                if (GetBindingState() == BindingState.Fully)
                {
                    if (IsStrikeOutSet)
                        return GetStrikeOutFlag();
                    if (segment != null && renderedText != null)
                    {
                        List<TextStateRecord> records = renderedText.ecgt(updateScope.gtow(), false);
                        if (renderedText.ecgr(records) != null)
                        {
                            SetStrikeOutFlag(true);
                        }
                    }
                }

                return GetStrikeOutFlag();
            }
            // When bound, false calls ecdl and true calls ecdk(true), each after segment.hkxm().
            set
            {
                if (!value)
                {
                    IsStrikeOutSet = false;
                    SetStrikeOutFlag(value);
                    if (GetBindingState() == BindingState.Fully)
                    {
                        segment.hkxm();
                        renderedText.ecdl();
                    }
                }
                else
                {
                    IsStrikeOutSet = true;
                    SetStrikeOutFlag(value);

                    if (GetBindingState() == BindingState.Fully)
                    {
                        segment.hkxm();
                        renderedText.ecdk(true);
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets a color which will be displayed at background of a text fragment.
        /// </summary>
        public virtual Color BackgroundColor
        {
            // When bound and not flagged, the same ToAttemptGetUnderlineFromSource option gates a
            // lookup: the record from ecgs supplies the colour, which is converted through ToColor
            // and stored locally.
            get
            {
                if (GetBindingState() == BindingState.Fully)
                {
                    if (IsBackgroundColorSet)
                        return GetBackgroundColor();
                    if (segment != null && segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource && renderedText != null)
                    {
                        TextStateRecord record = null;
                        List<TextStateRecord> records = renderedText.ecgt(updateScope.gtow(), false);
                        record = renderedText.ecgs(records);

                        if (record != null)
                            SetBackgroundColor(ToColor(record.fbnc().gret().bgtu()));
                    }
                }

                return GetBackgroundColor();
            }
            // Color.Empty clears the flag and, when bound, calls eceb. Any other colour marks the
            // flag and passes its colour space from ToColorSpace to ecec. The whole-text check
            // before segment.hkxm() works as in ApplyForegroundColor.
            set
            {
                if (value == Color.Empty)
                {
                    IsBackgroundColorSet = false;
                    SetBackgroundColor(value);

                    if (GetBindingState() != BindingState.Fully) return;
                    
                    if (segment.StartCharIndex != 0 || segment.EndCharIndex != renderedText.ecbu().gcod().Length - 1)
                        segment.hkxm();

                    renderedText.eceb();
                    return;
                }

                IsBackgroundColorSet = true;
                SetBackgroundColor(value);

                if (GetBindingState() != BindingState.Fully) return;

                if (segment.StartCharIndex != 0 || segment.EndCharIndex != renderedText.ecbu().gcod().Length - 1)
                    segment.hkxm();

                renderedText.ecec(ToColorSpace(value), true);
            }
        }

        
        private static void AddStyle(FontStyles style, ref FontStyles styles)
        {
            styles |= style;
        }

        /// <summary>
        /// Specifies the font style of the characters. This can be a Regular, Bold, Italic, Strikeout or Underline style. 
        /// This parameter applies to all symbols inside the ATextFragment object 
        /// (a paragraph or another object accepting by the ATextFragment object), except for the TeX string. 
        /// This setting does not change the underline style set by the UnderlineSpace setting.
        /// </summary>
        public virtual FontStyles FontStyle
        {
            // Derives a style when none was set explicitly, in this order: a stored style that
            // already has Bold or Italic; Regular when no font is set; Bold and Italic from the
            // effective program's flags; Italic from a font info entry whose value is below -1,
            // tried only if nothing was found so far; Bold or Italic from substrings of the font
            // name. A FontNotFoundException yields Regular.
            get
            {
                if (IsFontStyleSet)
                {
                    return GetFontStyle();
                }

                FontStyles styles = FontStyles.Regular;

                try
                {
                    if ((GetFontStyle() & FontStyles.Bold) != 0 ||
                         (GetFontStyle() & FontStyles.Italic) != 0)
                    {
                        return GetFontStyle();
                    }

                    if (!IsFontSet)
                    {
                        return styles;
                    }

                    if (this.Font.GetEffectiveProgram() != null)
                    {
                        if ((this.Font.GetEffectiveProgram().__nda92bc759055204d3a777372() & FontFlags.Bold) != 0)
                        {
                            AddStyle(FontStyles.Bold, ref styles);
                        }

                        if ((this.Font.GetEffectiveProgram().__nda92bc759055204d3a777372() & FontFlags.Italic) != 0)
                        {
                            AddStyle(FontStyles.Italic, ref styles);
                        }
                    }

                    if (styles == FontStyles.Regular && this.Font.GetActiveDictionary() != null)
                    {
                        var info = this.Font.GetActiveDictionary().__n323c4cba0ac2e463d21de66a() as FontProgramInfo;

                        if (info != null && info.gnno().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499538922)) && info.gnno()[StringTable2.GetString2(-1499538922)].__nd499ca1fdf4ddedc001debff().__na3203aad24dea82351963274() < -1d)
                        {
                            AddStyle(FontStyles.Italic, ref styles);
                        }
                    }

                    string fontname = this.Font.FontName;
                    if (fontname.Contains(StringTable2.GetString2(-1499545465)) ||
                        fontname.Contains(StringTable2.GetString2(-1499675950)))
                    {
                        AddStyle(FontStyles.Bold, ref styles);
                    }
                    if (fontname.Contains(StringTable2.GetString2(-1499709242)) ||
                        fontname.Contains(StringTable2.GetString2(-1499675916)) ||
                        fontname.Contains(StringTable2.GetString2(-1499500352)) ||
                        fontname.Contains(StringTable2.GetString2(-1499704508)))
                    {
                        AddStyle(FontStyles.Italic, ref styles);
                    }

                    if (styles != FontStyles.Regular)
                    {
                        return styles;
                    }

                    // Bold formatting can be emulated using TextRenderingMode
                    if (IsRenderingModeSet && RenderingMode == TextRenderingMode.FillThenStrokeText)
                    {
                        AddStyle(FontStyles.Bold, ref styles);
                        if (segment != null && segment.hkxs() != null)
                        {
                            var page = segment.hkxs().ecbx().bguw() as Page;
                            if (page != null)
                            {
                                string boldlog = string.Format(StringTable2.GetString2(-1500382714), segment.Text, segment.Position);
                                page.hiuv(boldlog);
                            }
                        }
                    }

                    return styles;
                }
                catch (FontNotFoundException)
                {
                    return FontStyles.Regular;
                }
            }
            // Stores and flags the style first, so it is kept even when later steps fail; the
            // outer catch swallows every error. With a font set, it looks up a repository font of
            // the same name, passed through FontManager.gogk, in the new style. A found font keeps
            // the old embedding flag and replaces the current font through the Font setter. A
            // PdfException from the lookup is ignored.
            set
            {
                IsFontStyleSet = true;

                SetFontStyle(value);

                try
                {
                    if (!IsFontSet) return;

                    Font fontToRemember = null;

                    try
                    {
                        fontToRemember = FontRepository.FindFont(FontManager.gogk(this.Font.FontName), value);

                        if (fontToRemember != null)
                        {
                            fontToRemember.IsEmbedded = this.Font.IsEmbedded;
                            this.Font = fontToRemember;
                            SetFontStyle(value);
                        }
                    }
                    catch (PdfException)
                    {
                    }

                    //If we have a reference to the corresponding IText, then modify it, too
                    if (GetBindingState() != BindingState.Fully)
                    {
                        return;
                    }

                    // When bound, each requested style that the font program's flags lack is asked
                    // of renderedText.ecfp for this segment. A style the program already has is
                    // not requested, and two missing styles go in a single call.
                    bool enableBoldFormat = false;
                    bool enableItalicFormat = false;

                    if ((value & FontStyles.Bold) != 0)
                        if ((this.Font.GetEffectiveProgram().__nda92bc759055204d3a777372() & FontFlags.Bold) == 0)
                            enableBoldFormat = true;

                    if ((value & FontStyles.Italic) != 0)
                        if ((this.Font.GetEffectiveProgram().__nda92bc759055204d3a777372() & FontFlags.Italic) == 0)
                            enableItalicFormat = true;

                    if (enableBoldFormat && enableItalicFormat)
                    {
                        segment.hkxm();
                        renderedText.ecfp(FontStyles.Bold | FontStyles.Italic);
                    }
                    else if (enableBoldFormat)
                    {
                        segment.hkxm();
                        renderedText.ecfp(FontStyles.Bold);
                    }
                    else if (enableItalicFormat)
                    {
                        segment.hkxm();
                        renderedText.ecfp(FontStyles.Italic);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Gets or sets a TextAlignment enumeration value.
        /// Defines how the ATextFragment object is displayed inside of its environment
        /// (paragraph, rectangle or another container).
        /// </summary>
        public virtual HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return horizontalAlignment;
            }
            // Local only; the alignment is not pushed to rendered text.
            set
            {
                this.IsHorizontalAlignmentSet = true;
                horizontalAlignment = value;
            }
        }

        internal virtual VerticalAlignment GetVerticalAlignmentValue()
        { return verticalAlignment; }

        /// <summary>
        /// Marks the vertical-alignment flag together with the value; ApplyChangesFrom uses this
        /// method so the flag is carried over.
        /// </summary>
        internal virtual void SetVerticalAlignmentValue(VerticalAlignment value)
        { IsVerticalAlignmentSet = true; verticalAlignment = value; }

        internal Color GetForegroundColorValue() { return foregroundColor; }

        internal void SetForegroundColorValue(Color value) { foregroundColor = value; }
        
        internal Color GetStrokingColorValue() { return strokingColor; }

        internal void SetStrokingColorValue(Color value) { strokingColor = value; }

        internal float GetHorizontalScale() { return horizontalScaling; }

        internal void SetHorizontalScale(float value) { horizontalScaling = value; }
        /// <summary>
        /// Not tracked by any set flag, so the merge and copy methods do not carry it over.
        /// </summary>
        public virtual CoordinateOrigin CoordinateOrigin { get => coordinateOrigin; set => coordinateOrigin = value; }
        internal double GetBaselineOffset() { return baselineOffset; }
        internal void SetBaselineOffset(double value) { baselineOffset = value; }

        internal double GetTabPosition() { return tabPosition; }
        internal void SetTabPosition(double value) { tabPosition = value; }

        internal TabLeaderType GetTabLeader() { return tabLeader; }
        internal void SetTabLeader(TabLeaderType value) { tabLeader = value; }
        
        internal int GetPropertySetFlags() { return propertySetFlags; }
        /// <summary>
        /// Replaces every bit at once. invisibilitySet is a separate field and is not affected.
        /// </summary>
        internal void SetPropertySetFlags(int value) { propertySetFlags = value; }
    }
}
#pragma warning restore CS1591
