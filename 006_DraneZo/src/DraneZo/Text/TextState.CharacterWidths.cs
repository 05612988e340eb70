/*
 * Holds the character formatting of a run of text and keeps it in step with page content while the
 * state is attached to a segment. The formatting covers font, size, spacing, scaling, colors,
 * decorations, rendering mode and alignment. Most properties pair a raw field with a bit in
 * setFlags that records whether the value was given explicitly, and the merge routines
 * InheritFrom, ApplyChangesFrom, CopyFrom, Clone and CopyMissingFrom decide what to copy by
 * reading those bits. ApplyFragment switches a state from Standalone to Attached and binds the
 * content context, fragment state, resource scope and font-size holder; from then on the public
 * setters flush the segment and write each change into the content, and several getters read live
 * values from the fragment. Widths from MeasureWidth are cached per string, so every setter that
 * changes a width input clears that cache, and FontSize, HorizontalScaling and Font also raise
 * metricsChanged or fontChanged.
 */
namespace DraneZo.Text
{
    public partial class TextState
    {
        private bool underline;
        private bool strikeOut;
        private bool kerned;
        private bool outlined;
        private DraneZo.Color backgroundColor;
        private float characterSpacing;
        private float lineSpacing;
        private bool subscript;
        private bool superscript;
        private bool isFontSizeScaled;
        private DraneZo.Matrix textMatrix;
        private float wordSpacing;
        private bool invisible;
        private DraneZo.Text.TextRenderingMode renderingMode;
        private DraneZo.Text.FontStyles fontStyle;
        private float fontSize;
        /// <summary>
        /// The character widths dictionary is read by MeasureWidth and copied by the merge
        /// routines; SetCharacterWidthsValue keeps hasCharacterWidths equal to "the dictionary is
        /// not null".
        /// </summary>
        private bool hasCharacterWidths;
        private System.Collections.Generic.Dictionary<int, double> characterWidths;
        /// <summary>
        /// This field and the three that follow are assigned only by ApplyFragment and cleared by
        /// ResetFragment. Code on the attached path dereferences them directly, so they must be
        /// bound whenever stateKind is Attached.
        /// </summary>
        private FragmentState fragmentState;
        private ContentContext contentContext;
        /// <summary>
        /// Assigned by the TextSegment constructor and not cleared by ResetFragment. Attached
        /// setters call FlushChanges and GetFragment through it.
        /// </summary>
        private DraneZo.Text.TextSegment segment;
        private ResourceScope resourceScope;
        private double skewX;
        private double skewY;
        /// <summary>
        /// Both handler fields are changed only through the compare-and-swap loops in the
        /// Add/Remove methods below, so concurrent subscriptions cannot overwrite each other.
        /// </summary>
        private System.EventHandler fontChanged;
        private System.EventHandler metricsChanged;
        private FontSizeHolder fontSizeHolder;
        /// <summary>
        /// Maps an exact string to its last measured width. It is created lazily by GetMeasureCache
        /// and set back to null by ClearMeasureCache.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, double> measureCache;
        private bool isInvisibilitySet;
        /// <summary>
        /// Holds one bit per explicitly set property: 0x1 background, 0x2 underline, 0x4 character
        /// spacing, 0x8 line spacing, 0x10 font, 0x20 foreground, 0x40 horizontal scaling, 0x80
        /// text matrix, 0x100 word spacing, 0x200 font style, 0x400 font size, 0x800 horizontal
        /// alignment, 0x1000 vertical alignment, 0x2000 strike-out, 0x4000 sub/superscript, 0x8000
        /// stroking color and 0x10000 rendering mode.
        /// </summary>
        private int setFlags;
        private DraneZo.Text.Font font;
        /// <summary>
        /// While true, the first GetFont call loads a default font if none is stored; GetFont then
        /// clears the flag for good.
        /// </summary>
        private bool useDefaultFont;
        private TextStateKind stateKind;
        
        private DraneZo.Color foregroundColor = DraneZo.Color.hcwv;
        
        private DraneZo.Color strokingColor = DraneZo.Color.hcwv;
        
        /// <summary>
        /// Percentage of normal width. MeasureWidth multiplies by this value and divides by 100, so
        /// 100 leaves widths unchanged and 50 halves them.
        /// </summary>
        private float horizontalScaling = 100F;
        
        public readonly float TabstopDefaultValue = 8F;
        
        private DraneZo.VerticalAlignment verticalAlignment = DraneZo.VerticalAlignment.Bottom;
        
        private DraneZo.HorizontalAlignment horizontalAlignment = DraneZo.HorizontalAlignment.Left;
        private DraneZo.Text.CoordinateOrigin coordinateOrigin = DraneZo.Text.CoordinateOrigin.Descender;
        private DraneZo.Text.TabLeaderType tabLeader = DraneZo.Text.TabLeaderType.None;
        
        /// <summary>
        /// Assigns through the public setters, so each value is flagged as set (a background equal
        /// to Color.Empty clears its flag instead). FontStyle runs before Font, so its setter sees
        /// no font yet and returns before looking up a styled font. This constructor does not chain
        /// to this(), so stateKind keeps its enum default and useDefaultFont stays false.
        /// </summary>
        internal TextState(DraneZo.Color a, DraneZo.Color b, DraneZo.Text.FontStyles c, DraneZo.Text.Font
            d, float e)
        {
            BackgroundColor = a;
            ForegroundColor = b;
            FontStyle = c;
            Font = d;
            FontSize = e;
        }
        
        /// <summary>
        /// Does the same as the constructor above, after converting the two System.Drawing colors
        /// with Color.FromRgb.
        /// </summary>
        internal TextState(System.Drawing.Color a, System.Drawing.Color b, DraneZo.Text.FontStyles c, DraneZo.Text.Font
            d, float e)
        {
            BackgroundColor = DraneZo.Color.FromRgb(a);
            ForegroundColor = DraneZo.Color.FromRgb(b);
            FontStyle = c;
            Font = d;
            FontSize = e;
        }
        
        /// <summary>
        /// Creates a standalone state with no explicit values. The default font is loaded only when
        /// GetFont is first called.
        /// </summary>
        public TextState()
        {
            SetStateKind(TextStateKind.Standalone);
            useDefaultFont = true;
        }
        
        internal TextState(FragmentState a)
        {
        }
        
        /// <summary>
        /// Binds the state to segment a in both directions by registering itself as a.TextState. An
        /// attached segment copies its fragment's values in; any other segment leaves the state
        /// standalone.
        /// </summary>
        internal TextState(DraneZo.Text.TextSegment a)
        {
            segment = a;
            a.TextState = this;
            if (a.GetState() == TextStateKind.Attached)
            {
                // ApplyFragment must come first: it binds fragmentState, which every following
                // line reads.
                ApplyFragment(a.GetFragment());
                // The raw Set* methods are used here instead of the public setters, so nothing is
                // written back into the content while the state is being loaded from it.
                SetCharacterSpacing(fragmentState.eypx());
                IsCharacterSpacingSet = true;
                horizontalScaling = fragmentState.eyqv();
                IsHorizontalScalingSet = true;
                SetTextMatrix(new DraneZo.Matrix(fragmentState.eyqx().fiin()));
                IsTextMatrixSet = true;
                SetWordSpacing(fragmentState.eyrf());
                IsWordSpacingSet = true;
                // A fragment rendering mode of 3 counts as invisible. The invisibility flag is
                // raised only when that test passes, so a visible fragment leaves invisibility
                // unflagged and later merges do not copy it.
                SetInvisible(fragmentState.eypz() == 3);
                if (GetInvisible())
                    IsInvisibilitySet = true;
                SetRenderingMode((DraneZo.Text.TextRenderingMode) fragmentState.eypz());
                IsRenderingModeSet = true;
            }
            else
            {
                SetStateKind(TextStateKind.Standalone);
            }
        }
        
        /// <summary>
        /// Chains to the default constructor, then looks up a font that matches the family and
        /// style. Bold and italic together give Bold | Italic; neither gives Regular. FontStyle
        /// itself stays unflagged, and only the font (through the Font setter) is marked set.
        /// </summary>
        public TextState(string fontFamily, bool bold, bool italic) : this()
        {
            DraneZo.Text.FontStyles
                a = DraneZo.Text.FontStyles.Regular;
            
            if (bold)
                a = DraneZo.Text.FontStyles.Bold;
            
            if (italic)
                a |= DraneZo.Text.FontStyles.Italic;
            
            Font = DraneZo.Text.FontRepository.FindFont(fontFamily, a);
        }
        
        internal bool GetUnderline()
        {
            return underline;
        }
        
        internal void SetUnderline(bool a)
        {
            underline = a;
        }
        
        internal bool GetStrikeOut()
        {
            return strikeOut;
        }
        
        internal void SetStrikeOut(bool a)
        {
            strikeOut = a;
        }
        
        internal bool GetKerned()
        {
            return kerned;
        }
        
        internal void SetKerned(bool a)
        {
            kerned = a;
        }
        
        internal bool GetOutlined()
        {
            return outlined;
        }
        
        internal void SetOutlined(bool a)
        {
            outlined = a;
        }
        
        internal DraneZo.Color GetBackgroundColor()
        {
            return backgroundColor;
        }
        
        internal void SetBackgroundColor(DraneZo.Color a)
        {
            backgroundColor = a;
        }
        
        internal float GetCharacterSpacing()
        {
            return characterSpacing;
        }
        
        internal void SetCharacterSpacing(float a)
        {
            characterSpacing = a;
        }
        
        internal float GetLineSpacing()
        {
            return lineSpacing;
        }

        internal void SetLineSpacing(float a)
        {
            lineSpacing = a;
        }

        /// <summary>
        /// On the first call a null font is replaced by jyi.cuqu(), and useDefaultFont is then
        /// cleared. After that the stored value is returned as is, so a later SetFont(null) makes
        /// GetFont return null.
        /// </summary>
        internal DraneZo.Text.Font GetFont()
        {
            if (useDefaultFont)
            {
                if (font == null)
                {
                    font = jyi.cuqu();
                }
                useDefaultFont = false;
            }
            return font;
        }
        
        internal void SetFont(DraneZo.Text.Font a)
        {
            font = a;
        }
        
        internal DraneZo.Matrix GetTextMatrix()
        {
            return textMatrix;
        }
        
        internal void SetTextMatrix(DraneZo.Matrix a)
        {
            textMatrix = a;
        }

        internal float GetWordSpacing()
        {
            return wordSpacing;
        }

        internal void SetWordSpacing(float a)
        {
            wordSpacing = a;
        }
        
        internal bool GetInvisible()
        {
            return invisible;
        }
        
        internal void SetInvisible(bool a)
        {
            invisible = a;
        }
        
        internal DraneZo.Text.TextRenderingMode GetRenderingMode()
        {
            return renderingMode;
        }
        
        internal void SetRenderingMode(DraneZo.Text.TextRenderingMode a)
        {
            renderingMode = a;
        }
        
        internal DraneZo.Text.FontStyles GetFontStyles()
        {
            return fontStyle;
        }

