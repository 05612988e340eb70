/*
 * Holds the formatting of a run of text (font, size, spacing, scaling, colors, decorations,
 * rendering mode, alignment, tab positions and kerning) and records in the setFlags bit mask which
 * of these were chosen explicitly. A state is either Detached, where setters only store values, or
 * Attached to a TextSegment and its TextContainer through ApplyTextContainer. When Attached,
 * setters call textSegment.hjou() and push the change into the container, and several getters read
 * live values from segmentInfo or fontSettings. InitializeFrom, ApplyChangesFrom, Clone and
 * CopyUnsetFrom merge states attribute by attribute, guided by the set bits. MeasureWidth caches
 * widths per string in measureCache, which the metric-changing setters clear.
 */
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DraneZo.Text
{
    public partial class TextState
    {
        private bool underline;

        private bool strikeOut;

        private bool shadow;

        private bool outline;

        /// <summary>
        /// Color is a reference type here, since GetBackgroundColorOrNull can return null for it,
        /// so this field stays null until a constructor or setter assigns a color.
        /// </summary>
        private Color backgroundColor;

        private float characterSpacing;

        private float lineSpacing;

        private bool subscript;

        private bool superscript;

        /// <summary>
        /// True while FontSize has been multiplied by 0.583 for subscript or superscript. Subscript
        /// and Superscript use it to shrink the size only once, and to restore it by dividing when
        /// neither option remains on.
        /// </summary>
        private bool fontSizeReduced;

        private Matrix textMatrix;

        private float wordSpacing;

        private bool invisible;

        private TextRenderingMode renderingMode;

        private FontStyles fontStyle;

        private float fontSize;

        /// <summary>
        /// Kept in step with kerningAdjustments by SetKerningData, which turns it on for a
        /// dictionary and off for null; SetHasKerningData can also change it directly.
        /// </summary>
        private bool kerningAdjustmentsSet;

        /// <summary>
        /// Keys are character counts and values are width offsets: MeasureWidth adds each value
        /// whose key is less than the length of the measured string.
        /// </summary>
        private Dictionary<int, double> kerningAdjustments;

        /// <summary>
        /// Filled by ApplyTextContainer from the container's axzp() and cleared by
        /// ResetTextContainer. Attached getters such as RenderingMode, ForegroundColor and
        /// StrokingColor read their current values from it.
        /// </summary>
        private SegmentTextInfo segmentInfo;

        /// <summary>
        /// The container this state writes into while Attached; ApplyTextContainer sets it and
        /// ResetTextContainer sets it back to null.
        /// </summary>
        private TextContainer textContainer;

        /// <summary>
        /// The segment this state describes. The TextSegment constructor links both ways by also
        /// assigning textSegment.TextState, and Attached setters call its hjou() before changing
        /// the container.
        /// </summary>
        private TextSegment textSegment;

        /// <summary>
        /// Taken from the container on attach. InitializeFrom brackets its work with hbbz() and
        /// hbca() on it, and the decoration getters pass its hbbl() result to the annotation
        /// lookup.
        /// </summary>
        private RenderLock renderLock;

        private Color foregroundColor = Color.hclm;

        private Color strokingColor = Color.hclm;

        /// <summary>
        /// A percentage: MeasureWidth multiplies by this value over 100, so the default 100 leaves
        /// widths unchanged and 50 halves them.
        /// </summary>
        private float horizontalScaling = 100;

        public readonly float TabstopDefaultValue = 8;

        private VerticalAlignment verticalAlignment = VerticalAlignment.Bottom;

        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;

        private CoordinateOrigin coordinateOrigin = CoordinateOrigin.Descender;

        /// <summary>
        /// These positions have no set bit; zero means none. ApplyChangesFrom copies a source's
        /// position only into a state whose own value is within 0.001 (primary) or 0.1 (secondary)
        /// of zero.
        /// </summary>
        private double tabPositionPrimary, tabPositionSecondary;

        private TabLeaderType tabLeader = TabLeaderType.None;

        /// <summary>
        /// Raised with this state as sender: fontChanged at the end of the Font setter,
        /// metricsChanged at the end of the FontSize and HorizontalScaling setters. Handlers are
        /// added and removed through the compare-and-swap methods below.
        /// </summary>
        private EventHandler fontChanged, metricsChanged;

        /// <summary>
        /// Taken from the container on attach. While Attached, the FontSize getter reads from it,
        /// and the setter writes into it before ApplyFontSettings hands it back to the container.
        /// </summary>
        private FontSettings2 fontSettings;

        /// <summary>
        /// Width per measured string. GetMeasureCache creates it lazily, and ClearMeasureCache
        /// discards it whenever font, size, character spacing, scaling, sub/superscript or kerning
        /// change.
        /// </summary>
        private Dictionary<string, double> measureCache;

        /// <summary>
        /// Invisibility keeps its set flag here rather than in setFlags, so GetSetFlags and
        /// SetSetFlags do not carry it.
        /// </summary>
        private bool invisibilitySet;

        /// <summary>
        /// One bit per explicit attribute: 0x1 background, 0x2 underline, 0x4 character spacing,
        /// 0x8 line spacing, 0x10 font, 0x20 foreground, 0x40 horizontal scaling, 0x80 text matrix,
        /// 0x100 word spacing, 0x200 font style, 0x400 font size, 0x800 horizontal alignment,
        /// 0x1000 vertical alignment, 0x2000 strike-out, 0x4000 sub/superscript, 0x8000 stroking
        /// color, 0x10000 rendering mode. Merging, cloning and XML writing consult these bits to
        /// decide what to carry over.
        /// </summary>
        private int setFlags;

        /// <summary>
        /// While fontPending is true, the first GetFont call replaces a null font with
        /// FontFactory.djeh() and then clears the flag. After that GetFont returns the field as it
        /// is, even when it is null.
        /// </summary>
        Font font;
        bool fontPending;

        /// <summary>
        /// Attached or Detached. It decides whether property accessors only touch fields or also go
        /// through textSegment, textContainer, segmentInfo and fontSettings.
        /// </summary>
        private TextStateKind stateKind;

        /// <summary>
        /// Assigns through the public properties, so each value's set bit is turned on. stateKind
        /// is not assigned and keeps its default enum value, and fontPending stays false, so
        /// GetFont returns the given font unchanged.
        /// </summary>
        internal TextState(Color backgroundColor, Color foregroundColor, FontStyles fontStyle, Font font, float fontSize)
        {
            this.BackgroundColor = backgroundColor;
            this.ForegroundColor = foregroundColor;
            this.FontStyle = fontStyle;
            this.Font = font;
            this.FontSize = fontSize;
        }

        /// <summary>
        /// Same as the constructor above, except that the two System.Drawing colors are converted
        /// with Color.FromRgb before they are stored.
        /// </summary>
        internal TextState(System.Drawing.Color backgroundColor, System.Drawing.Color foregroundColor, FontStyles fontStyle, Font font, float fontSize)
        {
            this.BackgroundColor = Color.FromRgb(backgroundColor);
            this.ForegroundColor = Color.FromRgb(foregroundColor);
            this.FontStyle = fontStyle;
            this.Font = font;
            this.FontSize = fontSize;
        }

        /// <summary>
        /// A detached state with no attribute marked set. fontPending makes the first GetFont call
        /// supply FontFactory.djeh() if no font has been assigned by then.
        /// </summary>
        public TextState()
        {
            this.SetStateKind(TextStateKind.Detached);
            this.fontPending = true;
        }

        internal TextState(SegmentTextInfo segmentInfo)
        {

        }

        /// <summary>
        /// Links state and segment both ways. When the segment reports Attached, the state attaches
        /// to the segment's container and reads spacing, scaling, text matrix, word spacing and
        /// rendering mode from the segment info, marking each of them set; otherwise it is marked
        /// Detached.
        /// </summary>
        internal TextState(TextSegment textSegment)
        {
            this.textSegment = textSegment;
            textSegment.TextState = this;
            if (textSegment.hjok() == TextStateKind.Attached)
            {
                // Must run first: ApplyTextContainer fills segmentInfo, which every read below
                // depends on. It also copies these values once through InitializeFrom, and the
                // lines below assign them again from the same source.
                this.ApplyTextContainer(textSegment.hjpa());
                this.SetCharacterSpacing(this.segmentInfo.emuv());
                this.IsCharacterSpacingSet = true;
                this.horizontalScaling = this.segmentInfo.emvt();
                this.IsHorizontalScalingSet = true;
                this.SetTextMatrix(new Matrix(this.segmentInfo.emvv().gsef()));
                this.IsTextMatrixSet = true;
                this.SetWordSpacing(this.segmentInfo.emwd());
                this.IsWordSpacingSet = true;
                // A rendering mode value of 3 from emux() counts as invisible. The invisibility
                // flag is marked set only in that case, while the rendering mode itself is marked
                // set whatever its value.
                this.SetInvisible(this.segmentInfo.emux() == 3);
                if (this.GetInvisible())
                {
                    this.IsInvisibilitySet = true;
                }

                this.SetRenderingMode((TextRenderingMode)this.segmentInfo.emux());
                this.IsRenderingModeSet = true;
            }
            else
            {
                // A segment that is not Attached leaves textContainer and segmentInfo null, and
                // all accessors then work on the stored fields.
                this.SetStateKind(TextStateKind.Detached);
            }
        }

        /// <summary>
        /// Builds the style from the two switches and looks the font up by family and style. Bold
        /// alone gives Bold, italic alone gives Italic, both give Bold | Italic, and neither gives
        /// Regular. The : this() call runs first, so the state is Detached and the Font setter only
        /// stores the result and marks it set.
        /// </summary>
        public TextState(string fontFamily, bool bold, bool italic)
            : this()
        {
            FontStyles style = ((!bold) ? FontStyles.Regular : FontStyles.Bold);
            if (italic)
            {
                style = style != FontStyles.Regular ? style | FontStyles.Italic : FontStyles.Italic;
            }

            this.Font = FontRepository.FindFont(fontFamily, style);
        }

        /// <summary>
        /// The plain Get/Set pairs that follow read and write their backing fields directly. They
        /// neither mark set bits nor reach the container, unlike the public properties further
        /// down.
        /// </summary>
        internal bool GetUnderline()
        {
            return this.underline;
        }

        internal void SetUnderline(bool flag)
        {
            this.underline = flag;
        }

        internal bool GetStrikeOut()
        {
            return this.strikeOut;
        }

        internal void SetStrikeOut(bool flag)
        {
            this.strikeOut = flag;
        }

        internal bool GetShadow()
        {
            return this.shadow;
        }

        internal void SetShadow(bool flag)
        {
            this.shadow = flag;
        }

        internal bool GetOutline()
        {
            return this.outline;
        }

        internal void SetOutline(bool flag)
        {
            this.outline = flag;
        }

        internal Color GetBackgroundColor()
        {
            return this.backgroundColor;
        }

        internal void SetBackgroundColor(Color color)
        {
            this.backgroundColor = color;
        }

        internal float GetCharacterSpacing()
        {
            return this.characterSpacing;
        }

        internal void SetCharacterSpacing(float fValue)
        {
            this.characterSpacing = fValue;
        }

        internal float GetLineSpacing()
        {
            return this.lineSpacing;
        }

        internal void SetLineSpacing(float fValue)
        {
            this.lineSpacing = fValue;
        }

        internal Font GetFont()
        {
            if (this.fontPending)
            {
                if (this.font == null)
                    this.font = FontFactory.djeh();
                this.fontPending = false;
            }
            return this.font;
        }

        internal void SetFont(Font font)
        {
            this.font = font;
        }

        internal Matrix GetTextMatrix()
        {
            return this.textMatrix;
        }

        internal void SetTextMatrix(Matrix matrix)
        {
            this.textMatrix = matrix;
        }

        internal float GetWordSpacing()
        {
            return this.wordSpacing;
        }

        internal void SetWordSpacing(float fValue)
        {
            this.wordSpacing = fValue;
        }

        internal bool GetInvisible()
        {
            return this.invisible;
        }

        internal void SetInvisible(bool flag)
        {
            this.invisible = flag;
        }

        internal TextRenderingMode GetRenderingMode()
        {
            return this.renderingMode;
        }

        internal void SetRenderingMode(TextRenderingMode textRenderingMode)
        {
            this.renderingMode = textRenderingMode;
        }

        internal FontStyles GetFontStyle()
        {
            return this.fontStyle;
        }

        internal void SetFontStyle(FontStyles fontStyle)
        {
            this.fontStyle = fontStyle;
        }

        internal float GetFontSize()
        {
            return this.fontSize;
        }

        internal void SetFontSize(float fValue)
        {
            this.fontSize = fValue;
        }

        internal bool GetKerningAdjustmentsSet()
        {
            return this.kerningAdjustmentsSet;
        }

        internal void SetKerningAdjustmentsSet(bool flag)
        {
            this.kerningAdjustmentsSet = flag;
        }

        /// <summary>
        /// Returns the stored dictionary itself. InitializeFrom, ApplyChangesFrom and
        /// ApplySegmentState wrap it in a new Dictionary before storing it on another state.
        /// </summary>
        internal Dictionary<int, double> GetKerningAdjustmentsValue()
        {
            return this.kerningAdjustments;
        }

        internal void SetKerningAdjustmentsValue(Dictionary<int, double> kerningPairs)
        {
            this.kerningAdjustments = kerningPairs;
        }

        /// <summary>
        /// Returns a fixed string from StringTable; the value does not depend on this state.
        /// </summary>
        public string TabTag
        {
            get
            {
                return StringTable.bcuv(516782655);
            }
        }

        /// <summary>
        /// Adds a handler without a lock. The loop reads the field, builds the combined delegate,
        /// and swaps it in with Interlocked.CompareExchange only if the field still holds what was
        /// read; if another thread changed it in between, it retries with the newer value.
        /// </summary>
        internal void AddFontChanged(EventHandler eventHandler)
        {
            EventHandler eventHandler2 = this.fontChanged;
            while (true)
            {
                EventHandler eventHandler3 = eventHandler2;
                // Delegate.Combine with a null current list returns the new handler, so the first
                // subscription needs no special case.
                EventHandler value = (EventHandler)System.Delegate.Combine((System.Delegate)eventHandler3, (System.Delegate)eventHandler);
                eventHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.fontChanged, value, eventHandler3);
                if (eventHandler2 == eventHandler3)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Same compare-and-swap retry loop as AddFontChanged. Delegate.Remove returns the list
        /// unchanged when the handler is not in it, and null when the last handler is removed.
        /// </summary>
        internal void RemoveFontChanged(EventHandler eventHandler)
        {
            EventHandler eventHandler2 = this.fontChanged;
            while (true)
            {
                EventHandler eventHandler3 = eventHandler2;
                EventHandler value = (EventHandler)System.Delegate.Remove((System.Delegate)eventHandler3, (System.Delegate)eventHandler);
                eventHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.fontChanged, value, eventHandler3);
                if (eventHandler2 == eventHandler3)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The compare-and-swap subscription loop applied to metricsChanged, which the FontSize and
        /// HorizontalScaling setters raise.
        /// </summary>
        internal void AddMetricsChanged(EventHandler eventHandler)
        {
            EventHandler eventHandler2 = this.metricsChanged;
            while (true)
            {
                EventHandler eventHandler3 = eventHandler2;
                EventHandler value = (EventHandler)System.Delegate.Combine((System.Delegate)eventHandler3, (System.Delegate)eventHandler);
                eventHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.metricsChanged, value, eventHandler3);
                if (eventHandler2 == eventHandler3)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Removal counterpart for metricsChanged, with the same retry on a concurrent change.
        /// </summary>
        internal void RemoveMetricsChanged(EventHandler eventHandler)
        {
            EventHandler eventHandler2 = this.metricsChanged;
            while (true)
            {
                EventHandler eventHandler3 = eventHandler2;
                EventHandler value = (EventHandler)System.Delegate.Remove((System.Delegate)eventHandler3, (System.Delegate)eventHandler);
                eventHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.metricsChanged, value, eventHandler3);
                if (eventHandler2 == eventHandler3)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Creates the cache on first use, so callers never see null. ClearMeasureCache sets the
        /// field back to null, and the next call starts an empty dictionary.
        /// </summary>
        private Dictionary<string, double> GetMeasureCache()
        {
            if (this.measureCache == null)
            {
                this.measureCache = new Dictionary<string, double>();
            }
            return this.measureCache;
        }

        private void SetMeasureCache(Dictionary<string, double> boundsDictionary)
        {
            this.measureCache = boundsDictionary;
        }

        /// <summary>
        /// The ...OrNull getters return null when the attribute's set bit is off, so callers can
        /// tell 'not specified' from a specified default. This one returns the stored field without
        /// querying the container.
        /// </summary>
        internal Color GetBackgroundColorOrNull()
        {
            if (!this.IsBackgroundColorSet)
            {
                return null;
            }
            return this.GetBackgroundColor();
        }

        /// <summary>
        /// Bit 0x1 of setFlags. Like the other bit-backed Is...Set properties, the getter tests one
        /// bit, and the setter turns it on with OR or off by AND-ing with the bit's complement.
        /// </summary>
        protected bool IsBackgroundColorSet
        {
            get
            {
                return (this.setFlags & 1) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 1;
                }
                else
                {
                    this.setFlags &= ~1;
                }
            }
        }

        /// <summary>
        /// Null when unset, otherwise the stored flag. The annotation lookup that the Underline
        /// property performs when Attached is not consulted here.
        /// </summary>
        internal bool? GetUnderlineOrNull()
        {
            if (!this.IsUnderlineSet)
            {
                return null;
            }
            return new bool?(this.GetUnderline());
        }

        protected bool IsUnderlineSet
        {
            get
            {
                return (this.setFlags & 2) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 2;
                }
                else
                {
                    this.setFlags &= ~2;
                }
            }
        }

        internal bool? GetStrikeOutOrNull()
        {
            if (!this.IsStrikeOutSet)
            {
                return null;
            }
            return new bool?(this.GetStrikeOut());
        }

        protected bool IsStrikeOutSet
        {
            get
            {
                return (this.setFlags & 0x2000) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x2000;
                }
                else
                {
                    this.setFlags &= ~0x2000;
                }
            }
        }

        internal float? GetCharacterSpacingOrNull()
        {
            if (!this.IsCharacterSpacingSet)
            {
                return null;
            }
            return new float?(this.GetCharacterSpacing());
        }

        protected bool IsCharacterSpacingSet
        {
            get
            {
                return (this.setFlags & 4) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 4;
                }
                else
                {
                    this.setFlags &= ~4;
                }
            }
        }

        internal float? GetLineSpacingOrNull()
        {
            if (!this.IsLineSpacingSet)
            {
                return null;
            }
            return new float?(this.GetLineSpacing());
        }

        protected bool IsLineSpacingSet
        {
            get
            {
                return (this.setFlags & 8) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 8;
                }
                else
                {
                    this.setFlags &= ~8;
                }
            }
        }

        /// <summary>
        /// Unlike the other ...OrNull getters, this one goes through GetFont, so a pending default
        /// font can be created by this call.
        /// </summary>
        internal Font GetFontOrNull()
        {
            if (!this.IsFontSet)
            {
                return null;
            }
            return this.GetFont();
        }

        protected bool IsFontSet
        {
            get
            {
                return (this.setFlags & 0x10) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x10;
                }
                else
                {
                    this.setFlags &= ~0x10;
                }
            }
        }

        /// <summary>
        /// Reads the field directly, so in Attached mode it does not refresh from segmentInfo the
        /// way the ForegroundColor property does.
        /// </summary>
        internal Color GetForegroundColorOrNull()
        {
            if (!this.IsForegroundColorSet)
            {
                return null;
            }
            return this.foregroundColor;
        }

        protected bool IsForegroundColorSet
        {
            get
            {
                return (this.setFlags & 0x20) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x20;
                }
                else
                {
                    this.setFlags &= ~0x20;
                }
            }
        }

        internal Color GetStrokingColorOrNull()
        {
            if (!this.IsStrokingColorSet)
            {
                return null;
            }
            return this.strokingColor;
        }

        protected bool IsStrokingColorSet
        {
            get
            {
                return (this.setFlags & 0x8000) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x8000;
                }
                else
                {
                    this.setFlags &= ~0x8000;
                }
            }
        }

        internal float? GetHorizontalScalingOrNull()
        {
            if (!this.IsHorizontalScalingSet)
            {
                return null;
            }
            return new float?(this.horizontalScaling);
        }

        protected bool IsHorizontalScalingSet
        {
            get
            {
                return (this.setFlags & 0x40) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x40;
                }
                else
                {
                    this.setFlags &= ~0x40;
                }
            }
        }

        internal Matrix GetTextMatrixOrNull()
        {
            if (!this.IsTextMatrixSet)
            {
                return null;
            }
            return this.GetTextMatrix();
        }

        protected bool IsTextMatrixSet
        {
            get
            {
                return (this.setFlags & 0x80) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x80;
                }
                else
                {
                    this.setFlags &= ~0x80;
                }
            }
        }

        internal float? GetWordSpacingOrNull()
        {
            if (!this.IsWordSpacingSet)
            {
                return null;
            }
            return new float?(this.GetWordSpacing());
        }

        protected bool IsWordSpacingSet
        {
            get
            {
                return (this.setFlags & 0x100) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x100;
                }
                else
                {
                    this.setFlags &= ~0x100;
                }
            }
        }

        internal FontStyles? GetFontStyleOrNull()
        {
            if (!this.IsFontStyleSet)
            {
                return null;
            }
            return new FontStyles?(this.GetFontStyle());
        }

        protected bool IsFontStyleSet
        {
            get
            {
                return (this.setFlags & 0x200) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x200;
                }
                else
                {
                    this.setFlags &= ~0x200;
                }
            }
        }

        /// <summary>
        /// Returns the stored field. While Attached, the FontSize property reads fontSettings
        /// instead of this field.
        /// </summary>
        internal float? GetFontSizeOrNull()
        {
            if (!this.IsFontSizeSet)
            {
                return null;
            }
            return new float?(this.GetFontSize());
        }

        protected bool IsFontSizeSet
        {
            get
            {
                return (this.setFlags & 0x400) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x400;
                }
                else
                {
                    this.setFlags &= ~0x400;
                }
            }
        }

        internal HorizontalAlignment? GetHorizontalAlignmentOrNull()
        {
            if (!this.IsHorizontalAlignmentSet)
            {
                return null;
            }
            return new HorizontalAlignment?(this.horizontalAlignment);
        }

        protected bool IsHorizontalAlignmentSet
        {
            get
            {
                return (this.setFlags & 0x800) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x800;
                }
                else
                {
                    this.setFlags &= ~0x800;
                }
            }
        }

        internal VerticalAlignment? GetVerticalAlignmentOrNull()
        {
            if (!this.IsVerticalAlignmentSet)
            {
                return null;
            }
            return new VerticalAlignment?(this.verticalAlignment);
        }

        protected bool IsVerticalAlignmentSet
        {
            get
            {
                return (this.setFlags & 0x1000) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x1000;
                }
                else
                {
                    this.setFlags &= ~0x1000;
                }
            }
        }

        /// <summary>
        /// One bit covers both Subscript and Superscript. Once it is on, ApplyTextContainer no
        /// longer takes them from the container, and merges copy fontSizeReduced together with both
        /// values.
        /// </summary>
        protected bool IsSubSuperscriptSet
        {
            get
            {
                return (this.setFlags & 0x4000) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 0x4000;
                }
                else
                {
                    this.setFlags &= ~0x4000;
                }
            }
        }

        /// <summary>
        /// Returns the stored mode, whereas the RenderingMode property reads segmentInfo when
        /// Attached.
        /// </summary>
        internal TextRenderingMode? GetRenderingModeOrNull()
        {
            if (!this.IsRenderingModeSet)
            {
                return null;
            }
            return new TextRenderingMode?(this.GetRenderingMode());
        }

        protected bool IsRenderingModeSet
        {
            get
            {
                return (this.setFlags & 0x10000) != 0;
            }
            set
            {
                if (value)
                {
                    this.setFlags |= 65536;
                }
                else
                {
                    // -65537 is the complement of 0x10000 (65536), so this clears only the
                    // rendering-mode bit.
                    this.setFlags &= -65537;
                }
            }
        }

        internal bool? GetInvisibleOrNull()
        {
            if (!this.IsInvisibilitySet)
            {
                return null;
            }
            return new bool?(this.GetInvisible());
        }

        /// <summary>
        /// Backed by its own bool, not a setFlags bit. The Invisible and RenderingMode setters keep
        /// it in step with the rendering mode.
        /// </summary>
        protected bool IsInvisibilitySet
        {
            get
            {
                return this.invisibilitySet;
            }
            set
            {
                this.invisibilitySet = value;
            }
        }

        internal TextStateKind GetStateKind()
        {
            return this.stateKind;
        }

        internal void SetStateKind(TextStateKind mode)
        {
            this.stateKind = mode;
        }

        /// <summary>
        /// Switches to Attached before anything else, so the property setters that InitializeFrom
        /// calls already push their values into the container.
        /// </summary>
        internal void ApplyTextContainer(TextContainer process)
        {
            this.SetStateKind(TextStateKind.Attached);
            this.textContainer = process;
            this.segmentInfo = process.axzp();
            this.renderLock = process.axxj;
            // Sub/superscript come from the container only when they were not chosen explicitly.
            if (!this.IsSubSuperscriptSet)
            {
                this.superscript = process.axyo;
                this.subscript = process.axyp;
            }
            this.fontSettings = process.aydq();
            // Passing this as the source means explicitly set values win and are written back to
            // the container, while unset ones are filled from the segment info.
            this.InitializeFrom(this, process.axzp());
        }

        /// <summary>
        /// Drops every link to the container and returns to Detached. Attribute values and their
        /// set bits stay, so the state keeps working on its own fields afterwards.
        /// </summary>
        internal void ResetTextContainer()
        {
            this.SetStateKind(TextStateKind.Detached);
            this.textContainer = null;
            this.segmentInfo = null;
            this.renderLock = null;
            this.fontSettings = null;
        }

        /// <summary>
        /// Hands the changed fontSettings back to the container; the FontSize setter calls it right
        /// after fontSettings.exht().
        /// </summary>
        private void ApplyFontSettings()
        {
            this.textContainer.aydp(this.fontSettings);
        }

        /// <summary>
        /// Merges a source state with segment info tsd attribute by attribute. A value the source
        /// marks set is assigned through this state's property, which reaches the container when
        /// Attached; otherwise the segment's value is stored directly and marked set. Line spacing,
        /// font style, background, underline and strike-out have no segment fallback and are copied
        /// only when set.
        /// </summary>
        private void InitializeFrom(TextState textState, SegmentTextInfo tsd)
        {
            this.renderLock.hbbz();
            try
            {
                // A font that is marked set but is null is first replaced on the source with
                // TextStamp.hjwq(), then copied.
                if (textState.IsFontSet)
                {
                    if (textState.GetFont() == null)
                    {
                        textState.SetFont(TextStamp.hjwq());
                    }
                    this.Font = textState.GetFont();
                }
                else
                {
                    // Without an explicit font, one is built from the container's axxk resource
                    // and the segment's emvh(); when emvh() is null, TextStamp.hjwq() is used
                    // instead.
                    Font font = ((tsd.emvh() != null) ? new Font((FontResource)this.textContainer.axxk.__nea6a70636a35a4adfcd4dbe5(), tsd.emvh()) : TextStamp.hjwq());
                    this.SetFont(font);
                    this.IsFontSet = true;
                }
                if (textState.IsFontSizeSet)
                {
                    this.FontSize = textState.GetFontSize();
                }
                else
                {
                    // Segment sizes within 1e-6 of zero fall back to TextStamp.hjwl: a segment
                    // size of 0 gives that default, while 12 stays 12.
                    float fontSize = ((Math.Abs(tsd.emvj()) > 1e-06) ? tsd.emvj() : TextStamp.hjwl);
                    this.SetFontSize(fontSize);
                    this.IsFontSizeSet = true;
                }
                if (textState.IsCharacterSpacingSet)
                {
                    this.CharacterSpacing = textState.GetCharacterSpacing();
                }
                else
                {
                    float emuv = tsd.emuv();
                    this.SetCharacterSpacing(emuv);
                    this.IsCharacterSpacingSet = true;
                }
                if (textState.IsForegroundColorSet)
                {
                    this.ForegroundColor = textState.foregroundColor;
                }
                else
                {
                    // The segment color is converted by component type in FromColorSpaceValue.
                    // Assigning the field directly skips the container update that the
                    // ForegroundColor setter would make.
                    Color color = FromColorSpaceValue(tsd.emvn());
                    this.foregroundColor = color;
                    this.IsForegroundColorSet = true;
                }
                if (textState.IsStrokingColorSet)
                {
                    this.StrokingColor = textState.strokingColor;
                }
                else
                {
                    this.strokingColor = FromColorSpaceValue(tsd.emvp());
                    this.IsStrokingColorSet = true;
                }
                if (textState.IsLineSpacingSet)
                {
                    this.LineSpacing = textState.GetLineSpacing();
                }
                if (textState.IsHorizontalScalingSet)
                {
                    this.HorizontalScaling = textState.horizontalScaling;
                }
                else
                {
                    this.horizontalScaling = tsd.emvt();
                    this.IsHorizontalScalingSet = true;
                }

                // An explicit matrix goes through SetTextMatrixValue rather than SetTextMatrix, so
                // that when Attached it also reaches the container.
                if (textState.IsTextMatrixSet)
                {
                    this.SetTextMatrixValue(textState.GetTextMatrix());
                }
                else
                {
                    this.SetTextMatrix(new Matrix(tsd.emvv().gsef()));
                    this.IsTextMatrixSet = true;
                }
                if (textState.IsWordSpacingSet)
                {
                    this.WordSpacing = textState.GetWordSpacing();
                }
                else
                {
                    this.SetWordSpacing(tsd.emwd());
                    this.IsWordSpacingSet = true;
                }
                if (textState.IsFontStyleSet)
                {
                    this.FontStyle = textState.GetFontStyle();
                }

                if (textState.IsBackgroundColorSet)
                {
                    this.BackgroundColor = textState.GetBackgroundColor();
                }
                if (textState.IsUnderlineSet)
                {
                    this.Underline = textState.GetUnderline();
                }
                if (textState.IsStrikeOutSet)
                {
                    this.StrikeOut = textState.GetStrikeOut();
                }
                if (textState.IsInvisibilitySet)
                {
                    this.Invisible = textState.GetInvisible();
                }
                else
                {
                    // Mode 3 marks the text invisible and turns on both the invisibility and
                    // rendering-mode bits. When the source is this state itself, as in
                    // ApplyTextContainer, the rendering-mode step below then takes its set branch
                    // and reassigns the mode through the RenderingMode property.
                    this.SetInvisible(tsd.emux() == 3);
                    if (this.GetInvisible())
                    {
                        this.IsInvisibilitySet = true;
                        this.IsRenderingModeSet = true;
                        this.SetRenderingMode((TextRenderingMode)tsd.emux());
                    }
                }
                if (textState.IsRenderingModeSet)
                {
                    this.RenderingMode = textState.GetRenderingMode();
                }
                else
                {
                    // A segment mode of 0 is stored but left unmarked, so it counts as
                    // unspecified. Any other mode is marked set, and Invisible also marks
                    // invisibility.
                    this.SetRenderingMode((TextRenderingMode)tsd.emux());
                    if (this.GetRenderingMode() != 0)
                    {
                        this.IsRenderingModeSet = true;
                        if (this.GetRenderingMode() == TextRenderingMode.Invisible)
                        {
                            this.IsInvisibilitySet = true;
                        }
                    }
                }
                // fontSizeReduced is copied first so the setters start from the source's reduction
                // state. Example: source Superscript on, reduced, size 6.996 already copied;
                // Superscript = true runs Subscript = false, which divides back to 12, and then
                // shrinks to 6.996 again.
                if (textState.IsSubSuperscriptSet)
                {
                    this.fontSizeReduced = textState.fontSizeReduced;
                    this.Superscript = textState.Superscript;
                    this.Subscript = textState.Subscript;
                }
                // The dictionary is copied, so later edits to the source's kerning do not change
                // this state's. SetKerningData also clears this state's measure cache.
                if (textState.HasKerningData() && textState.GetKerningData() != null)
                {
                    this.SetHasKerningData(flag: true);
                    this.SetKerningData(new Dictionary<int, double>(textState.GetKerningData()));
                }
            }
            finally
            {
                // Runs even when a setter above throws, pairing with the hbbz() call at the start.
                this.renderLock.hbca();
            }
        }

        /// <summary>
        /// Applies another state's values onto this one. An Attached target takes the segment-style
        /// copy in ApplySegmentState. A Detached target gets, from a TextFragmentState with
        /// segments, each attribute's explicit value or else the segment fallback; any other source
        /// contributes only its set values plus tab settings and sub/superscript. Kerning is copied
        /// at the end on both detached paths.
        /// </summary>
        public virtual void ApplyChangesFrom(TextState textState)
        {
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                this.ApplySegmentState(textState);
                return;
            }

            // The as-cast yields null for sources that are not fragment states, and those take the
            // plain branch below.
            TextFragmentState textFragmentState = textState as TextFragmentState;
            if (textFragmentState != null && textFragmentState.GetFragment().Segments.Count > 0)
            {
                // textState2, the state of the segment at index 1 in the source's fragment,
                // supplies a value for each attribute the fragment state itself leaves unset.
                TextState textState2 = textFragmentState.GetFragment().Segments[1].TextState;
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
                    this.FontSize = textState.GetFontSize();
                }
                else if (textState2.IsFontSizeSet)
                {
                    this.FontSize = textState2.FontSize;
                }

                if (textState.IsCharacterSpacingSet)
                {
                    this.CharacterSpacing = textState.GetCharacterSpacing();
                }
                else if (textState2.IsCharacterSpacingSet)
                {
                    this.CharacterSpacing = textState2.CharacterSpacing;
                }

                if (textState.IsForegroundColorSet)
                {
                    this.ForegroundColor = textState.foregroundColor;
                }
                else if (textState2.IsForegroundColorSet)
                {
                    this.ForegroundColor = textState2.ForegroundColor;
                }

                if (textState.IsStrokingColorSet)
                {
                    this.StrokingColor = textState.strokingColor;
                }
                else if (textState2.IsStrokingColorSet)
                {
                    this.StrokingColor = textState2.StrokingColor;
                }

                if (textState.IsLineSpacingSet)
                {
                    this.LineSpacing = textState.GetLineSpacing();
                }
                else if (textState2.IsLineSpacingSet)
                {
                    this.LineSpacing = textState2.LineSpacing;
                }

                if (textState.IsHorizontalScalingSet)
                {
                    this.HorizontalScaling = textState.horizontalScaling;
                }
                else if (textState2.IsHorizontalScalingSet)
                {
                    this.HorizontalScaling = textState2.HorizontalScaling;
                }

                if (textState.IsTextMatrixSet)
                {
                    this.SetTextMatrixValue(textState.GetTextMatrix());
                }
                else if (textState2.IsTextMatrixSet)
                {
                    // The fallback matrix comes through GetTextMatrixCopy, which is virtual; the
                    // base version returns the stored matrix.
                    this.SetTextMatrixValue(textState2.GetTextMatrixCopy());
                }

                if (textState.IsWordSpacingSet)
                {
                    this.WordSpacing = textState.GetWordSpacing();
                }
                else if (textState2.IsWordSpacingSet)
                {
                    this.WordSpacing = textState2.WordSpacing;
                }

                if (textState.IsFontStyleSet)
                {
                    this.FontStyle = textState.GetFontStyle();
                }
                else if (textState2.IsFontStyleSet)
                {
                    this.FontStyle = textState2.GetFontStyle();
                }

                if (textState.IsBackgroundColorSet)
                {
                    this.BackgroundColor = textState.GetBackgroundColor();
                }
                else if (textState2.IsBackgroundColorSet)
                {
                    this.BackgroundColor = textState2.GetBackgroundColor();
                }

                if (textState.IsUnderlineSet)
                {
                    this.Underline = textState.GetUnderline();
                }
                else if (textState2.IsUnderlineSet)
                {
                    this.Underline = textState2.Underline;
                }

                if (textState.IsStrikeOutSet)
                {
                    this.StrikeOut = textState.GetStrikeOut();
                }
                else if (textState2.IsStrikeOutSet)
                {
                    this.StrikeOut = textState2.StrikeOut;
                }

                if (textState.IsInvisibilitySet)
                {
                    this.Invisible = textState.GetInvisible();
                }
                else if (textState2.IsInvisibilitySet)
                {
                    this.Invisible = textState2.Invisible;
                }

                if (textState.IsRenderingModeSet)
                {
                    this.RenderingMode = textState.GetRenderingMode();
                }
                else if (textState2.IsRenderingModeSet)
                {
                    this.RenderingMode = textState2.RenderingMode;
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
                    this.SetVerticalAlignment(textState.verticalAlignment);
                }
                else if (textState2.IsVerticalAlignmentSet)
                {
                    this.SetVerticalAlignment(textState2.verticalAlignment);
                }
            }
            else
            {
                // Plain source: only values the source marks set are copied, each through this
                // state's own property.
                if (textState.IsFontSet)
                {
                    this.Font = textState.GetFont();
                }
                if (textState.IsFontSizeSet)
                {
                    this.FontSize = textState.GetFontSize();
                }
                if (textState.IsCharacterSpacingSet)
                {
                    this.CharacterSpacing = textState.GetCharacterSpacing();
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
                    this.LineSpacing = textState.GetLineSpacing();
                }
                if (textState.IsHorizontalScalingSet)
                {
                    this.HorizontalScaling = textState.horizontalScaling;
                }
                if (textState.IsTextMatrixSet)
                {
                    this.SetTextMatrixValue(textState.GetTextMatrix());
                }
                if (textState.IsWordSpacingSet)
                {
                    this.WordSpacing = textState.GetWordSpacing();
                }
                if (textState.IsFontStyleSet)
                {
                    this.FontStyle = textState.GetFontStyle();
                }
                if (textState.IsBackgroundColorSet)
                {
                    this.BackgroundColor = textState.GetBackgroundColor();
                }
                if (textState.IsUnderlineSet)
                {
                    this.Underline = textState.GetUnderline();
                }
                if (textState.IsStrikeOutSet)
                {
                    this.StrikeOut = textState.GetStrikeOut();
                }
                if (textState.IsInvisibilitySet)
                {
                    this.Invisible = textState.GetInvisible();
                }
                if (textState.IsRenderingModeSet)
                {
                    this.RenderingMode = textState.GetRenderingMode();
                }
                if (textState.IsHorizontalAlignmentSet)
                {
                    this.HorizontalAlignment = textState.horizontalAlignment;
                }
                if (textState.IsVerticalAlignmentSet)
                {
                    this.SetVerticalAlignment(textState.verticalAlignment);
                }
                // A tab position counts as present when its magnitude exceeds the threshold.
                // Example: this primary 0 and source primary 36 give 36, while this primary 12
                // keeps 12 whatever the source has.
                if (Math.Abs(this.GetTabPositionPrimary()) < 0.001 && Math.Abs(textState.GetTabPositionPrimary()) > 0.001)
                {
                    this.SetTabPositionPrimary(textState.GetTabPositionPrimary());
                }
                // The secondary position uses a coarser 0.1 threshold and brings the source's tab
                // leader along with it.
                if (Math.Abs(this.GetTabPositionSecondary()) < 0.1 && Math.Abs(textState.GetTabPositionSecondary()) > 0.1)
                {
                    this.SetTabPositionSecondary(textState.GetTabPositionSecondary());
                    this.SetTabLeader(textState.GetTabLeader());
                }
                if (textState.IsSubSuperscriptSet)
                {
                    this.fontSizeReduced = textState.fontSizeReduced;
                    this.Superscript = textState.Superscript;
                    this.Subscript = textState.Subscript;
                }
            }
            // Reached on both detached paths; the Attached path returned earlier, after
            // ApplySegmentState copied kerning itself.
            if (textState.HasKerningData() && textState.GetKerningData() != null)
            {
                this.SetHasKerningData(flag: true);
                this.SetKerningData(new Dictionary<int, double>(textState.GetKerningData()));
            }
        }

        /// <summary>
        /// Copies font, size, character spacing, foreground color, horizontal scaling, text matrix
        /// and word spacing unconditionally, reading them through the source's getters, which
        /// return live container values when the source is Attached. Decorations, invisibility,
        /// rendering mode and sub/superscript are copied only when the source marks them set.
        /// Stroking color, line spacing and alignment are not copied.
        /// </summary>
        private void ApplySegmentState(TextState newTextSegmentState)
        {
            this.Font = newTextSegmentState.Font;
            this.FontSize = newTextSegmentState.FontSize;
            this.CharacterSpacing = newTextSegmentState.CharacterSpacing;
            this.ForegroundColor = newTextSegmentState.ForegroundColor;
            this.HorizontalScaling = newTextSegmentState.HorizontalScaling;
            // Goes through SetTextMatrixValue so that an Attached container receives the matrix
            // too.
            this.SetTextMatrixValue(newTextSegmentState.GetTextMatrixCopy());
            this.WordSpacing = newTextSegmentState.WordSpacing;
            if (newTextSegmentState.IsFontStyleSet)
            {
                this.FontStyle = newTextSegmentState.GetFontStyle();
            }
            if (newTextSegmentState.IsBackgroundColorSet)
            {
                this.BackgroundColor = newTextSegmentState.GetBackgroundColor();
            }
            if (newTextSegmentState.IsUnderlineSet)
            {
                this.Underline = newTextSegmentState.GetUnderline();
            }
            if (newTextSegmentState.IsStrikeOutSet)
            {
                this.StrikeOut = newTextSegmentState.GetStrikeOut();
            }
            if (newTextSegmentState.IsInvisibilitySet)
            {
                this.Invisible = newTextSegmentState.GetInvisible();
            }
            if (newTextSegmentState.IsRenderingModeSet)
            {
                this.RenderingMode = newTextSegmentState.GetRenderingMode();
            }
            if (newTextSegmentState.IsSubSuperscriptSet)
            {
                this.fontSizeReduced = newTextSegmentState.fontSizeReduced;
                this.Superscript = newTextSegmentState.Superscript;
                this.Subscript = newTextSegmentState.Subscript;
            }
            if (newTextSegmentState.HasKerningData() && newTextSegmentState.GetKerningData() != null)
            {
                this.SetHasKerningData(flag: true);
                this.SetKerningData(new Dictionary<int, double>(newTextSegmentState.GetKerningData()));
            }
        }

        /// <summary>
        /// Reassigns each explicitly set background, underline and strike-out through its own
        /// property. After a font, size, scaling or sub/superscript change, an Attached state
        /// therefore writes them into the container again; on a Detached state this only stores the
        /// same values.
        /// </summary>
        private void RefreshDecorations()
        {
            if (this.IsBackgroundColorSet)
            {
                this.BackgroundColor = this.GetBackgroundColor();
            }
            if (this.IsUnderlineSet)
            {
                this.Underline = this.GetUnderline();
            }
            if (this.IsStrikeOutSet)
            {
                this.StrikeOut = this.GetStrikeOut();
            }
        }

        /// <summary>
        /// Picks the conversion by the value's runtime type: RGB, CMYK or gray. Any other type,
        /// including null, gives black.
        /// </summary>
        private static Color FromColorSpaceValue(ColorValueBase iccBased)
        {
            if (iccBased is RgbColorValue)
            {
                return FromRgbValue((RgbColorValue)iccBased);
            }
            if (iccBased is CmykColorValue)
            {
                return FromCmykValue((CmykColorValue)iccBased);
            }
            if (iccBased is GrayColorValue)
            {
                return FromGrayValue((GrayColorValue)iccBased);
            }
            return Color.FromRgb(System.Drawing.Color.Black);
        }

        /// <summary>
        /// A color with a pattern color space is converted by the container using the bounding box;
        /// other colors are converted from their component count through ToColorValueWithSpace.
        /// </summary>
        internal ColorValueBase ToColorValue(Color curColor, Rectangle boundingBox)
        {
            ColorValueBase result;
            if (curColor.PatternColorSpace != null)
            {
                result = this.textContainer.aycd(curColor.PatternColorSpace, boundingBox);
            }
            else
            {
                result = TextState.ToColorValueWithSpace(this.segmentInfo.emvn(), curColor);
            }

            return result;
        }

        internal static ColorValueBase ToColorValueWithSpace(ColorValueBase tsdColorSpace, Color curColor)
        {
            return TextState.ToColorValueFromColor(curColor);
        }

        /// <summary>
        /// Chooses the color model from the number of components in Data: 1 gives gray, 3 gives
        /// RGB, 4 gives CMYK. Any other count, such as 2, gives RGB black (0, 0, 0).
        /// </summary>
        internal static ColorValueBase ToColorValueFromColor(Color color)
        {
            if (color.Data.Length == 1)
            {
                return TextState.ToGrayValue(color);
            }
            if (color.Data.Length == 3)
            {
                return TextState.ToRgbValue(color);
            }
            if (color.Data.Length == 4)
            {
                return TextState.ToCmykValue(color);
            }
            return new RgbColorValue(0.0, 0.0, 0.0);
        }

        /// <summary>
        /// The color is converted with hclq() first, and entries 0 to 2 of the result's Data become
        /// the RGB components.
        /// </summary>
        internal static RgbColorValue ToRgbValue(Color color)
        {
            Color color2 = color.hclq();
            return new RgbColorValue(color2.Data[0], color2.Data[1], color2.Data[2]);
        }

        internal static Color FromRgbValue(RgbColorValue color)
        {
            return Color.FromRgb(color.dznp(), color.dznr(), color.dznt());
        }

        /// <summary>
        /// Entry 0 of the hclr() result becomes the gray level.
        /// </summary>
        internal static GrayColorValue ToGrayValue(Color color)
        {
            return new GrayColorValue(color.hclr().Data[0]);
        }

        internal static Color FromGrayValue(GrayColorValue color)
        {
            return Color.FromGray(color.btfr());
        }

        /// <summary>
        /// Entries 0 to 3 of the hcls() result become the four CMYK components, in order.
        /// </summary>
        internal static CmykColorValue ToCmykValue(Color color)
        {
            Color color2 = color.hcls();
            return new CmykColorValue(color2.Data[0], color2.Data[1], color2.Data[2], color2.Data[3]);
        }

        internal static Color FromCmykValue(CmykColorValue color)
        {
            return Color.FromCmyk(color.dnor(), color.dnot(), color.dnov(), color.dnox());
        }

        /// <summary>
        /// Virtual; the base version returns the stored Matrix object, a reference type, so the
        /// caller shares it with this state.
        /// </summary>
        internal virtual Matrix GetTextMatrixCopy()
        {
            return this.GetTextMatrix();
        }

        /// <summary>
        /// Marks the matrix set and stores it. When Attached, it also calls textSegment.hjou() and
        /// hands the matrix to the container.
        /// </summary>
        internal virtual void SetTextMatrixValue(Matrix value)
        {
            this.IsTextMatrixSet = true;
            this.SetTextMatrix(value);
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                this.textSegment.hjou();

                // ayap() receives the six components in the order A, B, C, D, E, F; the value is
                // stored again only when it returns true.
                if (this.textContainer.ayap(new double[] { value.A, value.B, value.C, value.D, value.E, value.F }))
                    this.SetTextMatrix(value);
            }
        }

        /// <summary>
        /// Marks the value set and stores it. When Attached, it calls the segment's hjou(), stores
        /// the value again so the field ends equal to value, and passes it to the container's
        /// aydm().
        /// </summary>
        public virtual float CharacterSpacing
        {
            get
            {
                return this.GetCharacterSpacing();
            }
            set
            {
                IsCharacterSpacingSet = true;
                this.SetCharacterSpacing(value);
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.textSegment.hjou();
                    this.SetCharacterSpacing(value);
                    this.textSegment.hjpa().aydm(value);
                }

                // Cleared in both modes, because MeasureWidth adds character spacing once per
                // character.
                this.ClearMeasureCache();
            }
        }

        /// <summary>
        /// Only stores and marks the value: line spacing is not sent to the container and does not
        /// clear the measure cache, since MeasureWidth does not use it.
        /// </summary>
        public virtual float LineSpacing
        {
            get
            {
                return this.GetLineSpacing();
            }
            set
            {
                this.IsLineSpacingSet = true;
                this.SetLineSpacing(value);
            }
        }

        /// <summary>
        /// Marks and stores the percentage, pushing it through ayam() after hjou() when Attached.
        /// </summary>
        public virtual float HorizontalScaling
        {
            get
            {
                return this.horizontalScaling;
            }
            set
            {
                IsHorizontalScalingSet = true;
                this.horizontalScaling = value;
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.textSegment.hjou();
                    this.textSegment.hjpa().ayam(value);
                    this.horizontalScaling = value;
                }

                this.RefreshDecorations();
                this.ClearMeasureCache();
                // Set decorations are reapplied and cached widths dropped, because MeasureWidth
                // scales by this value. metricsChanged subscribers are then notified with
                // EventArgs.Empty.
                EventHandler eventHandler = this.metricsChanged;
                eventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Subscript and superscript exclude each other and share one size reduction. Turning
        /// either on shrinks FontSize to 0.583 of itself once, tracked by fontSizeReduced, and
        /// turning off the last one divides by 0.583 again. Sizes within 0.01 of zero are left
        /// untouched.
        /// </summary>
        public virtual bool Subscript
        {
            get
            {
                return this.subscript;
            }
            set
            {
                IsSubSuperscriptSet = true;
                // Switching from superscript: with Superscript on, reduced and size 6.996, the
                // nested Superscript = false divides back to 12 and clears the flag, then the step
                // below shrinks to 6.996 again.
                if (value)
                {
                    this.Superscript = false;
                }

                this.subscript = value;
                // Example: FontSize 12 becomes 12 × 0.583 = 6.996, and fontSizeReduced keeps a
                // second call from shrinking it further. The change goes through the FontSize
                // property, so the size is marked set and metricsChanged fires.
                if (value && (fontSizeReduced == false) && Math.Abs(FontSize) >= 0.01)
                {
                    this.FontSize = (float)(this.FontSize * 0.583);
                    fontSizeReduced = true;
                }

                // Restores the size only when neither option remains on: 6.996 / 0.583 gives back
                // 12.
                if (!value && !this.Superscript && fontSizeReduced && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    fontSizeReduced = false;
                }

                if (GetStateKind() == TextStateKind.Attached)
                {
                    this.textSegment.hjou();
                    this.textSegment.hjpa().aydy(value);
                }

                this.RefreshDecorations();
                this.ClearMeasureCache();
            }
        }

        /// <summary>
        /// Mirror of Subscript with the roles swapped; an Attached container is told through aydx()
        /// instead of aydy().
        /// </summary>
        public virtual bool Superscript
        {
            get
            {
                return this.superscript;
            }
            set
            {
                IsSubSuperscriptSet = true;
                if (value)
                {
                    this.Subscript = false;
                }
                this.superscript = value;

                if (value && (fontSizeReduced == false) && Math.Abs(FontSize) >= 0.01)
                {
                    this.FontSize = (float)(this.FontSize * 0.583);
                    fontSizeReduced = true;
                }

                if (!value && !this.Subscript && fontSizeReduced && Math.Abs(FontSize) >= 0.01)
                {
                    this.FontSize = (float)(this.FontSize / 0.583);
                    fontSizeReduced = false;
                }

                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.textSegment.hjou();
                    this.textSegment.hjpa().aydx(value);
                }

                this.RefreshDecorations();
                this.ClearMeasureCache();
            }
        }

        /// <summary>
        /// Calling GetMeasureCache first means a null cache is created and cleared before it is
        /// dropped. Nulling the field makes the next measurement start a fresh dictionary.
        /// </summary>
        private void ClearMeasureCache()
        {
            this.GetMeasureCache().Clear();
            this.SetMeasureCache(null);
        }

        /// <summary>
        /// Marks and stores the value. When Attached, it calls hjou(), stores the value again, and
        /// passes the stored value to the container's aydn(). The measure cache is kept, as
        /// MeasureWidth does not read word spacing.
        /// </summary>
        public virtual float WordSpacing
        {
            get
            {
                return this.GetWordSpacing();
            }
            set
            {
                this.IsWordSpacingSet = true;
                this.SetWordSpacing(value);
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.textSegment.hjou();
                    this.SetWordSpacing(value);
                    this.textSegment.hjpa().aydn(this.GetWordSpacing());
                }
            }
        }

        public virtual bool Invisible
        {
            get
            {
                // Returns the field when it is already true, explicitly set, or the state is not
                // Attached. Otherwise it asks the container's ayet() about the segment's
                // StartCharIndex to EndCharIndex range and caches the answer in the field without
                // marking it set.
                if (this.GetInvisible() || this.IsInvisibilitySet || this.GetStateKind() != TextStateKind.Attached)
                {
                    return this.GetInvisible();
                }
                this.SetInvisible(this.textSegment.hjpa().ayet(this.textSegment.StartCharIndex, this.textSegment.EndCharIndex));
                return this.GetInvisible();
            }
            // Keeps invisibility and rendering mode in step: true selects Invisible, false selects
            // Fill, and both set flags are turned on.
            set
            {
                this.IsInvisibilitySet = true;
                this.SetInvisible(value);
                this.IsRenderingModeSet = true;
                this.SetRenderingMode((value ? TextRenderingMode.Invisible : TextRenderingMode.Fill));
                if (this.GetStateKind() != TextStateKind.Attached)
                {
                    return;
                }
                this.textSegment.hjou();
                this.SetInvisible(value);
                // Comparing with the container's current emux() value skips aydo() when the
                // container already has the mode; hjou() above runs in either case.
                if (this.textSegment.hjpa().axzp().emux() != (int)this.GetRenderingMode())
                {
                    this.textSegment.hjpa().aydo(this.GetInvisible() ? TextRenderingMode.Invisible : TextRenderingMode.Fill);
                }
            }
        }

        public virtual TextRenderingMode RenderingMode
        {
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    // Attached reads skip the stored field and return the segment's current mode.
                    return (TextRenderingMode)this.segmentInfo.emux();
                }
                return this.GetRenderingMode();
            }
            // Invisible marks invisibility set and true; any other mode clears both the
            // invisibility value and its set flag, so a later merge treats invisibility as
            // unspecified. When Attached, hjou() and aydo() run only if the container's current
            // mode differs from value.
            set
            {
                this.IsRenderingModeSet = true;
                this.SetRenderingMode(value);
                if (value == TextRenderingMode.Invisible)
                {
                    this.IsInvisibilitySet = true;
                    this.SetInvisible(flag: true);
                }
                else
                {
                    this.IsInvisibilitySet = false;
                    this.SetInvisible(flag: false);
                }

                if (this.GetStateKind() != TextStateKind.Attached)
                {
                    return;
                }
                this.SetRenderingMode(value);
                if (this.textSegment.hjpa().axzp().emux() != (int)this.GetRenderingMode())
                {
                    this.textSegment.hjou();
                    this.textSegment.hjpa().aydo(value);
                }
            }
        }

        /// <summary>
        /// Virtual wrappers over the kerning fields; InitializeFrom, ApplyChangesFrom,
        /// ApplySegmentState and MeasureWidth use these rather than the fields.
        /// </summary>
        internal virtual bool HasKerningData()
        {
            return this.GetKerningAdjustmentsSet();
        }

        internal virtual void SetHasKerningData(bool flag)
        {
            this.SetKerningAdjustmentsSet(flag);
        }

        internal virtual Dictionary<int, double> GetKerningData()
        {
            return this.GetKerningAdjustmentsValue();
        }

        /// <summary>
        /// The has-kerning flag follows the value: a dictionary turns it on, null turns it off. The
        /// measure cache is cleared because MeasureWidth adds kerning offsets.
        /// </summary>
        internal virtual void SetKerningData(Dictionary<int, double> value)
        {
            this.SetKerningAdjustmentsValue(value);
            this.SetKerningAdjustmentsSet(flag: this.GetKerningAdjustmentsValue() != null);
            this.ClearMeasureCache();
        }

        /// <summary>
        /// A Detached state reads the stored field; an Attached one reads fontSettings.exhs().
        /// </summary>
        public virtual float FontSize
        {
            get
            {
                if (this.GetStateKind() != TextStateKind.Attached)
                {
                    return this.GetFontSize();
                }
                return this.fontSettings.exhs();
            }
            // Marks and stores the size. When Attached, it calls hjou(), writes the size into
            // fontSettings with exht() and hands the settings to the container. Decorations are
            // reapplied, cached widths dropped and metricsChanged raised in both modes.
            set
            {
                this.IsFontSizeSet = true;
                this.SetFontSize(value);
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.textSegment.hjou();
                    this.fontSettings.exht(value);
                    this.ApplyFontSettings();
                }

                this.RefreshDecorations();
                this.ClearMeasureCache();
                EventHandler eventHandler = this.metricsChanged;
                eventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Attached: each of two emvh() values computed at FontSize goes, together with 0, through
        /// the emvx() object's gsed(), which yields an x and a y output; the height is the second y
        /// minus the first.
        /// </summary>
        internal virtual float GetTextHeight()
        {
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                double firstX = 0.0;
                double secondX = 0.0;
                double firstY;
                this.textContainer.axzp().emvx().gsed(firstX, this.textContainer.axzp().emvh().__nd4e422b23d0542fb879bae6e(this.FontSize), out firstX, out firstY);
                double secondY;
                this.textContainer.axzp().emvx().gsed(secondX, this.textContainer.axzp().emvh().__n96853af44748da0d8fa46442(this.FontSize), out secondX, out secondY);
                // When gsdo() and gsdu() both lie strictly between -0.001 and 0.001, the x outputs
                // replace the y outputs before the difference is taken.
                if (this.textContainer.axzp().emvx().gsdo() > -0.001 && this.textContainer.axzp().emvx().gsdo() < 0.001 && this.textContainer.axzp().emvx().gsdu() > -0.001 && this.textContainer.axzp().emvx().gsdu() < 0.001)
                {
                    firstY = firstX;
                    secondY = secondX;
                }
                return (float)(0.0 - firstY + secondY);
            }
            // Detached: the second metric of the effective font at FontSize minus the first.
            // Example: values -2 and 8 give 10.
            return (float)(0.0 - (double)this.Font.GetEffectiveFontObject().__n7bc6fd60a36f151deee217e6().__nbf3e3d9654931598aeb3cbef(this.FontSize)
                + (double)this.Font.GetEffectiveFontObject().__n7bc6fd60a36f151deee217e6().__n16d13a7934bb8cbbb052d6f6(this.FontSize));
        }

        /// <summary>
        /// When Attached and segmentInfo's emvh() differs from the font's program, the font is
        /// re-initialized from the container's axxk and that emvh() before it is returned, so the
        /// result follows the segment.
        /// </summary>
        public virtual Font Font
        {
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached && this.segmentInfo.emvh() != this.GetFont().GetFontProgram())
                {
                    this.GetFont().Initialize(this.textContainer.axxk, this.segmentInfo.emvh());
                }

                return this.GetFont();
            }
            // Marks and stores the font. When Attached, a descriptor is obtained from the
            // container: from the font's current program (ayaa() when its two checks pass,
            // otherwise axzy()), or else from the effective font object through ayaa().
            // Decorations, cache and fontChanged follow in both modes.
            set
            {
                this.IsFontSet = true;
                this.SetFont(value);
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.textSegment.hjou();
                    FontDescriptor descriptor = null;
                    if (value.GetCurrentProgram() != null)
                    {
                        if (value.GetCurrentProgram().__n397c994a39f7147223326c8e() != null && value.GetCurrentProgram().__n01f06c366b84a9c2d8cae9ee())
                        {
                            descriptor = this.textContainer.ayaa(value.GetCurrentProgram().__n397c994a39f7147223326c8e(), value.IsEmbedded, value.IsSubset, this.textSegment.Text, this.textSegment.hjpf(), value.GetCurrentProgram(), value);
                        }
                        else
                        {
                            descriptor = this.textContainer.axzy(value.GetCurrentProgram(), this.textSegment.Text);
                        }
                    }

                    if (descriptor == null)
                    {
                        descriptor = this.textContainer.ayaa(value.GetEffectiveFontObject(), value.IsEmbedded, value.IsSubset, this.textSegment.Text, this.textSegment.hjpf(), (FontDescriptor)null, value);
                    }
                    if (descriptor != null)
                    {
                        // The stored font is re-initialized only when it has no current program or
                        // when its program's comparison value differs from the descriptor's.
                        if (this.GetFont().GetCurrentProgram() == null || this.GetFont().GetCurrentProgram().__nd21e3dc9d2efd3e15cc76d8f() != descriptor.__nd21e3dc9d2efd3e15cc76d8f())
                        {
                            this.GetFont().Initialize(this.textContainer.axxk, descriptor);
                        }
                    }
                    if (descriptor != null && value.GetEffectiveFontObject() != descriptor.__nea6a70636a35a4adfcd4dbe5())
                    {
                        // Reassigning Text to itself re-runs the segment's Text setter with the
                        // current text; this happens when the descriptor's object differs from the
                        // font's effective one.
                        this.textSegment.Text = this.textSegment.Text;
                    }
                }
                this.RefreshDecorations();
                this.ClearMeasureCache();
                EventHandler eventHandler = this.fontChanged;
                eventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Matches the EventHandler signature, so it can be passed to AddFontChanged or
        /// AddMetricsChanged; it re-runs the segment's Text setter when Attached.
        /// </summary>
        private void RefreshSegmentText(object sender, EventArgs e)
        {
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                this.textSegment.Text = this.textSegment.Text;
            }
        }

        /// <summary>
        /// An Attached get re-reads the color from segmentInfo into the field each time; the setter
        /// goes through SetForegroundColorInternal.
        /// </summary>
        public virtual Color ForegroundColor
        {
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    this.foregroundColor = FromColorSpaceValue(this.segmentInfo.emvn());
                    // With rendering mode 1 and emvl() above a tenth of emvj(), the stroking color
                    // is returned instead. Example: emvj() 12 gives a threshold of 1.2, so emvl()
                    // 2 selects StrokingColor and 1 keeps the fill color.
                    if (this.segmentInfo.emux() == 1 && this.segmentInfo.emvl() > this.segmentInfo.emvj() / 10f)
                    {
                        this.foregroundColor = this.StrokingColor;
                    }
                }

                return this.foregroundColor;
            }
            set
            {
                this.SetForegroundColorInternal(value, null);
            }
        }

        public virtual Color StrokingColor
        {
            get
            {
                if (this.GetStateKind() != TextStateKind.Attached)
                {
                    return this.strokingColor;
                }
                return FromColorSpaceValue(this.segmentInfo.emvp());
            }
            set
            {
                this.SetStrokingColorInternal(value, null);
            }
        }

        /// <summary>
        /// Marks and stores the color. When Attached, the converted color and its alpha A go to the
        /// container's aycg(), and the field is stored again afterwards.
        /// </summary>
        internal void SetForegroundColorInternal(Color foregroundColor, Rectangle boundingBox)
        {
            IsForegroundColorSet = true;
            this.foregroundColor = foregroundColor;
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                // hjou() is skipped only when the segment spans the container text from index 0 to
                // Length - 1. Example: text of length 10 with segment 0–9 skips it; segment 2–9
                // calls it.
                if (this.textSegment.StartCharIndex != 0 || this.textSegment.EndCharIndex != this.textContainer.axzm().ejha().Length - 1)
                {
                    this.textSegment.hjou();
                }

                this.textContainer.aycg(this.ToColorValue(foregroundColor, boundingBox), foregroundColor.A);
                this.foregroundColor = foregroundColor;
            }
        }

        /// <summary>
        /// Same pattern as SetForegroundColorInternal, sending the converted color to ayci()
        /// without an alpha value.
        /// </summary>
        internal void SetStrokingColorInternal(Color strokingColor, Rectangle boundingBox)
        {
            IsStrokingColorSet = true;
            this.strokingColor = strokingColor;
            if (this.GetStateKind() != TextStateKind.Attached)
            {
                return;
            }
            if (this.textSegment.StartCharIndex != 0 || this.textSegment.EndCharIndex != this.textContainer.axzm().ejha().Length - 1)
            {
                this.textSegment.hjou();
            }
            this.textContainer.ayci(this.ToColorValue(strokingColor, boundingBox));
            this.strokingColor = strokingColor;
        }

        /// <summary>
        /// An explicit value wins. Otherwise, when Attached and the segment's TextEditOptions asks
        /// for ToAttemptGetUnderlineFromSource, annotations from ayel() are searched with ayei().
        /// </summary>
        public virtual bool Underline
        {
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    if (this.IsUnderlineSet)
                    {
                        return this.GetUnderline();
                    }

                    if (this.textSegment != null && this.textSegment.TextEditOptions != null && this.textSegment.TextEditOptions.ToAttemptGetUnderlineFromSource && this.textContainer != null)
                    {
                        // A hit sets the field true without marking it set, so the result is
                        // cached but still counts as unspecified.
                        List<TextAnnotation2> list = this.textContainer.ayel(this.renderLock.hbbl(), false);
                        if (this.textContainer.ayei(list) != null)
                        {
                            this.SetUnderline(flag: true);
                        }
                    }
                }
                return this.GetUnderline();
            }
            // False clears the set bit rather than recording false, so an explicit false looks
            // unspecified to merges and XML. When Attached, both branches call hjou(), optionally
            // mirror the value into source annotations, and then call aybj() for false or
            // aybh(true) for true.
            set
            {
                if (!value)
                {
                    this.IsUnderlineSet = false;
                    this.SetUnderline(value);
                    if (this.GetStateKind() == TextStateKind.Attached)
                    {
                        this.textSegment.hjou();
                        if (this.textSegment.TextEditOptions != null && this.textSegment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            this.ApplyUnderlineToSource(this.GetUnderline());
                        }
                        this.textContainer.aybj();
                    }
                }
                else
                {
                    this.IsUnderlineSet = true;
                    this.SetUnderline(value);
                    if (this.GetStateKind() == TextStateKind.Attached)
                    {
                        this.textSegment.hjou();
                        if (this.textSegment.TextEditOptions != null && this.textSegment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            this.ApplyUnderlineToSource(this.GetUnderline());
                        }
                        this.textContainer.aybh(flag: true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true without changes when ayfb() is true. Otherwise, if ayee() yields bounds,
        /// ayeh() writes the value there and it returns true; with neither, it returns false.
        /// </summary>
        internal bool ApplyUnderlineToSource(bool value)
        {
            bool num = this.textContainer.ayfb();
            if (!num)
            {
                if (this.textContainer.ayee(out var underlineBounds))
                {
                    this.textContainer.ayeh(underlineBounds, value);
                    return true;
                }
            }
            return num;
        }

        /// <summary>
        /// Works like Underline, except that the annotation lookup uses ayej() and does not depend
        /// on TextEditOptions.
        /// </summary>
        public virtual bool StrikeOut
        {
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    if (this.IsStrikeOutSet)
                    {
                        return this.GetStrikeOut();
                    }

                    if (this.textSegment != null && this.textContainer != null)
                    {
                        List<TextAnnotation2> list = this.textContainer.ayel(this.renderLock.hbbl(), false);
                        if (this.textContainer.ayej(list) != null)
                        {
                            this.SetStrikeOut(flag: true);
                        }
                    }
                }
                return this.GetStrikeOut();
            }
            // As with Underline, false unsets the bit. When Attached, false calls aybd() and true
            // calls aybc(true), each after hjou().
            set
            {
                if (!value)
                {
                    this.IsStrikeOutSet = false;
                    this.SetStrikeOut(value);
                    if (this.GetStateKind() == TextStateKind.Attached)
                    {
                        this.textSegment.hjou();
                        this.textContainer.aybd();
                        return;
                    }
                }
                else
                {
                    this.IsStrikeOutSet = true;
                    this.SetStrikeOut(value);
                    if (this.GetStateKind() == TextStateKind.Attached)
                    {
                        this.textSegment.hjou();
                        this.textContainer.aybc(flag: true);
                    }
                }
            }
        }

        /// <summary>
        /// The background lookup reuses the ToAttemptGetUnderlineFromSource option. An annotation
        /// found by ayek() supplies its color, which is converted by FromColorSpaceValue and stored
        /// without marking it set.
        /// </summary>
        public virtual Color BackgroundColor
        {
            get
            {
                if (this.GetStateKind() == TextStateKind.Attached)
                {
                    if (this.IsBackgroundColorSet)
                    {
                        return this.GetBackgroundColor();
                    }

                    if (this.textSegment != null && this.textSegment.TextEditOptions != null && this.textSegment.TextEditOptions.ToAttemptGetUnderlineFromSource && this.textContainer != null)
                    {
                        TextAnnotation2 annotation = null;
                        List<TextAnnotation2> list = this.textContainer.ayel(this.renderLock.hbbl(), false);
                        annotation = this.textContainer.ayek(list);
                        if (annotation != null)
                            this.SetBackgroundColor(FromColorSpaceValue(annotation.cvjw().ctrn().emvn()));
                    }
                }

                return this.GetBackgroundColor();
            }
            // Color.Empty means no background: it clears the set bit and, when Attached, calls
            // aybt(). Any other color is marked set and sent, after conversion by component count,
            // to aybu().
            set
            {
                if (value == Color.Empty)
                {
                    this.IsBackgroundColorSet = false;
                    this.SetBackgroundColor(value);

                    if (this.GetStateKind() != TextStateKind.Attached)
                        return;

                    // A segment covering the container text from 0 to Length - 1 updates the
                    // container without hjou(); a partial segment calls hjou() first.
                    if ((this.textSegment.StartCharIndex != 0) || (this.textSegment.EndCharIndex != ((this.textContainer.axzm().ejha().Length)) - 1))
                    {
                        this.textSegment.hjou();
                    }

                    this.textContainer.aybt();
                    return;
                }

                this.IsBackgroundColorSet = true;
                this.SetBackgroundColor(value);
                if (this.GetStateKind() != TextStateKind.Attached)
                    return;

                if ((this.textSegment.StartCharIndex != 0) || (this.textSegment.EndCharIndex != this.textContainer.axzm().ejha().Length - 1))
                {
                    this.textSegment.hjou();
                }

                this.textContainer.aybu(ToColorValueFromColor(value), true);
            }
        }

        /// <summary>
        /// Bitwise OR, so adding Bold to Italic gives Bold | Italic, and adding a bit twice changes
        /// nothing.
        /// </summary>
        private static void AddStyle(FontStyles fontStyle, ref FontStyles fontStyles)
        {
            fontStyles |= fontStyle;
        }

        /// <summary>
        /// An explicit style, or a stored one containing Bold or Italic, is returned as it is.
        /// Otherwise the style is derived from the font: the effective font's flags, then, if still
        /// Regular, a numeric dictionary entry, then substrings of FontName. With no font set the
        /// result is Regular, as it is when FontNotFoundException is thrown.
        /// </summary>
        public virtual FontStyles FontStyle
        {
            get
            {
                FontStyles fontStyles;
                if (this.IsFontStyleSet)
                {
                    return this.GetFontStyle();
                }
                try
                {
                    if ((this.GetFontStyle() & FontStyles.Bold) != 0 || (this.GetFontStyle() & FontStyles.Italic) != 0)
                    {
                        return this.GetFontStyle();
                    }

                    fontStyles = FontStyles.Regular;
                    if (this.IsFontSet)
                    {
                        if (this.Font.GetEffectiveFontObject() != null)
                        {
                            if ((this.Font.GetEffectiveFontObject().__n0e4bba004fa1894d156c86ef() & FontFlags.Bold) != 0)
                            {
                                TextState.AddStyle(FontStyles.Bold, ref fontStyles);
                            }

                            if ((this.Font.GetEffectiveFontObject().__n0e4bba004fa1894d156c86ef() & FontFlags.Italic) != 0)
                            {
                                TextState.AddStyle(FontStyles.Italic, ref fontStyles);
                            }
                        }

                        if (fontStyles == FontStyles.Regular && this.Font.GetCurrentProgram() != null)
                        {
                            FontDictionary fontProgram = this.Font.GetCurrentProgram().__n38d7176f32dc4ec046232dc4() as FontDictionary;
                            // Italic is inferred when the program's FontDictionary entry under the
                            // StringTable key holds a number below -1.0, for example -12.
                            if (((fontProgram != null) && fontProgram.cgee().__n74655e28256c12454c1bc034(StringTable.bcuv(516143709)))
                                && (fontProgram.cgee()[StringTable.bcuv(516143709)].__ne0ed6a0e31708bedd3f22f73().__nb8d9be1d2344efbeba0ee6c1()
                                < -1.0))
                            {
                                TextState.AddStyle(FontStyles.Italic, ref fontStyles);
                            }
                        }

                        // The name checks add to whatever the flags found, so a name matching both
                        // a bold and an italic substring yields Bold | Italic.
                        string fontName = this.Font.FontName;
                        if (fontName.Contains(StringTable.bcuv(516137006)) || fontName.Contains(StringTable.bcuv(516006902)))
                        {
                            TextState.AddStyle(FontStyles.Bold, ref fontStyles);
                        }

                        if (fontName.Contains(StringTable.bcuv(515973613))
                            || fontName.Contains(StringTable.bcuv(516006868))
                            || fontName.Contains(StringTable.bcuv(516035043))
                            || fontName.Contains(StringTable.bcuv(515978095)))
                        {
                            TextState.AddStyle(FontStyles.Italic, ref fontStyles);
                        }

                        if (fontStyles != FontStyles.Regular)
                        {
                            return fontStyles;
                        }

                        // Reached only when flags, dictionary and name all gave Regular. A
                        // FillThenStrokeText rendering mode counts as Bold, and a message holding
                        // the segment text and position is passed to page.hhmr.
                        if (this.IsRenderingModeSet && this.RenderingMode == TextRenderingMode.FillThenStrokeText)
                        {
                            TextState.AddStyle(FontStyles.Bold, ref fontStyles);
                            if (this.textSegment != null && this.textSegment.hjpa() != null)
                            {
                                if (this.textSegment.hjpa().axzp().emwp() is Page page)
                                {
                                    string text = string.Format(StringTable.bcuv(516782595), this.textSegment.Text, this.textSegment.Position);
                                    page.hhmr(text);
                                }
                            }
                        }

                        return fontStyles;
                    }
                }
                catch (FontNotFoundException)
                {
                    return FontStyles.Regular;
                }
                return fontStyles;
            }
            // Marks and stores the style. With a font set, it looks up a font of the same family
            // via FontManager.dddq() in the new style; a found font keeps the old IsEmbedded and
            // is assigned through Font, so an Attached container receives it. A PdfException from
            // the lookup keeps the current font. Any other exception ends the setter silently,
            // after the style has been stored.
            set
            {
                this.IsFontStyleSet = true;
                this.SetFontStyle(value);
                try
                {
                    if (!IsFontSet)
                        return;

                    Font font = null;

                    try
                    {
                        font = FontRepository.FindFont(FontManager.dddq(this.Font.FontName), value);
                        if (font != null)
                        {
                            font.IsEmbedded = this.Font.IsEmbedded;
                            this.Font = font;
                            // Stored again after the Font assignment, so the field ends equal to
                            // the requested style.
                            this.SetFontStyle(value);
                        }
                    }
                    catch (PdfException)
                    {

                    }

                    if (GetStateKind() != TextStateKind.Attached)
                        return;

                    bool fontBoldRequired = false;
                    bool fontItalicRequired = false;

                    // When Attached, only the requested bits that the effective font's flags lack
                    // are sent to the container through aydh(), after hjou().
                    if ((value & FontStyles.Bold) != 0 && (Font.GetEffectiveFontObject().__n0e4bba004fa1894d156c86ef() & FontFlags.Bold) == 0)
                        fontBoldRequired = true;
                    if ((value & FontStyles.Italic) != 0 && (Font.GetEffectiveFontObject().__n0e4bba004fa1894d156c86ef() & FontFlags.Italic) == 0)
                        fontItalicRequired = true;

                    // Example: requesting Bold | Italic on a font whose flags contain Bold only
                    // sends Italic.
                    if (fontBoldRequired & fontItalicRequired)
                    {
                        this.textSegment.hjou();
                        this.textContainer.aydh(FontStyles.Bold | FontStyles.Italic);
                    }
                    else if (fontBoldRequired)
                    {
                        this.textSegment.hjou();
                        this.textContainer.aydh(FontStyles.Bold);
                    }
                    else if (fontItalicRequired)
                    {
                        this.textSegment.hjou();
                        this.textContainer.aydh(FontStyles.Italic);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Alignment is only stored and marked set; it is not sent to the container.
        /// </summary>
        public virtual HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }
            set
            {
                this.IsHorizontalAlignmentSet = true;
                this.horizontalAlignment = value;
            }
        }

        internal virtual VerticalAlignment GetVerticalAlignment()
        {
            return this.verticalAlignment;
        }

        internal virtual void SetVerticalAlignment(VerticalAlignment value)
        {
            this.IsVerticalAlignmentSet = true;
            this.verticalAlignment = value;
        }

        /// <summary>
        /// These raw field accessors bypass set bits, the container and the Attached getters.
        /// </summary>
        internal Color GetForegroundColorField()
        {
            return this.foregroundColor;
        }

        internal void SetForegroundColorField(Color value)
        {
            this.foregroundColor = value;
        }

        internal Color GetStrokingColorField()
        {
            return this.strokingColor;
        }

        internal void SetStrokingColorField(Color value)
        {
            this.strokingColor = value;
        }

        internal float GetHorizontalScalingField()
        {
            return this.horizontalScaling;
        }

        internal void SetHorizontalScalingField(float value)
        {
            this.horizontalScaling = value;
        }

        /// <summary>
        /// Has no set bit and is not copied by Clone or ApplyChangesFrom.
        /// </summary>
        public virtual CoordinateOrigin CoordinateOrigin
        {
            get
            {
                return this.coordinateOrigin;
            }
            set
            {
                this.coordinateOrigin = value;
            }
        }

        internal double GetTabPositionPrimary()
        {
            return this.tabPositionPrimary;
        }

        internal void SetTabPositionPrimary(double value)
        {
            this.tabPositionPrimary = value;
        }

        internal double GetTabPositionSecondary()
        {
            return this.tabPositionSecondary;
        }

        internal void SetTabPositionSecondary(double value)
        {
            this.tabPositionSecondary = value;
        }

        internal TabLeaderType GetTabLeader()
        {
            return this.tabLeader;
        }

        internal void SetTabLeader(TabLeaderType value)
        {
            this.tabLeader = value;
        }

        /// <summary>
        /// Raw access to the whole set mask; invisibility's flag is kept outside it.
        /// </summary>
        internal int GetSetFlags()
        {
            return this.setFlags;
        }

        internal void SetSetFlags(int value)
        {
            this.setFlags = value;
        }

        /// <summary>
        /// Returns a cached width when the string was measured before. Otherwise it takes the glyph
        /// width at FontSize (from the current program when Attached, else a language-transformed,
        /// composite or plain effective-font measurement), adds CharacterSpacing once per
        /// character, scales by HorizontalScaling / 100, adds kerning offsets, and caches the
        /// result.
        /// </summary>
        private double MeasureWidth(string str, bool canUseKerning)
        {
            double result3;

            // The cache key is the string alone, so a hit returns the earlier result even if it
            // was computed with the other canUseKerning value.
            if (this.GetMeasureCache().TryGetValue(str, out var cachedWidth))
            {
                return cachedWidth;
            }
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                double charsWidths2 = this.Font.GetCurrentProgram().__n52f8829766ec7cf3d96cf3b2(str, FontSize);
                if ((!canUseKerning) && IsFontStyleSet && (GetFontStyle() & FontStyles.Italic) != 0)
                {
                    FontDescriptor descriptor = this.Font.GetCurrentProgram();
                    double num = descriptor.__n52f8829766ec7cf3d96cf3b2((str[str.Length - 1]).ToString(), FontSize);
                    result3 = charsWidths2 + (num * 0);
                }
                else
                {
                    result3 = charsWidths2;
                }
            }
            else
            {
                double charsWidths;

                // A non-null language lookup rewrites the string with the segment's
                // LanguageTransformationBehavior, or Default when there is no segment or options,
                // before the width is measured.
                LanguageFontLookup lookup = LanguageFontLookup.fyda(str);
                if (lookup != null)
                {
                    TextEditOptions.LanguageTransformation languageTransformation = TextEditOptions.LanguageTransformation.Default;

                    if (this.textSegment != null && this.textSegment.TextEditOptions != null)
                        languageTransformation = this.textSegment.TextEditOptions.LanguageTransformationBehavior;

                    string text = lookup.__n3ee58dbc1830c024aec282bc(str, true, languageTransformation);
                    charsWidths = this.Font.GetEffectiveFontObject().__n7bc6fd60a36f151deee217e6().__n52f8829766ec7cf3d96cf3b2(text, FontSize);
                }
                else if (this.Font.GetEffectiveFontObject() is CompositeFont)
                {
                    charsWidths = MeasureCompositeWidth(str, FontSize);
                }
                else
                {
                    charsWidths = this.Font.GetEffectiveFontObject().__n7bc6fd60a36f151deee217e6().__n52f8829766ec7cf3d96cf3b2(str, FontSize);
                }
                if ((!canUseKerning) && IsFontStyleSet && (GetFontStyle() & FontStyles.Italic) != 0)
                {
                    FontMetrics metrics = this.Font.GetEffectiveFontObject().__n7bc6fd60a36f151deee217e6();
                    double num = metrics.__n52f8829766ec7cf3d96cf3b2((str[str.Length - 1]).ToString(), FontSize);
                    result3 = charsWidths + (num * 0);
                }
                else
                {
                    result3 = charsWidths;
                }
            }

            // Example: base width 20 for "abcd" with spacing 1 gives 24; scaling 50 gives 12;
            // kerning {2: -0.5, 5: -1} adds only -0.5, because 5 is not below the length 4, so
            // 11.5 is cached.
            result3 += CharacterSpacing * str.Length;
            double result4 = result3 * HorizontalScaling / 100.0;
            if (GetKerningData() != null)
            {
                foreach (KeyValuePair<int, double> item in GetKerningData())
                {
                    if (str.Length > item.Key)
                    {
                        result4 += item.Value;
                    }
                }
            }

            // Stored under the string itself; any setter that calls ClearMeasureCache discards it.
            GetMeasureCache()[str] = result4;
            return result4;
        }

        /// <summary>
        /// Sums per-glyph widths in thousandths. Each code point's glyph, or a fallback glyph when
        /// none is found, contributes its metric divided by a second font metric, times 1000; the
        /// total is scaled by the size passed in (FontSize from MeasureWidth) over 1000. Example:
        /// two glyphs at 500 with divisor 1000 sum to 1000, which at size 12 gives 12.
        /// </summary>
        private double MeasureCompositeWidth(string sText, double charsWidths)
        {
            uint[] array = ToCodePoints(sText);
            double num = 0.0;
            for (int i = 0; i < array.Length; i++)
            {
                GlyphInfo glyph = this.Font.GetEffectiveFontObject().__nd71272e843555ad4c407e3f5().__nb46006a5737e97fce0cfa40e(array[i]);
                if (glyph == null)
                {
                    glyph = FallbackGlyphs.dspk();
                }

                num += this.Font.GetEffectiveFontObject().__n7bc6fd60a36f151deee217e6().__n89e4f51f503d99da4b6a156d(glyph)
                    / this.Font.GetEffectiveFontObject().__n7bc6fd60a36f151deee217e6().__n25bf4f0a3b81ac8a975ef2ea() * 1000.0;
            }
            return num * charsWidths / 1000.0;
        }

        /// <summary>
        /// Decodes UTF-16 into code points: ConvertToUtf32 joins a surrogate pair and the extra i++
        /// skips its low half, so "a" followed by U+1F600 gives two entries. A lone surrogate makes
        /// ConvertToUtf32 throw; the raw char is then kept and the error logged.
        /// </summary>
        private static uint[] ToCodePoints(string sText)
        {
            List<uint> list = new List<uint>();
            for (int i = 0; i < sText.Length; i++)
            {
                try
                {
                    uint num = (uint)char.ConvertToUtf32(sText, i);
                    if (num > 65535)
                    {
                        i++;
                    }
                    list.Add(num);
                }
                catch (Exception ex)
                {
                    list.Add(sText[i]);
                    ErrorLogger.ecfc(ex);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Public entry to MeasureWidth with canUseKerning true; results come from, and go into,
        /// the shared per-string cache.
        /// </summary>
        public virtual double MeasureString(string str)
        {
            return this.MeasureWidth(str, canUseKerning: true);
        }

        /// <summary>
        /// Uses the stored size field rather than the FontSize property, so an Attached state
        /// measures with the field value, not fontSettings.
        /// </summary>
        public double MeasureHeight(char character)
        {
            return this.Font.GetCurrentProgram().__n4d90a4b1f7fdc3eefaf23fc0(character, this.GetFontSize());
        }

        /// <summary>
        /// Measures the text at size 1 and divides the box width by that width; a zero width counts
        /// as 1. Example: box width 100 and unit width 25 give 4.
        /// </summary>
        internal virtual double MeasureWidthRatio(string str, Rectangle boundingBox)
        {
            double num;
            if (this.GetStateKind() == TextStateKind.Attached)
            {
                num = this.Font.GetCurrentProgram().__n52f8829766ec7cf3d96cf3b2(str, 1.0);
            }
            else
            {
                num = this.Font.GetEffectiveFontObject().__n7bc6fd60a36f151deee217e6().__n52f8829766ec7cf3d96cf3b2(str, 1.0);
            }

            return boundingBox.Width / ((num == 0.0) ? 1.0 : num);
        }

        internal bool IsDefaultStyle()
        {
            // && binds tighter than ||, so a null Font skips only the name test. Default means
            // that font name, size 10 or 0, no character, word or line spacing, black text, no
            // background and no explicit style, underline or strike-out.
            if (this.Font != null && this.Font.FontName != StringTable.bcuv(516284385) || (this.FontSize != 10.0f && FontSize != 0.0f)
                || CharacterSpacing != 0.0f || !ForegroundColor.hclt(Color.Black) || LineSpacing != 0.0f
                || WordSpacing != 0.0f || IsFontStyleSet || IsUnderlineSet || IsStrikeOutSet
                || (BackgroundColor != null && !BackgroundColor.hclt(Color.Empty)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes nothing for a default style. Otherwise one element named blockTagName carries an
        /// attribute for each explicitly set value. Foreground is written whenever it is not black,
        /// and background whenever it is non-null and not Empty, regardless of set bits. Font style
        /// is written as its integer value.
        /// </summary>
        internal void WriteXml(System.Xml.XmlTextWriter xmlTextWriter, string blockTagName)
        {
            if (this.IsDefaultStyle())
            {
                return;
            }

            xmlTextWriter.WriteStartElement(blockTagName);
            if (this.IsFontSet)
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516020419), this.Font.FontName);
            }
            if (this.IsFontSizeSet)
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516662181), this.FontSize.ToString());
            }
            if (this.IsCharacterSpacingSet)
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516662132), this.CharacterSpacing.ToString());
            }
            if (!this.ForegroundColor.hclt(Color.Black))
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516782777), this.ForegroundColor.ToString());
            }
            if (this.BackgroundColor != null && !this.BackgroundColor.hclt(Color.Empty))
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516298561), this.BackgroundColor.ToString());
            }

            if (this.IsLineSpacingSet)
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516648490), this.LineSpacing.ToString());
            }
            if (this.IsWordSpacingSet)
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516662241), this.WordSpacing.ToString());
            }
            if (this.IsFontStyleSet)
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516782739), Convert.ToInt32(this.GetFontStyle()).ToString());
            }
            if (this.IsUnderlineSet)
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516505057), this.Underline.ToString());
            }
            if (this.IsStrikeOutSet)
            {
                xmlTextWriter.WriteAttributeString(StringTable.bcuv(516505073), this.StrikeOut.ToString());
            }

            xmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the current element's attributes and assigns each through its public property, so
        /// the set bit is turned on; names are matched by length and first letter before the full
        /// StringTable comparison, and unknown names are ignored. It then reads onward: one
        /// particular child element is parsed as tab stops, and any other element, text or end tag
        /// stops the method.
        /// </summary>
        internal void ReadXml(System.Xml.XmlReader xmlReader)
        {
            char ch;
            for (int index = 0; index < xmlReader.AttributeCount; ++index)
            {
                xmlReader.MoveToAttribute(index);
                string name = xmlReader.Name;
                if (name == null)
                    continue;

                // Fonts are looked up with FontRepository.FindFont, numbers parsed with
                // Convert.ToSingle or Convert.ToInt32, booleans with Convert.ToBoolean, and colors
                // with Color.Parse.
                switch (name.Length)
                {
                    case 4:
                    if (name == StringTable.bcuv(516020419))
                    {
                        this.Font = FontRepository.FindFont(xmlReader.Value);
                        break;
                    }
                    break;
                    case 8:
                    if (name == StringTable.bcuv(516662181))
                    {
                        this.FontSize = Convert.ToSingle(xmlReader.Value);
                        break;
                    }
                    break;
                    case 9:
                    // Inside a switch, break leaves the switch and continue moves to the next
                    // attribute; both end this attribute's handling.
                    switch (name[0])
                    {
                        case 'F':
                        if (name == StringTable.bcuv(516782739))
                        {
                            this.FontStyle = (FontStyles)Convert.ToInt32(xmlReader.Value);
                            break;
                        }
                        break;
                        case 'S':
                        if (name == StringTable.bcuv(516505073))
                        {
                            this.StrikeOut = Convert.ToBoolean(xmlReader.Value);
                            break;
                        }
                        break;
                        case 'U':
                        if (name == StringTable.bcuv(516505057))
                        {
                            this.Underline = Convert.ToBoolean(xmlReader.Value);
                            break;
                        }
                        break;
                    }
                    continue;
                    case 11:
                    ch = name[0];
                    if (ch != 'L')
                    {
                        if (ch == 'W' && name == StringTable.bcuv(516662241))
                        {
                            this.WordSpacing = Convert.ToSingle(xmlReader.Value);
                            break;
                        }
                        break;
                    }
                    if (name == StringTable.bcuv(516648490))
                    {
                        this.LineSpacing = Convert.ToSingle(xmlReader.Value);
                        break;
                    }
                    break;
                    case 15:
                    ch = name[0];
                    switch (ch)
                    {
                        case 'B':
                        if (name == StringTable.bcuv(516298561))
                        {
                            this.BackgroundColor = Color.Parse(xmlReader.Value);
                            break;
                        }
                        break;
                        case 'F':
                        if (name == StringTable.bcuv(516782777))
                        {
                            this.ForegroundColor = Color.Parse(xmlReader.Value);
                            break;
                        }
                        break;
                    }
                    continue;
                    case 16:
                    if (name == StringTable.bcuv(516662132))
                    {
                        this.CharacterSpacing = Convert.ToSingle(xmlReader.Value);
                        break;
                    }
                    break;
                }
            }
            bool flag = false;
            // flag makes the next pass examine the node reached by the four Read calls instead of
            // reading past it.
            while (flag || xmlReader.Read())
            {
                flag = false;
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                    if (xmlReader.Name == StringTable.bcuv(516782819))
                    {
                        // This element is accepted only when the instance is a TextFragmentState;
                        // otherwise the cast throws InvalidCastException.
                        TextFragmentState textFragmentState = (TextFragmentState)(object)this;
                        textFragmentState.SetTabStops(new TabStops());
                        textFragmentState.TabStops.ReadXml(xmlReader);
                        xmlReader.Read();
                        xmlReader.Read();
                        xmlReader.Read();
                        xmlReader.Read();
                        flag = true;
                        break;
                    }
                    // Any other element ends reading, as do text and end-element nodes;
                    // whitespace, comments and other node types are skipped by the loop.
                    return;
                    case System.Xml.XmlNodeType.Text:
                    return;
                    case System.Xml.XmlNodeType.EndElement:
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a detached copy holding only explicitly set values, assigned through the public
        /// properties so the clone's set bits match. Text matrix, vertical alignment, tab settings,
        /// coordinate origin and kerning are not copied. Properties read from an Attached source,
        /// such as FontSize, return live container values.
        /// </summary>
        internal virtual TextState Clone()
        {
            TextState textState = new TextState();
            if (this.IsFontSet)
            {
                textState.Font = this.GetFont();
            }
            if (this.IsFontSizeSet)
            {
                textState.FontSize = this.FontSize;
            }
            if (this.IsCharacterSpacingSet)
            {
                textState.CharacterSpacing = this.GetCharacterSpacing();
            }
            if (this.IsForegroundColorSet)
            {
                textState.ForegroundColor = this.foregroundColor;
            }
            if (this.IsStrokingColorSet)
            {
                textState.StrokingColor = this.strokingColor;
            }
            if (this.IsLineSpacingSet)
            {
                textState.LineSpacing = this.GetLineSpacing();
            }
            if (this.IsHorizontalScalingSet)
            {
                textState.HorizontalScaling = this.horizontalScaling;
            }
            if (this.IsWordSpacingSet)
            {
                textState.WordSpacing = this.GetWordSpacing();
            }
            if (this.IsFontStyleSet)
            {
                textState.FontStyle = this.GetFontStyle();
            }
            if (this.IsBackgroundColorSet)
            {
                textState.BackgroundColor = this.GetBackgroundColor();
            }
            if (this.IsUnderlineSet)
            {
                textState.Underline = this.GetUnderline();
            }
            if (this.IsStrikeOutSet)
            {
                textState.StrikeOut = this.GetStrikeOut();
            }
            if (this.IsInvisibilitySet)
            {
                textState.Invisible = this.GetInvisible();
            }
            if (this.IsRenderingModeSet)
            {
                textState.RenderingMode = this.GetRenderingMode();
            }
            if (this.IsHorizontalAlignmentSet)
            {
                textState.HorizontalAlignment = this.horizontalAlignment;
            }
            // Example: source Subscript on, reduced, size 6.996. Superscript = false finds
            // fontSizeReduced true and neither option on, so it restores 12; Subscript = true then
            // shrinks back to 6.996 and sets fontSizeReduced.
            if (this.IsSubSuperscriptSet)
            {
                textState.fontSizeReduced = this.fontSizeReduced;
                textState.Superscript = this.Superscript;
                textState.Subscript = this.Subscript;
            }
            return textState;
        }

        /// <summary>
        /// Fills only this state's unset font, size, foreground color and line spacing from another
        /// state's public getters. Assigning through the properties marks them set here, even when
        /// the source never set them itself.
        /// </summary>
        internal void CopyUnsetFrom(TextState textState)
        {
            if (!this.IsFontSet)
            {
                this.Font = textState.Font;
            }

            if (!this.IsFontSizeSet)
            {
                this.FontSize = textState.FontSize;
            }

            if (!this.IsForegroundColorSet)
            {
                this.ForegroundColor = textState.ForegroundColor;
            }

            if (!this.IsLineSpacingSet)
            {
                this.LineSpacing = textState.LineSpacing;
            }
        }
    }
}
