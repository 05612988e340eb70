/*
 * Keeps the formatting of a piece of text (font, size, spacing, scaling, colors, decorations,
 * rendering mode, alignment and tab settings) and works in one of two modes chosen by the state
 * kind. When detached, each property setter only stores its value and sets a bit in a flag mask,
 * so that the copy, merge, clone and XML code can tell explicit values from defaults. When
 * attached to a text segment, AttachToSegment pulls every unset value from the segment's graphics
 * state through InheritFrom. After that, getters read live values from that graphics state, and
 * setters first commit the segment's pending edits and then push the change into the segment's
 * content. Measured widths are cached per string, and every setter that can change a width clears
 * the cache; font, size and scaling changes also raise the font-changed or layout-changed event
 * for listeners.
 */
using System;
using System.Collections.Generic;

using DraneZo;

using Color   = DraneZo.Color;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents information and font properties of text.
    /// </summary>
    public partial class TextState
    {
        private bool underline;
        private bool strikeOut;
        private bool flagOne;
        private bool flagTwo;
        private Color backgroundColor;
        private float characterSpacing;
        private float lineSpacing;
        private Color foregroundColor = Color.DefaultTextColor;
        private Color strokingColor = Color.DefaultTextColor;
        /// <summary>
        /// Percentage applied to measured widths: MeasureWidth multiplies by this value and divides
        /// by 100. The default of 100 leaves widths unchanged, and 50 halves them.
        /// </summary>
        private float horizontalScaling = 100f;
        private bool subscript;
        private bool superscript;
        /// <summary>
        /// Records whether the font size currently carries the 0.583 sub/superscript reduction. The
        /// Subscript and Superscript setters use it so that the size shrinks once on entering
        /// either mode and is restored once on leaving both.
        /// </summary>
        private bool isScriptSizeApplied;
        private Matrix textMatrix;
        private float wordSpacing;
        private bool invisible;
        private TextRenderingMode renderingMode;
        private FontStyles fontStyle;
        private float fontSize;
        private bool hasCharacterAdjustments;
        /// <summary>
        /// Maps a character-count threshold to a width correction. MeasureWidth adds each entry's
        /// value to the width of every string longer than that entry's key.
        /// </summary>
        private Dictionary<int, double> characterWidthAdjustments;
        /// <summary>
        /// The graphics state, operator state and color types are filled by AttachToSegment and set
        /// back to null by DetachFromSegment. The attached-mode branches dereference them without a
        /// null check, so they must be present whenever the state kind is Attached.
        /// </summary>
        private GraphicsState5 graphicsState;
        private TextSegment3 operatorState;
        private TextSegment segment;
        private ColorTypes colorTypes;
        private VerticalAlignment verticalAlignment = VerticalAlignment.Bottom;
        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;
        private CoordinateOrigin coordinateOrigin = CoordinateOrigin.Descender;
        private double tabOffset;
        private double tabWidth;
        private TabLeaderType tabLeader = TabLeaderType.None;
        private EventHandler fontChanged;
        private EventHandler layoutChanged;
        /// <summary>
        /// While attached, the FontSize getter and setter read and write this object instead of the
        /// fontSize field, and PushDisplacement hands it to the operator state.
        /// </summary>
        private FlaggedFloat displacement;
        /// <summary>
        /// Cache of measured widths keyed by the exact string measured. It is created lazily by
        /// GetMeasureCache and dropped by ClearMeasureCache whenever a setter changes something
        /// that affects width.
        /// </summary>
        private Dictionary<string, double> measureCache;
        /// <summary>
        /// Invisibility has its own "explicitly set" flag outside setFlags, so GetFlagsValue and
        /// SetFlagsValue do not carry it.
        /// </summary>
        private bool isInvisibilitySet;
        /// <summary>
        /// Bit mask of explicitly set properties: 1 background, 2 underline, 4 character spacing, 8
        /// line spacing, 16 font, 32 foreground color, 64 horizontal scaling, 128 text matrix, 256
        /// word spacing, 512 font style, 1024 font size, 2048 horizontal alignment, 4096 vertical
        /// alignment, 8192 strike-out, 16384 sub/superscript, 32768 stroking color and 65536
        /// rendering mode.
        /// </summary>
        private int setFlags;
        private Font font;
        /// <summary>
        /// When true, the first call to GetFontValue supplies a default font if none is stored and
        /// then clears this flag, so the substitution happens at most once per instance.
        /// </summary>
        private bool useDefaultFont;
        private TextStateKind stateKind;

        /// <summary>
        /// Default tab stop value.
        /// </summary>
        public readonly float TabstopDefaultValue = 8f;

        /// <summary>
        /// Initializes a new instance of the TextState class.
        /// </summary>
        /// <param name="backgroundColor">A Color object that represents the background color of the text.</param>
        /// <param name="foregroundColor">A Color object that represents the foreground color of the text.</param>
        /// <param name="fontStyle">A FontStyles object that represents the style flags of the text.</param>
        /// <param name="font">A Font object that represents the font of the text.</param>
        /// <param name="fontSize">A Single that represents the size of the text.</param>
        internal TextState(Color backgroundColor, Color foregroundColor, FontStyles fontStyle, Font font, float fontSize)
        {
            // Each value goes through its public setter, so every assignment here sets its flag
            // and raises the same events as a later assignment would. The state kind is not
            // assigned here, so it keeps the enum's default value.
            this.BackgroundColor = backgroundColor;
            this.ForegroundColor = foregroundColor;
            this.FontStyle = fontStyle;
            // The font is assigned after the style. At that point IsFontSet is still false, so the
            // FontStyle setter returns early: the style is stored but not used to look up a styled
            // font.
            this.Font = font;
            this.FontSize = fontSize;
        }

        internal TextState(System.Drawing.Color bColor, System.Drawing.Color fColor, FontStyles fontStyle, Font font, float fontSize)
        {
            // System.Drawing colors are converted to the library's Color type through
            // Color.FromRgb before being stored through the setters.
            this.BackgroundColor = Color.FromRgb(bColor);
            this.ForegroundColor = Color.FromRgb(fColor);
            this.FontStyle = fontStyle;
            this.Font = font;
            this.FontSize = fontSize;
        }

        /// <summary>
        /// Initializes a new instance of the TextState class.
        /// </summary>
        public TextState()
        {
            // Detached, so setters only store values. The font is left null and supplied lazily by
            // GetFontValue on first read.
            this.SetStateKind(TextStateKind.Detached);
            this.useDefaultFont = true;
        }

        /// <summary>
        /// Initializes a new instance of the TextState class with font parameters.
        /// </summary>
        /// <param name="fontFamily">A string that represents family name of font.</param>
        /// <param name="bold">If true the font is bold; otherwise, false.</param>
        /// <param name="italic">If true the font is italic; otherwise, false.</param>
        public TextState(string fontFamily, bool bold, bool italic)
            : this()
        {
            // Bold and italic combine as flags. For example, bold=true and italic=true gives
            // Bold|Italic, italic alone gives Italic (Regular ORed with Italic), and neither
            // leaves Regular.
            FontStyles fontStyles = FontStyles.Regular;
            if (bold)
            {
                fontStyles = FontStyles.Bold;
            }
            if (italic)
            {
                fontStyles |= FontStyles.Italic;
            }
            // Assigned through the Font setter, so IsFontSet becomes true. Because this() left the
            // state detached, no segment is touched.
            this.Font = FontRepository.FindFont(fontFamily, fontStyles);
        }

        internal TextState(GraphicsState5 gs)
        {
        }

        internal TextState(TextSegment ts)
        {
            // The link runs both ways: the segment's TextState points back to this instance, and
            // later setters use this.segment to commit edits.
            this.segment = ts;
            ts.TextState = this;
            if (ts.GetBindingState() == TextStateKind.Attached)
            {
                // AttachToSegment sets the kind to Attached and runs InheritFrom. The lines below
                // then overwrite spacing, scaling, matrix, word spacing, invisibility and
                // rendering mode directly from the graphics state and mark each as set.
                this.AttachToSegment(ts.GetPortion());

                // Character spacing is taken from the graphics state's GetLineWidth value, the
                // same source InheritFrom uses when spacing is unset.
                this.SetCharacterSpacingValue(this.graphicsState.GetLineWidth());
                this.IsCharacterSpacingSet = true;

                this.horizontalScaling = this.graphicsState.GetHorizontalScaling();
                this.IsHorizontalScalingSet = true;

                // The matrix is rebuilt from the graphics state's array, so the stored Matrix is a
                // separate instance from the one the graphics state returned.
                this.SetTextMatrixValue(new Matrix(this.graphicsState.GetTextMatrix().ToArray()));
                this.IsTextMatrixSet = true;

                this.SetWordSpacingValue(this.graphicsState.GetWordSpacing());
                this.IsWordSpacingSet = true;

                // Render mode 3 counts as invisible. The invisibility flag is set only in that
                // case, so that for visible text the Invisible getter can still probe the segment
                // for overlapping text.
                this.SetInvisibleValue(this.graphicsState.GetTextRenderMode() == 3);
                if (this.GetInvisibleValue()) this.IsInvisibilitySet = true;

                this.SetRenderingModeValue((TextRenderingMode)this.graphicsState.GetTextRenderMode());
                this.IsRenderingModeSet = true;
            }
            else
            {
                // Segments that are not bound get a detached state, so every later setter only
                // stores values.
                this.SetStateKind(TextStateKind.Detached);
            }
        }

        /// <summary>
        /// The Get…Value and Set…Value pairs read and write the raw fields only. Unlike the public
        /// properties, they set no flag, touch no segment and clear no cache, which is why the
        /// attached-mode code uses them to store values it has already pushed.
        /// </summary>
        internal bool GetUnderlineValue()
        {
            return this.underline;
        }

        internal void SetUnderlineValue(bool value)
        {
            this.underline = value;
        }

        internal bool GetStrikeOutValue()
        {
            return this.strikeOut;
        }

        internal void SetStrikeOutValue(bool value)
        {
            this.strikeOut = value;
        }

        internal bool GetFlagOne()
        {
            return this.flagOne;
        }

        internal void SetFlagOne(bool value)
        {
            this.flagOne = value;
        }

        internal bool GetFlagTwo()
        {
            return this.flagTwo;
        }

        internal void SetFlagTwo(bool value)
        {
            this.flagTwo = value;
        }

        internal Color GetBackgroundColorValue()
        {
            return this.backgroundColor;
        }

        internal void SetBackgroundColorValue(Color value)
        {
            this.backgroundColor = value;
        }

        internal float GetCharacterSpacingValue()
        {
            return this.characterSpacing;
        }

        internal void SetCharacterSpacingValue(float value)
        {
            this.characterSpacing = value;
        }

        internal float GetLineSpacingValue()
        {
            return this.lineSpacing;
        }

        internal void SetLineSpacingValue(float value)
        {
            this.lineSpacing = value;
        }

        /// <summary>
        /// Returns the stored font. On the first call for an instance built with the public
        /// constructor, a null font is replaced by FontDefaults2.GetDefaultFont().
        /// </summary>
        internal Font GetFontValue()
        {
            if (this.useDefaultFont)
            {
                if (this.font == null)
                {
                    this.font = FontDefaults2.GetDefaultFont();
                }
                // After this point a later null font is returned as null; the default font is not
                // substituted again.
                this.useDefaultFont = false;
            }
            return this.font;
        }

        internal void SetFontValue(Font value)
        {
            this.font = value;
        }

        internal Matrix GetTextMatrixValue()
        {
            return this.textMatrix;
        }

        internal void SetTextMatrixValue(Matrix value)
        {
            this.textMatrix = value;
        }

        internal float GetWordSpacingValue()
        {
            return this.wordSpacing;
        }

        internal void SetWordSpacingValue(float value)
        {
            this.wordSpacing = value;
        }

        internal bool GetInvisibleValue()
        {
            return this.invisible;
        }

        internal void SetInvisibleValue(bool value)
        {
            this.invisible = value;
        }

        internal TextRenderingMode GetRenderingModeValue()
        {
            return this.renderingMode;
        }

        internal void SetRenderingModeValue(TextRenderingMode value)
        {
            this.renderingMode = value;
        }

        internal FontStyles GetFontStyleValue()
        {
            return this.fontStyle;
        }

        internal void SetFontStyleValue(FontStyles value)
        {
            this.fontStyle = value;
        }

        internal float GetFontSizeValue()
        {
            return this.fontSize;
        }

        internal void SetFontSizeValue(float value)
        {
            this.fontSize = value;
        }

        internal bool GetHasCharacterAdjustments()
        {
            return this.hasCharacterAdjustments;
        }

        internal void SetHasCharacterAdjustments(bool value)
        {
            this.hasCharacterAdjustments = value;
        }

        internal Dictionary<int, double> GetCharacterWidthAdjustments()
        {
            return this.characterWidthAdjustments;
        }

        internal void SetCharacterWidthAdjustments(Dictionary<int, double> value)
        {
            this.characterWidthAdjustments = value;
        }

        /// <summary>
        /// Gets the tab-stop character value.
        /// </summary>
        public string TabTag
        {
            // The tab-stop tag is fixed as a single tab character, independent of any tab width or
            // leader stored in this state.
            get
            {
                return "\t";
            }
        }


        internal void AddFontChangedHandler(EventHandler value)
        {
            // Lock-free add: it combines the handler into the current delegate and swaps it in
            // only if the field still holds the delegate that was read. If another thread changed
            // the field in between, CompareExchange returns the newer value and the loop retries
            // with it.
            EventHandler eventHandler = this.fontChanged;
            EventHandler value2;
            do
            {
                value2 = eventHandler;
                EventHandler value3 = (EventHandler)Delegate.Combine(value2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.fontChanged, value3, value2);
            }
            while (eventHandler != value2);
        }

        /// <summary>
        /// Removal uses the same compare-and-retry loop, so a concurrent add or remove on the same
        /// event is not lost.
        /// </summary>
        internal void RemoveFontChangedHandler(EventHandler value)
        {
            EventHandler eventHandler = this.fontChanged;
            EventHandler value2;
            do
            {
                value2 = eventHandler;
                EventHandler value3 = (EventHandler)Delegate.Remove(value2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.fontChanged, value3, value2);
            }
            while (eventHandler != value2);
        }

        /// <summary>
        /// Same retrying compare-exchange pattern as the font-changed accessors, applied to the
        /// layout-changed event.
        /// </summary>
        internal void AddLayoutChangedHandler(EventHandler value)
        {
            EventHandler eventHandler = this.layoutChanged;
            EventHandler value2;
            do
            {
                value2 = eventHandler;
                EventHandler value3 = (EventHandler)Delegate.Combine(value2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.layoutChanged, value3, value2);
            }
            while (eventHandler != value2);
        }

        internal void RemoveLayoutChangedHandler(EventHandler value)
        {
            EventHandler eventHandler = this.layoutChanged;
            EventHandler value2;
            do
            {
                value2 = eventHandler;
                EventHandler value3 = (EventHandler)Delegate.Remove(value2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.layoutChanged, value3, value2);
            }
            while (eventHandler != value2);
        }

        /// <summary>
        /// Creates the cache on demand, so after ClearMeasureCache sets it to null the next
        /// measurement starts with an empty dictionary.
        /// </summary>
        private Dictionary<string, double> GetMeasureCache()
        {
            if (this.measureCache == null)
            {
                this.measureCache = new Dictionary<string, double>();
            }
            return this.measureCache;
        }

        private void SetMeasureCache(Dictionary<string, double> value)
        {
            this.measureCache = value;
        }

        /// <summary>
        /// Each …IfSet accessor returns null when its flag is clear, which lets callers tell "never
        /// set" apart from a value equal to the default.
        /// </summary>
        internal Color GetBackgroundColorIfSet()
        {
            if (this.IsBackgroundColorSet) return this.GetBackgroundColorValue();
            else return null;
        }

        /// <summary>
        /// Each protected Is…Set property maps to one bit of setFlags: assigning true ORs the bit
        /// in, and assigning false masks it out with its complement, leaving the other bits
        /// unchanged.
        /// </summary>
        protected bool IsBackgroundColorSet
        {
            get
            {
                return (this.setFlags & 1) != 0;
            }
            set
            {
                if (value) this.setFlags |= 1;
                else this.setFlags &= ~1;
            }
        }

        internal bool? GetUnderlineIfSet()
        {
            if (this.IsUnderlineSet) return this.GetUnderlineValue();
            else return null;
        }

        protected bool IsUnderlineSet
        {
            get
            {
                return (this.setFlags & 2) != 0;
            }
            set
            {
                if (value) this.setFlags |= 2;
                else this.setFlags &= ~2;
            }
        }

        internal bool? GetStrikeOutIfSet()
        {
            if (this.IsStrikeOutSet) return this.GetStrikeOutValue();
            else return null;
        }

        protected bool IsStrikeOutSet
        {
            get
            {
                return (this.setFlags & 8192) != 0;
            }
            set
            {
                if (value) this.setFlags |= 8192;
                else this.setFlags &= ~8192;
            }
        }

        internal float? GetCharacterSpacingIfSet()
        {
            if (this.IsCharacterSpacingSet) return this.GetCharacterSpacingValue();
            else return null;
        }

        protected bool IsCharacterSpacingSet
        {
            get
            {
                return (this.setFlags & 4) != 0;
            }
            set
            {
                if (value) this.setFlags |= 4;
                else this.setFlags &= ~4;
            }
        }

        internal float? GetLineSpacingIfSet()
        {
            if (this.IsLineSpacingSet) return this.GetLineSpacingValue();
            else return null;
        }

        protected bool IsLineSpacingSet
        {
            get
            {
                return (this.setFlags & 8) != 0;
            }
            set
            {
                if (value) this.setFlags |= 8;
                else this.setFlags &= ~8;
            }
        }

        internal Font GetFontIfSet()
        {
            if (this.IsFontSet) return this.GetFontValue();
            else return null;
        }

        protected bool IsFontSet
        {
            get
            {
                return (this.setFlags & 16) != 0;
            }
            set
            {
                if (value) this.setFlags |= 16;
                else this.setFlags &= ~16;
            }
        }

        /// <summary>
        /// Returns the stored field rather than the ForegroundColor property, so in attached mode
        /// it gives the last value stored here, not the color read live from the graphics state.
        /// </summary>
        internal Color GetForegroundColorIfSet()
        {
            if (this.IsForegroundColorSet) return this.foregroundColor;
            else return null;
        }

        protected bool IsForegroundColorSet
        {
            get
            {
                return (this.setFlags & 32) != 0;
            }
            set
            {
                if (value) this.setFlags |= 32;
                else this.setFlags &= ~32;
            }
        }

        internal Color GetStrokingColorIfSet()
        {
            if (this.IsStrokingColorSet) return this.strokingColor;
            else return null;
        }

        protected bool IsStrokingColorSet
        {
            get
            {
                return (this.setFlags & 32768) != 0;
            }
            set
            {
                if (value) this.setFlags |= 32768;
                else this.setFlags &= ~32768;
            }
        }

        internal float? GetHorizontalScalingIfSet()
        {
            if (this.IsHorizontalScalingSet) return this.horizontalScaling;
            else return null;
        }

        protected bool IsHorizontalScalingSet
        {
            get
            {
                return (this.setFlags & 64) != 0;
            }
            set
            {
                if (value) this.setFlags |= 64;
                else this.setFlags &= ~64;
            }
        }

        internal Matrix GetTextMatrixIfSet()
        {
            if (this.IsTextMatrixSet) return this.GetTextMatrixValue();
            else return null;
        }

        protected bool IsTextMatrixSet
        {
            get
            {
                return (this.setFlags & 128) != 0;
            }
            set
            {
                if (value) this.setFlags |= 128;
                else this.setFlags &= ~128;
            }
        }

        internal float? GetWordSpacingIfSet()
        {
            if (this.IsWordSpacingSet) return this.GetWordSpacingValue();
            else return null;
        }

        protected bool IsWordSpacingSet
        {
            get
            {
                return (this.setFlags & 256) != 0;
            }
            set
            {
                if (value) this.setFlags |= 256;
                else this.setFlags &= ~256;
            }
        }

        internal FontStyles? GetFontStyleIfSet()
        {
            if (this.IsFontStyleSet) return this.GetFontStyleValue();
            else return null;
        }

        protected bool IsFontStyleSet
        {
            get
            {
                return (this.setFlags & 512) != 0;
            }
            set
            {
                if (value) this.setFlags |= 512;
                else this.setFlags &= ~512;
            }
        }

        internal float? GetFontSizeIfSet()
        {
            if (this.IsFontSizeSet) return this.GetFontSizeValue();
            else return null;
        }

        protected bool IsFontSizeSet
        {
            get
            {
                return (this.setFlags & 1024) != 0;
            }
            set
            {
                if (value) this.setFlags |= 1024;
                else this.setFlags &= ~1024;
            }
        }

        internal HorizontalAlignment? GetHorizontalAlignmentIfSet()
        {
            if (this.IsHorizontalAlignmentSet) return this.horizontalAlignment;
            else return null;
        }

        protected bool IsHorizontalAlignmentSet
        {
            get
            {
                return (this.setFlags & 2048) != 0;
            }
            set
            {
                if (value) this.setFlags |= 2048;
                else this.setFlags &= ~2048;
            }
        }

        internal VerticalAlignment? GetVerticalAlignmentIfSet()
        {
            if (this.IsVerticalAlignmentSet) return this.verticalAlignment;
            else return null;
        }

        protected bool IsVerticalAlignmentSet
        {
            get
            {
                return (this.setFlags & 4096) != 0;
            }
            set
            {
                if (value) this.setFlags |= 4096;
                else this.setFlags &= ~4096;
            }
        }

        /// <summary>
        /// One bit covers both subscript and superscript, so setting either property marks both as
        /// explicitly set.
        /// </summary>
        protected bool IsSubSuperscriptSet
        {
            get
            {
                return (this.setFlags & 16384) != 0;
            }
            set
            {
                if (value) this.setFlags |= 16384;
                else this.setFlags &= ~16384;
            }
        }

        internal TextRenderingMode? GetRenderingModeIfSet()
        {
            if (this.IsRenderingModeSet) return this.GetRenderingModeValue();
            else return null;
        }

        protected bool IsRenderingModeSet
        {
            get
            {
                return (this.setFlags & 65536) != 0;
            }
            set
            {
                if (value) this.setFlags |= 65536;
                else this.setFlags &= ~65536;
            }
        }

        internal bool? GetInvisibilityIfSet()
        {
            if (this.IsInvisibilitySet) return this.GetInvisibleValue();
            else return null;
        }

        /// <summary>
        /// Backed by a separate bool rather than a bit in setFlags.
        /// </summary>
        protected bool IsInvisibilitySet
        {
            get
            {
                return this.isInvisibilitySet;
            }
            set
            {
                this.isInvisibilitySet = value;
            }
        }

        internal TextStateKind GetStateKind()
        {
            return this.stateKind;
        }

        internal void SetStateKind(TextStateKind value)
        {
            this.stateKind = value;
        }

        /// <summary>
        /// The kind is set to Attached first, so the property setters that InheritFrom calls
        /// already push their values into the segment's content.
        /// </summary>
        internal void AttachToSegment(TextSegment3 textSegment)
        {
            this.SetStateKind(TextStateKind.Attached);
            this.operatorState = textSegment;
            this.graphicsState = textSegment.GetGraphicsState();
            this.colorTypes = textSegment.Styles;
            // The segment's script values are taken only when no sub/superscript was set on this
            // state, so an explicit choice made before attaching survives.
            if (!this.IsSubSuperscriptSet)
            {
                this.superscript = textSegment.IsSuperscript;
                this.subscript = textSegment.HasStrike;
            }
            this.displacement = textSegment.GetDisplacement();
            // Passing this instance as the source means values set before attaching are kept and
            // re-applied, while every unset value is read from the segment's graphics state.
            this.InheritFrom(this, textSegment.GetGraphicsState());
        }

        /// <summary>
        /// Only the segment-side references are dropped; the stored values and set-flags remain, so
        /// a detached state keeps reporting the last values it held.
        /// </summary>
        internal void DetachFromSegment()
        {
            this.SetStateKind(TextStateKind.Detached);
            this.operatorState = null;
            this.graphicsState = null;
            this.colorTypes = null;
            this.displacement = null;
        }

        void PushDisplacement()
        {
            // Sends the current displacement, which holds the attached font size, to the operator
            // state. FontSize calls this right after updating the displacement.
            this.operatorState.ApplyDisplacement(this.displacement);
        }

        /// <summary>
        /// For each property, a value explicitly set on the source is assigned through the public
        /// setter. Otherwise the value is read from the graphics state and stored raw with its flag
        /// set. Properties that have no graphics-state equivalent stay unset.
        /// </summary>
        void InheritFrom(TextState sourceTextState, GraphicsState5 gs)
        {
            // Color-type updates are suspended while many properties change, and the finally block
            // resumes them even if an assignment throws.
            this.colorTypes.SuppressUpdates();
            try
            {
                if (sourceTextState.IsFontSet)
                {
                    // A font flagged as set but holding null is replaced on the source by the
                    // TextStamp default before it is copied.
                    if (sourceTextState.GetFontValue() == null)
                    {
                        sourceTextState.SetFontValue(TextStamp.GetDefaultFont());
                    }
                    this.Font = sourceTextState.GetFontValue();
                }
                else
                {
                    // An unset font is built from the graphics state's shading resource together
                    // with the operator context's root. If there is no such resource, the
                    // TextStamp default font is used.
                    this.SetFontValue(gs.GetShading() != null ? new Font(this.operatorState.Context.GetRoot(), gs.GetShading()) : TextStamp.GetDefaultFont());
                    this.IsFontSet = true;
                }

                if (sourceTextState.IsFontSizeSet)
                {
                    this.FontSize = sourceTextState.GetFontSizeValue();
                }
                else
                {
                    // A size whose magnitude is at most 0.000001 falls back to
                    // TextStamp.DefaultFontSize. For example, 0 becomes the default, 9 stays 9,
                    // and -9 is kept as -9 because only the absolute value is tested.
                    this.SetFontSizeValue(Math.Abs(gs.GetFontSize()) > .000001f ? gs.GetFontSize() : TextStamp.DefaultFontSize);
                    this.IsFontSizeSet = true;
                }

                if (sourceTextState.IsCharacterSpacingSet)
                {
                    this.CharacterSpacing = sourceTextState.GetCharacterSpacingValue();
                }
                else
                {
                    this.SetCharacterSpacingValue(gs.GetLineWidth());
                    this.IsCharacterSpacingSet = true;
                }

                if (sourceTextState.IsForegroundColorSet)
                {
                    this.ForegroundColor = sourceTextState.foregroundColor;
                }
                else
                {
                    // Unset colors come from the fill and stroke color spaces through ToColor. Any
                    // space other than RGB, gray or CMYK yields black.
                    this.foregroundColor = ToColor(gs.GetFillSpace());
                    this.IsForegroundColorSet = true;
                }
                
                if (sourceTextState.IsStrokingColorSet)
                {
                    this.StrokingColor = sourceTextState.strokingColor;
                }
                else
                {
                    this.strokingColor = ToColor(gs.GetStrokeSpace());
                    this.IsStrokingColorSet = true;
                }

                
                // Line spacing has no graphics-state fallback: it is copied only when the source
                // set it, and otherwise it stays unset.
                if (sourceTextState.IsLineSpacingSet)
                {
                    this.LineSpacing = sourceTextState.GetLineSpacingValue();
                }

                if (sourceTextState.IsHorizontalScalingSet)
                {
                    this.HorizontalScaling = sourceTextState.horizontalScaling;
                }
                else
                {
                    this.horizontalScaling = gs.GetHorizontalScaling();
                    this.IsHorizontalScalingSet = true;
                }

                if (sourceTextState.IsTextMatrixSet)
                {
                    // Goes through SetTextMatrix, which in attached mode also writes the matrix
                    // into the operator state.
                    this.SetTextMatrix(sourceTextState.GetTextMatrixValue());
                }
                else
                {
                    this.SetTextMatrixValue(new Matrix(gs.GetTextMatrix().ToArray()));
                    this.IsTextMatrixSet = true;
                }

                if (sourceTextState.IsWordSpacingSet)
                {
                    this.WordSpacing = sourceTextState.GetWordSpacingValue();
                }
                else
                {
                    this.SetWordSpacingValue(gs.GetWordSpacing());
                    this.IsWordSpacingSet = true;
                }

                // Style, background, underline and strike-out are copied only when set on the
                // source. They are not derived from the graphics state here.
                if (sourceTextState.IsFontStyleSet)
                {
                    this.FontStyle = sourceTextState.GetFontStyleValue();
                }

                if (sourceTextState.IsBackgroundColorSet)
                {
                    this.BackgroundColor = sourceTextState.GetBackgroundColorValue();
                }

                if (sourceTextState.IsUnderlineSet)
                {
                    this.Underline = sourceTextState.GetUnderlineValue();
                }

                if (sourceTextState.IsStrikeOutSet)
                {
                    this.StrikeOut = sourceTextState.GetStrikeOutValue();
                }

                // When invisibility is unset, it is derived from render mode 3. If that makes the
                // text invisible, both the invisibility flag and the rendering-mode flag are set,
                // and the mode value is stored too.
                if (sourceTextState.IsInvisibilitySet)
                {
                    this.Invisible = sourceTextState.GetInvisibleValue();
                }
                else
                {
                    this.SetInvisibleValue(gs.GetTextRenderMode() == 3);
                    if (this.GetInvisibleValue())
                    {
                        this.IsInvisibilitySet = true;
                        this.IsRenderingModeSet = true;
                        this.SetRenderingModeValue((TextRenderingMode)gs.GetTextRenderMode());
                    }
                }

                // An unset rendering mode is read from the graphics state. Mode 0 is stored
                // without setting the flag, while any other mode sets the flag, and the Invisible
                // mode also marks invisibility as set.
                if (sourceTextState.IsRenderingModeSet)
                {
                    this.RenderingMode = sourceTextState.GetRenderingModeValue();
                }
                else
                {
                    this.SetRenderingModeValue((TextRenderingMode)gs.GetTextRenderMode());
                    if (this.GetRenderingModeValue() != 0)
                    {
                        this.IsRenderingModeSet = true;
                        if (this.GetRenderingModeValue() == TextRenderingMode.Invisible)
                        {
                            this.IsInvisibilitySet = true;
                        }
                    }
                }

                // The script-size flag is copied before Superscript and Subscript are assigned, so
                // their setters see the reduction as already applied and do not shrink the size a
                // second time.
                if (sourceTextState.IsSubSuperscriptSet)
                {
                    this.isScriptSizeApplied = sourceTextState.isScriptSizeApplied;
                    this.Superscript = sourceTextState.Superscript;
                    this.Subscript = sourceTextState.Subscript;
                }

                // The adjustments are copied into a new dictionary, so later edits on one state do
                // not change the other.
                if (sourceTextState.GetWidthAdjustmentFlag() && sourceTextState.GetWidthAdjustments() != null)
                {
                    this.SetWidthAdjustmentFlag(true);
                    this.SetWidthAdjustments(new Dictionary<int, double>(sourceTextState.GetWidthAdjustments()));
                }
            }
            finally
            {
                this.colorTypes.ResumeUpdates();
            }
        }

        /// <summary>
        /// Merges another state into this one. An attached target receives every core property. A
        /// detached target takes only what the argument set, and when the argument is a fragment
        /// state with segments, it falls back to a neighbouring segment's state for each unset
        /// property.
        /// </summary>
        public virtual void ApplyChangesFrom(TextState textState)
        {
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                // CopyAllFrom assigns each core property through its setter, so an attached state
                // writes the whole set of values into its segment.
                this.CopyAllFrom(textState);
                return;
            }
            var textFragmentState = textState as TextFragmentState;
            if (textFragmentState != null && textFragmentState.GetFragment().Segments.Count > 0)
            {
                // Falls back to the text state of the fragment's segment at index 1 for each
                // property the argument did not set explicitly.
                var previousTextState = textFragmentState.GetFragment().Segments[1].TextState;

                if (textState.IsFontSet)
                {
                    this.Font = textState.GetFontValue();
                }
                else if (previousTextState.IsFontSet)
                {
                    Font = previousTextState.GetFontValue();
                }

                if (textState.IsFontSizeSet)
                    this.FontSize = textState.GetFontSizeValue();
                else if (previousTextState.IsFontSizeSet)
                    this.FontSize = previousTextState.FontSize;

                if (textState.IsCharacterSpacingSet)
                {
                    this.CharacterSpacing = textState.GetCharacterSpacingValue();
                }
                else if (previousTextState.IsCharacterSpacingSet)
                {
                    this.CharacterSpacing = previousTextState.CharacterSpacing;
                }

                if (textState.IsForegroundColorSet)
                {
                    this.ForegroundColor = textState.foregroundColor;
                }
                else if (previousTextState.IsForegroundColorSet)
                {
                    this.ForegroundColor = previousTextState.ForegroundColor;
                }

                if (textState.IsStrokingColorSet)
                {
                    this.StrokingColor = textState.strokingColor;
                }
                else if (previousTextState.IsStrokingColorSet)
                {
                    this.StrokingColor = previousTextState.StrokingColor;
                }

                if (textState.IsLineSpacingSet)
                {
                    this.LineSpacing = textState.GetLineSpacingValue();
                }
                else if (previousTextState.IsLineSpacingSet)
                {
                    LineSpacing = previousTextState.LineSpacing;
                }

                if (textState.IsHorizontalScalingSet)
                {
                    this.HorizontalScaling = textState.horizontalScaling;
                }
                else if (previousTextState.IsHorizontalScalingSet)
                {
                    this.HorizontalScaling = previousTextState.HorizontalScaling;
                }

                if (textState.IsTextMatrixSet)
                {
                    this.SetTextMatrix(textState.GetTextMatrixValue());
                }
                else if (previousTextState.IsTextMatrixSet)
                {
                    this.SetTextMatrix(previousTextState.GetTextMatrix());
                }

                if (textState.IsWordSpacingSet)
                {
                    this.WordSpacing = textState.GetWordSpacingValue();
                }
                else if (previousTextState.IsWordSpacingSet)
                {
                    this.WordSpacing = previousTextState.WordSpacing;
                }

                if (textState.IsFontStyleSet)
                {
                    this.FontStyle = textState.GetFontStyleValue();
                }
                else if (previousTextState.IsFontStyleSet)
                {
                    this.FontStyle = previousTextState.GetFontStyleValue();
                }

                if (textState.IsBackgroundColorSet)
                {
                    this.BackgroundColor = textState.GetBackgroundColorValue();
                }
                else if (previousTextState.IsBackgroundColorSet)
                {
                    this.BackgroundColor = previousTextState.GetBackgroundColorValue();
                }

                if (textState.IsUnderlineSet)
                {
                    this.Underline = textState.GetUnderlineValue();
                }
                else if (previousTextState.IsUnderlineSet)
                {
                    this.Underline = previousTextState.Underline;
                }

                if (textState.IsStrikeOutSet)
                {
                    this.StrikeOut = textState.GetStrikeOutValue();
                }
                else if (previousTextState.IsStrikeOutSet)
                {
                    this.StrikeOut = previousTextState.StrikeOut;
                }

                if (textState.IsInvisibilitySet)
                {
                    this.Invisible = textState.GetInvisibleValue();
                }
                else if (previousTextState.IsInvisibilitySet)
                {
                    this.Invisible = previousTextState.Invisible;
                }

                if (textState.IsRenderingModeSet)
                {
                    this.RenderingMode = textState.GetRenderingModeValue();
                }
                else if (previousTextState.IsRenderingModeSet)
                {
                    this.RenderingMode = previousTextState.RenderingMode;
                }

                if (textState.IsHorizontalAlignmentSet)
                {
                    this.HorizontalAlignment = textState.horizontalAlignment;
                }
                else if (previousTextState.IsHorizontalAlignmentSet)
                {
                    HorizontalAlignment = previousTextState.horizontalAlignment;
                }

                if (textState.IsVerticalAlignmentSet)
                {
                    this.SetVerticalAlignment(textState.verticalAlignment);
                }
                else if (previousTextState.IsVerticalAlignmentSet)
                {
                    this.SetVerticalAlignment(previousTextState.verticalAlignment);
                }
            }
            else
            {
                if (textState.IsFontSet)
                {
                    this.Font = textState.GetFontValue();
                }
                if (textState.IsFontSizeSet)
                    this.FontSize = textState.GetFontSizeValue();
                if (textState.IsCharacterSpacingSet)
                {
                    this.CharacterSpacing = textState.GetCharacterSpacingValue();
                }
                if (textState.IsForegroundColorSet)
                {
                    this.ForegroundColor = textState.foregroundColor;
                }
                if (textState.IsStrokingColorSet)
                {
                    this.StrokingColor = textState.strokingColor;
                }
                if (textState.IsLineSpacingSet)
                {
                    this.LineSpacing = textState.GetLineSpacingValue();
                }
                if (textState.IsHorizontalScalingSet)
                {
                    this.HorizontalScaling = textState.horizontalScaling;
                }
                if (textState.IsTextMatrixSet)
                {
                    this.SetTextMatrix(textState.GetTextMatrixValue());
                }
                if (textState.IsWordSpacingSet)
                {
                    this.WordSpacing = textState.GetWordSpacingValue();
                }
                if (textState.IsFontStyleSet)
                {
                    this.FontStyle = textState.GetFontStyleValue();
                }
                if (textState.IsBackgroundColorSet)
                {
                    this.BackgroundColor = textState.GetBackgroundColorValue();
                }
                if (textState.IsUnderlineSet)
                {
                    this.Underline = textState.GetUnderlineValue();
                }
                if (textState.IsStrikeOutSet)
                {
                    this.StrikeOut = textState.GetStrikeOutValue();
                }
                if (textState.IsInvisibilitySet)
                {
                    this.Invisible = textState.GetInvisibleValue();
                }
                if (textState.IsRenderingModeSet)
                {
                    this.RenderingMode = textState.GetRenderingModeValue();
                }
                if (textState.IsHorizontalAlignmentSet)
                {
                    this.HorizontalAlignment = textState.horizontalAlignment;
                }
                if (textState.IsVerticalAlignmentSet)
                {
                    this.SetVerticalAlignment(textState.verticalAlignment);
                }
                // Tab settings are taken only when this state has none and the other has one. For
                // example, an own offset of 0 and an incoming 12 gives 12, while an own offset of
                // 5 is kept whatever arrives.
                if ((Math.Abs(this.GetTabOffsetValue()) < 0.001) && (Math.Abs(textState.GetTabOffsetValue()) > 0.001))
                {
                    this.SetTabOffsetValue(textState.GetTabOffsetValue());
                }
                // Width and leader travel together and use a 0.1 threshold. For example, an own
                // width of 0 and an incoming 36 takes both the 36 and the incoming leader type.
                if (Math.Abs(this.GetTabWidthValue()) < 0.1 && Math.Abs(textState.GetTabWidthValue()) > 0.1)
                {
                    this.SetTabWidthValue(textState.GetTabWidthValue());
                    this.SetTabLeaderValue(textState.GetTabLeaderValue());
                }
                if (textState.IsSubSuperscriptSet)
                {
                    this.isScriptSizeApplied = textState.isScriptSizeApplied;
                    this.Superscript = textState.Superscript;
                    this.Subscript = textState.Subscript;
                }
            }

            // Runs after either detached branch (the attached path has already returned).
            // Adjustments are copied only when the argument both flags them and holds a
            // dictionary.
            if (textState.GetWidthAdjustmentFlag() && textState.GetWidthAdjustments() != null)
            {
                this.SetWidthAdjustmentFlag(true);
                this.SetWidthAdjustments(new Dictionary<int, double>(textState.GetWidthAdjustments()));
            }
        }

        /// <summary>
        /// The font, size, spacing, colors, scaling, matrix and word spacing are copied
        /// unconditionally through the source's getters, so an attached source supplies its live
        /// values. The remaining properties are copied only when set on the source.
        /// </summary>
        private void CopyAllFrom(TextState textState)
        {
            this.Font = textState.Font;
            this.FontSize = textState.FontSize;
            this.CharacterSpacing = textState.CharacterSpacing;
            this.ForegroundColor = textState.ForegroundColor;
            this.HorizontalScaling = textState.HorizontalScaling;
            this.SetTextMatrix(textState.GetTextMatrix());
            this.WordSpacing = textState.WordSpacing;
            if (textState.IsFontStyleSet)
            {
                this.FontStyle = textState.GetFontStyleValue();
            }
            if (textState.IsBackgroundColorSet)
            {
                this.BackgroundColor = textState.GetBackgroundColorValue();
            }
            if (textState.IsUnderlineSet)
            {
                this.Underline = textState.GetUnderlineValue();
            }
            if (textState.IsStrikeOutSet)
            {
                this.StrikeOut = textState.GetStrikeOutValue();
            }
            if (textState.IsInvisibilitySet)
            {
                this.Invisible = textState.GetInvisibleValue();
            }
            if (textState.IsRenderingModeSet)
            {
                this.RenderingMode = textState.GetRenderingModeValue();
            }
            if (textState.IsSubSuperscriptSet)
            {
                this.isScriptSizeApplied = textState.isScriptSizeApplied;
                this.Superscript = textState.Superscript;
                this.Subscript = textState.Subscript;
            }
            if (textState.GetWidthAdjustmentFlag() && textState.GetWidthAdjustments() != null)
            {
                this.SetWidthAdjustmentFlag(true);
                this.SetWidthAdjustments(new Dictionary<int, double>(textState.GetWidthAdjustments()));
            }
        }

        /// <summary>
        /// Re-runs the background, underline and strike-out setters with their current values.
        /// Font, size, scaling and script changes call this so that an attached segment redraws
        /// those decorations for the new geometry.
        /// </summary>
        private void ReapplyDecorations()
        {
            if (this.IsBackgroundColorSet)
            {
                this.BackgroundColor = this.GetBackgroundColorValue();
            }
            if (this.IsUnderlineSet) this.Underline = this.GetUnderlineValue();
            if (this.IsStrikeOutSet) this.StrikeOut = this.GetStrikeOutValue();
        }

        /// <summary>
        /// Maps a color space to a Color by its runtime type: RGB, gray and CMYK are each converted
        /// channel by channel, and any other space becomes black.
        /// </summary>
        static Color ToColor(IDataSource2 cs)
        {
            if (cs is RgbColor3) return FromRgbColorSpace((RgbColor3)cs);
            if (cs is GrayColor) return FromGrayColorSpace((GrayColor)cs);
            if (cs is CmykColorSpace) return FromCmykColorSpace((CmykColorSpace)cs);
            return Color.FromRgb(System.Drawing.Color.Black);
        }

        /// <summary>
        /// A color carrying a pattern color space becomes a pattern fill from the operator state,
        /// sized by the bounding box. Any other color is converted by its channel count.
        /// </summary>
        internal IDataSource2 CreateColorSpace(Color color, Rectangle boundingBox)
        {
            IDataSource2 csPreserveChanges;
            if (color.PatternColorSpace != null) csPreserveChanges = operatorState.GetPatternFill(color.PatternColorSpace, boundingBox);
            else csPreserveChanges = ToColorSpace(graphicsState.GetFillSpace(), color);
            return csPreserveChanges;
        }

        static internal IDataSource2 ToColorSpace(IDataSource2 cs, Color color)
        {
            return ToColorSpaceFromColor(color);
        }

        /// <summary>
        /// The channel count picks the space: 1 channel gives gray, 3 gives RGB, 4 gives CMYK, and
        /// any other count gives black in RGB.
        /// </summary>
        static internal IDataSource2 ToColorSpaceFromColor(Color color)
        {
            if (color.Data.Length == 1) return ToGrayColorSpace(color);
            if (color.Data.Length == 3) return ToRgbColorSpace(color);
            if (color.Data.Length == 4) return ToCmykColorSpace(color);
            return new RgbColor3(0, 0, 0);
        }

        /// <summary>
        /// The color is converted to RGB first, so Data holds exactly three channels when it is
        /// indexed.
        /// </summary>
        static internal RgbColor3 ToRgbColorSpace(Color color)
        {
            Color rgb = color.ToRgbColor();
            return new RgbColor3(rgb.Data[0], rgb.Data[1], rgb.Data[2]);
        }

        static internal Color FromRgbColorSpace(RgbColor3 rgbcs)
        {
            return Color.FromRgb(rgbcs.GetRed(), rgbcs.GetGreen(), rgbcs.GetBlue());
        }

        /// <summary>
        /// Takes the single channel of the color's gray conversion.
        /// </summary>
        static internal GrayColor ToGrayColorSpace(Color color)
        {
            return new GrayColor(color.ToGrayColor().Data[0]);
        }

        static internal Color FromGrayColorSpace(GrayColor graycs)
        {
            return Color.FromGray(graycs.GetGray());
        }

        /// <summary>
        /// Takes the four channels of the color's CMYK conversion, in the order the CmykColorSpace
        /// constructor receives them.
        /// </summary>
        static internal CmykColorSpace ToCmykColorSpace(Color color)
        {
            Color cmyk = color.ToCmykColor();
            return new CmykColorSpace(cmyk.Data[0], cmyk.Data[1], cmyk.Data[2], cmyk.Data[3]);
        }

        static internal Color FromCmykColorSpace(CmykColorSpace cmykcs)
        {
            return Color.FromCmyk(cmykcs.GetCyan(), cmykcs.GetMagenta(), cmykcs.GetYellow(), cmykcs.GetBlack());
        }

        internal virtual Matrix GetTextMatrix()
        {
            return this.GetTextMatrixValue();
        }

        /// <summary>
        /// The matrix is stored before the attached check, so a detached state keeps it as well.
        /// When attached, pending edits are committed first and the coefficients A through F are
        /// passed in that order; the value is stored again only if the operator state accepts them.
        /// </summary>
        internal virtual void SetTextMatrix(Matrix value)
        {
            this.IsTextMatrixSet = true;
            this.SetTextMatrixValue(value);
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                this.segment.CommitPendingEdits();
                if (this.operatorState.ApplyMatrix(new double[] { value.A, value.B, value.C, value.D, value.E, value.F }))
                {
                    this.SetTextMatrixValue(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets value specifying the character spacing.
        /// </summary>
        public virtual float CharacterSpacing
        {
            get
            {
                return this.GetCharacterSpacingValue();
            }
            // Stored and flagged first. When attached, pending edits are committed before the
            // portion's character spacing changes, and the width cache is cleared in both modes
            // because spacing enters every measured width.
            set
            {
                this.IsCharacterSpacingSet = true;
                this.SetCharacterSpacingValue(value);
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.segment.CommitPendingEdits();
                    this.SetCharacterSpacingValue(value);
                    this.segment.GetPortion().SetCharSpacing(value);
                }
                ClearMeasureCache();
            }
        }

        /// <summary>
        /// Gets or sets value specifying the line spacing.
        /// </summary>
        public virtual float LineSpacing
        {
            get
            {
                return this.GetLineSpacingValue();
            }
            // Line spacing is only stored: it sends nothing to a segment and leaves the width
            // cache intact, because MeasureWidth does not use it.
            set
            {
                this.IsLineSpacingSet = true;
                this.SetLineSpacingValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal scaling.
        /// </summary>
        public virtual float HorizontalScaling
        {
            get
            {
                return this.horizontalScaling;
            }
            // When attached, the new value is passed to the segment portion after committing
            // edits. Decorations are then redrawn, the cache is cleared and listeners of the
            // layout-changed event are notified.
            set
            {
                this.IsHorizontalScalingSet = true;
                this.horizontalScaling = value;
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.segment.CommitPendingEdits();
                    this.segment.GetPortion().ApplyFontSize(value);
                    this.horizontalScaling = value;
                }
                ReapplyDecorations(); ClearMeasureCache();
                if (this.layoutChanged != null)
                {
                    this.layoutChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets subscript.
        /// </summary>
        public virtual bool Subscript
        {
            get
            {
                return this.subscript;
            }
            // Turning subscript on first turns superscript off. For example, at size 12 with
            // superscript on, the size is restored to 12 (6.996 / 0.583), then reduced again to
            // 6.996, so the net size is unchanged and only the mode switches.
            set
            {
                this.IsSubSuperscriptSet = true;
                if (value)
                    Superscript = false;

                this.subscript = value;
                if (value)
                {
                    // Sizes with magnitude below 0.01 are left alone, and the script flag is not
                    // set, so a near-zero size is never scaled.
                    if (!this.isScriptSizeApplied && Math.Abs(FontSize) >= 0.01)
                    {
                        FontSize = (float)(FontSize * 0.583);
                        this.isScriptSizeApplied = true;
                    }
                }
                // The size is restored only when neither mode remains on and the reduction was
                // applied. For example, 6.996 / 0.583 returns to 12 and clears the script flag.
                if (!value && !Superscript && this.isScriptSizeApplied && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    this.isScriptSizeApplied = false;
                }
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.segment.CommitPendingEdits();
                    this.segment.GetPortion().SetStrike(value);
                }
                ReapplyDecorations(); ClearMeasureCache();
            }
        }

        /// <summary>
        /// Gets or sets superscript.
        /// </summary>
        public virtual bool Superscript
        {
            get
            {
                return this.superscript;
            }
            // Mirrors Subscript. Turning superscript on sets Subscript to false, and that setter
            // never calls back into Superscript for a false value, so the two setters do not
            // recurse.
            set
            {
                this.IsSubSuperscriptSet = true;
                if (value)
                    Subscript = false;

                this.superscript = value;
                if (value)
                {
                    if (!this.isScriptSizeApplied && Math.Abs(FontSize) >= 0.01)
                    {
                        FontSize = (float)(FontSize * 0.583);
                        this.isScriptSizeApplied = true;
                    }
                }
                if (!value && !Subscript && this.isScriptSizeApplied && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    this.isScriptSizeApplied = false;
                }
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.segment.CommitPendingEdits();
                    this.segment.GetPortion().SetUnderline(value);
                }
                ReapplyDecorations(); ClearMeasureCache();
            }
        }

        /// <summary>
        /// Empties the cache and then drops it; GetMeasureCache creates a fresh dictionary on the
        /// next measurement.
        /// </summary>
        void ClearMeasureCache()
        {
            this.GetMeasureCache().Clear();
            this.SetMeasureCache(null);
        }

        /// <summary>
        /// Gets or sets value specifying the word spacing.
        /// </summary>
        public virtual float WordSpacing
        {
            get
            {
                return this.GetWordSpacingValue();
            }
            // When attached, pending edits are committed before the portion's word spacing is set.
            // The width cache is not cleared here.
            set
            {
                this.IsWordSpacingSet = true;
                this.SetWordSpacingValue(value);
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.segment.CommitPendingEdits();
                    this.SetWordSpacingValue(value);
                    this.segment.GetPortion().SetWordSpacing(this.GetWordSpacingValue());
                }
            }
        }

        /// <summary>
        /// Determines whether the text is displayed.
        /// </summary>
        public virtual bool Invisible
        {
            // Returns the stored value when it is already true, was set explicitly, or the state
            // is detached. Otherwise an attached state asks its portion whether the segment's
            // character range overlaps other text and caches that answer as its invisibility.
            get
            {
                if (this.GetInvisibleValue() || this.IsInvisibilitySet || this.GetStateKind() != TextStateKind.Attached)
                {
                    return this.GetInvisibleValue();
                }
                this.SetInvisibleValue(this.segment.GetPortion().HasOverlappingText(this.segment.StartCharIndex, this.segment.EndCharIndex));
                return this.GetInvisibleValue();
            }
            // Invisibility and rendering mode are kept in step: true selects the Invisible mode
            // and false selects FillText, and both flags are set.
            set
            {
                this.IsInvisibilitySet = true;

                this.SetInvisibleValue(value);
                this.IsRenderingModeSet = true;
                this.SetRenderingModeValue(value ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
                if (this.GetStateKind() != TextStateKind.Attached)
                {
                    return;
                }
                this.segment.CommitPendingEdits();
                this.SetInvisibleValue(value);
                // The portion's rendering mode is rewritten only when its current render mode
                // differs, which avoids a redundant content change.
                if (this.segment.GetPortion().GetGraphicsState().GetTextRenderMode() != (int)this.GetRenderingModeValue())
                {
                    this.segment.GetPortion().SetRenderingMode((this.GetInvisibleValue()) ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
                }
            }
        }
        /// <summary>
        /// Gets or sets value specifying the text rendering mode.
        /// </summary>
        public virtual TextRenderingMode RenderingMode
        {
            // While attached, the mode is read live from the graphics state, so the stored value
            // can differ from what the getter returns.
            get
            {
                if (this.GetStateKind() != TextStateKind.Attached)
                {
                    return this.GetRenderingModeValue();
                }
                return (TextRenderingMode)this.graphicsState.GetTextRenderMode();
            }
            // Invisible also marks invisibility as set and true. Any other mode clears both the
            // invisibility value and its flag.
            set
            {
                this.IsRenderingModeSet = true;
                this.SetRenderingModeValue(value);
                if (value == TextRenderingMode.Invisible)
                {
                    this.IsInvisibilitySet = true;
                    this.SetInvisibleValue(true);
                }
                else
                {
                    this.IsInvisibilitySet = false;
                    this.SetInvisibleValue(false);
                }
                if (this.GetStateKind() != TextStateKind.Attached)
                {
                    return;
                }
                this.SetRenderingModeValue(value);
                // Edits are committed and the portion's mode changed only when its current render
                // mode differs from the new value.
                if (this.segment.GetPortion().GetGraphicsState().GetTextRenderMode() != (int)this.GetRenderingModeValue())
                {
                    this.segment.CommitPendingEdits();
                    this.segment.GetPortion().SetRenderingMode(value);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether character width adjustments are present.
        /// </summary>
        internal virtual bool GetWidthAdjustmentFlag()
        {
            return this.GetHasCharacterAdjustments();
        }

        /// <summary>
        /// Sets a value indicating whether character width adjustments are present.
        /// </summary>
        internal virtual void SetWidthAdjustmentFlag(bool value)
        {
            this.SetHasCharacterAdjustments(value);
        }

        internal virtual Dictionary<int, double> GetWidthAdjustments()
        {
            return this.GetCharacterWidthAdjustments();
        }

        /// <summary>
        /// The flag follows the dictionary: a non-null map turns it on and null turns it off. The
        /// width cache is cleared because MeasureWidth adds these corrections.
        /// </summary>
        internal virtual void SetWidthAdjustments(Dictionary<int, double> value)
        {
            this.SetCharacterWidthAdjustments(value);
            this.SetHasCharacterAdjustments(this.GetCharacterWidthAdjustments() != null);
            this.ClearMeasureCache();
        }

        /// <summary>
        /// Gets or sets value specifying the font size.
        /// <remarks>
        /// This property is expressed in terms of points (1/72").
        /// </remarks>
        /// </summary>
        public virtual float FontSize
        {
            // While attached, the size comes from the displacement object that the segment's
            // content uses, not from the stored field.
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    return this.displacement.GetValue();
                }
                return this.GetFontSizeValue();
            }
            // Stored and flagged in both modes. When attached, pending edits are committed, the
            // displacement is updated and pushed to the operator state; then decorations are
            // redrawn, the cache is cleared and layout listeners are notified.
            set
            {
                this.IsFontSizeSet = true;
                this.SetFontSizeValue(value);
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.segment.CommitPendingEdits();
                    this.displacement.SetValue(value);
                    this.PushDisplacement();
                }

                ReapplyDecorations();
                this.ClearMeasureCache();
                if (this.layoutChanged != null)
                {
                    this.layoutChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Both branches return the negated first metric plus the second. When attached, each
        /// metric is passed through the current matrix as the y input with x set to 0.
        /// </summary>
        internal virtual float GetLineHeight()
        {
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                double fontAscent = 0;
                double fontDescent = 0;
                double ascentTrans;
                double descentTrans;
                this.operatorState.GetGraphicsState().GetCurrentMatrix().Transform(fontAscent, this.operatorState.GetGraphicsState().GetShading().ToUnits(this.FontSize), out fontAscent, out ascentTrans);
                this.operatorState.GetGraphicsState().GetCurrentMatrix().Transform(fontDescent, this.operatorState.GetGraphicsState().GetShading().ToEms(this.FontSize), out fontDescent, out descentTrans);
                // When the current matrix's A and D are both within ±0.001, as under a
                // quarter-turn rotation, the vertical extent ends up in the x outputs, so those
                // are used instead of the y outputs.
                if (this.operatorState.GetGraphicsState().GetCurrentMatrix().GetA() > -0.001 && this.operatorState.GetGraphicsState().GetCurrentMatrix().GetA() < 0.001 && this.operatorState.GetGraphicsState().GetCurrentMatrix().GetD() > -0.001 && this.operatorState.GetGraphicsState().GetCurrentMatrix().GetD() < 0.001)
                {
                    ascentTrans = fontAscent;
                    descentTrans = fontDescent;
                }
                return (float)(-ascentTrans + descentTrans);
            }
            else
            {
                // When detached, the height comes from the resolved font program's metrics at the
                // current FontSize.
                return (float)(-this.Font.ResolveProgram().FontSet().EaseIn(this.FontSize) +
                               this.Font.ResolveProgram().FontSet().GetAscent(this.FontSize));
            }
        }

        /// <summary>
        /// Gets or sets value specifying the font.
        /// </summary>
        public virtual Font Font
        {
            // While attached, the stored font is re-initialised from the operator context whenever
            // the graphics state's shading resource is not the font's own resource, so the
            // returned font matches the content.
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    if (this.graphicsState.GetShading() != this.GetFontValue().GetResource())
                    {
                        this.GetFontValue().Initialize(this.operatorState.Context, this.graphicsState.GetShading());
                    }
                }
                return this.GetFontValue();
            }
            // When attached, the new font is bound into the segment: a font with a vertical-layout
            // resource and base metrics gets a styled run, another resource is applied directly,
            // and a null result falls back to a styled run built from the resolved program.
            set
            {
                this.IsFontSet = true;
                this.SetFontValue(value);

                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.segment.CommitPendingEdits();
                    IFontHost font = null;
                    if (value.GetFontResource() != null)
                    {
                        if (value.GetFontResource().GetBaseMetrics() != null && value.GetFontResource().IsVerticalLayout())
                        {
                            font = this.operatorState.CreateStyledRun(value.GetFontResource().GetBaseMetrics(), value.IsEmbedded, value.IsSubset,
                                this.segment.Text, this.segment.GetNoCharacterMode(), value.GetFontResource(), value);
                        }
                        else
                        {
                            font = this.operatorState.ApplyFont(value.GetFontResource(), this.segment.Text);
                        }
                    }
                    if (font == null)
                    {
                        font = this.operatorState.CreateStyledRun(value.ResolveProgram(), value.IsEmbedded, value.IsSubset,
                                this.segment.Text, this.segment.GetNoCharacterMode(), null, value);
                    }
                    if (font != null)
                    {
                        // The stored font is re-initialised when it has no resource yet or its
                        // resource id differs from the id of the font host just produced.
                        if (this.GetFontValue().GetFontResource() == null || this.GetFontValue().GetFontResource().GetId() != font.GetId())
                        {
                            this.GetFontValue().Initialize(this.operatorState.Context, font);
                        }
                    }
                    // When the host's metrics object is not the font's resolved program, the
                    // segment text is reassigned to itself so that it is re-encoded with the new
                    // font.
                    if (font != null && !object.ReferenceEquals(value.ResolveProgram(), font.GetMetrics()))
                    {
                        this.segment.Text = this.segment.Text;
                    }
                }

                // Runs in both modes: decorations are redrawn for the new font, widths are
                // re-measured on demand, and listeners of the font-changed event are notified.
                this.ReapplyDecorations();
                this.ClearMeasureCache();
                if (this.fontChanged != null)
                {
                    this.fontChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// In attached mode, reassigning the segment text to itself makes the segment re-apply its
        /// text with the current font.
        /// </summary>
        void OnFontChanged(object sender, EventArgs e)
        {
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                this.segment.Text = this.segment.Text;
            }
        }

        /// <summary>
        /// Gets or sets value specifying the foreground color (non stroking color).
        /// </summary>
        public virtual Color ForegroundColor
        {
            // While attached, the color is re-read from the fill space on each access and written
            // back into the field.
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.foregroundColor = ToColor(this.graphicsState.GetFillSpace());
                    if (this.graphicsState.GetTextRenderMode() == 1)
                    {
                        // In stroke-only mode (render mode 1), the stroking color is reported once
                        // the graphics state's font scale exceeds a tenth of its font size. For
                        // example, with size 12 the threshold is 1.2.
                        if (this.graphicsState.GetFontScale() > this.graphicsState.GetFontSize() / 10)
                        {
                            this.foregroundColor = this.StrokingColor;
                        }
                    }
                }
                return this.foregroundColor;
            }
            set
            {
                this.ApplyForegroundColor(value, null);
            }
        }

        /// <summary>
        /// Gets or sets value specifying the stroking color (non foreground color).
        /// </summary>
        public virtual Color StrokingColor
        {
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    return ToColor(this.graphicsState.GetStrokeSpace());
                }
                return this.strokingColor;
            }
            set
            {
                this.ApplyStrokingColor(value, null);
            }
        }

        /// <summary>
        /// Stores and flags the color. When attached, it sets the operator state's fill color and
        /// passes the color's alpha along with the converted space.
        /// </summary>
        internal void ApplyForegroundColor(Color color, Rectangle boundingBox)
        {
            this.IsForegroundColorSet = true;
            this.foregroundColor = color;
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                // Pending edits are committed only when the segment does not span the whole
                // character run. For example, with the text "Hello" a segment from 0 to 4 covers
                // all five characters and skips the commit, while one from 1 to 3 commits first.
                if (this.segment.StartCharIndex != 0 || this.segment.EndCharIndex != this.operatorState.GetCharacters().ToText().Length - 1)
                    this.segment.CommitPendingEdits();

                this.operatorState.SetFillColor(this.CreateColorSpace(color, boundingBox), color.A);
                this.foregroundColor = color;
            }
        }

        /// <summary>
        /// Same flow as ApplyForegroundColor, but it sets the stroke color and passes no alpha.
        /// </summary>
        internal void ApplyStrokingColor(Color color, Rectangle boundingBox)
        {
            this.IsStrokingColorSet = true;
            this.strokingColor = color;
            if (this.GetStateKind() != TextStateKind.Attached)
            {
                return;
            }
            if (this.segment.StartCharIndex != 0 || this.segment.EndCharIndex != this.operatorState.GetCharacters().ToText().Length - 1)
                this.segment.CommitPendingEdits();

            this.operatorState.SetStrokeColor(this.CreateColorSpace(color, boundingBox));
            this.strokingColor = color;
        }

        /// <summary>
        /// Gets or sets value specifying whether the text has an underline.
        /// </summary>
        public virtual bool Underline
        {
            // For an attached state without an explicit value, and when the edit options ask for
            // it, a drawn line found among the operator state's candidate lines turns the
            // underline on.
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    if (this.IsUnderlineSet)
                    {
                        return this.GetUnderlineValue();
                    }
                    if (segment != null
                        && segment.TextEditOptions != null
                        && segment.TextEditOptions.ToAttemptGetUnderlineFromSource && operatorState != null)
                    {
                        var graphState = colorTypes.GetElements();
                        var drawOps = operatorState.GetCandidateLines(graphState, false);
                        var drawOp = operatorState.FindFirstLine(drawOps);
                        if (drawOp != null)
                        {
                            // This path only ever turns the underline on. Once it is true, it
                            // stays true until the setter assigns false.
                            SetUnderlineValue(true);
                        }
                    }
                }
                return this.GetUnderlineValue();
            }
            set
            {
                // Assigning false clears the underline flag rather than setting it, so a removed
                // underline counts as unset and is not written to XML.
                if (!value)
                {
                    this.IsUnderlineSet = false;
                    this.SetUnderlineValue(value);

                    if (this.GetStateKind() == TextStateKind.Attached)
                    {
                        this.segment.CommitPendingEdits();

                        // When the edit options ask to read underlines from the source, the page's
                        // underline drawing is updated before the operator state's own underline
                        // is cleared or redrawn.
                        if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                            ApplyUnderlineToPage(GetUnderlineValue());

                        operatorState.ClearUnderline();
                        return;
                    }
                    return;

                }
                this.IsUnderlineSet = true;
                this.SetUnderlineValue(value);

                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.segment.CommitPendingEdits();

                    if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        ApplyUnderlineToPage(GetUnderlineValue());

                    this.operatorState.RedrawUnderline(true);
                }
            }
        }

        /// <summary>
        /// Returns true without changes when the operator state already has underline operators.
        /// Otherwise it lays out underlines inside the bounds it can find and returns true, or
        /// returns false when no bounds are available.
        /// </summary>
        internal bool ApplyUnderlineToPage(bool decoration)
        {
            bool emptyTextState = this.operatorState.HasUnderlineOperators();
            if (!emptyTextState)
            {
                Rectangle imlRect;
                if (this.operatorState.TryGetUnderlineBounds(out imlRect))
                {
                    this.operatorState.LayoutUnderlines(imlRect, decoration);
                    return true;
                }
            }
            return emptyTextState;
        }

        /// <summary>
        /// Gets or sets value specifying whether the text has a strike out.
        /// </summary>
        public virtual bool StrikeOut
        {
            // Like Underline, but the search for a drawn line is not gated on edit options, and a
            // found line marks the text as struck out.
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    if (this.IsStrikeOutSet)
                    {
                        return this.GetStrikeOutValue();
                    }
                    if (segment != null && operatorState != null)
                    {
                        var graphState = colorTypes.GetElements();
                        var drawOps = operatorState.GetCandidateLines(graphState, false);
                        var drawOp = operatorState.FindLineContaining(drawOps);
                        if (drawOp != null)
                        {
                            this.SetStrikeOutValue(true);
                        }
                    }
                }
                return this.GetStrikeOutValue();
            }
            set
            {
                // Assigning false clears the flag and, when attached, removes the strike line.
                // Assigning true sets the flag and redraws it.
                if (!value)
                {
                    this.IsStrikeOutSet = false;
                    this.SetStrikeOutValue(value);
                    if (this.GetStateKind() == TextStateKind.Attached)
                    {
                        this.segment.CommitPendingEdits();
                        this.operatorState.ClearStrike();
                    }
                    return;
                }
                this.IsStrikeOutSet = true;
                this.SetStrikeOutValue(value);
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.segment.CommitPendingEdits();
                    this.operatorState.RedrawStrike(true);
                }
            }
        }

        /// <summary>
        /// Gets or sets value specifying the background color.
        /// </summary>
        public virtual Color BackgroundColor
        {
            // For an attached state without an explicit value, and when the edit options allow,
            // the fill color of the closest drawn line is adopted as the background color.
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    if (this.IsBackgroundColorSet)
                    {
                        return this.GetBackgroundColorValue();
                    }
                    if (segment != null
                        && segment.TextEditOptions != null
                        && segment.TextEditOptions.ToAttemptGetUnderlineFromSource && operatorState != null)
                    {
                        PathTracker drawOp = null;
                        var graphState = colorTypes.GetElements();
                        var drawOpsList = this.operatorState.GetCandidateLines(graphState, false);
                        drawOp = this.operatorState.FindClosestLine(drawOpsList);
                        if (drawOp != null)
                        {
                            this.SetBackgroundColorValue(ToColor(drawOp.GetContext().GetGraphicsState().GetFillSpace()));
                        }
                    }
                }
                return this.GetBackgroundColorValue();
            }
            set
            {
                // Color.Empty removes the background: the flag is cleared and, when attached, the
                // pending paint is cleared after any needed commit.
                if (value == Color.Empty)
                {
                    this.IsBackgroundColorSet = false;
                    this.SetBackgroundColorValue(value);
                    if (this.GetStateKind() == TextStateKind.Attached)
                    {
                        if (this.segment.StartCharIndex != 0 ||
                            this.segment.EndCharIndex != this.operatorState.GetCharacters().ToText().Length - 1)
                            this.segment.CommitPendingEdits();
                        this.operatorState.ClearPendingPaint();
                    }
                    return;
                }
                this.IsBackgroundColorSet = true;
                this.SetBackgroundColorValue(value);

                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    if (this.segment.StartCharIndex != 0 ||
                       this.segment.EndCharIndex != this.operatorState.GetCharacters().ToText().Length - 1)
                        this.segment.CommitPendingEdits();
                    // The background is queued as pending paint in the color space chosen by the
                    // color's channel count.
                    this.operatorState.SetPendingPaint(ToColorSpaceFromColor(value), true);
                }
            }
        }

        /// <summary>
        /// ORs the style a into b in place; the FontStyle getter uses it to build up Bold and
        /// Italic bit by bit.
        /// </summary>
        static void AddStyle(FontStyles a, ref FontStyles b)
        {
            b = b | a;
        }

        /// <summary>
        /// Gets or sets value specifying the style of the text.
        /// </summary>
        public virtual FontStyles FontStyle
        {
            // Resolution order: an explicit style; then stored Bold or Italic bits; then, if a
            // font is set, bits from the font program's kind, the font file's Italic entry and the
            // font name; finally a fill-then-stroke rendering mode counts as bold.
            get
            {
                if (this.IsFontStyleSet)
                {
                    return this.GetFontStyleValue();
                }
                try
                {
                    // A stored Bold or Italic bit is returned even though the style flag is clear,
                    // for example one left by the style-setting constructor path.
                    if ((this.GetFontStyleValue() & FontStyles.Bold) != 0 || (this.GetFontStyleValue() & FontStyles.Italic) != 0)
                    {
                        return this.GetFontStyleValue();
                    }

                    FontStyles nCelemFontStyle = FontStyles.Regular;
                    // With no font set there is nothing to inspect, so Regular is returned.
                    if (!this.IsFontSet)
                    {
                        return nCelemFontStyle;
                    }

                    if (this.Font.ResolveProgram() != null)
                    {
                        if ((this.Font.ResolveProgram().Kind() & ElementKind6.Bold) != 0)
                        {
                            AddStyle(FontStyles.Bold, ref nCelemFontStyle);
                        }
                        if ((this.Font.ResolveProgram().Kind() & ElementKind6.Italic) != 0)
                        {
                            AddStyle(FontStyles.Italic, ref nCelemFontStyle);
                        }
                    }

                    if (nCelemFontStyle == 0 && this.Font.GetFontResource() != null)
                    {
                        if (this.Font.GetFontResource().GetFontFile() is AnnotationWrapper2 fontFileCFF && fontFileCFF.GetDictionary().ContainsKey("Italic") && fontFileCFF.GetDictionary()["Italic"].ToNumber().GetValue() < -1)
                        {
                            // This condition identifies italic fonts whose flags mark neither bold nor italic.
                            AddStyle(FontStyles.Italic, ref nCelemFontStyle);
                        }
                    }

                    // Name matching checks only the exact capitalised and lowercase forms. For
                    // example, "Arial-BoldItalic" adds Bold and Italic, while "ARIAL-BOLD" adds
                    // neither.
                    var fontName = this.Font.FontName;
                    if (fontName.Contains("Bold") || fontName.Contains("bold"))
                    {
                        AddStyle(FontStyles.Bold, ref nCelemFontStyle);
                    }

                    if (fontName.Contains("Italic") || fontName.Contains("italic") || fontName.Contains("Oblique") || fontName.Contains("oblique"))
                    {
                        AddStyle(FontStyles.Italic, ref nCelemFontStyle);
                    }

                    if (nCelemFontStyle != 0)
                    {
                        return nCelemFontStyle;
                    }

                    // Reached only when nothing else produced a style. Fill-then-stroke text is
                    // reported as bold, and when the portion's dash-pattern value is a Page, a
                    // warning naming the text and its position is added to that page.
                    if (this.IsRenderingModeSet && this.RenderingMode == TextRenderingMode.FillThenStrokeText)
                    {
                        AddStyle(FontStyles.Bold, ref nCelemFontStyle);

                        if (this.segment != null && this.segment.GetPortion() != null && this.segment.GetPortion().GetGraphicsState().GetDashPattern() is Page page)
                        {
                            string str = string.Format("Font {0} at position {1} with text render mode \"Fill then stroke\" identified as \"Bold\"", this.segment.Text, this.segment.Position);
                            page.AddWarning(str);
                        }
                    }

                    return nCelemFontStyle;
                }
                catch (FontNotFoundException)
                {
                    // A missing font while inspecting the style yields Regular instead of an
                    // exception.
                    return FontStyles.Regular;
                }
            }
            set
            {
                // The style and its flag are stored before the lookup. The outer catch swallows
                // any later exception, so a failed lookup or an attached-mode failure leaves the
                // stored style in place.
                this.IsFontStyleSet = true;
                this.SetFontStyleValue(value);
                try
                {
                    if (!this.IsFontSet)
                    {
                        return;
                    }

                    Font font = null;
                    try
                    {
                        // Looks up the font family by its name with suffixes stripped, in the
                        // requested style. The found font keeps the current font's embedding
                        // setting and replaces it through the Font setter.
                        font = FontRepository.FindFont(FontCatalog.StripFontNameSuffixes(this.Font.FontName), value);
                        if (font != null)
                        {
                            font.IsEmbedded = Font.IsEmbedded;
                            this.Font = font;
                            this.SetFontStyleValue(value);
                        }
                    }
                    catch (PdfException)
                    {
                    }

                    // When attached and the requested bold or italic is not present in the
                    // resolved font program's kind bits, the missing style is applied by the
                    // operator state after committing edits.
                    if (this.GetStateKind() == TextStateKind.Attached)
                    {
                        var bold = false;
                        var italic = false;
                        if ((value & FontStyles.Bold) != 0 && ((this.Font.ResolveProgram().Kind() & ElementKind6.Bold) == 0))
                        {
                            bold = true;
                        }
                        if ((value & FontStyles.Italic) != 0 && ((this.Font.ResolveProgram().Kind() & ElementKind6.Italic) == 0))
                        {
                            italic = true;
                        }
                        if (bold && italic)
                        {
                            this.segment.CommitPendingEdits();
                            this.operatorState.ApplyFontStyle(FontStyles.Bold | FontStyles.Italic);
                        }
                        else if (bold)
                        {
                            this.segment.CommitPendingEdits();
                            this.operatorState.ApplyFontStyle(FontStyles.Bold);
                        }
                        else if (italic)
                        {
                            this.segment.CommitPendingEdits();
                            this.operatorState.ApplyFontStyle(FontStyles.Italic);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Gets or sets value specifying the horizontal alignment.
        /// </summary>
        public virtual HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }
            set
            {
                // Alignment values are only stored and flagged; no segment is updated.
                this.IsHorizontalAlignmentSet = true;
                this.horizontalAlignment = value;
            }
        }

        internal virtual VerticalAlignment GetVerticalAlignment()
        {
            return this.verticalAlignment;
        }

        /// <summary>
        /// Setting the vertical alignment also sets its flag, which ApplyChangesFrom checks before
        /// copying it.
        /// </summary>
        internal virtual void SetVerticalAlignment(VerticalAlignment value)
        {
            this.IsVerticalAlignmentSet = true;
            this.verticalAlignment = value;
        }

        internal Color GetForegroundColorValue()
        {
            return this.foregroundColor;
        }

        internal void SetForegroundColorValue(Color value)
        {
            this.foregroundColor = value;
        }

        internal Color GetStrokingColorValue()
        {
            return this.strokingColor;
        }

        internal void SetStrokingColorValue(Color value)
        {
            this.strokingColor = value;
        }

        internal float GetHorizontalScalingValue()
        {
            return this.horizontalScaling;
        }

        internal void SetHorizontalScalingValue(float value)
        {
            this.horizontalScaling = value;
        }

        /// <summary>
        /// Gets or sets value specifying the coordinate origin.
        /// </summary>
        public virtual CoordinateOrigin CoordinateOrigin
        {
            // The coordinate origin has no set-flag, so the copy, clone and XML code never
            // transfer it.
            get
            {
                return this.coordinateOrigin;
            }
            set
            {
                this.coordinateOrigin = value;
            }
        }

        internal double GetTabOffsetValue()
        {
            return this.tabOffset;
        }

        internal void SetTabOffsetValue(double value)
        {
            this.tabOffset = value;
        }

        internal double GetTabWidthValue()
        {
            return this.tabWidth;
        }

        internal void SetTabWidthValue(double value)
        {
            this.tabWidth = value;
        }

        internal TabLeaderType GetTabLeaderValue()
        {
            return this.tabLeader;
        }

        internal void SetTabLeaderValue(TabLeaderType value)
        {
            this.tabLeader = value;
        }

        /// <summary>
        /// The raw mask excludes invisibility, which is tracked in its own field.
        /// </summary>
        internal int GetFlagsValue()
        {
            return this.setFlags;
        }

        internal void SetFlagsValue(int value)
        {
            this.setFlags = value;
        }

        /// <summary>
        /// Width = (base glyph width + CharacterSpacing × character count) × HorizontalScaling /
        /// 100, plus the width corrections whose keys are below the string length. The result is
        /// cached per string until a width-affecting setter clears the cache.
        /// </summary>
        double MeasureWidth(string str, bool canApplyCharacterSpacing)
        {
            double retval;

            double cachedWidth;
            // A cached string returns at once, so the cache must be cleared whenever font, size,
            // spacing, scaling or adjustments change.
            if (GetMeasureCache().TryGetValue(str, out cachedWidth))
            {
                return cachedWidth;
            }

            double stringLength;
            // While attached, the font resource measures the string at the current FontSize.
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                stringLength = this.Font.GetFontResource().MeasureText(str, FontSize);

                if (!canApplyCharacterSpacing && IsFontStyleSet && (GetFontStyleValue() & FontStyles.Italic) != 0)
                {
                    var lastCharCs = this.Font.GetFontResource().MeasureText(str[^1].ToString(), FontSize);
                    retval = stringLength + lastCharCs * 0;
                }
                else
                    retval = stringLength;
            }
            else
            {
                // When a text transformer exists for the string, it is transformed with the
                // segment's language-transformation setting, or the default when there is no
                // segment or options, before it is measured.
                var transformer = TextTransformer.Create(str);
                if (transformer != null)
                {
                    var charTransformation = TextEditOptions.LanguageTransformation.Default;
                    if (segment != null && segment.TextEditOptions != null)
                    {
                        charTransformation = segment.TextEditOptions.LanguageTransformationBehavior;
                    }
                    var str2 = transformer.Transform(str, true, charTransformation);
                    stringLength = this.Font.ResolveProgram().FontSet().GetNamedValue(str2, FontSize);
                }
                else if (this.Font.ResolveProgram() is OpenTypeFont)
                {
                    // OpenType programs are measured glyph by glyph through MeasureGlyphWidth;
                    // other programs measure the whole string at once.
                    stringLength = MeasureGlyphWidth(str, FontSize);
                }
                else
                {
                    stringLength = this.Font.ResolveProgram().FontSet().GetNamedValue(str, FontSize);
                }

                if (!canApplyCharacterSpacing && IsFontStyleSet && (GetFontStyleValue() & FontStyles.Italic) != 0)
                {
                    var lastCharCs = this.Font.ResolveProgram().FontSet().GetNamedValue(str[^1].ToString(), FontSize);
                    retval = stringLength + lastCharCs * 0;
                }
                else
                    retval = stringLength;
            }

            // For example, a base width of 50 for "abcde" with spacing 1 gives 55; at a scaling of
            // 80 that becomes 44. Corrections {2: -1.5, 7: 0.5} then add only -1.5, because 5 is
            // greater than 2 but not greater than 7, giving 42.5.
            retval += CharacterSpacing * str.Length;
            var textWidth = (retval * HorizontalScaling) / 100.0;

            // Add correction from overlapped text
            if (GetWidthAdjustments() != null)
                foreach (var commandCorrect in GetWidthAdjustments())
                    if (str.Length > commandCorrect.Key)
                        textWidth += commandCorrect.Value;
            
            GetMeasureCache()[str] = textWidth;
            return textWidth;
        }

        /// <summary>
        /// Sums per-glyph widths scaled to a 1000-unit basis, then converts them to the font size.
        /// For example, MeasureAngle 1024 over GetZOrder 2048 gives 500 per glyph, so two such
        /// glyphs at size 12 give 1000 × 12 / 1000 = 12.
        /// </summary>
        private double MeasureGlyphWidth(string str, double fontSize)
        {
            uint[] chars = ToCodePoints(str);
            double stringLength = 0;

            for (int i = 0; i < chars.Length; i++)
            {
                var glyph = this.Font.ResolveProgram().Encoding().GetGlyph(chars[i]);
                // A code point with no glyph in the encoding is measured as the empty glyph
                // instead of failing.
                if (glyph == null)
                    glyph = SymbolKey.GetEmpty();
                stringLength += this.Font.ResolveProgram().FontSet().MeasureAngle(glyph) /
                                this.Font.ResolveProgram().FontSet().GetZOrder() * 1000.0;
            }
            return stringLength * fontSize / 1000.0;
        }

        /// <summary>
        /// Converts UTF-16 text to code points, joining each surrogate pair into one value. For
        /// example, "a" followed by the pair for U+1F600 gives [0x61, 0x1F600].
        /// </summary>
        private static uint[] ToCodePoints(string text)
        {
            uint glyph = 0;
            List<uint> retval = new List<uint>();
            for (int i = 0; i < text.Length; i++)
            {
                try
                {
                    int index = char.ConvertToUtf32(text, i);
                    glyph = (uint)index;

                    // A value above 0xFFFF came from a surrogate pair, so the low surrogate is
                    // skipped on the next pass.
                    if (glyph > 0xFFFFu)
                        i++;

                    retval.Add(glyph);
                }
                catch (Exception ex)
                {
                    // ConvertToUtf32 throws on an unpaired surrogate; that char's raw value is
                    // kept instead, so the output still has one entry for it.
                    retval.Add(text[i]);
                    CommonHelpers.IgnoreException(ex);
                }
            }
            return retval.ToArray();
        }

        /// <summary>
        /// Measure the length of the specified string when drawn with this font.
        /// </summary>
        /// <param name="str">
        /// A String that represents the string to measure.
        /// </param>
        /// <returns>
        /// Returns a Double that represents the length pixel of the string.
        /// </returns>
        public virtual double MeasureString(string str)
        {
            // Public measurement always adds character spacing and goes through the same
            // per-string cache as internal measuring.
            return this.MeasureWidth(str, true);
        }

        /// <summary>
        /// Measure the height of the <see cref="DraneZo.Text.TextState.Font"/> for the specified character.
        /// </summary>
        /// <param name="character">
        /// A Char that represents the specified character.
        /// </param>
        /// <returns>
        /// Returns a Double that represents the height pixel of the character.
        /// </returns>
        public double MeasureHeight(char character)
        {
            // Uses the stored font-size field rather than the FontSize property, so in attached
            // mode the displacement value is not consulted.
            return this.Font.GetFontResource().MeasureChar(character, this.GetFontSizeValue());
        }

        internal virtual double MeasureScaledWidth(string str, Rectangle boundingBox)
        {
            // Measures the string at size 1 and divides the box width by it. For example, a width
            // of 100 and a unit width of 5 give 20; a unit width of 0 is replaced by 1 to avoid
            // dividing by zero.
            var num1 = this.GetStateKind() == TextStateKind.Attached ? this.Font.GetFontResource().MeasureText(str, 1.0) : this.Font.ResolveProgram().FontSet().GetNamedValue(str, 1.0);
            return boundingBox.Width / (num1 == 0.0 ? 1.0 : num1);
        }

        internal bool IsDefaultFormat()
        {
            // Default means Helvetica or no font, size 10 or 0, black, no spacing of any kind, no
            // background, and no explicit style, underline or strike-out.
            return (this.Font == null || this.Font.FontName == "Helvetica") && (this.FontSize == 10 || FontSize == 0) && CharacterSpacing == 0 && ForegroundColor.IsEqualTo(Color.Black) && LineSpacing == 0 && WordSpacing == 0 && !this.IsFontStyleSet
                && !this.IsUnderlineSet && !this.IsStrikeOutSet && (this.BackgroundColor == null || this.BackgroundColor.IsEqualTo(Color.Empty));
        }

        internal void WriteXml(System.Xml.XmlTextWriter writer, string name)
        {
            // A default style produces no element.
            if (this.IsDefaultFormat()) return;

            // Size, spacing, font, style, decorations and line and word spacing are written only
            // when flagged. The colors are written by value instead: any foreground other than
            // black and any non-empty background.
            writer.WriteStartElement(name);
            if (this.IsFontSet)
                writer.WriteAttributeString(StringDecoder2.GetString(1580727635), this.Font.FontName);

            if (this.IsFontSizeSet)
                writer.WriteAttributeString(StringDecoder2.GetString(1581119110), FontSize.ToString());

            if (this.IsCharacterSpacingSet)
                writer.WriteAttributeString(StringDecoder2.GetString(1581119185), CharacterSpacing.ToString());

            // The color is compared through the ForegroundColor getter, so an attached state
            // writes its live fill color.
            if (!this.ForegroundColor.IsEqualTo(Color.Black))
                writer.WriteAttributeString(StringDecoder2.GetString(1580906786), this.ForegroundColor.ToString());

            if (this.BackgroundColor != null && !this.BackgroundColor.IsEqualTo(Color.Empty))
                writer.WriteAttributeString(StringDecoder2.GetString(1580218882), this.BackgroundColor.ToString());

            if (this.IsLineSpacingSet)
                writer.WriteAttributeString(StringDecoder2.GetString(1581033391), LineSpacing.ToString());

            if (this.IsWordSpacingSet)
                writer.WriteAttributeString(StringDecoder2.GetString(1581117762), WordSpacing.ToString());

            if (this.IsFontStyleSet)
                writer.WriteAttributeString(StringDecoder2.GetString(1580906952), ((int)this.GetFontStyleValue()).ToString());

            if (this.IsUnderlineSet)
                writer.WriteAttributeString(StringDecoder2.GetString(1581219113), Underline.ToString());

            if (this.IsStrikeOutSet)
                writer.WriteAttributeString(StringDecoder2.GetString(1581219129), StrikeOut.ToString());
            writer.WriteEndElement();
        }

        internal void ReadXml(System.Xml.XmlReader reader)
        {
            // Every attribute is applied through its public setter, so a read value also sets its
            // flag. Attributes are matched by name, so their order does not matter, and unknown
            // names are ignored.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                string attributeName = reader.Name;
                if (attributeName == null)
                {
                    continue;
                }
                if (attributeName == StringDecoder2.GetString(1580727635))
                    this.Font = FontRepository.FindFont(reader.Value);
                else if (attributeName == StringDecoder2.GetString(1581119110))
                    this.FontSize = Convert.ToSingle(reader.Value);
                else if (attributeName == StringDecoder2.GetString(1581119185))
                    this.CharacterSpacing = Convert.ToSingle(reader.Value);
                else if (attributeName == StringDecoder2.GetString(1580218882))
                    this.BackgroundColor = Color.Parse(reader.Value);
                else if (attributeName == StringDecoder2.GetString(1580906786))
                    this.ForegroundColor = Color.Parse(reader.Value);
                else if (attributeName == StringDecoder2.GetString(1581117762))
                    this.WordSpacing = Convert.ToSingle(reader.Value);
                else if (attributeName == StringDecoder2.GetString(1581033391))
                    this.LineSpacing = Convert.ToSingle(reader.Value);
                else if (attributeName == StringDecoder2.GetString(1580906952))
                    this.FontStyle = (FontStyles)Convert.ToInt32(reader.Value);
                else if (attributeName == StringDecoder2.GetString(1581219113))
                    this.Underline = Convert.ToBoolean(reader.Value);
                else if (attributeName == StringDecoder2.GetString(1581219129))
                    this.StrikeOut = Convert.ToBoolean(reader.Value);
            }
            // After the attributes, child nodes are scanned. A tab-stops element is read, and any
            // other element, text node or end element ends reading.
            bool skip = false;
            while (skip || reader.Read())
            {
                skip = false;
                switch (reader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        {
                            if (reader.Name == StringDecoder2.GetString(1580906968))
                            {
                                // Only a TextFragmentState can receive tab stops; the cast throws
                                // for any other instance.
                                var fragmentState = (TextFragmentState)this;
                                fragmentState.SetTabStops(new TabStops());
                                fragmentState.TabStops.ReadXml(reader);
                                // Four reads advance past the tab-stop content, and skip=true
                                // makes the next loop pass inspect the current node instead of
                                // reading a new one first.
                                reader.Read();
                                reader.Read();
                                reader.Read();
                                reader.Read();
                                skip = true;
                            }
                            else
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
        /// Produces a detached copy holding only the explicitly set properties, each assigned
        /// through its setter so that the copy's flags match the original's.
        /// </summary>
        internal virtual TextState Clone()
        {
            // The public constructor makes the copy detached, so none of the setters below touch a
            // segment.
            TextState ts = new TextState();
            if (IsFontSet)
            {
                ts.Font = this.GetFontValue();
            }
            if (IsFontSizeSet)
            {
                ts.FontSize = this.FontSize;
            }
            if (IsCharacterSpacingSet)
            {
                ts.CharacterSpacing = this.GetCharacterSpacingValue();
            }
            if (IsForegroundColorSet)
            {
                ts.ForegroundColor = this.foregroundColor;
            }
            if (IsStrokingColorSet)
            {
                ts.StrokingColor = this.strokingColor;
            }
            if (IsLineSpacingSet)
            {
                ts.LineSpacing = this.GetLineSpacingValue();
            }
            if (IsHorizontalScalingSet)
            {
                ts.HorizontalScaling = this.horizontalScaling;
            }
            if (IsWordSpacingSet)
            {
                ts.WordSpacing = this.GetWordSpacingValue();
            }
            if (IsFontStyleSet)
            {
                ts.FontStyle = this.GetFontStyleValue();
            }
            if (IsBackgroundColorSet)
            {
                ts.BackgroundColor = this.GetBackgroundColorValue();
            }
            if (IsUnderlineSet)
            {
                ts.Underline = this.GetUnderlineValue();
            }
            if (IsStrikeOutSet)
            {
                ts.StrikeOut = this.GetStrikeOutValue();
            }
            if (IsInvisibilitySet)
            {
                ts.Invisible = this.GetInvisibleValue();
            }
            if (IsRenderingModeSet)
            {
                ts.RenderingMode = this.GetRenderingModeValue();
            }
            if (IsHorizontalAlignmentSet)
            {
                ts.HorizontalAlignment = this.horizontalAlignment;
            }
            if (IsSubSuperscriptSet)
            {
                // The script-size flag is copied before the two script properties. For example, a
                // 6.996 superscript copy keeps 6.996 rather than shrinking again to about 4.08.
                ts.isScriptSizeApplied = this.isScriptSizeApplied;
                ts.Superscript = this.Superscript;
                ts.Subscript = this.Subscript;
            }
            return ts;
        }

        /// <summary>
        /// Fills only the font, font size, foreground color and line spacing that this state has
        /// not set, using the other state's getters. Each assignment goes through a setter, so it
        /// also sets the flag.
        /// </summary>
        internal void MergeDefaults(TextState textState)
        {
            if (!IsFontSet)
            {
                this.Font = textState.Font;
            }
            if (!IsFontSizeSet)
                this.FontSize = textState.FontSize;
            if (!IsForegroundColorSet)
            {
                this.ForegroundColor = textState.ForegroundColor;
            }
            if (!IsLineSpacingSet)
                this.LineSpacing = textState.LineSpacing;
        }
    }
}