        internal void SetFontStyles(DraneZo.Text.FontStyles a)
        {
            fontStyle = a;
        }
        
        internal float GetFontSize()
        {
            return fontSize;
        }
        
        internal void SetFontSize(float a)
        {
            fontSize = a;
        }
        
        internal bool GetHasCharacterWidths()
        {
            return hasCharacterWidths;
        }

        internal void SetHasCharacterWidths(bool a)
        {
            hasCharacterWidths = a;
        }
        
        internal System.Collections.Generic.Dictionary<int, double> GetCharacterWidths()
        {
            return characterWidths;
        }

        internal void SetCharacterWidths(System.Collections.Generic.Dictionary<int, double> a)
        {
            characterWidths = a;
        }
        
        public System.String TabTag
        {
            get
            {
                return StringDecryptor.fnyf(-1480149742);
            }
        }
        
        /// <summary>
        /// Reads the current handler, combines it with a and swaps the result in only if the field
        /// still holds what was read. If another thread changed the field in between, the loop
        /// retries with the new value.
        /// </summary>
        internal void AddFontChanged(System.EventHandler a)
        {
            System.EventHandler current = fontChanged;
            System.EventHandler previous;
            do
            {
                previous = current;
                System.EventHandler combined = (System.EventHandler) System.Delegate.Combine(previous, a);
                current = System.Threading.Interlocked.CompareExchange(ref fontChanged, combined, previous);
            }
            while (current != previous);
        }
        
        /// <summary>
        /// Works like AddFontChanged with Delegate.Remove. Removing a handler that is not
        /// subscribed leaves the list unchanged.
        /// </summary>
        internal void RemoveFontChanged(System.EventHandler a)
        {
            System.EventHandler current = fontChanged;
            System.EventHandler previous;
            do
            {
                previous = current;
                System.EventHandler reduced = (System.EventHandler) System.Delegate.Remove(previous, a);
                current = System.Threading.Interlocked.CompareExchange(ref fontChanged, reduced, previous);
            }
            while (current != previous);
        }
        
        /// <summary>
        /// Uses the same compare-and-swap loop as AddFontChanged for the metricsChanged list, which
        /// HorizontalScaling and FontSize raise.
        /// </summary>
        internal void AddMetricsChanged(System.EventHandler a)
        {
            System.EventHandler current = metricsChanged;
            System.EventHandler previous;
            do
            {
                previous = current;
                System.EventHandler combined = (System.EventHandler) System.Delegate.Combine(previous, a);
                current = System.Threading.Interlocked.CompareExchange(ref metricsChanged, combined, previous);
            }
            while (current != previous);
        }
        
        internal void RemoveMetricsChanged(System.EventHandler a)
        {
            System.EventHandler current = metricsChanged;
            System.EventHandler previous;
            do
            {
                previous = current;
                System.EventHandler reduced = (System.EventHandler) System.Delegate.Remove(previous, a);
                current = System.Threading.Interlocked.CompareExchange(ref metricsChanged, reduced, previous);
            }
            while (current != previous);
        }
        
        /// <summary>
        /// Creates the dictionary on demand, because ClearMeasureCache discards it by setting the
        /// field to null.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, double> GetMeasureCache()
        {
            if (measureCache == null)
            {
                measureCache = new System.Collections.Generic.Dictionary<string, double>();
            }
            return measureCache;
        }
        
        private void SetMeasureCache(System.Collections.Generic.Dictionary<string, double> a)
        {
            measureCache = a;
        }
        
        /// <summary>
        /// Each *IfSet getter returns null or an empty nullable when its flag is clear. Callers can
        /// then tell "not specified" apart from a value that happens to equal the default.
        /// </summary>
        internal DraneZo.Color GetBackgroundColorIfSet()
        {
            if (!IsBackgroundColorSet)
                return null;
            return GetBackgroundColor();
        }
        
        /// <summary>
        /// Each Is*Set property tests, sets or clears one bit of setFlags and leaves the other bits
        /// unchanged. For example, with setFlags = 0x5, clearing this bit gives 0x4.
        /// </summary>
        protected bool IsBackgroundColorSet
        {
            get
            {
                return (setFlags & 0x1) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 1;
                else
                    setFlags &= ~1;
            }
        }
        internal System.Nullable<bool> GetUnderlineIfSet()
        {
            if (!IsUnderlineSet)
                return default(System.Nullable<bool>);
            return new System.Nullable<bool>(GetUnderline());
        }
        protected bool IsUnderlineSet
        {
            get
            {
                return (setFlags & 0x2) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x2;
                else
                    setFlags &= ~0x2;
            }
        }
        internal System.Nullable<bool> GetStrikeOutIfSet()
        {
            if (!IsStrikeOutSet)
                return default(System.Nullable<bool>);
            return new System.Nullable<bool>(GetStrikeOut());
        }
        protected bool IsStrikeOutSet
        {
            get
            {
                return (setFlags & 0x2000) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x2000;
                else
                    setFlags &= ~0x2000;
            }
        }
        internal System.Nullable<float> GetCharacterSpacingIfSet()
        {
            if (!IsCharacterSpacingSet)
                return default(System.Nullable<float>);
            return new System.Nullable<float>(GetCharacterSpacing());
        }
        protected bool IsCharacterSpacingSet
        {
            get
            {
                return (setFlags & 0x4) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x4;
                else
                    setFlags &= ~0x4;
            }
        }
        internal System.Nullable<float> GetLineSpacingIfSet()
        {
            if (!IsLineSpacingSet)
                return default(System.Nullable<float>);
            return new System.Nullable<float>(GetLineSpacing());
        }
        protected bool IsLineSpacingSet
        {
            get
            {
                return (setFlags & 0x8) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x8;
                else
                    setFlags &= ~0x8;
            }
        }
        /// <summary>
        /// Reading through GetFont means the lazy default-font load can run here as well.
        /// </summary>
        internal DraneZo.Text.Font GetFontIfSet()
        {
            if (!IsFontSet)
                return null;
            return GetFont();
        }
        protected bool IsFontSet
        {
            get
            {
                return (setFlags & 0x10) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x10;
                else
                    setFlags &= ~0x10;
            }
        }
        /// <summary>
        /// Reads the field directly instead of the ForegroundColor property, so in attached mode
        /// the fragment's live color is not consulted.
        /// </summary>
        internal DraneZo.Color GetForegroundColorIfSet()
        {
            if (!IsForegroundColorSet)
                return null;
            return foregroundColor;
        }
        protected bool IsForegroundColorSet
        {
            get
            {
                return (setFlags & 0x20) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x20;
                else
                    setFlags &= ~0x20;
            }
        }
        internal DraneZo.Color GetStrokingColorIfSet()
        {
            if (!IsStrokingColorSet)
                return null;
            return strokingColor;
        }
        protected bool IsStrokingColorSet
        {
            get
            {
                return (setFlags & 0x8000) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x8000;
                else
                    setFlags &= ~0x8000;
            }
        }
        /// <summary>
        /// Reads the field directly; the default of 100 is reported only once the value is flagged.
        /// </summary>
        internal System.Nullable<float> GetHorizontalScalingIfSet()
        {
            if (!IsHorizontalScalingSet)
                return default(System.Nullable<float>);
            return new System.Nullable<float>(horizontalScaling);
        }
        protected bool IsHorizontalScalingSet
        {
            get
            {
                return (setFlags & 0x40) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x40;
                else
                    setFlags &= ~0x40;
            }
        }
        internal DraneZo.Matrix GetTextMatrixIfSet()
        {
            if (!IsTextMatrixSet)
                return null;
            return GetTextMatrix();
        }
        protected bool IsTextMatrixSet
        {
            get
            {
                return (setFlags & 0x80) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x80;
                else
                    setFlags &= ~0x80;
            }
        }
        internal System.Nullable<float> GetWordSpacingIfSet()
        {
            if (!IsWordSpacingSet)
                return default(System.Nullable<float>);
            return new System.Nullable<float>(GetWordSpacing());
        }
        protected bool IsWordSpacingSet
        {
            get
            {
                return (setFlags & 0x100) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x100;
                else
                    setFlags &= ~0x100;
            }
        }
        internal System.Nullable<DraneZo.Text.FontStyles> GetFontStyleIfSet()
        {
            if (!IsFontStyleSet)
                return default(System.Nullable<DraneZo.Text.FontStyles>);
            return new System.Nullable<DraneZo.Text.FontStyles>(GetFontStyles());
        }
        protected bool IsFontStyleSet
        {
            get
            {
                return (setFlags & 0x200) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x200;
                else
                    setFlags &= ~0x200;
            }
        }
        internal System.Nullable<float> GetFontSizeIfSet()
        {
            if (!IsFontSizeSet)
                return default(System.Nullable<float>);
            return new System.Nullable<float>(GetFontSize());
        }
        protected bool IsFontSizeSet
        {
            get
            {
                return (setFlags & 0x400) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x400;
                else
                    setFlags &= ~0x400;
            }
        }
        internal System.Nullable<DraneZo.HorizontalAlignment> GetHorizontalAlignmentIfSet()
        {
            if (!IsHorizontalAlignmentSet)
                return default(System.Nullable<DraneZo.HorizontalAlignment>);
            return new System.Nullable<DraneZo.HorizontalAlignment>(horizontalAlignment);
        }
        protected bool IsHorizontalAlignmentSet
        {
            get
            {
                return (setFlags & 0x800) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x800;
                else
                    setFlags &= ~0x800;
            }
        }
        internal System.Nullable<DraneZo.VerticalAlignment> GetVerticalAlignmentIfSet()
        {
            if (!IsVerticalAlignmentSet)
                return default(System.Nullable<DraneZo.VerticalAlignment>);
            return new System.Nullable<DraneZo.VerticalAlignment>(verticalAlignment);
        }
        protected bool IsVerticalAlignmentSet
        {
            get
            {
                return (setFlags & 0x1000) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x1000;
                else
                    setFlags &= ~0x1000;
            }
        }
        /// <summary>
        /// Subscript and Superscript share this one bit. It also keeps ApplyFragment from
        /// overwriting sub/superscript values that were set explicitly.
        /// </summary>
        protected bool IsSubSuperscriptSet
        {
            get
            {
                return (setFlags & 0x4000) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x4000;
                else
                    setFlags &= ~0x4000;
            }
        }
        internal System.Nullable<DraneZo.Text.TextRenderingMode> GetRenderingModeIfSet()
        {
            if (!IsRenderingModeSet)
                return default(System.Nullable<DraneZo.Text.TextRenderingMode>);
            return new System.Nullable<DraneZo.Text.TextRenderingMode>(GetRenderingMode());
        }
        protected bool IsRenderingModeSet
        {
            get
            {
                return (setFlags & 0x10000) != 0;
            }
            set
            {
                if (value)
                    setFlags |= 0x10000;
                else
                    setFlags &= ~0x10000;
            }
        }
        /// <summary>
        /// Invisibility is tracked by its own bool instead of a bit in setFlags, so GetFlags and
        /// SetFlags do not carry it.
        /// </summary>
        internal System.Nullable<bool> GetInvisibilityIfSet()
        {
            if (!IsInvisibilitySet)
                return default(System.Nullable<bool>);
            return new System.Nullable<bool>(GetInvisible());
        }
        protected bool IsInvisibilitySet
        {
            get
            {
                return isInvisibilitySet;
            }
            set
            {
                isInvisibilitySet = value;
            }
        }
        
