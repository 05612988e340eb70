/*
 * Holds the formatting of a piece of text in one of two modes, chosen by sourceKind. The
 * formatting covers font, size, colors, spacings, scaling, text matrix, decorations, rendering
 * mode, alignment, sub/superscript and kerning. A standalone state only stores values in its
 * fields. After BindToContext the state is segment-bound: setters flush the segment and push each
 * change into the PageStyle context or fragment, and several getters read live values from the
 * cached TextRunInfo. A bit in setFlags (invisibility has its own bool) records each explicit
 * assignment. ApplyChangesFrom, InheritFrom, Clone and WriteXml consult these bits, and a per-text
 * width cache is cleared by the setters that change widths.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using DraneZo.Drawing;
    using DraneZo.Forms;

    /// <summary>
    /// Specifies the TextStates attributes. TextState is used for setting TextSegments and text fragments attributes.
    /// </summary>
    /// <seealso cref="DraneZo.Text.TextSegment"/>
    /// <seealso cref="DraneZo.Text.TextFragment"/>
    public class TextState
    {
        /// <summary>
        /// Selects the mode tested by GetSourceKind throughout the class. Standalone keeps
        /// everything in this object's fields; Segment means BindToContext has run, so context,
        /// textRun, updateLock and fontScaler are available and setters forward their values to the
        /// segment and its fragment.
        /// </summary>
        internal enum TextStateSource
        {
            Standalone = 0,
            Segment = 1
        }

        #region Private members

        private bool underline;
        private bool strikeOut;
        private bool outline;
        private bool fill;

        private Color backgroundColor;
        private float characterSpacing;
        private float lineSpacing;
        private bool subscript;
        private bool superscript;
        /// <summary>
        /// True while FontSize has been shrunk by the Subscript or Superscript setter, so that the
        /// shrink is applied once and undone once; copied before those setters wherever states are
        /// copied.
        /// </summary>
        private bool fontSizeScaled;
        private Matrix textMatrix;
        private float wordSpacing;
        private bool invisible;
        private TextRenderingMode renderingMode;
        private FontStyles fontStyle;
        private float fontSize;
        private bool kerning;
        /// <summary>
        /// Kerning adjustments keyed by an int; MeasureStringWidth adds each value whose key is
        /// less than the measured text's length.
        /// </summary>
        private Dictionary<int, double> kerningPairs;
        /// <summary>
        /// The run info, context, update lock and font scaler below are filled by BindToContext and
        /// cleared by ReleaseContext; segment-mode getters and setters dereference them without
        /// null checks.
        /// </summary>
        private TextRunInfo textRun;
        private PageStyle context;
        private TextSegment segment;
        private TextUpdateLock updateLock;
        private double tabOffsetPrimary;
        private double tabOffsetSecondary;
        private EventHandler fontChanged;
        private EventHandler horizontalScalingChanged;
        private FontScaler fontScaler;
        /// <summary>
        /// Maps a measured string to its final width; created lazily by GetMeasureCache and dropped
        /// by ClearMeasureCache.
        /// </summary>
        private Dictionary<string, double> measureCache;
        /// <summary>
        /// Invisibility keeps its explicit-assignment mark here instead of in setFlags, so
        /// GetFlagBits and SetFlagBits do not carry it.
        /// </summary>
        private bool invisibilitySet;
        /// <summary>
        /// Bit mask of explicitly assigned attributes, one bit per attribute as defined by the
        /// Is...Set properties below (for example 0x1 background, 0x10 font, 0x400 font size,
        /// 0x10000 rendering mode).
        /// </summary>
        private int setFlags;
        private Font fontValue;
        /// <summary>
        /// Set by the public parameterless constructor so that GetOrCreateFont fills fontValue from
        /// DefaultFontFactory on first use.
        /// </summary>
        private bool useDefaultFont;
        private TextStateSource sourceKind;

        #endregion

        #region Fields

        readonly public float TabstopDefaultValue = 8;

        /// <summary>
        /// Foreground and stroking colors start from the same value, and horizontal scaling starts
        /// at 100, which leaves measured widths unchanged (width * 100 / 100).
        /// </summary>
        private Color foregroundColor = DraneZo.Color.hbms;
        private Color strokingColor = DraneZo.Color.hbms;
        private float horizontalScaling = 100;
        private VerticalAlignment verticalAlignment = VerticalAlignment.Bottom;
        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;
        private CoordinateOrigin coordinateOrigin = CoordinateOrigin.Descender;
        private TabLeaderType tabLeaderType = TabLeaderType.None;

        #endregion

        #region Constructors

        /// <summary>
        /// Assigns through the public setters, so background, foreground, style, font and size are
        /// all marked as set. sourceKind is left at its zero value, Standalone, so none of the
        /// setters reach a segment.
        /// </summary>
        internal TextState(Color backgroundColor, Color color, FontStyles fontStyle, Font font, float size)
        {
            this.BackgroundColor = backgroundColor;
            this.ForegroundColor = color;
            FontStyle = fontStyle;
            Font = font;
            FontSize = size;
        }

        /// <summary>
        /// Same as the constructor above, with System.Drawing colors converted through
        /// DraneZo.Color.FromRgb before assignment.
        /// </summary>
        internal TextState(System.Drawing.Color backgroundColor, System.Drawing.Color color, FontStyles fontStyle, Font font, float size)
        {
            this.BackgroundColor = DraneZo.Color.FromRgb(backgroundColor);
            this.ForegroundColor = DraneZo.Color.FromRgb(color);
            FontStyle = fontStyle;
            Font = font;
            FontSize = size;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextState"/> class.
        /// </summary>
        public TextState()
        {
            // A fresh state is standalone with nothing marked as set; the font is created lazily
            // from the default factory only if it is read before one is assigned.
            SetSourceKind(TextStateSource.Standalone);
            useDefaultFont = true;
        }

        internal TextState(TextRunInfo ident)
        {
        }

        /// <summary>
        /// Registers itself as the segment's TextState before binding, so code reached from
        /// BindToContext that goes through the segment already finds this instance.
        /// </summary>
        internal TextState(TextSegment textSeg)
        {
            segment = textSeg;
            textSeg.TextState = this;

            // Only a segment reporting the Segment kind is bound. Binding then overwrites spacing,
            // scaling, matrix, word spacing, invisibility and rendering mode straight from the run
            // through the backing fields, so these values are not pushed back into the fragment
            // they came from.
            if (textSeg.GetSegmentState() == TextStateSource.Segment)
            {
                BindToContext(textSeg.GetFragment());
                SetCharacterSpacingValue(textRun.bnrn());
                IsCharacterSpacingSet = true;
                horizontalScaling = textRun.bnsl();
                IsHorizontalScalingSet = true;
                SetTextMatrixValue(new Matrix(textRun.bnsn().cymh()));
                IsTextMatrixSet = true;
                SetWordSpacingValue(textRun.bnsv());
                IsWordSpacingSet = true;
                // A raw run mode of 3 is the case that turns the invisible flag on, the same test
                // InheritFrom uses. Invisibility is marked set only when true, while the rendering
                // mode below is stored and marked set in every case.
                SetInvisibleFlag(textRun.bnrp() == 3);
                if (GetInvisibleFlag())
                {
                    IsInvisibilitySet = true;
                }
                SetRenderingModeValue((TextRenderingMode)textRun.bnrp());
                IsRenderingModeSet = true;
            }
            else
            {
                // The segment reference is kept, but the state stays standalone, so the
                // segment-mode branches of the setters never run for it.
                SetSourceKind(TextStateSource.Standalone);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextState"/> class.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        /// <param name="bold">if set to <c>true</c> font is bold.</param>
        /// <param name="italic">if set to <c>true</c> font is italic.</param>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public TextState(string fontFamily, bool bold, bool italic)
            : this()
        {
            // Builds the requested style: bold alone gives Bold, italic alone ORs Italic onto
            // Regular, and both give Bold | Italic.
            FontStyles style = FontStyles.Regular;

            if (bold) style = FontStyles.Bold;
            if (italic) style |= FontStyles.Italic;

            // The found font is assigned through the Font setter, which marks the font as set. The
            // style itself is not marked set, because FontStyle is never assigned here.
            this.Font = FontRepository.FindFont(fontFamily, style);
        }

        #endregion

        #region Internal getters and setterss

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

        internal bool GetOutlineFlag()
        {
            return outline;
        }

        internal void SetOutlineFlag(bool value)
        {
            outline = value;
        }

        internal bool GetFillFlag()
        {
            return fill;
        }

        internal void SetFillFlag(bool value)
        {
            fill = value;
        }

        internal Color GetBackgroundColorValue()
        {
            return backgroundColor;
        }

        internal void SetBackgroundColorValue(Color value)
        {
            backgroundColor = value;
        }

        internal float GetCharacterSpacingValue()
        {
            return characterSpacing;
        }

        internal void SetCharacterSpacingValue(float value)
        {
            characterSpacing = value;
        }

        internal float GetLineSpacingValue()
        {
            return lineSpacing;
        }

        internal void SetLineSpacingValue(float value)
        {
            lineSpacing = value;
        }

        /// <summary>
        /// Returns the stored font. On a state built by the public parameterless constructor, the
        /// first call creates a default font if none was assigned, and clears useDefaultFont so the
        /// factory runs at most once per instance. A font assigned earlier through SetFontValue is
        /// returned as is.
        /// </summary>
        internal Font GetOrCreateFont()
        {
            if (useDefaultFont)
            {
                if (fontValue == null) fontValue = DefaultFontFactory.bwiy();
                useDefaultFont = false;
            }
            return fontValue;
        }

        internal void SetFontValue(Font value)
        {
            fontValue = value;
        }

        internal Matrix GetTextMatrixValue()
        {
            return textMatrix;
        }

        internal void SetTextMatrixValue(Matrix value)
        {
            textMatrix = value;
        }

        internal float GetWordSpacingValue()
        {
            return wordSpacing;
        }

        internal void SetWordSpacingValue(float value)
        {
            wordSpacing = value;
        }

        internal bool GetInvisibleFlag()
        {
            return invisible;
        }

        internal void SetInvisibleFlag(bool value)
        {
            invisible = value;
        }

        internal TextRenderingMode GetRenderingModeValue()
        {
            return renderingMode;
        }

        internal void SetRenderingModeValue(TextRenderingMode value)
        {
            renderingMode = value;
        }

        internal FontStyles GetFontStyleValue()
        {
            return fontStyle;
        }

        internal void SetFontStyleValue(FontStyles value)
        {
            fontStyle = value;
        }

        internal float GetFontSizeValue()
        {
            return fontSize;
        }

        internal void SetFontSizeValue(float value)
        {
            fontSize = value;
        }

        internal bool GetKerningFlag()
        {
            return kerning;
        }

        internal void SetKerningFlag(bool value)
        {
            kerning = value;
        }

        internal Dictionary<int, double> GetKerningPairs()
        {
            return kerningPairs;
        }

        internal void SetKerningPairs(Dictionary<int, double> value)
        {
            kerningPairs = value;
        }

        #endregion

        /// <summary>
        /// Gets the custom TAB tag, parsed as &lt;TAB/&gt;.
        /// </summary>
        /// <value>The Tab tag.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public string TabTag
        {
            // The string is looked up from StringTable on every read instead of being stored in
            // the instance.
            get { return StringTable.amnu(-292998632); }
        }

        #region internals

        /// <summary>
        /// Adds a handler without locking: Delegate.Combine builds a new invocation list, and
        /// CompareExchange publishes it only if fontChanged still holds the list it was built from.
        /// Otherwise the loop retries with the current value, so concurrent adds cannot lose a
        /// handler.
        /// </summary>
        internal void AddFontChangedHandler(EventHandler value)
        {
            EventHandler event_ = fontChanged;
            EventHandler event2;
            do
            {
                event2 = event_;
                EventHandler value2 = (EventHandler)Delegate.Combine(event2, value);
                event_ = System.Threading.Interlocked.CompareExchange<EventHandler>(ref fontChanged, value2, event2);
            }
            while ((object)event_ != (object)event2);
        }

        /// <summary>
        /// Same compare-and-retry loop as AddFontChangedHandler, with Delegate.Remove; removing a
        /// handler that is not present leaves the list unchanged.
        /// </summary>
        internal void RemoveFontChangedHandler(EventHandler value)
        {
            EventHandler event_ = fontChanged;
            EventHandler event2;
            do
            {
                event2 = event_;
                EventHandler value2 = (EventHandler)Delegate.Remove(event2, value);
                event_ = System.Threading.Interlocked.CompareExchange<EventHandler>(ref fontChanged, value2, event2);
            }
            while ((object)event_ != (object)event2);
        }

        /// <summary>
        /// Same lock-free combine loop for horizontalScalingChanged, which is raised by both the
        /// HorizontalScaling and FontSize setters.
        /// </summary>
        internal void AddHorizontalScalingChangedHandler(EventHandler value)
        {
            EventHandler event_ = horizontalScalingChanged;
            EventHandler event2;
            do
            {
                event2 = event_;
                EventHandler value2 = (EventHandler)Delegate.Combine(event2, value);
                event_ = System.Threading.Interlocked.CompareExchange<EventHandler>(ref horizontalScalingChanged, value2, event2);
            }
            while ((object)event_ != (object)event2);
        }

        /// <summary>
        /// Lock-free removal counterpart for horizontalScalingChanged.
        /// </summary>
        internal void RemoveHorizontalScalingChangedHandler(EventHandler value)
        {
            EventHandler event_ = horizontalScalingChanged;
            EventHandler event2;
            do
            {
                event2 = event_;
                EventHandler value2 = (EventHandler)Delegate.Remove(event2, value);
                event_ = System.Threading.Interlocked.CompareExchange<EventHandler>(ref horizontalScalingChanged, value2, event2);
            }
            while ((object)event_ != (object)event2);
        }

        /// <summary>
        /// Creates the cache on demand, because ClearMeasureCache sets the field back to null after
        /// emptying it.
        /// </summary>
        private Dictionary<string, double> GetMeasureCache()
        {
            if (measureCache == null)
                measureCache = new Dictionary<string, double>();

            return measureCache;
        }

        private void SetMeasureCache(Dictionary<string, double> value)
        {
            measureCache = value;
        }

        /// <summary>
        /// Returns null instead of a stored color when the background was never assigned or was
        /// reset to Empty, so callers can tell inherited from explicit.
        /// </summary>
        internal Color GetBackgroundColorIfSet()
        {
            return IsBackgroundColorSet ? GetBackgroundColorValue() : null;
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets or sets a value indicating whether [is background color set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is background color set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsBackgroundColorSet
        {
            // Bit 0x1 of setFlags; the other Is...Set properties follow the same test-and-set
            // pattern with their own bits.
            get { return (setFlags & 0x1) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x1;
                else
                    setFlags &= ~0x1;
            }
        }

        /// <summary>
        /// The nullable return separates "not assigned" (null) from an explicit false; the other
        /// ...IfSet getters for value types follow the same pattern.
        /// </summary>
        internal bool? GetUnderlineIfSet()
        {
            return IsUnderlineSet ? GetUnderlineFlag() : (bool?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is underline set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is underline set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsUnderlineSet
        {
            get { return (setFlags & 0x2) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x2;
                else
                    setFlags &= ~0x2;
            }
        }

        internal bool? GetStrikeOutIfSet()
        {
            return this.IsStrikeOutSet ? GetStrikeOutFlag() : (bool?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is strike out set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is strike out set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsStrikeOutSet
        {
            get { return (setFlags & 0x2000) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x2000;
                else
                    setFlags &= ~0x2000;
            }
        }

        internal float? GetCharacterSpacingIfSet()
        {
            return this.IsCharacterSpacingSet ? GetCharacterSpacingValue() : (float?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is character spacing set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is character spacing set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsCharacterSpacingSet
        {
            get { return (setFlags & 0x4) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x4;
                else
                    setFlags &= ~0x4;
            }
        }

        internal float? GetLineSpacingIfSet()
        {
            return this.IsLineSpacingSet ? GetLineSpacingValue() : (float?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is line spacing set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is line spacing set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsLineSpacingSet
        {
            get { return (setFlags & 0x8) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x8;
                else
                    setFlags &= ~0x8;
            }
        }

        internal Font GetFontIfSet()
        {
            // Reading through GetOrCreateFont means a state built by the parameterless constructor
            // can return a default font here only if the font bit is also set.
            return IsFontSet ? GetOrCreateFont() : null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is font set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is font set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsFontSet
        {
            get { return (setFlags & 0x10) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x10;
                else
                    setFlags &= ~0x10;
            }
        }

        internal Color GetForegroundColorIfSet()
        {
            // Reads the field directly rather than the ForegroundColor getter, so in segment mode
            // this returns the last assigned or cached color without querying the run.
            return IsForegroundColorSet ? this.foregroundColor : null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is font color set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is font color set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsForegroundColorSet
        {
            get { return (setFlags & 0x20) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x20;
                else
                    setFlags &= ~0x20;
            }
        }

        internal Color GetStrokingColorIfSet()
        {
            return IsStrokingColorSet ? this.strokingColor : null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is stroking color set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is stroking color set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsStrokingColorSet
        {
            get { return (setFlags & 0x8000) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x8000;
                else
                    setFlags &= ~0x8000;
            }
        }

        internal float? GetHorizontalScalingIfSet()
        {
            // Reads the backing field, not the property, so no segment value is consulted.
            return this.IsHorizontalScalingSet ? this.horizontalScaling : (float?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is horizontal scaling set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is horizontal scaling set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsHorizontalScalingSet
        {
            get { return (setFlags & 0x40) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x40;
                else
                    setFlags &= ~0x40;
            }
        }

        internal Matrix GetTextMatrixIfSet()
        {
            return IsTextMatrixSet ? GetTextMatrixValue() : null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is text matrix set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is text matrix set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsTextMatrixSet
        {
            get { return (setFlags & 0x80) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x80;
                else
                    setFlags &= ~0x80;
            }
        }

        internal float? GetWordSpacingIfSet()
        {
            return IsWordSpacingSet ? GetWordSpacingValue() : (float?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is word spacing set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is word spacing set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsWordSpacingSet
        {
            get { return (setFlags & 0x100) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x100;
                else
                    setFlags &= ~0x100;
            }
        }

        internal FontStyles? GetFontStyleIfSet()
        {
            return IsFontStyleSet ? GetFontStyleValue() : (FontStyles?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is font style set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is font style set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsFontStyleSet
        {
            get { return (setFlags & 0x200) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x200;
                else
                    setFlags &= ~0x200;
            }
        }

        internal float? GetFontSizeIfSet()
        {
            return IsFontSizeSet ? GetFontSizeValue() : (float?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is font size set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is font size set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsFontSizeSet
        {
            get { return (setFlags & 0x400) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x400;
                else
                    setFlags &= ~0x400;
            }
        }

        internal HorizontalAlignment? GetHorizontalAlignmentIfSet()
        {
            return IsHorizontalAlignmentSet ? horizontalAlignment : (HorizontalAlignment?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is horizontal alignment set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is horizontal alignment set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsHorizontalAlignmentSet
        {
            get { return (setFlags & 0x800) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x800;
                else
                    setFlags &= ~0x800;
            }
        }

        internal VerticalAlignment? GetVerticalAlignmentIfSet()
        {
            return this.IsVerticalAlignmentSet ? verticalAlignment : (VerticalAlignment?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is vertical alignment set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is vertical alignment set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsVerticalAlignmentSet
        {
            get { return (setFlags & 0x1000) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x1000;
                else
                    setFlags &= ~0x1000;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is sub super set].
        /// </summary>
        /// <value><c>true</c> if [is sub super set]; otherwise, <c>false</c>.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsSubSuperscriptSet
        {
            // One bit covers both Subscript and Superscript; either setter marks it, and copying
            // code uses it to decide whether to copy both flags together with fontSizeScaled.
            get { return (setFlags & 0x4000) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x4000;
                else
                    setFlags &= ~0x4000;
            }
        }

        internal TextRenderingMode? GetRenderingModeIfSet()
        {
            return this.IsRenderingModeSet ? GetRenderingModeValue() : (TextRenderingMode?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is text rendering mode set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is text rendering mode set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsRenderingModeSet
        {
            get { return (setFlags & 0x10000) != 0; }

            set
            {
                if (value)
                    setFlags |= 0x10000;
                else
                    setFlags &= ~0x10000;
            }
        }

        internal bool? GetInvisibilityIfSet()
        {
            return this.IsInvisibilitySet ? GetInvisibleFlag() : (bool?)null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is invisibility set].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is invisibility set]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        protected bool IsInvisibilitySet
        {
            // Backed by invisibilitySet instead of a setFlags bit; the RenderingMode setter clears
            // it whenever the mode is anything other than Invisible.
            get { return invisibilitySet; }

            set { invisibilitySet = value; }
        }

        #endregion

        internal TextStateSource GetSourceKind()
        {
            return sourceKind;
        }

        internal void SetSourceKind(TextStateSource value)
        {
            this.sourceKind = value;
        }

        #region Internal Methods

        /// <summary>
        /// Switches to segment mode and caches what later calls read: the fragment as context, its
        /// run info, update lock and font scaler. fontScaler must be assigned before InheritFrom,
        /// because the FontSize setter it may call uses the scaler in segment mode.
        /// </summary>
        internal void BindToContext(PageStyle textFragment)
        {
            SetSourceKind(TextStateSource.Segment);
            context = textFragment;
            textRun = textFragment.ayzz();
            updateLock = textFragment.ayxt;
            // Sub/superscript flags come from the fragment only when this state has no explicit
            // value, so a value assigned before binding survives.
            if (!this.IsSubSuperscriptSet)
            {
                this.superscript = textFragment.ayyy;
                this.subscript = textFragment.ayyz;
            }
            fontScaler = textFragment.azea();
            // The parent passed is this state itself, so attributes already set locally are
            // re-assigned through the setters (and now pushed to the segment), while unset ones
            // are filled from the run.
            InheritFrom(this, textFragment.ayzz());
        }

        /// <summary>
        /// Returns to standalone mode and drops the context references; the segment field is kept.
        /// From then on the getters read only backing fields and the setters no longer push
        /// anything.
        /// </summary>
        internal void ReleaseContext()
        {
            SetSourceKind(TextStateSource.Standalone);
            context = null;
            textRun = null;
            updateLock = null;
            fontScaler = null;
        }

        private void UpdateFontScaler()
        {
            // Called from the FontSize setter after the scaler has been given the new size, so the
            // context receives the updated scaler.
            context.azdz(fontScaler);
        }

        /// <summary>
        /// For each attribute, a value set on the parent is assigned through the public setter, and
        /// segment-mode side effects follow. Otherwise the value is taken from the run into the
        /// backing field and marked as set. cowu and cowv bracket the whole copy in try/finally, so
        /// the lock is released even if a setter throws.
        /// </summary>
        private void InheritFrom(TextState parent, TextRunInfo identifier)
        {
            updateLock.cowu();

            try
            {

                if (parent.IsFontSet)
                {
                    // A parent whose font bit is set but which has no font object gets the
                    // TextStamp.hiwr() font stored first, so Font is never assigned null here.
                    if (parent.GetOrCreateFont() == null)
                        parent.SetFontValue(TextStamp.hiwr());
                    Font = parent.GetOrCreateFont();
                }
                else
                {
                    // Without a parent font, the run's font program (bnrz) is wrapped in a new
                    // Font tied to the context's node; a run with no program falls back to
                    // TextStamp.hiwr().
                    SetFontValue(identifier.bnrz() != null
                      ? new Font((IDocumentNode)this.context.ayxu.__n47374bb8d67390a364efe25c(), identifier.bnrz())
                      : TextStamp.hiwr());
                    IsFontSet = true;
                }

                if (parent.IsFontSizeSet)
                {
                    FontSize = parent.GetFontSizeValue();
                }
                else
                {
                    // Sizes within 1e-6 of zero count as missing: a run size of 0 yields
                    // TextStamp.hiwm, while 12 stays 12. The size goes into the backing field, so
                    // the scaler is not touched here.
                    SetFontSizeValue(Math.Abs(identifier.bnsb()) > 1e-6 ? identifier.bnsb() : TextStamp.hiwm);
                    IsFontSizeSet = true;
                }

                if (parent.IsCharacterSpacingSet)
                {
                    CharacterSpacing = parent.GetCharacterSpacingValue();
                }
                else
                {
                    SetCharacterSpacingValue(identifier.bnrn());
                    IsCharacterSpacingSet = true;
                }

                if (parent.IsForegroundColorSet)
                {
                    this.ForegroundColor = parent.foregroundColor;
                }
                else
                {
                    foregroundColor = ColorSpaceToColor(identifier.bnsf());
                    IsForegroundColorSet = true;
                }

                if (parent.IsStrokingColorSet)
                {
                    StrokingColor = parent.strokingColor;
                }
                else
                {
                    strokingColor = ColorSpaceToColor(identifier.bnsh());
                    IsStrokingColorSet = true;
                }

                // Line spacing, font style, background, underline and strike-out are copied only
                // from the parent; the run supplies no fallback, so they stay unset if the parent
                // lacks them.
                if (parent.IsLineSpacingSet)
                    LineSpacing = parent.GetLineSpacingValue();

                if (parent.IsHorizontalScalingSet)
                {
                    HorizontalScaling = parent.horizontalScaling;
                }
                else
                {
                    this.horizontalScaling = identifier.bnsl();
                    this.IsHorizontalScalingSet = true;
                }


                if (parent.IsTextMatrixSet)
                {
                    SetTextMatrix(parent.GetTextMatrixValue());
                }
                else
                {
                    SetTextMatrixValue(new Matrix(identifier.bnsn().cymh()));
                    IsTextMatrixSet = true;
                }

                if (parent.IsWordSpacingSet)
                {
                    WordSpacing = parent.GetWordSpacingValue();
                }
                else
                {
                    SetWordSpacingValue(identifier.bnsv());
                    IsWordSpacingSet = true;
                }

                if (parent.IsFontStyleSet)
                    FontStyle = parent.GetFontStyleValue();

                if (parent.IsBackgroundColorSet)
                {
                    BackgroundColor = parent.GetBackgroundColorValue();
                }

                if (parent.IsUnderlineSet)
                    Underline = parent.GetUnderlineFlag();
                if (parent.IsStrikeOutSet)
                    StrikeOut = parent.GetStrikeOutFlag();

                // When the parent is this state, the setters called above can change the flags
                // read below. For example, the Invisible setter also marks the rendering mode as
                // set, so the rendering-mode check that follows then takes the parent branch.
                if (parent.IsInvisibilitySet)
                {
                    Invisible = parent.GetInvisibleFlag();
                }
                else
                {
                    // A run mode of 3 marks both invisibility and the rendering mode as set, with
                    // the raw mode stored.
                    SetInvisibleFlag(identifier.bnrp() == 3);
                    if (GetInvisibleFlag())
                    {
                        IsInvisibilitySet = true;
                        IsRenderingModeSet = true;
                        SetRenderingModeValue((TextRenderingMode)identifier.bnrp());
                    }
                }

                if (parent.IsRenderingModeSet)
                {
                    RenderingMode = parent.GetRenderingModeValue();
                }
                else
                {
                    // A run mode of FillText is stored but left unset, so only a non-default mode
                    // from the run counts as explicit; an Invisible mode also marks invisibility.
                    SetRenderingModeValue((TextRenderingMode)identifier.bnrp());
                    if (GetRenderingModeValue() != TextRenderingMode.FillText)
                    {
                        IsRenderingModeSet = true;
                        if (GetRenderingModeValue() == TextRenderingMode.Invisible)
                            IsInvisibilitySet = true;
                    }
                }

                if (parent.IsSubSuperscriptSet)
                {
                    // fontSizeScaled is copied before the two setters run. Because they only
                    // shrink the size when the flag is false, an inherited subscript size is not
                    // shrunk a second time.
                    fontSizeScaled = parent.fontSizeScaled;
                    Superscript = parent.Superscript;
                    Subscript = parent.Subscript;
                }
                if (parent.HasKerning() && parent.GetKerningDictionary() != null)
                {
                    SetKerning(true);
                    // The kerning table is copied into a new Dictionary so later changes to either
                    // state's table do not affect the other.
                    SetKerningDictionary(new Dictionary<int, double>(parent.GetKerningDictionary()));
                }
            }
            finally
            {
                updateLock.cowv();
            }
        }

        /// <summary>
        /// Applies changes of passed <see cref="DraneZo.Text.TextState"/> to current instance of <see cref="DraneZo.Text.TextState"/>.
        /// </summary>
        /// <param name="textState">The text state.</param>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual void ApplyChangesFrom(TextState textState)
        {
            // Three paths. A segment-bound target copies everything through CopyAllFrom and
            // returns. A TextFragmentState source with segments takes each value from the source
            // if set, otherwise from one of its segment states. Any other source copies only its
            // set values, plus tab offsets and sub/superscript.
            TextFragmentState parentState = null;

            if (GetSourceKind() == TextStateSource.Segment)
            {
                CopyAllFrom(textState);
                return;
            }
            else
            {
                if ((parentState = textState as TextFragmentState) != null && parentState.high().Segments.Count > 0)
                {
                    // The fallback state is the one of the segment at index 1 of the source's
                    // segment list; every attribute below is copied from it only when the source
                    // leaves that attribute unset and it has it set.
                    var lastSegState = parentState.high().Segments[1].TextState;

                    if (textState.IsFontSet)
                    {
                        this.Font = textState.GetOrCreateFont();
                    }
                    else
                    {
                        if (lastSegState.IsFontSet)
                            this.Font = lastSegState.GetOrCreateFont();
                    }
                    if (textState.IsFontSizeSet)
                        FontSize = textState.GetFontSizeValue();
                    else if (lastSegState.IsFontSizeSet)
                        FontSize = lastSegState.FontSize;

                    if (textState.IsCharacterSpacingSet)
                        CharacterSpacing = textState.GetCharacterSpacingValue();
                    else if (lastSegState.IsCharacterSpacingSet)
                        CharacterSpacing = lastSegState.CharacterSpacing;

                    if (textState.IsForegroundColorSet)
                        this.ForegroundColor = textState.foregroundColor;
                    else if (lastSegState.IsForegroundColorSet)
                        this.ForegroundColor = lastSegState.ForegroundColor;

                    if (textState.IsStrokingColorSet)
                        StrokingColor = textState.strokingColor;
                    else if (lastSegState.IsStrokingColorSet)
                        StrokingColor = lastSegState.StrokingColor;

                    if (textState.IsLineSpacingSet)
                        LineSpacing = textState.GetLineSpacingValue();
                    else if (lastSegState.IsLineSpacingSet)
                        LineSpacing = lastSegState.LineSpacing;

                    if (textState.IsHorizontalScalingSet)
                    {
                        HorizontalScaling = textState.horizontalScaling;
                    }
                    else if (lastSegState.IsHorizontalScalingSet)
                    {
                        HorizontalScaling = lastSegState.HorizontalScaling;
                    }


                    if (textState.IsTextMatrixSet)
                    {
                        SetTextMatrix(textState.GetTextMatrixValue());
                    }
                    else if (lastSegState.IsTextMatrixSet)
                    {
                        SetTextMatrix(lastSegState.GetTextMatrix());
                    }


                    if (textState.IsWordSpacingSet)
                        WordSpacing = textState.GetWordSpacingValue();
                    else if (lastSegState.IsWordSpacingSet)
                        WordSpacing = lastSegState.WordSpacing;

                    if (textState.IsFontStyleSet)
                        FontStyle = textState.GetFontStyleValue();
                    else if (lastSegState.IsFontStyleSet)
                        FontStyle = lastSegState.GetFontStyleValue();

                    if (textState.IsBackgroundColorSet)
                        BackgroundColor = textState.GetBackgroundColorValue();
                    else if (lastSegState.IsBackgroundColorSet)
                        BackgroundColor = lastSegState.GetBackgroundColorValue();

                    if (textState.IsUnderlineSet)
                        Underline = textState.GetUnderlineFlag();
                    else if (lastSegState.IsUnderlineSet)
                        Underline = lastSegState.Underline;

                    if (textState.IsStrikeOutSet)
                        StrikeOut = textState.GetStrikeOutFlag();
                    else if (lastSegState.IsStrikeOutSet)
                        StrikeOut = lastSegState.StrikeOut;

                    if (textState.IsInvisibilitySet)
                        Invisible = textState.GetInvisibleFlag();
                    else if (lastSegState.IsInvisibilitySet)
                        Invisible = lastSegState.Invisible;

                    if (textState.IsRenderingModeSet)
                        RenderingMode = textState.GetRenderingModeValue();
                    else if (lastSegState.IsRenderingModeSet)
                        RenderingMode = lastSegState.RenderingMode;

                    if (textState.IsHorizontalAlignmentSet)
                        this.HorizontalAlignment = textState.horizontalAlignment;
                    else if (lastSegState.IsHorizontalAlignmentSet)
                        this.HorizontalAlignment = lastSegState.horizontalAlignment;

                    if (textState.IsVerticalAlignmentSet)
                        SetVerticalAlignment(textState.verticalAlignment);
                    else if (lastSegState.IsVerticalAlignmentSet)
                        SetVerticalAlignment(lastSegState.verticalAlignment);
                }
                else
                {
                    // Plain path: each attribute is copied only when the source marked it as set,
                    // so unset attributes never overwrite this state's values.
                    if (textState.IsFontSet)
                        this.Font = textState.GetOrCreateFont();

                    if (textState.IsFontSizeSet)
                        FontSize = textState.GetFontSizeValue();

                    if (textState.IsCharacterSpacingSet)
                        CharacterSpacing = textState.GetCharacterSpacingValue();

                    if (textState.IsForegroundColorSet)
                        this.ForegroundColor = textState.foregroundColor;

                    if (textState.IsStrokingColorSet)
                        StrokingColor = textState.strokingColor;

                    if (textState.IsLineSpacingSet)
                        LineSpacing = textState.GetLineSpacingValue();

                    if (textState.IsHorizontalScalingSet)
                    {
                        HorizontalScaling = textState.horizontalScaling;
                    }


                    if (textState.IsTextMatrixSet)
                    {
                        SetTextMatrix(textState.GetTextMatrixValue());
                    }


                    if (textState.IsWordSpacingSet)
                        WordSpacing = textState.GetWordSpacingValue();

                    if (textState.IsFontStyleSet)
                        FontStyle = textState.GetFontStyleValue();

                    if (textState.IsBackgroundColorSet)
                        BackgroundColor = textState.GetBackgroundColorValue();

                    if (textState.IsUnderlineSet)
                        Underline = textState.GetUnderlineFlag();

                    if (textState.IsStrikeOutSet)
                        StrikeOut = textState.GetStrikeOutFlag();

                    if (textState.IsInvisibilitySet)
                        Invisible = textState.GetInvisibleFlag();

                    if (textState.IsRenderingModeSet)
                        RenderingMode = textState.GetRenderingModeValue();

                    if (textState.IsHorizontalAlignmentSet)
                        this.HorizontalAlignment = textState.horizontalAlignment;

                    if (textState.IsVerticalAlignmentSet)
                        SetVerticalAlignment(textState.verticalAlignment);

                    // A tab offset is adopted only when this state has none and the source has
                    // one. For example, a primary offset of 0 here and 36 in the source becomes
                    // 36, while 12 here is kept. The secondary offset uses a 0.1 threshold and
                    // brings the tab leader type with it.
                    if (Math.Abs(GetTabOffsetPrimary()) < 0.001 && Math.Abs(textState.GetTabOffsetPrimary()) > 0.001)
                        SetTabOffsetPrimary(textState.GetTabOffsetPrimary());

                    if (Math.Abs(GetTabOffsetSecondary()) < 0.1 && Math.Abs(textState.GetTabOffsetSecondary()) > 0.1)
                    {
                        SetTabOffsetSecondary(textState.GetTabOffsetSecondary());
                        SetTabLeaderType(textState.GetTabLeaderType());
                    }

                    if (textState.IsSubSuperscriptSet)
                    {
                        // fontSizeScaled is copied first so the Superscript and Subscript setters
                        // below do not shrink a size that is already reduced.
                        fontSizeScaled = textState.fontSizeScaled;
                        Superscript = textState.Superscript;
                        Subscript = textState.Subscript;
                    }
                }
            }
            // Kerning is copied on both non-segment paths, as its own Dictionary; the segment path
            // gets it inside CopyAllFrom.
            if (textState.HasKerning() && textState.GetKerningDictionary() != null)
            {
                SetKerning(true);
                SetKerningDictionary(new Dictionary<int, double>(textState.GetKerningDictionary()));
            }
        }

        /// <summary>
        /// The first seven values are read through the source's public getters and assigned without
        /// checking set bits, so they become set here even if unset in the source. A segment-bound
        /// source supplies its live run values. The remaining attributes are copied only when set.
        /// </summary>
        private void CopyAllFrom(TextState textState)
        {
            this.Font = textState.Font;
            FontSize = textState.FontSize;
            CharacterSpacing = textState.CharacterSpacing;
            ForegroundColor = textState.ForegroundColor;
            HorizontalScaling = textState.HorizontalScaling;
            SetTextMatrix(textState.GetTextMatrix());
            WordSpacing = textState.WordSpacing;

            if (textState.IsFontStyleSet) FontStyle = textState.GetFontStyleValue();
            if (textState.IsBackgroundColorSet) BackgroundColor = textState.GetBackgroundColorValue();
            if (textState.IsUnderlineSet) Underline = textState.GetUnderlineFlag();
            if (textState.IsStrikeOutSet) StrikeOut = textState.GetStrikeOutFlag();
            if (textState.IsInvisibilitySet) Invisible = textState.GetInvisibleFlag();
            if (textState.IsRenderingModeSet) RenderingMode = textState.GetRenderingModeValue();
            if (textState.IsSubSuperscriptSet)
            {
                fontSizeScaled = textState.fontSizeScaled;
                Superscript = textState.Superscript;
                Subscript = textState.Subscript;
            }
            if (textState.HasKerning() && textState.GetKerningDictionary() != null)
            {
                SetKerning(true);
                SetKerningDictionary(new Dictionary<int, double>(textState.GetKerningDictionary()));
            }
        }

        /// <summary>
        /// Re-assigns the explicit background, underline and strike-out through their own setters,
        /// so in segment mode the context calls for them are issued again after a font, size,
        /// scaling or sub/superscript change.
        /// </summary>
        private void ReapplyDecorations()
        {
            if (IsBackgroundColorSet)
            {
                this.BackgroundColor = GetBackgroundColorValue();
            }

            if (this.IsUnderlineSet) Underline = GetUnderlineFlag();
            if (this.IsStrikeOutSet) StrikeOut = GetStrikeOutFlag();
        }
        #endregion

        #region Internal static Methods

        /// <summary>
        /// Converts by the run-time type of the color space; any type other than RGB, CMYK or gray
        /// yields black.
        /// </summary>
        private static Color ColorSpaceToColor(IChildCollectionHolder colorSpace)
        {
            if (colorSpace is RgbColorSpace)
                return RgbToColor((RgbColorSpace)colorSpace);
            if (colorSpace is CmykColorSpace)
                return CmykToColor((CmykColorSpace)colorSpace);

            if (colorSpace is GrayColorSpace)
                return GrayToColor((GrayColorSpace)colorSpace);

            return DraneZo.Color.FromRgb(System.Drawing.Color.Black);
        }

        /// <summary>
        /// A pattern color is resolved by the context using the given rectangle; other colors are
        /// converted by component count. This reads context and textRun, which only BindToContext
        /// sets.
        /// </summary>
        internal IChildCollectionHolder GetColorSpace(Color color, Rectangle rect)
        {
            if (color.PatternColorSpace != null)
                return context.azcn(color.PatternColorSpace, rect);
            return GetColorSpaceFor(textRun.bnsf(), color);
        }

        internal static IChildCollectionHolder GetColorSpaceFor(IChildCollectionHolder originalColorSpace, Color color)
        {
            // The result depends on color alone; the run's original color space passed in plays no
            // part.
            return ToColorSpace(color);
        }

        /// <summary>
        /// The component count picks the space: 1 gives gray, 3 gives RGB and 4 gives CMYK. Any
        /// other count, for example 2, gives RgbColorSpace(0, 0, 0).
        /// </summary>
        internal static IChildCollectionHolder ToColorSpace(Color color)
        {
            if (color.Data.Length == 1)
                return ToGrayColorSpace(color);
            if (color.Data.Length == 3)
                return ToRgbColorSpace(color);
            if (color.Data.Length == 4)
                return ToCmykColorSpace(color);
            return new RgbColorSpace(0, 0, 0);
        }

        internal static RgbColorSpace ToRgbColorSpace(Color color)
        {
            // Converts the color first (hbmw) and takes its first three components as the RGB
            // values; gray and CMYK below follow the same convert-then-read pattern.
            var c2 = color.hbmw();
            return new RgbColorSpace(c2.Data[0], c2.Data[1], c2.Data[2]);
        }

        internal static Color RgbToColor(RgbColorSpace rgbSpace)
        {
            return DraneZo.Color.FromRgb(rgbSpace.eszq(), rgbSpace.eszs(), rgbSpace.eszu());
        }

        internal static GrayColorSpace ToGrayColorSpace(Color color)
        {
            return new GrayColorSpace(color.hbmx().Data[0]);
        }

        internal static Color GrayToColor(GrayColorSpace graySpace)
        {
            return DraneZo.Color.FromGray(graySpace.cigx());
        }

        internal static CmykColorSpace ToCmykColorSpace(Color color)
        {
            Color color2 = color.hbmy();
            return new CmykColorSpace(color2.Data[0], color2.Data[1],
                           color2.Data[2], color2.Data[3]);
        }

        internal static Color CmykToColor(CmykColorSpace cmykSpace)
        {
            return Color.FromCmyk(cmykSpace.bcpn(), cmykSpace.bcpp(), cmykSpace.bcpr(), cmykSpace.bcpt());
        }

        internal virtual Matrix GetTextMatrix()
        {
            return GetTextMatrixValue();
        }

        /// <summary>
        /// Marks and stores the matrix first, then in segment mode flushes the segment and passes
        /// the six coefficients A to F to context.azaz; the matrix is stored again only when that
        /// call returns true.
        /// </summary>
        internal virtual void SetTextMatrix(Matrix matrix)
        {
            IsTextMatrixSet = true;
            this.SetTextMatrixValue(matrix);

            if (GetSourceKind() == TextStateSource.Segment)
            {
                segment.FlushPendingEdits();
                if (context.azaz(new[]{
                    matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F}))
                {
                    SetTextMatrixValue(matrix);
                }
            }
        }

        #endregion

        #region IBasicTextState Members

        /// <summary>
        /// Gets or sets the character spacing.
        /// </summary>
        /// <value>The character spacing.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual float CharacterSpacing
        {
            // The setter stores the value before any segment work, so a standalone state keeps it
            // too. It then clears the width cache, because each character adds this spacing to
            // MeasureStringWidth results.
            get => GetCharacterSpacingValue(); set
            {
                IsCharacterSpacingSet = true;
                SetCharacterSpacingValue(value);
                if (GetSourceKind() == TextStateSource.Segment)
                {
                    segment.FlushPendingEdits();
                    this.SetCharacterSpacingValue(value);
                    segment.GetFragment().azdw(value);
                }
                ClearMeasureCache();
            }
        }

        /// <summary>
        /// Gets or sets the line spacing.
        /// </summary>
        /// <value>The line spacing.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual float LineSpacing
        {
            // Line spacing is only stored; no segment or context is told, and the width cache is
            // kept.
            get => GetLineSpacingValue(); set
            {
                IsLineSpacingSet = true;

                SetLineSpacingValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal scaling.
        /// </summary>
        /// <value>The horizontal scaling.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual float HorizontalScaling
        {
            // In segment mode the new scaling goes to the fragment via azaw. Decorations are then
            // re-issued and cached widths dropped, because a width is scaled by this value / 100:
            // 50 points at 80 measure 40. Finally horizontalScalingChanged is raised.
            get => horizontalScaling; set
            {
                IsHorizontalScalingSet = true;
                horizontalScaling = value;

                if (GetSourceKind() == TextStateSource.Segment)
                {
                    segment.FlushPendingEdits();
                    segment.GetFragment().azaw(value);
                    horizontalScaling = value;
                }

                ReapplyDecorations();
                ClearMeasureCache();
                if (this.horizontalScalingChanged != null)
                    horizontalScalingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TextState"/> subscript.
        /// </summary>
        /// <value><c>true</c> if subscript; otherwise, <c>false</c>.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual bool Subscript
        {
            // Setting true first clears Superscript, then shrinks FontSize once by 0.583 if not
            // already scaled and the size is at least 0.01: 12 becomes 6.996. Setting false with
            // no superscript divides back: 6.996 becomes 12. Switching from superscript to
            // subscript restores and then shrinks again, leaving 6.996.
            get => subscript;
            set
            {
                IsSubSuperscriptSet = true;
                if (value) Superscript = false;

                subscript = value;
                if (value)
                    if (!fontSizeScaled && Math.Abs(FontSize) >= 0.01)
                    {
                        FontSize = (float)(FontSize * 0.583);
                        fontSizeScaled = true;
                    }
                if (!value && !Superscript && fontSizeScaled && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    fontSizeScaled = false;
                }

                // The fragment is told the new flag via azei; Superscript uses azeh. The size
                // change itself reaches the segment through the FontSize setter called above.
                if (GetSourceKind() == TextStateSource.Segment)
                {
                    segment.FlushPendingEdits();
                    segment.GetFragment().azei(value);
                }
                ReapplyDecorations();
                ClearMeasureCache();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TextState"/> superscript.
        /// </summary>
        /// <value><c>true</c> if superscript; otherwise, <c>false</c>.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual bool Superscript
        {
            get => superscript;
            // Mirror of Subscript. Setting true calls Subscript = false, which does not call back
            // here because only a true value clears the other flag, so the mutual calls stop after
            // one step.
            set
            {
                IsSubSuperscriptSet = true;
                if (value)
                    Subscript = false;

                superscript = value;
                if (value)
                    if (!fontSizeScaled && Math.Abs(FontSize) >= 0.01)
                    {
                        FontSize = (float)(FontSize * 0.583);
                        fontSizeScaled = true;
                    }
                if (!value && !Subscript && fontSizeScaled && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    fontSizeScaled = false;
                }

                if (GetSourceKind() == TextStateSource.Segment)
                {
                    segment.FlushPendingEdits();
                    segment.GetFragment().azeh(value);
                }
                ReapplyDecorations();
                ClearMeasureCache();
            }
        }

        private void ClearMeasureCache()
        {
            // Empties and then drops the cache; the next GetMeasureCache call creates a new one.
            GetMeasureCache().Clear();
            SetMeasureCache(null);
        }

        /// <summary>
        /// Gets or sets the word spacing.
        /// </summary>
        /// <value>The word spacing.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual float WordSpacing
        {
            // In segment mode the stored value is handed to the fragment via azdx after flushing
            // the segment.
            get => GetWordSpacingValue(); set
            {
                IsWordSpacingSet = true;
                SetWordSpacingValue(value);

                if (GetSourceKind() == TextStateSource.Segment)
                {
                    segment.FlushPendingEdits();
                    SetWordSpacingValue(value);
                    segment.GetFragment().azdx(GetWordSpacingValue());
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TextState"/> invisible.
        /// </summary>
        /// <value><c>true</c> if invisible; otherwise, <c>false</c>.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual bool Invisible
        {
            // The stored flag is returned directly when it is true, was assigned explicitly, or
            // the state is standalone. Otherwise the fragment is asked (azfd) for the segment's
            // character range, and the answer is stored without marking invisibility as set, so a
            // false answer is asked again on the next read.
            get
            {
                if (GetInvisibleFlag() || IsInvisibilitySet || GetSourceKind() != TextStateSource.Segment)
                    return GetInvisibleFlag();

                SetInvisibleFlag(segment.GetFragment().azfd(segment.StartCharIndex, segment.EndCharIndex));
                return GetInvisibleFlag();
            }
            // Assigning invisibility also marks the rendering mode as set, as Invisible or
            // FillText. In segment mode the fragment's mode is changed via azdy only when the
            // run's raw mode differs from that value.
            set
            {
                IsInvisibilitySet = true;

                SetInvisibleFlag(value);

                IsRenderingModeSet = true;

                SetRenderingModeValue(value ? TextRenderingMode.Invisible : TextRenderingMode.FillText);


                if (GetSourceKind() != TextStateSource.Segment)
                    return;

                segment.FlushPendingEdits();
                SetInvisibleFlag(value);


                if (segment.GetFragment().ayzz().bnrp() != (int)GetRenderingModeValue())
                {
                    segment.GetFragment().azdy(GetInvisibleFlag() ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text rendering mode.
        /// </summary>
        /// <value>The rendering mode.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual TextRenderingMode RenderingMode
        {
            // A segment-bound state reports the run's raw mode rather than the stored one. Setting
            // Invisible marks invisibility true, while any other mode clears both the invisible
            // flag and its set mark.
            get => (GetSourceKind() != TextStateSource.Segment ? GetRenderingModeValue() : (TextRenderingMode)textRun.bnrp()); set
            {
                IsRenderingModeSet = true;

                SetRenderingModeValue(value);

                if (value == TextRenderingMode.Invisible)
                {
                    IsInvisibilitySet = true;
                    SetInvisibleFlag(true);
                }
                else
                {
                    IsInvisibilitySet = false;
                    SetInvisibleFlag(false);
                }


                if (GetSourceKind() != TextStateSource.Segment)
                    return;

                SetRenderingModeValue(value);


                // The run's raw mode is compared with the new one, and the segment is flushed and
                // the fragment updated only when they differ.
                if (segment.GetFragment().ayzz().bnrp() != (int)GetRenderingModeValue())
                {
                    segment.FlushPendingEdits();
                    segment.GetFragment().azdy(value);
                }
            }
        }

        internal virtual bool HasKerning()
        {
            return GetKerningFlag();
        }

        internal virtual void SetKerning(bool value)
        {
            SetKerningFlag(value);
        }

        internal virtual Dictionary<int, double> GetKerningDictionary()
        {
            return GetKerningPairs();
        }

        /// <summary>
        /// A null table turns kerning off and a non-null one turns it on; cached widths are dropped
        /// because kerning values are added to them.
        /// </summary>
        internal virtual void SetKerningDictionary(Dictionary<int, double> value)
        {
            SetKerningPairs(value);
            SetKerningFlag(GetKerningPairs() != null);
            ClearMeasureCache();
        }
        #endregion



        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual float FontSize
        {
            // A segment-bound state reads the size from the font scaler (amlp); a standalone one
            // reads the stored value. The setter hands the size to the scaler and then to the
            // context via UpdateFontScaler, and raises horizontalScalingChanged rather than
            // fontChanged.
            get => GetSourceKind() == TextStateSource.Segment ? fontScaler.amlp() : GetFontSizeValue(); set
            {
                IsFontSizeSet = true;

                SetFontSizeValue(value);
                if (GetSourceKind() == TextStateSource.Segment)
                {
                    segment.FlushPendingEdits();
                    fontScaler.amlq(value);
                    UpdateFontScaler();
                }


                ReapplyDecorations();
                ClearMeasureCache();
                if (this.horizontalScalingChanged != null)
                    horizontalScalingChanged(this, EventArgs.Empty);
            }
        }

        internal virtual float GetFontHeight()
        {
            // In segment mode, two font values at the current size are mapped through the run's
            // bnsp() transform with cymf. One mapping starts from x 0, the other from y 0. When
            // that transform's cylq() and cylw() are both within ±0.001, the second outputs are
            // replaced by the first. The height is ury minus urx.
            if (GetSourceKind() == TextStateSource.Segment)
            {
                double llx = 0;
                double lly = 0;

                double urx, ury;
                context.ayzz().bnsp().cymf(llx, context.ayzz().bnrz().__n42eadaf651899b29afc65562(FontSize), out llx, out urx);
                context.ayzz().bnsp().cymf(lly, context.ayzz().bnrz().Tan(FontSize), out lly, out ury);
                if (context.ayzz().bnsp().cylq() > -0.001 && context.ayzz().bnsp().cylq() < 0.001 && context.ayzz().bnsp().cylw() > -0.001 && context.ayzz().bnsp().cylw() < 0.001)
                {
                    urx = llx;
                    ury = lly;
                }
                return (float)(-urx + ury);
            }
            // Standalone height is the difference of two metrics from the font program at the
            // current size, the second minus the first.
            return (float)(-Font.hhpp().
                         __nac809fae69251eb7db289bd8().__n5dc0db87ce615444fc1dc9f7(FontSize) + Font.hhpp().
                         __nac809fae69251eb7db289bd8().__n946afc3e64a1b15a72dba260(FontSize));
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual Font Font
        {
            // In segment mode, if the run's font program is a different object from the one the
            // Font wraps (hhpk), the Font is rebound to the run's program before being returned.
            get
            {
                if (GetSourceKind() == TextStateSource.Segment && textRun.bnrz() != GetOrCreateFont().hhpk())
                    GetOrCreateFont().hhpr(context.ayxu, textRun.bnrz());

                return GetOrCreateFont();
            }
            // In segment mode a FontProgram is resolved through the context. A strict hhpo() with
            // a value in __na956777ec269facf19bafe3d goes to azak, any other hhpo() goes to azai,
            // and anything still unresolved goes to azak with hhpp().
            set
            {
                IsFontSet = true;
                SetFontValue(value);

                if (GetSourceKind() == TextStateSource.Segment)
                {
                    segment.FlushPendingEdits();

                    FontProgram font = null;
                    if (value.hhpo() != null)
                    {
                        if (value.hhpo().__na956777ec269facf19bafe3d() != null && value.hhpo().IsStrict())
                            font = context.azak(value.hhpo().__na956777ec269facf19bafe3d(), value.IsEmbedded, value.IsSubset, segment.Text, segment.GetReplaceState(), value.hhpo(), value);
                        else
                            font = context.azai(value.hhpo(), segment.Text);

                    }
                    if (font == null)
                    {
                        font = context.azak(value.hhpp(), value.IsEmbedded, value.IsSubset, segment.Text, segment.GetReplaceState(), null, value);
                    }
                    // The current font is rebound only when it has no program yet or its program's
                    // start index differs from the resolved one.
                    if (font != null)
                    {
                        if (GetOrCreateFont().hhpo() == null ||
                            GetOrCreateFont().hhpo().GetStartIndex() != font.GetStartIndex())
                            GetOrCreateFont().hhpr(context.ayxu, font);
                    }
                    // When the resolved program's keys differ from the requested font's hhpp(),
                    // segment.Text is assigned its own value, so the Text setter runs again with
                    // the new font in place.
                    if (font != null && value.hhpp() != font.GetKeys())
                    {
                        segment.Text = segment.Text;
                    }
                }
                // After the font change, decorations are re-issued, widths dropped and fontChanged
                // handlers notified.
                ReapplyDecorations();
                ClearMeasureCache();
                if (this.fontChanged != null)
                    this.fontChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Has the EventHandler signature, so it can be registered with AddFontChangedHandler or
        /// AddHorizontalScalingChangedHandler; it re-assigns the segment text only in segment mode.
        /// </summary>
        private void RefreshSegmentText(object sender, EventArgs e)
        {
            if (GetSourceKind() == TextStateSource.Segment)
            {
                this.segment.Text = this.segment.Text;
            }
        }

        /// <summary>
        /// Gets or sets the color of the font.
        /// </summary>
        /// <value>The color of the font.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual Color ForegroundColor
        {
            get
            {
                // In segment mode the getter refreshes the field from the run's fill color space.
                // In StrokeText mode it returns the stroking color instead when bnsd() exceeds a
                // tenth of bnsb(): with bnsb() 12 the threshold is 1.2, so a bnsd() of 2 picks the
                // stroking color.
                if (GetSourceKind() == TextStateSource.Segment)
                {
                    this.foregroundColor = ColorSpaceToColor(textRun.bnsf());
                    if (textRun.bnrp() == (int)TextRenderingMode.StrokeText)
                    {
                        if (textRun.bnsd() > textRun.bnsb() / 10)
                            this.foregroundColor = this.StrokingColor;
                    }
                }
                return this.foregroundColor;
            }
            set
            {
                ApplyForegroundColor(value, null);
            }
        }

        /// <summary>
        /// Gets or sets the color of the stroking.
        /// </summary>
        /// <value>The color of the stroking.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual Color StrokingColor
        {
            // In segment mode the stroking color comes from the run's bnsh() color space each
            // time; the field is not updated by the getter.
            get => GetSourceKind() == TextStateSource.Segment ? ColorSpaceToColor(textRun.bnsh()) : strokingColor; set
            {
                ApplyStrokingColor(value, null);
            }
        }

        /// <summary>
        /// The rectangle is only used for pattern colors in GetColorSpace; the public setter passes
        /// null.
        /// </summary>
        internal void ApplyForegroundColor(Color color, Rectangle rect)
        {
            this.IsForegroundColorSet = true;
            foregroundColor = color;

            if (GetSourceKind() == TextStateSource.Segment)
            {
                // The segment is flushed only when it does not span the fragment's whole text.
                // With a 10-character text, a segment 0 to 9 is not flushed, while 2 to 5 is. The
                // color space and alpha are then sent via azcq.
                if (segment.StartCharIndex != 0 || segment.EndCharIndex != context.ayzw().ankr().Length - 1)
                    segment.FlushPendingEdits();
                context.azcq(GetColorSpace(color, rect), color.A);
                foregroundColor = color;
            }
        }

        internal void ApplyStrokingColor(Color color, Rectangle rect)
        {
            this.IsStrokingColorSet = true;
            strokingColor = color;

            if (GetSourceKind() != TextStateSource.Segment)
                return;

            // Same whole-text test as for the foreground; the stroking color space is sent via
            // azcs, with no alpha.
            if (segment.StartCharIndex != 0 || segment.EndCharIndex != context.ayzw().ankr().Length - 1)
                segment.FlushPendingEdits();

            context.azcs(GetColorSpace(color, rect));
            strokingColor = color;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TextState"/> is underlined.
        /// </summary>
        /// <value><c>true</c> if underline; otherwise, <c>false</c>.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual bool Underline
        {
            get
            {
                // An explicit value wins. Otherwise, when the segment's edit options allow it, the
                // context is queried (azev, then azes), and a non-null result sets the flag true
                // without marking it set. The flag is never reset to false here.
                if (GetSourceKind() == TextStateSource.Segment)
                {
                    if (IsUnderlineSet)
                        return GetUnderlineFlag();
                    if (segment != null && segment.TextEditOptions != null &&
                        segment.TextEditOptions.ToAttemptGetUnderlineFromSource && context != null)
                    {
                        List<AnnotationItem> results = context.azev(updateLock.cowg(), false);
                        if (context.azes(results) != null)
                        {
                            SetUnderlineFlag(true);
                        }
                    }
                }

                return GetUnderlineFlag();
            }

            set
            {
                // Assigning false clears the set mark, so an explicit false is treated as unset by
                // the copy methods and WriteXml. The context is then told via azbt; true marks the
                // bit and calls azbr(true).
                if (!value)
                {
                    this.IsUnderlineSet = false;
                    SetUnderlineFlag(value);

                    if (GetSourceKind() == TextStateSource.Segment)
                    {
                        segment.FlushPendingEdits();
                        if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            UpdateSourceUnderline(GetUnderlineFlag());
                        }
                        context.azbt();
                    }
                }
                else
                {
                    this.IsUnderlineSet = true;
                    SetUnderlineFlag(value);

                    if (GetSourceKind() == TextStateSource.Segment)
                    {
                        segment.FlushPendingEdits();
                        if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            UpdateSourceUnderline(GetUnderlineFlag());
                        }
                        context.azbr(true);
                    }
                }
            }
        }

        /// <summary>
        /// If context.azfl() is true, it returns true without further calls. Otherwise it asks azeo
        /// for a rectangle and applies the flag there with azer, returning true. It returns false
        /// when no rectangle is found.
        /// </summary>
        internal bool UpdateSourceUnderline(bool value)
        {
            bool focusCommandsValue = context.azfl();

            if (!focusCommandsValue)
            {
                Rectangle r;

                if (this.context.azeo(out r))
                {
                    context.azer(r, value);

                    return true;
                }
            }
            return focusCommandsValue;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is struck out].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is struck out]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual bool StrikeOut
        {
            get
            {
                // Like Underline, but the context is queried for a strike-out (azet) without
                // checking the segment's edit options.
                if (GetSourceKind() == TextStateSource.Segment)
                {
                    if (IsStrikeOutSet)
                        return GetStrikeOutFlag();
                    if (segment != null && context != null)
                    {
                        var results = context.azev(updateLock.cowg(), false);
                        if (context.azet(results) != null)
                        {
                            SetStrikeOutFlag(true);
                        }
                    }
                }

                return GetStrikeOutFlag();
            }

            set
            {
                // False clears the set mark and calls azbn; true marks the bit and calls
                // azbm(true), each after flushing the segment.
                if (!value)
                {
                    this.IsStrikeOutSet = false;
                    SetStrikeOutFlag(value);

                    if (GetSourceKind() == TextStateSource.Segment)
                    {
                        segment.FlushPendingEdits();
                        context.azbn();
                    }
                }
                else
                {
                    this.IsStrikeOutSet = true;
                    SetStrikeOutFlag(value);

                    if (GetSourceKind() == TextStateSource.Segment)
                    {
                        segment.FlushPendingEdits();
                        context.azbm(true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the background.
        /// </summary>
        /// <value>The color of the background.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual Color BackgroundColor
        {
            get
            {
                // An explicit value wins. Otherwise, when the edit options allow, the context's
                // annotation item (azeu) supplies the color from its fill color space, which is
                // stored without marking background as set.
                if (GetSourceKind() == TextStateSource.Segment)
                {
                    if (this.IsBackgroundColorSet)
                        return GetBackgroundColorValue();

                    if (segment != null && segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource && context != null)
                    {
                        AnnotationItem rect = null;
                        var results = context.azev(updateLock.cowg(), false);
                        rect = context.azeu(results);


                        if (rect != null)
                        {
                            SetBackgroundColorValue(ColorSpaceToColor(rect.afzk().gbzc().bnsf()));
                        }
                    }
                }

                return GetBackgroundColorValue();
            }
            set
            {
                if (value == Pdf.Color.Empty)
                {// if the backgr.color is set to "Empty" (== null) then setting this attribute to null
                    this.IsBackgroundColorSet = false;
                    SetBackgroundColorValue(value);

                    // Clearing the background uses the same whole-text flush test as the colors
                    // above, then calls azcd; a real color is converted with ToColorSpace and sent
                    // via azce.
                    if (GetSourceKind() == TextStateSource.Segment)
                    {
                        if (segment.StartCharIndex != 0 || segment.EndCharIndex != context.ayzw().ankr().Length - 1)
                            segment.FlushPendingEdits();

                        context.azcd();
                    }
                }
                else
                {
                    this.IsBackgroundColorSet = true;
                    SetBackgroundColorValue(value);

                    if (GetSourceKind() == TextStateSource.Segment)
                    {
                        if (segment.StartCharIndex != 0 || segment.EndCharIndex != context.ayzw().ankr().Length - 1)
                            segment.FlushPendingEdits();
                        context.azce(ToColorSpace(value), true);
                    }
                }
            }
        }

        private static void AddStyle(FontStyles style, ref FontStyles fs)
        {
            fs = fs | style;
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        /// <value>The font style.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual FontStyles FontStyle
        {
            // An explicit style is returned as stored. Otherwise the style is derived on every
            // read: stored Bold or Italic bits, then the font program's flags, then a font
            // dictionary entry below -1.0 for italic, then name substrings. The rendering-mode
            // rule comes last. A FontNotFoundException yields Regular.
            get
            {
                FontStyles fontStyles = 0, testFStyles = 0;
                if (IsFontStyleSet)
                    return GetFontStyleValue();

                try
                {
                    if ((GetFontStyleValue() & FontStyles.Bold) != 0 || (GetFontStyleValue() & FontStyles.Italic) != 0)
                        return GetFontStyleValue();
                    // With no explicit font, no derivation is attempted and the empty style is
                    // returned.
                    if (!IsFontSet)
                        return testFStyles;

                    if (this.Font.hhpp() != null)
                    {
                        if ((Font.hhpp().__n6ce17f67bb345a39f7d0c4fe() & FontFlags.Bold) != 0)
                            AddStyle(FontStyles.Bold, ref testFStyles);
                        if ((Font.hhpp().__n6ce17f67bb345a39f7d0c4fe() & FontFlags.Italic) != 0)
                            AddStyle(FontStyles.Italic, ref testFStyles);
                    }
                    // The dictionary check only runs when the program flags gave neither bold nor
                    // italic.
                    if ((int)testFStyles == 0 && this.Font.hhpo() != null)
                    {
                        if (this.Font.hhpo().GetScope2() is FontDictionaryWrapper fontDictionary)
                        {
                            if (fontDictionary.frej().__nc0270e19b46550d8749d51d5(StringTable.amnu(-293084810)) &&
                                fontDictionary.frej()[StringTable.amnu(-293084810)].__nfedc32de14c9e98b94e4ced2().
                                    __nff289494b1592383347cc3f4() < -1.0)
                                AddStyle(FontStyles.Italic, ref testFStyles);
                        }
                    }

                    // Name substrings are checked whatever the flags found, and any styles they
                    // find are ORed onto the result.
                    string fontName = this.Font.FontName;
                    if (fontName.Contains(StringTable.amnu(-293078267)) || fontName.Contains(StringTable.amnu(-293209891)))
                        AddStyle(FontStyles.Bold, ref testFStyles);
                    if (fontName.Contains(StringTable.amnu(-293242170))
                        || fontName.Contains(StringTable.amnu(-293209857)) || fontName.Contains(StringTable.amnu(-293187900))
                        || fontName.Contains(StringTable.amnu(-293246908)))
                        AddStyle(FontStyles.Italic, ref testFStyles);

                    if (testFStyles != 0)
                    {
                        fontStyles = testFStyles;
                        return fontStyles;
                    }


                    // Only the FillThenStrokeText mode counts as bold, and a note is passed to the
                    // page.
                    if (IsRenderingModeSet
                        && this.RenderingMode == TextRenderingMode.FillThenStrokeText)
                    {
                        AddStyle(FontStyles.Bold, ref testFStyles);
                        if (segment != null && segment.GetFragment() != null)
                        {
                            // The message receives the segment text and position, and is passed on
                            // only when the run's bnth() is a Page.
                            var page = segment.GetFragment().ayzz().bnth() as Page;
                            if (page != null)
                            {
                                string resString =
                                    string.Format(StringTable.amnu(-292998612), segment.Text, segment.Position);
                                page.hgmz(resString);
                            }
                        }
                    }
                    return fontStyles = testFStyles;
                }
                catch (FontNotFoundException)
                {
                    return FontStyles.Regular;
                }
            }
            set
            {
                // The style is stored and marked set before anything else. The outer catch
                // swallows every exception, so the setter does not throw after that point.
                IsFontStyleSet = true;
                SetFontStyleValue(value);

                try
                {
                    if (!IsFontSet)
                        return;

                    Font tmpFont = null;
                    try
                    {
                        // A font of the same resolved family in the new style replaces the current
                        // one, keeping its embedding flag. A PdfException leaves the current font
                        // in place, while the stored style still changes.
                        tmpFont = FontRepository.FindFont(FontNameResolver.ggky(this.Font.FontName), value);
                        if (tmpFont != null)
                        {
                            tmpFont.IsEmbedded = this.Font.IsEmbedded;
                            this.Font = tmpFont;
                            SetFontStyleValue(value);
                        }
                    }
                    catch (PdfException) { }
                    if (GetSourceKind() != TextStateSource.Segment)
                        return;

                    // Only the style bits the font program does not already carry are requested
                    // from the context. For example, Bold | Italic on a program flagged Bold calls
                    // azdr(FontStyles.Italic) alone.
                    var isBold = ((value & FontStyles.Bold) != 0 && (Font.hhpp().__n6ce17f67bb345a39f7d0c4fe() & FontFlags.Bold) == 0);
                    var isItalic = ((value & FontStyles.Italic) != 0 && (Font.hhpp().__n6ce17f67bb345a39f7d0c4fe() & FontFlags.Italic) == 0);
                    if (isBold && isItalic)
                    {
                        segment.FlushPendingEdits();
                        context.azdr(FontStyles.Bold | FontStyles.Italic);
                    }
                    else if (isBold)
                    {
                        segment.FlushPendingEdits();
                        context.azdr(FontStyles.Bold);
                    }
                    else if (isItalic)
                    {
                        segment.FlushPendingEdits();
                        context.azdr(FontStyles.Italic);
                    }


                }
#pragma warning disable RCS1075 // Avoid empty catch clause that catches System.Exception.
                catch { }
#pragma warning restore RCS1075 // Avoid empty catch clause that catches System.Exception.
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment.
        /// </summary>
        /// <value>The horizontal alignment.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual HorizontalAlignment HorizontalAlignment
        { get => horizontalAlignment; set
            {
                // Alignment is only stored and marked; it is not forwarded to the segment or
                // context.
                IsHorizontalAlignmentSet = true;
                horizontalAlignment = value;
            }
        }

        internal virtual VerticalAlignment GetVerticalAlignment()
        {
            return verticalAlignment;
        }

        internal virtual void SetVerticalAlignment(VerticalAlignment value)
        {
            // Used by ApplyChangesFrom in place of a public property; like horizontal alignment,
            // it is only stored and marked.
            IsVerticalAlignmentSet = true;
            verticalAlignment = value;
        }

        #endregion

        #region internals

        internal Color GetForegroundColorValue()
        {
            return foregroundColor;
        }

        internal void SetForegroundColorValue(Color value)
        {
            foregroundColor = value;
        }

        internal Color GetStrokingColorValue()
        {
            return strokingColor;
        }

        internal void SetStrokingColorValue(Color value)
        {
            strokingColor = value;
        }

        /// <summary>
        /// These raw accessors bypass the property setters, so they neither mark set bits nor reach
        /// the segment.
        /// </summary>
        internal float GetHorizontalScalingValue()
        {
            return horizontalScaling;
        }

        internal void SetHorizontalScalingValue(float value)
        {
            horizontalScaling = value;
        }

        #endregion

        /// <summary>
        /// Gets or sets the coordinate origin.
        /// </summary>
        /// <value>The coordinate origin.</value>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual CoordinateOrigin CoordinateOrigin { get => coordinateOrigin; set => coordinateOrigin = value; }

        internal double GetTabOffsetPrimary()
        {
            return tabOffsetPrimary;
        }

        internal void SetTabOffsetPrimary(double value)
        {
            tabOffsetPrimary = value;
        }

        internal double GetTabOffsetSecondary()
        {
            return tabOffsetSecondary;
        }

        internal void SetTabOffsetSecondary(double value)
        {
            tabOffsetSecondary = value;
        }

        internal TabLeaderType GetTabLeaderType()
        {
            return tabLeaderType;
        }

        internal void SetTabLeaderType(TabLeaderType value)
        {
            tabLeaderType = value;
        }

        /// <summary>
        /// The pair transfers the whole set mask at once without touching any attribute value;
        /// invisibility's mark is not part of it.
        /// </summary>
        internal int GetFlagBits()
        {
            return setFlags;
        }

        internal void SetFlagBits(int value)
        {
            setFlags = value;
        }

        #region Measure string

        /// <summary>
        /// Width is computed from the font and size, then CharacterSpacing * length is added and
        /// the total scaled by HorizontalScaling / 100. Kerning values whose key is below the text
        /// length are added after scaling. For example, base 40 plus 0.5 * 4 for "abcd" is 42, at
        /// 50% becomes 21, and with kerning {2: 1.5, 10: 3} becomes 22.5.
        /// </summary>
        private double MeasureStringWidth(string text, bool skipItalicCorrection)
        {
            double tmp;
            double result;

            // The cache key is the text alone; any setter that changes size, font, spacing,
            // scaling or kerning clears the cache so stale widths are not returned.
            if (GetMeasureCache().TryGetValue(text, out tmp))
                return tmp;

            if (GetSourceKind() == TextStateSource.Segment)
            {
                // A segment-bound state measures with the font's hhpo() program at the current
                // size.
                result = Font.hhpo().__n3d47c60ab0f883bf3b4cdc47(text, FontSize);


                if (!skipItalicCorrection &&
                    (IsFontStyleSet && (GetFontStyleValue() & FontStyles.Italic) != 0))
                {
                    var d = this.Font.hhpo().__n3d47c60ab0f883bf3b4cdc47(text[text.Length - 1].ToString(), FontSize);
                    result += d * 0.0;
                }
            }
            else
            {
                // Standalone measurement first checks whether the text needs a language
                // transformation. If so, the transformed text is measured using the segment's
                // transformation option, or Default when no segment options exist.
                var fontDescriptor = LanguageTransformer.hadh(text);
                if (fontDescriptor != null)
                {
                    TextEditOptions.LanguageTransformation transformation = TextEditOptions.LanguageTransformation.Default;
                    if (segment != null && segment.TextEditOptions != null)
                        transformation = segment.TextEditOptions.LanguageTransformationBehavior;
                    var newText = fontDescriptor.__n9c67cbf38859897e107b6369(text, true, transformation);
                    result =
                        Font.hhpp().__nac809fae69251eb7db289bd8().
                            __n3d47c60ab0f883bf3b4cdc47(newText, FontSize);
                }
                else if (Font.hhpp() is CompositeFontProgram)
                    result = MeasureCompositeWidth(text, FontSize);
                else
                    result = Font.hhpp().__nac809fae69251eb7db289bd8().
                        __n3d47c60ab0f883bf3b4cdc47(text, FontSize);

                if (!skipItalicCorrection && IsFontStyleSet && (GetFontStyleValue() & FontStyles.Italic) != 0)
                {
                    var charWidth =
                        Font.hhpp().__nac809fae69251eb7db289bd8().__n3d47c60ab0f883bf3b4cdc47(text[text.Length - 1].ToString(), FontSize);
                    result += charWidth * 0.0;
                }
            }

            result += CharacterSpacing * text.Length;
            double harizontalMatrix = result * HorizontalScaling / 100;
            if (GetKerningDictionary() != null)
            {
                foreach (var spacing in GetKerningDictionary())
                {
                    if (text.Length > spacing.Key)
                        harizontalMatrix += spacing.Value;
                }
            }
            GetMeasureCache()[text] = harizontalMatrix;
            return harizontalMatrix;
        }

        /// <summary>
        /// Each glyph width is normalized by the font's unit value and scaled to 1000, then the sum
        /// is scaled by size / 1000. With a glyph width of 500 in 1000 units, two glyphs give 1000,
        /// and at size 12 the result is 12. A code point without a glyph uses the
        /// GlyphFactory.goar() glyph.
        /// </summary>
        private double MeasureCompositeWidth(string text, double size)
        {
            var symbols = ToCodePoints(text);
            double result = 0;
            for (int i = 0; i < symbols.Length; i++)
            {
                Glyph glyph = Font.hhpp().__nc9c6642f82fc3822518e3876().__n922889bcc655bfb1beaa0e13(symbols[i]);
                if (glyph == null)
                    glyph = GlyphFactory.goar(); // Missing char glyph
                result += Font.hhpp().__nac809fae69251eb7db289bd8
                              ().__n1f73e310b8ee45343461de40(glyph) / Font.hhpp().__nac809fae69251eb7db289bd8().
                                                                          __nb629c1dc760a2f6a823620e9() * 1000;
            }

            return result * size / 1000;
        }

        /// <summary>
        /// Converts to code points: a surrogate pair yields one value and skips its second char, so
        /// "a" followed by U+1F600 gives [0x61, 0x1F600]. A lone surrogate makes ConvertToUtf32
        /// throw; the raw char is added and the exception passed to StreamUtility.eiye.
        /// </summary>
        private static uint[] ToCodePoints(string value)
        {
            List<uint> unicode = new List<uint>();
            for (int i = 0; i < value.Length; i++)
            {
                uint utfChar;
                try
                {
                    utfChar = (uint)char.ConvertToUtf32(value, i);
                    if (utfChar > 0xFFFF)
                        i++;
                    unicode.Add(utfChar);
                }
                catch (Exception exception)
                {
                    unicode.Add((uint)value[i]);
                    StreamUtility.eiye(exception);
                }
            }
            return unicode.ToArray();
        }

        /// <summary>
        /// Returns width of a text that this text state can be applied.
        /// Note: the text state will be applied to the result width.
        /// </summary>
        /// <param name="str">The string to measure.</param>
        /// <returns>The width of specified text. In points.</returns>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public virtual double MeasureString(string str)
        {
            // Passes true, so the italic branch inside MeasureStringWidth is skipped for public
            // measurements.
            return MeasureStringWidth(str, true);
        }

        /// <summary>
        /// Measures the height of a given character (glyph).
        /// </summary>
        /// <param name="character">The character.</param>
        /// <returns>Character's height</returns>
        /// <seealso cref="DraneZo.Text.TextState"/>
        public double MeasureHeight(char character)
        {
            // Uses the stored size value rather than the FontSize property, so a segment-bound
            // state does not consult its font scaler here.
            return this.Font.hhpo().EvaluateChar(character, GetFontSizeValue());
        }

        #endregion

        /// <summary>
        /// Divides the rectangle width by the text's width at size 1; a zero width counts as 1. For
        /// example, a 100-wide rectangle and a width of 25 at size 1 give 4.
        /// </summary>
        internal virtual double MeasureScaleFactor(string text, Rectangle rect)
        {
            double strWithZeroSize;
            if (GetSourceKind() == TextStateSource.Segment)
            {
                strWithZeroSize = Font.hhpo().__n3d47c60ab0f883bf3b4cdc47(text, 1);
            }
            else
            {
                strWithZeroSize =
                    Font.hhpp().__nac809fae69251eb7db289bd8().__n3d47c60ab0f883bf3b4cdc47(text, 1);
            }
            return rect.Width / (strWithZeroSize == 0 ? 1 : strWithZeroSize);
        }

        /// <summary>
        /// Every value is read through the public getters, so a segment-bound state queries its run
        /// and context here.
        /// </summary>
        internal bool IsDefaultStyle()
        {
            // Default means the named font or no font, size 10 or 0, black text, zero spacings, no
            // background and no explicit font style, underline or strike-out.
            return (Font == null || Font.FontName == StringTable.amnu(-293496739)) && (FontSize == 10 || FontSize == 0) && CharacterSpacing == 0
                   && ForegroundColor.hbmz(Color.Black) && LineSpacing == 0 && WordSpacing == 0 && !IsFontStyleSet
                   && !IsUnderlineSet && !IsStrikeOutSet && (BackgroundColor == null || BackgroundColor.hbmz(Color.Empty));
        }

        /// <summary>
        /// A default style writes nothing, not even an empty element. Otherwise each explicit
        /// attribute becomes an XML attribute, while foreground and background are written whenever
        /// they differ from black and Empty. Numbers use the current culture, as does
        /// Convert.ToSingle in ReadXml.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer, string elementName)
        {
            if (this.IsDefaultStyle())
                return;
            float f;

            writer.WriteStartElement(elementName);
            if (this.IsFontSet)
                writer.WriteAttributeString(StringTable.amnu(-293239832), Font.FontName);
            if (this.IsFontSizeSet)
                writer.WriteAttributeString(StringTable.amnu(-292555446), (f = FontSize).ToString());
            if (this.IsCharacterSpacingSet)
                writer.WriteAttributeString(StringTable.amnu(-292555493), (f = CharacterSpacing).ToString());
            if (!ForegroundColor.hbmz(DraneZo.Color.Black))
                writer.WriteAttributeString(StringTable.amnu(-292998506), ForegroundColor.ToString());
            if ((BackgroundColor != null) && (!BackgroundColor.hbmz(DraneZo.Color.Empty)))
                writer.WriteAttributeString(StringTable.amnu(-293446721), BackgroundColor.ToString());
            if (this.IsLineSpacingSet)
                writer.WriteAttributeString(StringTable.amnu(-292617763), (f = LineSpacing).ToString());
            if (this.IsWordSpacingSet)
                writer.WriteAttributeString(StringTable.amnu(-292555386), (f = WordSpacing).ToString());
            if (this.IsFontStyleSet)
                writer.WriteAttributeString(StringTable.amnu(-292998468), (Convert.ToInt32(GetFontStyleValue())).ToString());
            if (IsUnderlineSet)
                writer.WriteAttributeString(StringTable.amnu(-292719733), Underline.ToString());
            if (IsStrikeOutSet)
                writer.WriteAttributeString(StringTable.amnu(-292719717), StrikeOut.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Attributes are visited by index, and each name is compared only with the table strings
        /// listed under its length and first letter. A name of any other length is ignored. Every
        /// match is assigned through the public setter, so it becomes explicit.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            string bstrName;
            var num2 = reader.AttributeCount;
            var ienumerator = 0;
            while (ienumerator < num2)
            {
                reader.MoveToAttribute(ienumerator);
                bstrName = reader.Name;
                if (bstrName != null)
                {
                    switch (bstrName.Length)
                    {
                        case 4:
                            if (bstrName == (StringTable.amnu(-293239832)))
                            {
                                this.Font = FontRepository.FindFont(reader.Value);
                            }
                            break;

                        case 8:
                            if (bstrName == (StringTable.amnu(-292555446)))
                            {
                                FontSize = Convert.ToSingle(reader.Value);
                            }
                            break;

                        case 9:
                            switch (bstrName[0])
                            {
                                case 'F':
                                    if (bstrName == (StringTable.amnu(-292998468)))
                                    {
                                        FontStyle = (FontStyles)(Convert.ToInt32(reader.Value));
                                    }
                                    break;

                                case 'S':
                                    if (bstrName == (StringTable.amnu(-292719717)))
                                    {
                                        StrikeOut = Convert.ToBoolean(reader.Value);
                                    }
                                    break;

                                case 'U':
                                    if (bstrName == (StringTable.amnu(-292719733)))
                                    {
                                        Underline = Convert.ToBoolean(reader.Value);
                                    }
                                    break;
                            }
                            break;

                        case 15:
                            switch (bstrName[0])
                            {
                                case 'B':
                                    if (bstrName == StringTable.amnu(-293446721))
                                    {
                                        BackgroundColor = Color.Parse(reader.Value);
                                    }
                                    break;

                                case 'F':
                                    if (bstrName == StringTable.amnu(-292998506))
                                    {
                                        ForegroundColor = Color.Parse(reader.Value);
                                    }
                                    break;
                            }
                            break;

                        case 11:
                            switch (bstrName[0])
                            {
                                case 'L':
                                    if (bstrName == StringTable.amnu(-292617763))
                                    {
                                        this.LineSpacing = Convert.ToSingle(reader.Value);
                                    }
                                    break;

                                case 'W':
                                    if (bstrName == StringTable.amnu(-292555386))
                                    {
                                        WordSpacing = Convert.ToSingle(reader.Value);
                                    }
                                    break;
                            }
                            break;

                        case 16:
                            if (bstrName == StringTable.amnu(-292555493))
                            {
                                CharacterSpacing = Convert.ToSingle(reader.Value);
                            }
                            break;
                    }
                }
                ienumerator++;
            }
            bool flag = false;

            // The child loop reads one node at a time unless flag is set, in which case the
            // current node is handled without another Read.
            while ((flag) || (reader.Read()))
            {
                flag = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == StringTable.amnu(-292998452))
                        {
                            // A tab-stop element assumes this instance is a TextFragmentState; for
                            // a plain TextState the cast throws InvalidCastException.
                            TextFragmentState textState = ((TextFragmentState)this);
                            textState.higo(new TabStops());
                            textState.TabStops.hhxg(reader);
                            // After the tab stops are parsed, four reads advance past the element,
                            // and flag makes the loop look at the node reached before reading
                            // again.
                            reader.Read();
                            reader.Read();
                            reader.Read();
                            reader.Read();
                            flag = true;
                            break;
                        }

                        // Any other element, an end element or a text node ends the method.
                        return;
                    case XmlNodeType.EndElement:
                    case XmlNodeType.Text:
                        return;
                }
            }
        }

        /// <exclude/>
        internal virtual TextState Clone()
        {
            // Returns a new standalone state carrying only the explicit values, assigned through
            // setters so the copy's set bits match. A segment-bound source supplies its live
            // FontSize.
            TextState textState = new TextState();
            if (IsFontSet)
                textState.Font = GetOrCreateFont();
            if (IsFontSizeSet)
                textState.FontSize = FontSize;
            if (IsCharacterSpacingSet)
                textState.CharacterSpacing = GetCharacterSpacingValue();
            if (IsForegroundColorSet)
                textState.ForegroundColor = foregroundColor;
            if (IsStrokingColorSet)
                textState.StrokingColor = strokingColor;
            if (IsLineSpacingSet)
                textState.LineSpacing = GetLineSpacingValue();
            if (IsHorizontalScalingSet)
            {
                textState.HorizontalScaling = horizontalScaling;
            }
            if (IsWordSpacingSet)
                textState.WordSpacing = GetWordSpacingValue();
            if (IsFontStyleSet)
                textState.FontStyle = GetFontStyleValue();
            if (IsBackgroundColorSet)
                textState.BackgroundColor = GetBackgroundColorValue();
            if (IsUnderlineSet)
                textState.Underline = GetUnderlineFlag();
            if (IsStrikeOutSet)
                textState.StrikeOut = GetStrikeOutFlag();
            if (IsInvisibilitySet)
                textState.Invisible = GetInvisibleFlag();
            if (IsRenderingModeSet)
            {
                textState.RenderingMode = GetRenderingModeValue();
            }
            if (IsHorizontalAlignmentSet)
                textState.HorizontalAlignment = horizontalAlignment;
            if (IsSubSuperscriptSet)
            {
                // fontSizeScaled is copied before the flags. For a subscript source at size 6.996,
                // Superscript = false first divides back to 12 and clears the flag. Subscript =
                // true then shrinks again to 6.996, so the copied size ends unchanged.
                textState.fontSizeScaled = fontSizeScaled;
                textState.Superscript = this.Superscript;
                textState.Subscript = this.Subscript;
            }
            return textState;
        }

        /// <exclude/>
        internal void CopyDefaultsFrom(TextState defaults)
        {
            // Only unset attributes are filled from the defaults, through setters, so they count
            // as set afterwards.
            if (!IsFontSet)
                Font = defaults.Font;
            if (!IsFontSizeSet)
                FontSize = defaults.FontSize;
            if (!IsForegroundColorSet)
                ForegroundColor = defaults.ForegroundColor;
            if (!IsLineSpacingSet)
                LineSpacing = defaults.LineSpacing;
        }
    }
}