        internal TextStateKind GetStateKind()
        {
            return stateKind;
        }
        
        internal void SetStateKind(TextStateKind a)
        {
            stateKind = a;
        }
        
        /// <summary>
        /// Sets the state to Attached first, so that the public setters called from InheritFrom
        /// push their values into the content. Sub/superscript comes from the context only when it
        /// was not set explicitly. fontSizeHolder is bound before InheritFrom because the FontSize
        /// setter writes through it.
        /// </summary>
        internal void ApplyFragment(ContentContext a)
        {
            SetStateKind(TextStateKind.Attached);
            contentContext = a;
            fragmentState = a.ccng();
            resourceScope = a.cckz;
            if (!IsSubSuperscriptSet)
            {
                superscript = a.ccmf;
                subscript = a.ccmg;
            }
            fontSizeHolder = a.ccrj();
            // Merges the state with itself: a value already flagged on this state is reapplied
            // through its public setter, and every other value is taken from the fragment.
            InheritFrom(this, a.ccng());
        }
        
        /// <summary>
        /// Returns to standalone mode and drops the content bindings. segment, the stored values
        /// and their flags are kept.
        /// </summary>
        internal void ResetFragment()
        {
            SetStateKind(TextStateKind.Standalone);
            contentContext = null;
            fragmentState = null;
            resourceScope = null;
            fontSizeHolder = null;
        }
        
        /// <summary>
        /// Pushes the holder's size into the content. The FontSize setter calls this after updating
        /// the holder.
        /// </summary>
        private void ApplyFontSize()
        {
            contentContext.ccri(fontSizeHolder);
        }
        
        /// <summary>
        /// For each property, an explicit value on a wins and is reapplied through the public
        /// setter so it reaches the content; otherwise the fragment's value in b is stored raw and
        /// flagged. Some properties have no fragment fallback (see below). The emde/emdf calls on
        /// the resource scope are paired, and the finally block runs emdf even when a step throws.
        /// </summary>
        private void InheritFrom(DraneZo.Text.TextState a, FragmentState b)
        {
            resourceScope.emde();
            try
            {
                // A font that is flagged but null is replaced by TextStamp.hkhz() before it is
                // reapplied.
                if (a.IsFontSet)
                {
                    if (a.GetFont() == null)
                    {
                        a.SetFont(DraneZo.Text.TextStamp.hkhz());
                    }
                    this.Font = a.GetFont();
                }
                else
                {
                    // The fragment's eyqj value is wrapped in a new Font. When it is null,
                    // TextStamp.hkhz() is used instead.
                    this.SetFont(b.eyqj() != null ? new DraneZo.Text.Font(contentContext.ccla.__nd9bf394b4e227ed2cfc3a6de(), b.eyqj()) : DraneZo.Text.TextStamp.hkhz());
                    this.IsFontSet = true;
                }
                if (a.IsFontSizeSet)
                {
                    FontSize = a.GetFontSize();
                }
                else
                {
                    // A fragment size within 0.000001 of zero is treated as missing and replaced
                    // by TextStamp.hkhu. For example, 0 falls back and 12 is kept.
                    this.SetFontSize(System.Math.Abs(b.eyql()) > 0.000001 ? b.eyql() : DraneZo.Text.TextStamp.hkhu);
                    this.IsFontSizeSet = true;
                }
                if (a.IsCharacterSpacingSet)
                {
                    CharacterSpacing = a.GetCharacterSpacing();
                }
                else
                {
                    this.SetCharacterSpacing(b.eypx());
                    this.IsCharacterSpacingSet = true;
                }
                if (a.IsForegroundColorSet)
                {
                    ForegroundColor = a.foregroundColor;
                }
                else
                {
                    this.foregroundColor = ToColor(b.eyqp());
                    this.IsForegroundColorSet = true;
                }
                if (a.IsStrokingColorSet)
                {
                    StrokingColor = a.strokingColor;
                }
                else
                {
                    strokingColor = ToColor(b.eyqr());
                    IsStrokingColorSet = true;
                }
                // Line spacing, font style, background, underline and strike-out have no fragment
                // fallback. They are reapplied only when already flagged and otherwise stay
                // unflagged.
                if (a.IsLineSpacingSet)
                {
                    LineSpacing = a.GetLineSpacing();
                }
                if (a.IsHorizontalScalingSet)
                {
                    HorizontalScaling = a.horizontalScaling;
                }
                else
                {
                    horizontalScaling = b.eyqv();
                    IsHorizontalScalingSet = true;
                }
                // SetTextMatrixValue reapplies the explicit matrix and pushes it to the content
                // while attached. The fallback copies the fragment's matrix values into a new
                // Matrix.
                if (a.IsTextMatrixSet)
                {
                    this.SetTextMatrixValue(a.GetTextMatrix());
                }
                else
                {
                    this.SetTextMatrix(new DraneZo.Matrix(b.eyqx().fiin()));
                    this.IsTextMatrixSet = true;
                }
                if (a.IsWordSpacingSet)
                {
                    WordSpacing = a.GetWordSpacing();
                }
                else
                {
                    this.SetWordSpacing(b.eyrf());
                    this.IsWordSpacingSet = true;
                }
                if (a.IsFontStyleSet)
                {
                    this.FontStyle = a.GetFontStyles();
                }
                if (a.IsBackgroundColorSet)
                {
                    this.BackgroundColor = a.GetBackgroundColor();
                }
                if (a.IsUnderlineSet)
                {
                    this.Underline = a.GetUnderline();
                }
                if (a.IsStrikeOutSet)
                {
                    this.StrikeOut = a.GetStrikeOut();
                }
                // Without an explicit value, the state is invisible when the fragment mode is 3.
                // In that case both the invisibility flag and the rendering-mode flag are raised
                // and the mode is stored.
                if (a.IsInvisibilitySet)
                {
                    this.Invisible = a.GetInvisible();
                }
                else
                {
                    SetInvisible(b.eypz() == 3);
                    if (GetInvisible())
                    {
                        IsInvisibilitySet = true;
                        IsRenderingModeSet = true;
                        this.SetRenderingMode((DraneZo.Text.TextRenderingMode) b.eypz());
                    }
                }
                // The fragment mode is always stored, but it is flagged only when it differs from
                // FillText. A fragment in FillText therefore leaves rendering mode unflagged, and
                // later merges skip it.
                if (a.IsRenderingModeSet)
                {
                    RenderingMode = a.GetRenderingMode();
                }
                else
                {
                    this.SetRenderingMode((DraneZo.Text.TextRenderingMode) b.eypz());
                    if (GetRenderingMode() != DraneZo.Text.TextRenderingMode.FillText)
                    {
                        IsRenderingModeSet = true;
                        if (GetRenderingMode() == DraneZo.Text.TextRenderingMode.Invisible)
                        {
                            IsInvisibilitySet = true;
                        }
                    }
                }
                // isFontSizeScaled is copied before the two setters run, so they do not shrink or
                // restore the already merged size a second time.
                if (a.IsSubSuperscriptSet)
                {
                    isFontSizeScaled = a.isFontSizeScaled;
                    Superscript = a.Superscript;
                    Subscript = a.Subscript;
                }
                // The widths are copied into a new dictionary, so later edits to one state's
                // widths do not reach the other's.
                if (a.HasCharacterWidthsValue() && a.GetCharacterWidthsValue() != null)
                {
                    SetHasCharacterWidthsValue(true);
                    SetCharacterWidthsValue(new System.Collections.Generic.Dictionary<int, double>(a.GetCharacterWidthsValue()));
                }
            }
            finally
            {
                resourceScope.emdf();
            }
        }
        /// <summary>
        /// An attached target takes every core value from textState through CopyFrom. A standalone
        /// target copies only flagged values; when textState is a TextFragmentState whose fragment
        /// has segments, each value missing on textState is taken from that segment's state when
        /// flagged there.
        /// </summary>
        public virtual void ApplyChangesFrom(DraneZo.Text.TextState textState)
        {
            if (GetStateKind() == TextStateKind.Attached)
            {
                CopyFrom(textState);
                return;
            }
            DraneZo.Text.TextFragmentState
                textFragmentState = textState as DraneZo.Text.TextFragmentState;
            DraneZo.Text.TextState
                textState2 = null;
            // The fallback is the TextState of the fragment's segment at index 1.
            if (textFragmentState != null && textFragmentState.GetFragment().Segments.Count > 0)
                textState2 = textFragmentState.GetFragment().Segments[1].TextState;
            if (textFragmentState == null || textState2 == null)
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
                    this.SetTextMatrixValue(textState.GetTextMatrix());
                if (textState.IsWordSpacingSet)
                    WordSpacing = textState.GetWordSpacing();
                if (textState.IsFontStyleSet)
                    FontStyle = textState.GetFontStyles();
                if (textState.IsBackgroundColorSet)
                    BackgroundColor = textState.GetBackgroundColor();
                if (textState.IsUnderlineSet)
                    Underline = textState.GetUnderline();
                if (textState.IsStrikeOutSet)
                    StrikeOut = textState.GetStrikeOut();
                if (textState.IsInvisibilitySet)
                    Invisible = textState.GetInvisible();
                if (textState.IsRenderingModeSet)
                    RenderingMode = textState.GetRenderingMode();
                if (textState.IsHorizontalAlignmentSet)
                    HorizontalAlignment = textState.horizontalAlignment;
                if (textState.IsVerticalAlignmentSet)
                    this.SetVerticalAlignmentValue(textState.verticalAlignment);
                // Skew is copied only when this skew is near zero and the source skew is not: the
                // threshold is 0.001 for X and 0.1 for Y. The tab leader is copied only together
                // with Y skew.
                if (System.Math.Abs(GetSkewX()) < 0.001 && System.Math.Abs(textState.GetSkewX()) > 0.001)
                    SetSkewX(textState.GetSkewX());
                if (System.Math.Abs(GetSkewY()) < 0.1 && System.Math.Abs(textState.GetSkewY()) > 0.1)
                {
                    SetSkewY(textState.GetSkewY());
                    SetTabLeader(textState.GetTabLeader());
                }
                // isFontSizeScaled is copied before the setters, so they see the source's scaling
                // and do not rescale FontSize.
                if (textState.IsSubSuperscriptSet)
                {
                    isFontSizeScaled = textState.isFontSizeScaled;
                    Superscript = textState.Superscript;
                    Subscript = textState.Subscript;
                }
            }
            else
            {
                // This branch applies the two-level lookup: a value flagged on textState comes
                // first, then one flagged on the segment state. If neither is flagged, this state
                // keeps its own value. Stroking color and alignments are included here, but skew,
                // tab leader and sub/superscript are not.
                if (textState.IsFontSet)
                {
                    this.Font = textState.GetFont();
                }
                else if (textState2.IsFontSet)
                {
                    this.Font = textState2.GetFont();
                }
                if (textState.IsFontSizeSet)
                {
                    FontSize = textState.GetFontSize();
                }
                else if (textState2.IsFontSizeSet)
                {
                    FontSize = textState2.FontSize;
                }
                if (textState.IsCharacterSpacingSet)
                {
                    CharacterSpacing = textState.GetCharacterSpacing();
                }
                else if (textState2.IsCharacterSpacingSet)
                {
                    CharacterSpacing = textState2.CharacterSpacing;
                }
                if (textState.IsForegroundColorSet)
                {
                    ForegroundColor = textState.foregroundColor;
                }
                else if (textState2.IsForegroundColorSet)
                {
                    ForegroundColor = textState2.ForegroundColor;
                }
                if (textState.IsStrokingColorSet)
                {
                    StrokingColor = textState.strokingColor;
                }
                else if (textState2.IsStrokingColorSet)
                {
                    StrokingColor = textState2.StrokingColor;
                }
                if (textState.IsLineSpacingSet)
                {
                    LineSpacing = textState.GetLineSpacing();
                }
                else if (textState2.IsLineSpacingSet)
                {
                    LineSpacing = textState2.LineSpacing;
                }
                if (textState.IsHorizontalScalingSet)
                {
                    HorizontalScaling = textState.horizontalScaling;
                }
                else if (textState2.IsHorizontalScalingSet)
                {
                    HorizontalScaling = textState2.HorizontalScaling;
                }
                if (textState.IsTextMatrixSet)
                {
                    this.SetTextMatrixValue(textState.GetTextMatrix());
                }
                else if (textState2.IsTextMatrixSet)
                {
                    this.SetTextMatrixValue(textState2.GetTextMatrixValue());
                }
                if (textState.IsWordSpacingSet)
                {
                    WordSpacing = textState.GetWordSpacing();
                }
                else if (textState2.IsWordSpacingSet)
                {
                    WordSpacing = textState2.WordSpacing;
                }
                if (textState.IsFontStyleSet)
                {
                    FontStyle = textState.GetFontStyles();
                }
                else if (textState2.IsFontStyleSet)
                {
                    FontStyle = textState2.GetFontStyles();
                }
                if (textState.IsBackgroundColorSet)
                {
                    BackgroundColor = textState.GetBackgroundColor();
                }
                else if (textState2.IsBackgroundColorSet)
                {
                    BackgroundColor = textState2.GetBackgroundColor();
                }
                if (textState.IsUnderlineSet)
                {
                    Underline = textState.GetUnderline();
                }
                else if (textState2.IsUnderlineSet)
                {
                    Underline = textState2.Underline;
                }
                if (textState.IsStrikeOutSet)
                {
                    StrikeOut = textState.GetStrikeOut();
                }
                else if (textState2.IsStrikeOutSet)
                {
                    StrikeOut = textState2.StrikeOut;
                }
                if (textState.IsInvisibilitySet)
                {
                    Invisible = textState.GetInvisible();
                }
                else if (textState2.IsInvisibilitySet)
                {
                    Invisible = textState2.Invisible;
                }
                if (textState.IsRenderingModeSet)
                {
                    RenderingMode = textState.GetRenderingMode();
                }
                else if (textState2.IsRenderingModeSet)
                {
                    RenderingMode = textState2.RenderingMode;
                }
                if (textState.IsHorizontalAlignmentSet)
                {
                    this.HorizontalAlignment = textState.horizontalAlignment;
                }
                else if (textState2.IsHorizontalAlignmentSet)
                {
                    this.HorizontalAlignment = textState2.horizontalAlignment;
                }
                if (textState.IsVerticalAlignmentSet)
                {
                    this.SetVerticalAlignmentValue(textState.verticalAlignment);
                }
                else if (textState2.IsVerticalAlignmentSet)
                {
                    this.SetVerticalAlignmentValue(textState2.verticalAlignment);
                }
            }
            // Character widths are copied on both paths, as a new dictionary.
            if (textState.HasCharacterWidthsValue() && textState.GetCharacterWidthsValue() != null)
            {
                this.SetHasCharacterWidthsValue(true);
                this.SetCharacterWidthsValue(new System.Collections.Generic.Dictionary<int, double>(textState.GetCharacterWidthsValue()));
            }
        }
        
        /// <summary>
        /// Font, size, character spacing, foreground, horizontal scaling, text matrix and word
        /// spacing are copied unconditionally, through the source's public getters. The remaining
        /// properties follow their flags, and line spacing and stroking color are not copied.
        /// </summary>
        private void CopyFrom(DraneZo.Text.TextState a)
        {
            this.Font = a.Font;
            FontSize = a.FontSize;
            CharacterSpacing = a.CharacterSpacing;
            ForegroundColor = a.ForegroundColor;
            HorizontalScaling = a.HorizontalScaling;
            this.SetTextMatrixValue(a.GetTextMatrixValue());
            WordSpacing = a.WordSpacing;
            if (a.IsFontStyleSet)
                FontStyle = a.GetFontStyles();
            if (a.IsBackgroundColorSet)
                BackgroundColor = a.GetBackgroundColor();
            if (a.IsUnderlineSet)
                Underline = a.GetUnderline();
            if (a.IsStrikeOutSet)
                StrikeOut = a.GetStrikeOut();
            if (a.IsInvisibilitySet)
                Invisible = a.GetInvisible();
            if (a.IsRenderingModeSet)
                RenderingMode = a.GetRenderingMode();
            if (a.IsSubSuperscriptSet)
            {
                isFontSizeScaled = a.isFontSizeScaled;
                Superscript = a.Superscript;
                Subscript = a.Subscript;
            }
            if (a.HasCharacterWidthsValue() && a.GetCharacterWidthsValue() != null)
            {
                SetHasCharacterWidthsValue(true);
                SetCharacterWidthsValue(new System.Collections.Generic.Dictionary<int, double>(a.GetCharacterWidthsValue()));
            }
        }
        /// <summary>
        /// Assigns each flagged decoration to itself through its public setter. While attached,
        /// this rewrites the background, underline and strike-out after a change to size, font,
        /// scaling or sub/superscript.
        /// </summary>
        private void ReapplyDecorations()
        {
            if (IsBackgroundColorSet)
                BackgroundColor = GetBackgroundColor();
            if (IsUnderlineSet)
                Underline = GetUnderline();
            if (IsStrikeOutSet)
                StrikeOut = GetStrikeOut();
        }
        
        /// <summary>
        /// Converts a content paint to a Color by its runtime type: lfc goes through RGB, lxi
        /// through CMYK and dsb through gray. Any other type, including null, gives black.
        /// </summary>
        private static DraneZo.Color ToColor(IChildSource a)
        {
            if (a is lfc)
            {
                return FromRgbColor((lfc) a);
            }
            else if (a is lxi)
            {
                return FromCmyk((lxi) a);
            }
            else if (a is dsb)
            {
                return FromGray((dsb) a);
            }
            return DraneZo.Color.FromRgb(System.Drawing.Color.Black);
        }
        
        /// <summary>
        /// A color with a pattern color space is turned into a paint by the content context for
        /// rectangle b. Any other color is converted by its number of components.
        /// </summary>
        internal IChildSource CreatePaint(DraneZo.Color a, DraneZo.Rectangle b)
        {
            IChildSource
                c;
            if (a.PatternColorSpace != null)
            {
                c = contentContext.ccpu(a.PatternColorSpace, b);
            }
            else
            {
                c = ToPaint(fragmentState.eyqp(), a);
            }
            return c;
        }
        
        internal static IChildSource ToPaint(IChildSource a, DraneZo.Color b)
        {
            IChildSource
                c = ToPaintFromColor(b);
            return c;
        }
        
        /// <summary>
        /// The number of components selects the paint type: 1 gives gray, 3 gives RGB and 4 gives
        /// CMYK. Any other count gives lfc(0, 0, 0).
        /// </summary>
        internal static IChildSource ToPaintFromColor(DraneZo.Color a)
        {
            if (a.Data.Length == 1)
            {
                return ToGray(a);
            }
            else if (a.Data.Length == 3)
            {
                return ToRgb(a);
            }
            else if (a.Data.Length == 4)
                return ToCmyk(a);
            return new lfc(0d, 0d, 0d);
        }
        
        /// <summary>
        /// Converts with hcwz first and then uses the first three Data entries of the result.
        /// </summary>
        internal static lfc ToRgb(DraneZo.Color a)
        {
            DraneZo.Color b = a.hcwz();
            return new lfc(b.Data[0], b.Data[1], b.Data[2]);
        }
        
        internal static DraneZo.Color FromRgbColor(lfc a)
        {
            return DraneZo.Color.FromRgb(a.dbnk(), a.dbnm(), a.dbno());
        }
        
        /// <summary>
        /// Converts with hcxa first and then uses Data[0] of the result as the gray level.
        /// </summary>
        internal static dsb ToGray(DraneZo.Color a)
        {
            dsb
                b = new dsb(a.hcxa().Data[0]);
            
            return b;
        }
        
        internal static DraneZo.Color FromGray(dsb a)
        {
            DraneZo.Color
                b = DraneZo.Color.FromGray(a.bftx());
            return b;
        }
        
        /// <summary>
        /// Converts with hcxb first and then uses the four Data entries of the result.
        /// </summary>
        internal static lxi ToCmyk(DraneZo.Color a)
        {
            DraneZo.Color b = a.hcxb();
            return new lxi(b.Data[0], b.Data[1], b.Data[2], b.Data[3]);
        }
        
        internal static DraneZo.Color FromCmyk(lxi a)
        {
            DraneZo.Color
                b = DraneZo.Color.FromCmyk(a.dfmt(), a.dfmv(), a.dfmx(), a.dfmz());
            
            return b;
        }
        
        internal virtual DraneZo.Matrix GetTextMatrixValue()
        {
            return GetTextMatrix();
        }
        
        /// <summary>
        /// Stores and flags the matrix. While attached, it flushes the segment and passes the six
        /// components A–F to ccog; when that returns true the matrix is stored again.
        /// </summary>
        internal virtual void SetTextMatrixValue(DraneZo.Matrix a)
        {
            IsTextMatrixSet = true;
            SetTextMatrix(a);
            if (GetStateKind() == TextStateKind.Attached)
            {
                segment.FlushChanges();
                if (contentContext.ccog(new double[]{a.A, a.B, a.C, a.D, a.E, a.F}))
                    SetTextMatrix(a);
            }
        }
        
        /// <summary>
        /// While attached, the segment is flushed and the spacing is written to the fragment
        /// through ccrf. The measure cache is cleared in both modes, because MeasureWidth adds this
        /// spacing once per character.
        /// </summary>
        public virtual float CharacterSpacing
        {
            get
            {
                return GetCharacterSpacing();
            }
            set
            {
                this.IsCharacterSpacingSet = true;
                this.SetCharacterSpacing(value);
                if (GetStateKind() == TextStateKind.Attached)
                {
                    segment.FlushChanges();
                    SetCharacterSpacing(value);
                    segment.GetFragment().ccrf(value);
                }
                ClearMeasureCache();
            }
        }
        
        /// <summary>
        /// Only stored and flagged. Nothing is written to the content and the measure cache is
        /// kept, because MeasureWidth does not read line spacing.
        /// </summary>
        public virtual float LineSpacing
        {
            get
            {
                return GetLineSpacing();
            }
            set
            {
                IsLineSpacingSet = true;
                SetLineSpacing(value);
            }
        }
        
        /// <summary>
        /// While attached, the value is written to the fragment through ccod. The decorations are
        /// then rebuilt, the width cache is cleared and metricsChanged is raised, in both modes.
        /// </summary>
        public virtual float HorizontalScaling
        {
            get
            {
                return horizontalScaling;
            }
            set
            {
                IsHorizontalScalingSet = true;
                horizontalScaling = value;
                if (GetStateKind() == TextStateKind.Attached)
                {
                    segment.FlushChanges();
                    segment.GetFragment().ccod(value);
                    horizontalScaling = value;
                }
                ReapplyDecorations();
                ClearMeasureCache();
                if (metricsChanged != null)
                    metricsChanged(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Turning subscript on first turns superscript off, then scales FontSize by 0.583 unless
        /// it is already scaled. Turning it off while superscript is also off divides the size
        /// back. For example, switching from superscript to subscript at a base size of 12:
        /// Superscript = false restores 12, and Subscript = true scales it again to 6.996.
        /// </summary>
        public virtual bool Subscript
        {
            get
            {
                return subscript;
            }
            set
            {
                IsSubSuperscriptSet = true;
                if (value)
                {
                    Superscript = false;
                }
                subscript = value;
                if (value)
                {
                    if (!isFontSizeScaled)
                    {
                        // Sizes within 0.01 of zero are not scaled, and isFontSizeScaled stays
                        // false for them.
                        if (System.Math.Abs(FontSize) >= 0.01)
                        {
                            FontSize = (float) (FontSize * 0.583);
                            isFontSizeScaled = true;
                        }
                    }
                }
                // The size is restored only when neither mode remains on. Dividing by 0.583 undoes
                // the earlier multiplication, up to float rounding.
                if (!value && !Superscript)
                {
                    if (isFontSizeScaled)
                    {
                        if (System.Math.Abs(FontSize) >= 0.01)
                        {
                            FontSize = (float) (FontSize / 0.583);
                            isFontSizeScaled = false;
                        }
                    }
                }
                // While attached, the flag is written to the fragment through ccrr, after the
                // FontSize changes above have already reached the content.
                if (GetStateKind() == TextStateKind.Attached)
                {
                    segment.FlushChanges();
                    segment.GetFragment().ccrr(value);
                }
                ReapplyDecorations();
                ClearMeasureCache();
            }
        }
        
        /// <summary>
        /// Mirrors Subscript: it uses the same 0.583 factor and the shared isFontSizeScaled flag,
        /// and writes to the fragment through ccrq.
        /// </summary>
        public virtual bool Superscript
        {
            get
            {
                return superscript;
            }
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
                    if (!isFontSizeScaled)
                    {
                        if (System.Math.Abs(FontSize) >= 0.01)
                        {
                            FontSize = (float) (FontSize * 0.583);
                            isFontSizeScaled = true;
                        }
                    }
                }
                if (!value && !Subscript)
                {
                    if (isFontSizeScaled)
                    {
                        if (System.Math.Abs(FontSize) >= 0.01)
                        {
                            FontSize = (float) (FontSize / 0.583);
                            isFontSizeScaled = false;
                        }
                    }
                }
                if (GetStateKind() == TextStateKind.Attached)
                {
                    segment.FlushChanges();
                    segment.GetFragment().ccrq(value);
                }
                ReapplyDecorations();
                ClearMeasureCache();
            }
        }

        /// <summary>
        /// Empties the dictionary and then drops it. GetMeasureCache builds a new one on the next
        /// measurement.
        /// </summary>
        private void ClearMeasureCache()
        {
            GetMeasureCache().Clear();
            SetMeasureCache(null);
        }
        
        /// <summary>
        /// While attached, the value is written to the fragment through ccrg. The measure cache is
        /// not cleared, because MeasureWidth does not read word spacing.
        /// </summary>
        public virtual float WordSpacing
        {
            get
            {
                return GetWordSpacing();
            }
            set
            {
                IsWordSpacingSet = true;
                SetWordSpacing(value);
                if (GetStateKind() == TextStateKind.Attached)
                {
                    segment.FlushChanges();
                    SetWordSpacing(value);
                    segment.GetFragment().ccrg(GetWordSpacing());
                }
            }
        }

        /// <summary>
        /// When nothing marks the state invisible, it is unflagged and attached, the getter asks
        /// the fragment about the segment's character range. A true answer is then kept in the raw
        /// field.
        /// </summary>
        public virtual bool Invisible
        {
            get
            {
                if (GetInvisible() || IsInvisibilitySet || GetStateKind() != TextStateKind.Attached)
                    return GetInvisible();
                SetInvisible(segment.GetFragment().ccsm(segment.StartCharIndex, segment.EndCharIndex));
                return GetInvisible();
            }
            // Setting invisibility also flags and sets the rendering mode: Invisible for true,
            // FillText for false. While attached, the fragment is updated through ccrh only when
            // its mode number differs from the new one.
            set
            {
                IsInvisibilitySet = true;
                SetInvisible(value);
                IsRenderingModeSet = true;
                SetRenderingMode(value ? DraneZo.Text.TextRenderingMode.Invisible : DraneZo.Text.TextRenderingMode.FillText);
                if (GetStateKind() != TextStateKind.Attached)
                    return;
                segment.FlushChanges();
                SetInvisible(value);
                if (segment.GetFragment().ccng().eypz() != (int) GetRenderingMode())
                    segment.GetFragment().ccrh(GetInvisible() ? DraneZo.Text.TextRenderingMode.Invisible : DraneZo.Text.TextRenderingMode.FillText);
            }
        }
        
        /// <summary>
        /// While attached, the getter reads the fragment's live mode and ignores the stored field.
        /// </summary>
        public virtual DraneZo.Text.TextRenderingMode RenderingMode
        {
            get
            {
                if (GetStateKind() == TextStateKind.Attached)
                    return (DraneZo.Text.TextRenderingMode) fragmentState.eypz();
                return GetRenderingMode();
            }
            // Any mode other than Invisible clears the invisibility flag, so later merges no
            // longer copy invisibility. The fragment is flushed and updated only when its mode
            // differs.
            set
            {
                IsRenderingModeSet = true;
                SetRenderingMode(value);
                if (value == DraneZo.Text.TextRenderingMode.Invisible)
                {
                    IsInvisibilitySet = true;
                    SetInvisible(true);
                }
                else
                {
                    IsInvisibilitySet = false;
                    SetInvisible(false);
                }
                if (GetStateKind() != TextStateKind.Attached)
                    return;
                SetRenderingMode(value);
                if (segment.GetFragment().ccng().eypz() != (int) GetRenderingMode())
                {
                    segment.FlushChanges();
                    segment.GetFragment().ccrh(value);
                }
            }
        }
        
        internal virtual bool HasCharacterWidthsValue()
        {
            return GetHasCharacterWidths();
        }
        
        internal virtual void SetHasCharacterWidthsValue(bool a)
        {
            SetHasCharacterWidths(a);
        }
        
        internal virtual System.Collections.Generic.Dictionary<int, double> GetCharacterWidthsValue()
        {
            return GetCharacterWidths();
        }
        
        /// <summary>
        /// A null dictionary sets the has-widths flag to false. The measure cache is cleared
        /// because these widths are added to every measured width.
        /// </summary>
        internal virtual void SetCharacterWidthsValue(System.Collections.Generic.Dictionary<int, double> a)
        {
            SetCharacterWidths(a);
            SetHasCharacterWidths(GetCharacterWidths() != null);
            ClearMeasureCache();
        }
        
        /// <summary>
        /// While attached, the size is read from and written through fontSizeHolder, and
        /// ApplyFontSize then pushes it into the content. The decorations are rebuilt, the cache is
        /// cleared and metricsChanged is raised in both modes.
        /// </summary>
        public virtual float FontSize
        {
            get
            {
                if (GetStateKind() == TextStateKind.Attached)
                {
                    return (float) fontSizeHolder.eoil();
                }
                return GetFontSize();
            }
            set
            {
                IsFontSizeSet = true;
                SetFontSize(value);
                if (GetStateKind() == TextStateKind.Attached)
                {
                    segment.FlushChanges();
                    fontSizeHolder.eoim(value);
                    ApplyFontSize();
                }
                ReapplyDecorations();
                ClearMeasureCache();
                if (metricsChanged != null)
                    metricsChanged(this, System.EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// While attached, eyqz().fiil maps a zero input together with the size converted to
        /// pixels, and again with the size converted to points. When fihw and fiic of eyqz() are
        /// both within 0.001 of zero, the first outputs replace the second ones. The result is -c +
        /// d. A standalone state instead returns the difference of the two values the font model
        /// gives for FontSize.
        /// </summary>
        internal virtual float GetLineHeight()
        {
            if (GetStateKind() == TextStateKind.Attached)
            {
                double
                    a = 0;
                
                double
                    b = 0;
                
                double c;
                double d;
                
                contentContext.ccng().eyqz().fiil(a, contentContext.ccng().eyqj().ToPixels(FontSize), out a, out c);
                
                contentContext.ccng().eyqz().fiil(b, contentContext.ccng().eyqj().ToPoints(FontSize), out b, out d);
                
                if (contentContext.ccng().eyqz().fihw() > -0.001 && contentContext.ccng().eyqz().fihw() < 0.001 && contentContext.ccng().eyqz().fiic() > -0.001 && contentContext.ccng().eyqz().fiic() < 0.001)
                {
                    c = a;
                    d = b;
                }
                return (float) (-c + d);
            }
            return (float) (-this.Font.ResolveFontModel().__nc37d773bfae174eb108bb06f().Cos(FontSize) + this.Font
                .ResolveFontModel().__nc37d773bfae174eb108bb06f().Sin(FontSize));
        }
        
        public virtual DraneZo.Text.Font Font
        {
            get
            {
                if (GetStateKind() == TextStateKind.Attached)
                {
                    // When the fragment's descriptor is no longer the one the cached font holds,
                    // the font is reinitialized from the fragment before it is returned.
                    if (fragmentState.eyqj() != this.GetFont().GetDescriptor())
                    {
                        GetFont().Initialize(contentContext.ccla, fragmentState.eyqj());
                    }
                }
                return GetFont();
            }
            // While attached, a descriptor for the new font is obtained from the content context,
            // and the cached font is reinitialized when the descriptor's key changes. When the
            // font model differs from the descriptor's font, the segment's text is assigned to
            // itself so the segment processes it again with the new font.
            set
            {
                IsFontSet = true;
                SetFont(value);
                if (GetStateKind() == TextStateKind.Attached)
                {
                    segment.FlushChanges();
                    DraneZo.Text.FontDescriptor
                        a = null;
                    if (value.GetCurrentDescriptor() != null)
                    {
                        // The ccnr path is used only when the descriptor has a bold entry and its
                        // __n1a3f66ceda2e2c1068150c4f test passes. Any other descriptor goes
                        // through ccnp with the segment text.
                        if (value.GetCurrentDescriptor().GetFontBold() != null && value.GetCurrentDescriptor().__n1a3f66ceda2e2c1068150c4f())
                        {
                            a = contentContext.ccnr(value.GetCurrentDescriptor().GetFontBold(), value.IsEmbedded, value.IsSubset, segment.Text, segment.GetNoCharacterBehavior(), value.GetCurrentDescriptor(), value);
                        }
                        else
                        {
                            a = contentContext.ccnp(value.GetCurrentDescriptor(), segment.Text);
                        }
                    }
                    // When no descriptor has been found yet, the descriptor is created from the
                    // resolved font model, with no existing descriptor passed.
                    if (a == null)
                        a = contentContext.ccnr(value.ResolveFontModel(), value.IsEmbedded, value.IsSubset, segment.Text, segment.GetNoCharacterBehavior(), null, value);
                    
                    if (a != null)
                    {
                        if (GetFont().GetCurrentDescriptor() == null || GetFont().GetCurrentDescriptor().__necf11d093adab5fa6f371a4f() != a.__necf11d093adab5fa6f371a4f())
                        {
                            GetFont().Initialize(contentContext.ccla, a);
                        }
                    }
                    if (a != null && value.ResolveFontModel() != a.GetFont())
                    {
                        segment.Text = segment.Text;
                    }
                }
                ReapplyDecorations();
                ClearMeasureCache();
                if (fontChanged != null)
                    fontChanged(this, System.EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Uses the same self-assignment of the segment text as the Font setter, and only while
        /// attached.
        /// </summary>
        private void OnFontChanged(object a, System.EventArgs b)
        {
            if (GetStateKind() == TextStateKind.Attached)
            {
                segment.Text = segment.Text;
            }
        }
        
        public virtual DraneZo.Color ForegroundColor
        {
            // While attached, the color is rebuilt from the fragment's fill paint. When the
            // fragment mode is 1 and eyqn exceeds a tenth of eyql, the stroking color is used
            // instead. For example, with eyql 12, an eyqn of 1.5 (more than 1.2) selects the
            // stroking color.
            get
            {
                if (GetStateKind() == TextStateKind.Attached)
                {
                    foregroundColor = ToColor(fragmentState.eyqp());
                    if (fragmentState.eypz() == 1)
                    {
                        if (this.fragmentState.eyqn() > this.fragmentState.eyql() / 10f)
                        {
                            foregroundColor = this.StrokingColor;
                        }
                    }
                }
                return foregroundColor;
            }
            set
            {
                SetForeground(value, null);
            }
        }
        
        /// <summary>
        /// While attached, the getter reads the fragment's stroke paint and ignores the stored
        /// field.
        /// </summary>
        public virtual DraneZo.Color StrokingColor
        {
            get
            {
                if (GetStateKind() == TextStateKind.Attached)
                {
                    return ToColor(fragmentState.eyqr());
                }
                return strokingColor;
            }
            set
            {
                SetStroking(value, null);
            }
        }
        
        /// <summary>
        /// Stores and flags the color and, while attached, writes the fill paint and the color's A
        /// value through ccpx. The segment is flushed only when it does not cover the whole text:
        /// for text of length 5, a segment 0..4 skips the flush and a segment 1..4 flushes.
        /// </summary>
        internal void SetForeground(DraneZo.Color a, DraneZo.Rectangle b)
        {
            IsForegroundColorSet = true;
            foregroundColor = a;
            if (GetStateKind() == TextStateKind.Attached)
            {
                if (segment.StartCharIndex != 0 || segment.EndCharIndex != contentContext.ccnd().cmev().Length - 1)
                {
                    segment.FlushChanges();
                }
                contentContext.ccpx(CreatePaint(a, b), a.A);
                foregroundColor = a;
            }
        }
        
        /// <summary>
        /// Follows the same pattern as SetForeground for the stroke paint, which is written through
        /// ccpz. A standalone state only stores and flags the color.
        /// </summary>
        internal void SetStroking(DraneZo.Color a, DraneZo.Rectangle b)
        {
            IsStrokingColorSet = true;
            strokingColor = a;
            if (GetStateKind() != TextStateKind.Attached)
                return;
            if (segment.StartCharIndex != 0 || segment.EndCharIndex != contentContext.ccnd().cmev().Length - 1)
            {
                segment.FlushChanges();
            }
            contentContext.ccpz(CreatePaint(a, b));
            strokingColor = a;
        }

        public virtual bool Underline
        {
            // While attached and unflagged, with ToAttemptGetUnderlineFromSource on, the getter
            // looks for an underline in the content around the segment. Finding one sets the raw
            // value to true but leaves the flag clear.
            get
            {
                if (GetStateKind() == TextStateKind.Attached)
                {
                    if (IsUnderlineSet)
                        return GetUnderline();
                    if (segment != null && segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource && contentContext != null)
                    {
                        System.Collections.Generic.List<qij>
                            list = contentContext.ccse(resourceScope.emcq(), false);

                        if (contentContext.ccsb(list) != null)
                            SetUnderline(true);
                    }
                }
                return GetUnderline();
            }
            set
            {
                // Setting false clears the flag, so "no underline" is not copied by the merge
                // routines. Both branches flush while attached and redraw the underline when
                // ToAttemptGetUnderlineFromSource is on. The false branch then calls ccpa, and the
                // true branch calls ccoy.
                if (value == false)
                {
                    IsUnderlineSet = false;
                    SetUnderline(value);
                    if (GetStateKind() == TextStateKind.Attached)
                    {
                        segment.FlushChanges();
                        if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            ApplyUnderline(GetUnderline());
                        }
                        contentContext.ccpa();
                    }
                }
                else
                {
                    IsUnderlineSet = true;
                    SetUnderline(value);
                    if (GetStateKind() == TextStateKind.Attached)
                    {
                        segment.FlushChanges();
                        if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            ApplyUnderline(GetUnderline());
                        }
                        contentContext.ccoy(value);
                    }
                }
            }
        }

        /// <summary>
        /// When ccsu reports false and ccrx yields a rectangle, ccsa is applied to that rectangle
        /// with a, and the method returns true. In every other case it returns ccsu's result.
        /// </summary>
        internal bool ApplyUnderline(bool a)
        {
            bool b = contentContext.ccsu();
            if (!b)
            {
                DraneZo.Rectangle
                    c;
                
                if (contentContext.ccrx(out c))
                {
                    contentContext.ccsa(c, a);
                    return true;
                }
            }
            return b;
        }
        
        public virtual bool StrikeOut
        {
            // Works like the Underline getter, except that the content lookup does not depend on
            // ToAttemptGetUnderlineFromSource.
            get
            {
                if (GetStateKind() == TextStateKind.Attached)
                {
                    if (IsStrikeOutSet)
                        return GetStrikeOut();
                    if (segment != null && contentContext != null)
                    {
                        System.Collections.Generic.List<qij>
                            list = contentContext.ccse(resourceScope.emcq(), false);

                        if (contentContext.ccsc(list) != null)
                            SetStrikeOut(true);
                    }
                }
                return GetStrikeOut();
            }
            set
            {
                // As with Underline, false clears the flag. While attached, ccou is used for false
                // and ccot for true.
                if (value == false)
                {
                    IsStrikeOutSet = false;
                    SetStrikeOut(value);
                    if (GetStateKind() == TextStateKind.Attached)
                    {
                        segment.FlushChanges();
                        contentContext.ccou();
                    }
                }
                else
                {
                    IsStrikeOutSet = true;
                    SetStrikeOut(value);
                    if (GetStateKind() == TextStateKind.Attached)
                    {
                        segment.FlushChanges();
                        contentContext.ccot(value);
                    }
                }
            }
        }
        public virtual DraneZo.Color BackgroundColor
        {
            // While attached and unflagged, with ToAttemptGetUnderlineFromSource on, the getter
            // takes the raw color from the fill paint of the item ccsd finds.
            get
            {
                if (GetStateKind() == TextStateKind.Attached)
                {
                    if (IsBackgroundColorSet)
                        return GetBackgroundColor();
                    if (segment != null && segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource && contentContext != null)
                    {
                        qij
                            a = null;

                        System.Collections.Generic.List<qij>
                            list = contentContext.ccse(resourceScope.emcq(), false);

                        a = contentContext.ccsd(list);
                        if (a != null)
                        {
                            SetBackgroundColor(ToColor(a.eowy().eica().eyqp()));
                        }
                    }
                }
                return GetBackgroundColor();
            }
            set
            {
                // Assigning Color.Empty clears the flag and, while attached, calls ccpk. Any other
                // color is flagged and written through ccpl. The segment is flushed only when it
                // does not span the whole text.
                if (value == DraneZo.Color.Empty)
                {
                    IsBackgroundColorSet = false;
                    SetBackgroundColor(value);
                    if (GetStateKind() != TextStateKind.Attached)
                        return;
                    if (segment.StartCharIndex != 0 || segment.EndCharIndex != contentContext.ccnd().cmev().Length - 1)
                    {
                        segment.FlushChanges();
                    }
                    contentContext.ccpk();
                }
                else
                {
                    IsBackgroundColorSet = true;
                    SetBackgroundColor(value);
                    if (GetStateKind() != TextStateKind.Attached)
                        return;
                    if (segment.StartCharIndex != 0 || segment.EndCharIndex != contentContext.ccnd().cmev().Length - 1)
                    {
                        segment.FlushChanges();
                    }
                    contentContext.ccpl(ToPaintFromColor(value), true);
                }
            }
        }
        
        /// <summary>
        /// ORs style a into b. For example, Bold added to Italic gives Bold | Italic.
        /// </summary>
        private static void AddStyle(DraneZo.Text.FontStyles a, ref DraneZo.Text.FontStyles b)
        {
            b = b | a;
        }
        /// <summary>
        /// Resolution order: the explicit style; then the raw Bold or Italic bits; then Regular
        /// when no font is set; otherwise a style derived from the font model's flags, the
        /// descriptor and the font name. When nothing has been found and the rendering mode is
        /// FillThenStrokeText, the result is Bold. A FontNotFoundException during resolution gives
        /// Regular.
        /// </summary>
        public virtual DraneZo.Text.FontStyles FontStyle
        {
            get
            {
                DraneZo.Text.FontStyles b = default;
                if (IsFontStyleSet)
                    return GetFontStyles();
                try
                {
                    if ((GetFontStyles() & DraneZo.Text.FontStyles.Bold) != 0 || (GetFontStyles() & DraneZo.Text.FontStyles.Italic) != 0)
                        return GetFontStyles();
                    
                    b = DraneZo.Text.FontStyles.Regular;
                    if (!IsFontSet)
                        return b;
                    
                    if (this.Font.ResolveFontModel() != null)
                    {
                        if ((this.Font.ResolveFontModel().__n8e836865e7f49f37c897e81f() & StyleSheetRef.Bold) != 0)
                        {
                            AddStyle(DraneZo.Text.FontStyles.Bold, ref b);
                        }
                        if ((this.Font.ResolveFontModel().__n8e836865e7f49f37c897e81f() & StyleSheetRef.Italic) != 0)
                        {
                            AddStyle(DraneZo.Text.FontStyles.Italic, ref b);
                        }
                    }
                    // The descriptor test runs only when the model gave no style. It adds Italic
                    // when the descriptor dictionary holds that key with a numeric value below -1.
                    if (b == DraneZo.Text.FontStyles.Regular && this.Font.GetCurrentDescriptor() != null)
                    {
                        php
                            descriptorDictionary = this.Font.GetCurrentDescriptor().GetClipPath() as php;

                        if (descriptorDictionary != null && descriptorDictionary.eiuw().__nb94a0d23bf64166ccedf2baf(StringDecryptor.fnyf(-1480035075)) && descriptorDictionary.eiuw()[StringDecryptor.fnyf(-1480035075)].__n1a06bea8c0d750546fe42364().__n5cffb8407beea9e50f1b4063() < -1)
                        {
                            AddStyle(DraneZo.Text.FontStyles.Italic, ref b);
                        }
                    }
                    string fontName = this.Font.FontName;
                    
                    if (fontName.Contains(StringDecryptor.fnyf(-1480036758)) || fontName.Contains(StringDecryptor.fnyf(-1479905885)))
                    {
                        AddStyle(DraneZo.Text.FontStyles.Bold, ref b);
                    }
                    
                    if (fontName.Contains(StringDecryptor.fnyf(-1479872582)) || fontName.Contains(StringDecryptor.fnyf(-1479906235)) || fontName.Contains(StringDecryptor.fnyf(-1479942233)) || fontName.Contains(StringDecryptor.fnyf(-1479869141)))
                    {
                        AddStyle(DraneZo.Text.FontStyles.Italic, ref b);
                    }
                    // A style found from the model, descriptor or name is returned at once, so the
                    // rendering-mode rule below applies only when none was found.
                    if (b != DraneZo.Text.FontStyles.Regular)
                        return b;
                    
                    if (IsRenderingModeSet && RenderingMode == DraneZo.Text.TextRenderingMode.FillThenStrokeText)
                    {
                        AddStyle(DraneZo.Text.FontStyles.Bold, ref b);
                        // When the fragment belongs to a Page, a message with the segment's text
                        // and position is passed to the page's hhxu.
                        if (segment != null && segment.GetFragment() != null)
                        {
                            DraneZo.Page page = segment.GetFragment().ccng().eyrr() as DraneZo.Page;
                            if (page != null)
                            {
                                string message = string.Format(StringDecryptor.fnyf(-1480149730), segment.Text, segment.Position);
                                page.hhxu(message);
                            }
                        }
                    }
                }
                catch (DraneZo.Text.FontNotFoundException)
                {
                    return DraneZo.Text.FontStyles.Regular;
                }
                
                return b;
            }
            // The style is stored and flagged first, so it stays even when a later step fails.
            // With a font set, a font of the same family and the new style is looked up, keeps the
            // old IsEmbedded value and replaces the font through the Font setter.
            set
            {
                IsFontStyleSet = true;
                SetFontStyles(value);
                try
                {
                    if (!IsFontSet)
                        return;
                    
                    DraneZo.Text.Font
                        a = null;

                    try
                    {
                        // A PdfException from the lookup is ignored, and the current font stays.
                        a = DraneZo.Text.FontRepository.FindFont(FontManager.fxzy(this.Font.FontName), value);
                        if (a != null)
                        {
                            a.IsEmbedded = this.Font.IsEmbedded;
                            this.Font = a;
                            SetFontStyles(value);
                        }
                    }
                    catch (DraneZo.PdfException)
                    {
                    }
                    
                    if (GetStateKind() != TextStateKind.Attached)
                        return;
                    
                    // While attached, each requested style the font model does not provide itself
                    // is written through ccra, and the segment is flushed first. With both
                    // missing, one call passes Bold | Italic.
                    bool b = false, c = false;
                    if ((value & DraneZo.Text.FontStyles.Bold) != 0 && (this.Font.ResolveFontModel().__n8e836865e7f49f37c897e81f() & StyleSheetRef.Bold) == 0)
                    {
                        b = true;
                    }
                    if ((value & DraneZo.Text.FontStyles.Italic) != 0 && (this.Font.ResolveFontModel().__n8e836865e7f49f37c897e81f() & StyleSheetRef.Italic) == 0)
                    {
                        c = true;
                    }
                    if (b & c)
                    {
                        segment.FlushChanges();
                        contentContext.ccra(DraneZo.Text.FontStyles.Bold | DraneZo.Text.FontStyles.Italic);
                    }
                    else if (b)
                    {
                        segment.FlushChanges();
                        contentContext.ccra(DraneZo.Text.FontStyles.Bold);
                    }
                    else if (c)
                    {
                        segment.FlushChanges();
                        contentContext.ccra(DraneZo.Text.FontStyles.Italic);
                    }
                }
                catch
                {
                }
            }
        }
        
        /// <summary>
        /// Only stored and flagged. It is not written to the content.
        /// </summary>
        public virtual DraneZo.HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return horizontalAlignment;
            }
            set
            {
                IsHorizontalAlignmentSet = true;
                horizontalAlignment = value;
            }
        }
        
        internal virtual DraneZo.VerticalAlignment GetVerticalAlignmentValue()
        {
            return verticalAlignment;
        }
        
        /// <summary>
        /// Stores and flags the value. This is the only setter for vertical alignment.
        /// </summary>
        internal virtual void SetVerticalAlignmentValue(DraneZo.VerticalAlignment a)
        {
            IsVerticalAlignmentSet = true;
            verticalAlignment = a;
        }
        
        internal DraneZo.Color GetForegroundColor()
        {
            return foregroundColor;
        }
        
        internal void SetForegroundColor(DraneZo.Color a)
        {
            foregroundColor = a;
        }
        
        internal DraneZo.Color GetStrokingColor()
        {
            return strokingColor;
        }
        
        internal void SetStrokingColor(DraneZo.Color a)
        {
            strokingColor = a;
        }
        
        internal float GetHorizontalScaling()
        {
            return horizontalScaling;
        }
        
        internal void SetHorizontalScaling(float a)
        {
            horizontalScaling = a;
        }
        
        public virtual DraneZo.Text.CoordinateOrigin CoordinateOrigin
        {
            get
            {
                return coordinateOrigin;
            }
            set
            {
                coordinateOrigin = value;
            }
        }

        internal double GetSkewX()
        {
            return skewX;
        }
        
        internal void SetSkewX(double a)
        {
            skewX = a;
        }
        
        internal double GetSkewY()
        {
            return skewY;
        }
        
        internal void SetSkewY(double a)
        {
            skewY = a;
        }

        internal DraneZo.Text.TabLeaderType GetTabLeader()
        {
            return tabLeader;
        }
        
        internal void SetTabLeader(DraneZo.Text.TabLeaderType a)
        {
            tabLeader = a;
        }
        
        /// <summary>
        /// Exposes the raw bit set. The separate invisibility flag is not included.
        /// </summary>
        internal int GetFlags()
        {
            return setFlags;
        }
        
        internal void SetFlags(int a)
        {
            setFlags = a;
        }
        
        /// <summary>
        /// Returns the width of a at the current size. When b is true the italic branch is skipped,
        /// and MeasureString always passes true. Results are cached by the string alone. So every
        /// setter that changes an input to this formula must call ClearMeasureCache: character
        /// spacing, horizontal scaling, font size, font, sub/superscript and character widths.
        /// </summary>
        private double MeasureWidth(string a, bool b)
        {
            double
                e, f; double c, d;
            // A cache hit returns at once, so every input of the formula must clear the cache when
            // it changes.
            if (GetMeasureCache().TryGetValue(a, out double
                                       g))
            {
                return g;
            }
            // While attached, the width comes from the current descriptor at the property
            // FontSize, which is read from fontSizeHolder.
            if (GetStateKind() == TextStateKind.Attached)
            {
                c = this.Font.GetCurrentDescriptor().MeasureText(a, FontSize);
                if (!b && IsFontStyleSet && (GetFontStyles() & DraneZo.Text.FontStyles.Italic) != 0)
                {
                    DraneZo.Text.FontDescriptor
                        a2 = this.Font.GetCurrentDescriptor();

                    char
                        a3 = a[a.Length - 1];

                    e = a2.MeasureText(a3.ToString(), FontSize);
                    d = c + e * 0;
                }
                else
                {
                    d = c;
                }
            }
            else
            {
                // In standalone mode a string accepted by lao.danm is first transformed, and the
                // transformation behaviour comes from the segment's TextEditOptions when present.
                // Otherwise TrueType fonts are measured glyph by glyph, and other fonts through
                // the font model's Scale.
                lao languageExtension = lao.danm(a);
                if (languageExtension != null)
                {
                    var languageTransformation = DraneZo.Text.TextEditOptions.LanguageTransformation.Default;
                    if (segment != null && null != segment.TextEditOptions)
                    {
                        languageTransformation = segment.TextEditOptions.LanguageTransformationBehavior;
                    }
                    var text = languageExtension.__nc7f626864320f0db266b68a7(a, true, languageTransformation);
                    c = this.Font.ResolveFontModel().__nc37d773bfae174eb108bb06f().Scale(text, FontSize);
                }
                else if (this.Font.ResolveFontModel() is DraneZo.Text.TrueTypeFont)
                {
                    c = MeasureGlyphWidth(a, FontSize);
                }
                else
                {
                    c = this.Font.ResolveFontModel().__nc37d773bfae174eb108bb06f().Scale(a, FontSize);
                }
                if (!b && IsFontStyleSet && (GetFontStyles() & DraneZo.Text.FontStyles.Italic) != 0)
                {
                    IGraphicsState7
                        a2 = this.Font.ResolveFontModel().__nc37d773bfae174eb108bb06f();

                    char
                        a3 = a[a.Length - 1];

                    e = a2.Scale(a3.ToString(), FontSize);
                    d = c + e * 0;
                }
                else
                {
                    d = c;
                }
            }
            // Worked example: a base width of 50 for a 5-character string with spacing 1 gives 55,
            // and HorizontalScaling 80 then gives 44.
            d += CharacterSpacing * a.Length;
            f = d * HorizontalScaling / 100;
            // Each entry whose key is less than the string length adds its value once. For
            // example, with {0: 2, 7: 3} and a length of 5 only the 2 is added, giving 46.
            if (GetCharacterWidthsValue() != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<int, double> kvp in GetCharacterWidthsValue())
                {
                    if (a.Length > kvp.Key)
                    {
                        f += kvp.Value;
                    }
                }
            }
            // The result is stored under the exact string, including the spacing, scaling and
            // width terms.
            GetMeasureCache()[a] = f;
            return f;
        }
        
        /// <summary>
        /// Sums the width of each code point's glyph, each normalized by GetColor to a 1000-unit
        /// scale, then scales by size b. An unknown code point uses the glyph from jux.cuds(). For
        /// example, width 600 with GetColor 1000 at size 12 gives 600 × 12 / 1000 = 7.2.
        /// </summary>
        private double MeasureGlyphWidth(string a, double b)
        {
            uint[] c = ToCodePoints(a);
            double d = 0;
            for (int i = 0; i < c.Length; i++)
            {
                DraneZo.Text.Glyph e = this.Font.ResolveFontModel().__n61849bfcec882cebf797eb44().__n05af6e03db6bb745564f1dc7(c[i]);
                if (e == null)
                {
                    e = jux.cuds();
                }
                d += this.Font.ResolveFontModel().__nc37d773bfae174eb108bb06f().GetWidthOf(e) / this.Font
                    .ResolveFontModel().__nc37d773bfae174eb108bb06f().GetColor() * 1000d;
            }
            return d * b / 1000;
        }

        /// <summary>
        /// Combines surrogate pairs into a single code point and skips the low surrogate. For
        /// example, "A" followed by U+1F600 gives [0x41, 0x1F600]. A lone surrogate makes
        /// char.ConvertToUtf32 throw; the raw char is then added instead and the exception is
        /// passed to FontFileEncoder.chtu.
        /// </summary>
        private static uint[] ToCodePoints(string a)
        {
            System.Collections.Generic.List<uint>
                b = new System.Collections.Generic.List<uint>();

            uint
                c = default;

            for (int d = 0; d < a.Length; d++)
            {
                try
                {
                    int
                        e = char.ConvertToUtf32(a, d);

                    c = (uint) e;
                    if (c > 0xffff)
                    {
                        d++;
                    }
                    b.Add(c);
                }
                catch (System.Exception f)
                {
                    b.Add(a[d]);
                    DraneZo.Text.FontFileEncoder.chtu(f);
                }
            }
            return b.ToArray();
        }

        /// <summary>
        /// Passes true, so the italic step in MeasureWidth is not used, and results go through the
        /// shared cache.
        /// </summary>
        public virtual double MeasureString(string str)
        {
            return MeasureWidth(str, true);
        }
        
        /// <summary>
        /// Reads the raw stored size through GetFontSize, so an attached state's fontSizeHolder is
        /// not consulted.
        /// </summary>
        public double MeasureHeight(char character)
        {
            return Font.GetCurrentDescriptor().GetCharWidth(character, GetFontSize());
        }
        
        /// <summary>
        /// Measures a at size 1 and returns how many times that width fits into b.Width. For
        /// example, a width of 20 in a 100-wide rectangle gives 5. A zero width is replaced by 1,
        /// so the result is then b.Width.
        /// </summary>
        internal virtual double GetScaledWidth(string a, DraneZo.Rectangle b)
        {
            double
                a1;
            
            if (GetStateKind() == TextStateKind.Attached)
            {
                a1 = this.Font.GetCurrentDescriptor().MeasureText(a, 1d);
            }
            else
            {
                a1 = this.Font.ResolveFontModel().__nc37d773bfae174eb108bb06f().Scale(a, 1d);
            }
            return b.Width / (a1 == 0 ? 1 : a1);
        }
        
        internal bool IsDefault()
        {
            // True only when the font is absent or has the default name, the size is 10 or 0,
            // character, line and word spacing are 0, the foreground is black, no style, underline
            // or strike-out was set explicitly and no background is written. Sub/superscript is
            // not examined.
            // Reading Font here can trigger the lazy default-font load.
            if ((Font == null || Font.FontName == StringDecryptor.fnyf(-1479667691)) && (FontSize == 10F || FontSize == 0F) && CharacterSpacing == 0F
                && ForegroundColor.hcxc(DraneZo.Color.Black) && LineSpacing == 0F && WordSpacing == 0F
                && !IsFontStyleSet && !IsUnderlineSet && !IsStrikeOutSet
                && (BackgroundColor == null || BackgroundColor.hcxc(DraneZo.Color.Empty)))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Writes nothing when IsDefault holds. Otherwise most attributes are written only when
        /// flagged; the foreground is written when not black and the background when set and not
        /// empty. Numbers go through ToString with the current culture, which is the culture
        /// ReadXml's Convert calls use.
        /// </summary>
        internal void WriteXml(System.Xml.XmlTextWriter a, string b)
        {
            if (IsDefault())
                return;
            a.WriteStartElement(b);
            if (IsFontSet)
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1479927468), this.Font.FontName);
            }
            if (IsFontSizeSet)
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1480561602), FontSize.ToString());
            }
            if (IsCharacterSpacingSet)
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1480561647), CharacterSpacing.ToString());
            }
            if (!ForegroundColor.hcxc(DraneZo.Color.Black))
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1480149608), ForegroundColor.ToString());
            }
            if (BackgroundColor != null && !BackgroundColor.hcxc(DraneZo.Color.Empty))
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1479681999), BackgroundColor.ToString());
            }
            if (IsLineSpacingSet)
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1480547499), LineSpacing.ToString());
            }
            if (IsWordSpacingSet)
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1480561438), WordSpacing.ToString());
            }
            if (IsFontStyleSet)
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1480149618), System.Convert.ToInt32(GetFontStyles()).ToString());
            }
            if (IsUnderlineSet)
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1480396123), Underline.ToString());
            }
            if (IsStrikeOutSet)
            {
                a.WriteAttributeString(StringDecryptor.fnyf(-1480395435), StrikeOut.ToString());
            }
            a.WriteEndElement();
        }
        
        /// <summary>
        /// Each recognized attribute is assigned through its public setter, so it is flagged and,
        /// while attached, written to the content. Unknown attribute names are skipped.
        /// </summary>
        internal void ReadXml(System.Xml.XmlReader a)
        {
            int
                tagAttrCount = a.AttributeCount;

            for (int i = 0; i < tagAttrCount; i++)
            {
                a.MoveToAttribute(i);
                string attributeName = a.Name;
                if (attributeName == null)
                    continue;
                if (attributeName == StringDecryptor.fnyf(-1479927468))
                    this.Font = DraneZo.Text.FontRepository.FindFont(a.Value);
                else if (attributeName == StringDecryptor.fnyf(-1480561602))
                    FontSize = System.Convert.ToSingle(a.Value);
                else if (attributeName == StringDecryptor.fnyf(-1480561647))
                    CharacterSpacing = System.Convert.ToSingle(a.Value);
                else if (attributeName == StringDecryptor.fnyf(-1479681999))
                    BackgroundColor = DraneZo.Color.Parse(a.Value);
                else if (attributeName == StringDecryptor.fnyf(-1480149608))
                    ForegroundColor = DraneZo.Color.Parse(a.Value);
                else if (attributeName == StringDecryptor.fnyf(-1480561438))
                    WordSpacing = System.Convert.ToSingle(a.Value);
                else if (attributeName == StringDecryptor.fnyf(-1480547499))
                    LineSpacing = System.Convert.ToSingle(a.Value);
                else if (attributeName == StringDecryptor.fnyf(-1480149618))
                    FontStyle = (DraneZo.Text.FontStyles) System.Convert.ToInt32(a.Value);
                else if (attributeName == StringDecryptor.fnyf(-1480396123))
                    Underline = System.Convert.ToBoolean(a.Value);
                else if (attributeName == StringDecryptor.fnyf(-1480395435))
                    StrikeOut = System.Convert.ToBoolean(a.Value);
            }
            // After a tab-stop element, the four Reads have already advanced the reader, so
            // tabstopElement lets the next pass inspect the current node without another Read.
            bool tabstopElement = false;
            while (tabstopElement || a.Read())
            {
                tabstopElement = false;
                switch (a.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        // This branch requires this state to be a TextFragmentState; on a plain
                        // TextState the cast throws InvalidCastException. Any other element, text
                        // or end element ends reading, and remaining node types such as whitespace
                        // are skipped.
                        if (a.Name == StringDecryptor.fnyf(-1480149570))
                        {
                            var f = (DraneZo.Text.TextFragmentState) this;
                            f.SetTabStops(new DraneZo.Text.TabStops());
                            f.TabStops.ReadXml(a);
                            a.Read();
                            a.Read();
                            a.Read();
                            a.Read();
                            tabstopElement = true;
                        }
                        else
                        {
                            return;
                        }
                        break;
                    case System.Xml.XmlNodeType.Text:
                        return;
                    case System.Xml.XmlNodeType.EndElement:
                        return;
                }
            }
        }
        
        /// <summary>
        /// Builds a standalone copy that takes only the flagged properties, set through the public
        /// setters so the flags carry over. The text matrix, vertical alignment, character widths,
        /// skew and tab leader are not copied.
        /// </summary>
        internal virtual DraneZo.Text.TextState Clone()
        {
            DraneZo.Text.TextState
                a = new DraneZo.Text.TextState();

            if (IsFontSet)
            {
                a.Font = GetFont();
            }
            if (IsFontSizeSet)
                a.FontSize = FontSize;
            
            if (IsCharacterSpacingSet)
                a.CharacterSpacing = GetCharacterSpacing();
            
            if (IsForegroundColorSet)
                a.ForegroundColor = foregroundColor;
            
            if (IsStrokingColorSet)
                a.StrokingColor = strokingColor;
            
            if (IsLineSpacingSet)
                a.LineSpacing = GetLineSpacing();
            
            if (IsHorizontalScalingSet)
                a.HorizontalScaling = horizontalScaling;
            
            if (IsWordSpacingSet)
                a.WordSpacing = GetWordSpacing();
            
            if (IsFontStyleSet)
                a.FontStyle = GetFontStyles();
            
            if (IsBackgroundColorSet)
                a.BackgroundColor = GetBackgroundColor();
            
            if (IsUnderlineSet)
                a.Underline = GetUnderline();
            
            if (IsStrikeOutSet)
                a.StrikeOut = GetStrikeOut();
            
            if (IsInvisibilitySet)
                a.Invisible = GetInvisible();
            
            if (IsRenderingModeSet)
                a.RenderingMode = GetRenderingMode();
            
            if (IsHorizontalAlignmentSet)
                a.HorizontalAlignment = horizontalAlignment;
            
            // isFontSizeScaled is copied first so the setters do not rescale. For example, a
            // superscript source at 6.996 from 12 gives a clone at 6.996: Superscript = true sees
            // the size already scaled, and Subscript = false restores nothing while superscript is
            // on.
            if (IsSubSuperscriptSet)
            {
                a.isFontSizeScaled = isFontSizeScaled;
                a.Superscript = Superscript;
                a.Subscript = Subscript;
            }
            return a;
        }
        
        /// <summary>
        /// Fills in only the font, size, foreground and line spacing that this state lacks. It
        /// reads a's public getters, so an attached a supplies its live values, and each copied
        /// value becomes flagged here.
        /// </summary>
        internal void CopyMissingFrom(DraneZo.Text.TextState a)
        {
            if (!IsFontSet)
                this.Font = a.Font;
            if (!IsFontSizeSet)
                FontSize = a.FontSize;
            if (!IsForegroundColorSet)
                ForegroundColor = a.ForegroundColor;
            if (!IsLineSpacingSet)
                LineSpacing = a.LineSpacing;
        }
    }
}
