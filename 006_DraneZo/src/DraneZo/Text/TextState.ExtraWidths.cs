using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents the text state that is set in a <seealso cref="TextState" /> object on a paragraph.
    /// </summary>
    public partial class TextState
    {
        /// <summary>
        /// Specifies the foreground color of the text.
        /// </summary>
        private Color foregroundColor = Color.hdlp;

        /// <summary>
        /// Specifies the stroking color of the text.
        /// </summary>
        private Color strokingColor = Color.hdlp;

        /// <summary>
        /// Specifies the current underline mode of text.
        /// </summary>
        private bool underline;

        /// <summary>
        /// Specifies the current strikeout mode of text.
        /// </summary>
        private bool strikeOut;

        /// <summary>
        /// Specifies the current italic mode of text.
        /// </summary>
        private bool italic;

        /// <summary>
        /// Specifies the current bold mode of text.
        /// </summary>
        private bool bold;

        /// <summary>
        /// Specifies the current background color of text.
        /// </summary>
        private Color backgroundColor;

        /// <summary>
        /// Specifies the spacing between characters.
        /// </summary>
        private float characterSpacing;

        /// <summary>
        /// Specifies the spacing between lines within a paragraph to the next line.
        /// </summary>
        private float lineSpacing;

        /// <summary>
        /// Specifies if text is subscript.
        /// </summary>
        private bool subscript;

        /// <summary>
        /// Specifies if text is superscript.
        /// </summary>
        private bool superscript;

        /// <summary>
        /// Specifies if the font was resized when setting Subscript or Superscript.
        /// </summary>
        private bool fontResizedForScript;

        /// <summary>
        /// Specifies the transformation matrix of text.
        /// </summary>
        private Matrix textMatrix;

        /// <summary>
        /// Specifies the width value (expressed in text space units) that will be
        /// added to the nominal width of each occurrence of the ASCII SPACE
        /// character that will be shown.
        /// </summary>
        private float wordSpacing;

        /// <summary>
        /// Specifies if text should be rendered invisible.
        /// </summary>
        private bool invisible;

        /// <summary>
        /// Specifies the rendering mode for the text.
        /// </summary>
        private TextRenderingMode renderingMode;

        /// <summary>
        /// Specifies the font style.
        /// </summary>
        private FontStyles fontStyle;

        /// <summary>
        /// Specifies the size of the font.
        /// </summary>
        private float fontSize;

        /// <summary>
        /// Specifies the horizontal scaling of text.
        /// </summary>
        private float horizontalScaling = 100;

        /// <summary>
        /// Specifies if extra widths are applied to the text.
        /// </summary>
        private bool hasExtraWidths;

        /// <summary>
        /// Extra widths keyed by character index.
        /// </summary>
        private Dictionary<int, double> extraWidths;

        /// <summary>
        /// Specifies the text state operators of the text fragment
        /// </summary>
        private TextStyleSource styleSource;

        /// <summary>
        /// Contains the original text state information extracted from the PDF content
        /// </summary>
        private TextLayoutRun layoutRun;

        /// <summary>
        /// Contains the text segment that accompanies this TextState
        /// </summary>
        private TextSegment segment;

        /// <summary>
        /// The vertical alignment of text in a paragraph.
        /// </summary>
        private VerticalAlignment verticalAlignment = VerticalAlignment.Bottom;

        /// <summary>
        /// Specifies the horizontal alignment of text.
        /// </summary>
        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;

        /// <summary>
        /// Specifies the coordinate origin of the text.
        /// </summary>
        private CoordinateOrigin coordinateOrigin = CoordinateOrigin.Descender;

        /// <summary>
        /// Default tab stop value.
        /// </summary>
        public readonly float TabstopDefaultValue = 8;

        /// <summary>
        /// Lock handle of the text operators.
        /// </summary>
        private TextLockHandle lockHandle;

        /// <summary>
        /// Specifies the tab leader type.
        /// </summary>
        private TabLeaderType tabLeader = TabLeaderType.None;

        /// <summary>
        /// Tab horizontal location.
        /// </summary>
        private double baselineShift;

        /// <summary>
        /// Tab leader location.
        /// </summary>
        private double baselineAdjustment;

        /// <summary>
        /// Specifies an event handler to execute after the font is changed.
        /// </summary>
        private EventHandler fontChanged;

        /// <summary>
        /// Specifies an event handler to execute after FontSize or HorizontalScaling is changed.
        /// </summary>
        private EventHandler sizeChanged;

        /// <summary>
        /// Stores the kerning pair adjustments, if any, for strings rendered using this state.
        /// </summary>
        private TextSpanData spanData;

        /// <summary>
        /// Stores measurements already made with this TextState
        /// </summary>
        private Dictionary<string, double> measurementCache;

        /// <summary>
        /// Specifies the font of the text.
        /// </summary>
        private Font font;

        /// <summary>
        /// Specifies that textstate invisibility was manually set
        /// </summary>
        private bool invisibilitySet;

        /// <summary>
        /// Specifies a bitwise mask of which properties have been explicitly assigned.
        /// </summary>
        private int setFlags;

        /// <summary>
        /// Specifies if the default font should be resolved on the next access.
        /// </summary>
        private bool fontNeedsResolve;

        /// <summary>
        /// Specifies whether the state is bound to text in a document.
        /// </summary>
        private TextStateMode mode;

        /// <summary>
        /// Initializes a new instance of the <seealso cref="TextState" /> class.
        /// </summary>
        public TextState()
        {
            // Only this constructor, and the ones chaining to it, arm the default-font fallback in
            // ResolveFont. The other constructors leave fontNeedsResolve false, so ResolveFont
            // returns whatever font was assigned, even null.
            SetSegmentKind(TextStateMode.NotUse);
            fontNeedsResolve = true;
        }

        /// <summary>
        /// Initializes a new instance of the <seealso cref="TextState" /> class.
        /// <param name="bgColor">Background color.</param>
        /// <param name="fgColor">Foreground color.</param>
        /// <param name="fontStyle">Font style.</param>
        /// <param name="font">Font to be used.</param>
        /// <param name="fontSize">Font size.</param>
        /// </summary>
        internal TextState(Color bgColor, Color fgColor, FontStyles fontStyle,
            Font font, float fontSize)
        {
            // The values go through the setters, so each one is flagged set. fontNeedsResolve
            // stays false, so no default font is supplied.
            BackgroundColor = bgColor;
            ForegroundColor = fgColor;
            FontStyle = fontStyle;
            Font = font;
            FontSize = fontSize;
        }

        internal TextState(System.Drawing.Color bgColor, System.Drawing.Color fgColor, FontStyles fontStyle,
            Font font, float fontSize)
        {
            BackgroundColor = Color.FromRgb(bgColor);
            ForegroundColor = Color.FromRgb(fgColor);
            FontStyle = fontStyle;
            Font = font;
            FontSize = fontSize;
        }

        public TextState(string fontFamily, bool bold, bool italic)
            : this()
        {
            // Bold and italic combine into FontStyles.Bold | FontStyles.Italic; neither gives
            // Regular.
            FontStyles fstyle = FontStyles.Regular;

            if (bold)
            {
                fstyle = FontStyles.Bold;
            }

            if (italic)
            {
                fstyle |= FontStyles.Italic;
            }

            // Only the font is set; FontStyle stays unset.
            Font = FontRepository.FindFont(fontFamily, fstyle);
        }

        /// <summary>
        /// Initializes a new instance of the <seealso cref="TextState" />.
        /// </summary>
        internal TextState(TextStyleSource textOps)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <seealso cref="TextState" /> class.
        /// </summary>
        internal TextState(TextSegment TextSegment)
        {
            // Binds both ways: the segment's TextState points back here before any values are
            // read.
            segment = TextSegment;
            TextSegment.TextState = this;
            // Only a segment of kind Use carries a run to read from. Otherwise this state stays
            // unbound with every property unset.
            if (TextSegment.hkpa() == TextStateMode.Use)
            {
                AttachContext(TextSegment.hkpq());
                SetCharacterSpacingValue(styleSource.gnpu());

                IsCharacterSpacingSet = true;
                // Assigned to the field directly, so no segment update, decoration refresh or
                // sizeChanged event happens while the state is built.
                horizontalScaling = styleSource.gnqs();

                IsHorizontalScalingSet = true;

                SetTextMatrixValue(new Matrix(styleSource.gnqu().duxe()));

                IsTextMatrixSet = true;
                SetWordSpacingValue(styleSource.gnrc());

                IsWordSpacingSet = true;

                // Invisibility is marked set only when it is on, so visible text reports it as
                // unset.
                invisible = styleSource.gnpw() == 3;
                if (invisible)
                {
                    IsInvisibilitySet = true;
                }

                // The mode is flagged set whatever its value, unlike InitializeFrom, which flags
                // only modes other than FillText.
                renderingMode = (TextRenderingMode)styleSource.gnpw();
                IsRenderingModeSet = true;
            }
            else
            {
                SetSegmentKind(TextStateMode.NotUse);
            }
        }

        /// <summary>Gets a value indicating whether the text is underlined.</summary>
        /// <returns>Return true if the text is underlined; otherwise, false.</returns>
        internal bool GetUnderlineValue()
        {
            return underline;
        }

        /// <summary>Sets a value indicating whether the text is underlined.</summary>
        internal void SetUnderlineValue(bool value)
        {
            underline = value;
        }

        /// <summary>
        /// Gets a value indicating whether the text has strikethrough formatting.
        /// </summary>
        /// <returns>
        /// Return true if the text has strikethrough formatting; otherwise, false.
        /// </returns>
        internal bool GetStrikeOutValue()
        {
            return strikeOut;
        }

        /// <summary>
        /// Sets a value indicating whether the text has strikethrough formatting
        /// </summary>
        internal void SetStrikeOutValue(bool value)
        {
            strikeOut = value;
        }

        /// <summary>Gets a value indicating whether the text is italicized</summary>
        /// <returns>Return <c>true</c> if the text is italicized; otherwise, false.</returns>
        internal bool GetItalicValue()
        {
            return italic;
        }

        /// <summary>Sets a value indicating whether the text is italicized</summary>
        internal void SetItalicValue(bool value)
        {
            italic = value;
        }

        /// <summary>
        /// Gets a value indicating whether the text is bold.
        /// </summary>
        /// <returns>
        /// Return true if bold; otherwise, false.
        /// </returns>
        internal bool GetBoldValue()
        {
            return bold;
        }

        /// <summary>
        /// Sets a value indicating whether the text is bold.
        /// </summary>
        internal void SetBoldValue(bool value)
        {
            bold = value;
        }

        /// <summary>
        /// Gets the background color of the text.
        /// </summary>
        /// <value>The color of the background on which the text is shown.</value>
        internal Color GetBackgroundColorValue()
        {
            return backgroundColor;
        }

        /// <summary>Sets
        /// the background color of the text.
        /// </summary>
        internal void SetBackgroundColorValue(Color value)
        {
            backgroundColor = value;
        }

        /// <summary>
        /// Gets the character spacing.
        /// Specifies a nonnegative character spacing parameter, which shall be added to the horizontal or vertical
        /// component of the glyph’s displacement, depending on the writing mode
        /// </summary>
        internal float GetCharacterSpacingValue()
        {
            return characterSpacing;
        }

        /// <summary>
        /// Sets the character spacing.
        /// </summary>
        internal void SetCharacterSpacingValue(float value)
        {
            characterSpacing = value;
        }

        /// <summary>
        /// Gets the spacing between lines of text.
        /// Specifies a nonnegative line spacing parameter, which shall be added to the current
        /// line’s ordinate in the case of horizontal writing and the current line’s
        /// abscissa in the case of vertical writing to yield the baseline position of
        /// the next line
        /// </summary>
        internal float GetLineSpacingValue()
        {
            return lineSpacing;
        }

        /// <summary>
        /// Sets the spacing between lines of text.
        /// </summary>
        internal void SetLineSpacingValue(float value)
        {
            lineSpacing = value;
        }

        /// <summary>
        /// Gets the font, falling back to the default font on first access.
        /// </summary>
        internal Font ResolveFont()
        {
            // The fallback runs once. The first call substitutes the default font if none was
            // assigned and then clears the flag, so a font set to null afterwards is returned as
            // null.
            if (fontNeedsResolve)
            {
                if (font == null)
                {
                    font = DefaultFontProvider.bxqq();
                }

                fontNeedsResolve = false;
            }

            return font;
        }

        /// <summary>
        /// Sets the font.
        /// </summary>
        internal void SetFontValue(Font value)
        {
            font = value;
        }

        /// <summary>
        /// Gets a Matrix for transforming the text location and scale
        /// </summary>
        /// <value>Matrix with 2-D affine transformation</value>
        internal Matrix GetTextMatrixValue()
        {
            return textMatrix;
        }

        /// <summary>
        /// Sets a Matrix for transforming the text location and scale
        /// </summary>
        internal void SetTextMatrixValue(Matrix value)
        {
            textMatrix = value;
        }

        /// <summary>
        /// Gets the width value that will be added to the nominal width of each
        /// occurrence of the ASCII SPACE character that will be shown
        /// </summary>
        internal float GetWordSpacingValue()
        {
            return wordSpacing;
        }

        /// <summary>
        /// Sets the width value that will be added to the nominal width of each
        /// occurrence of the ASCII SPACE character that will be shown
        /// </summary>
        internal void SetWordSpacingValue(float value)
        {
            wordSpacing = value;
        }

        /// <summary>
        /// Gets a value indicating whether the text is invisible.
        /// </summary>
        internal bool GetInvisibleValue()
        {
            return invisible;
        }

        /// <summary>
        /// Sets a value indicating whether the text is invisible.
        /// </summary>
        internal void SetInvisibleValue(bool value)
        {
            invisible = value;
        }

        /// <summary>Gets text rendering mode.</summary>
        /// <returns>Returns text rendering mode.</returns>
        internal TextRenderingMode GetRenderingModeValue()
        {
            return renderingMode;
        }

        /// <summary>Sets text rendering mode.</summary>
        internal void SetRenderingModeValue(TextRenderingMode value)
        {
            renderingMode = value;
        }

        /// <summary>
        /// Gets the font style.
        /// </summary>
        internal FontStyles GetFontStyleValue()
        {
            return fontStyle;
        }

        /// <summary>
        /// Sets the font style.
        /// </summary>
        internal void SetFontStyleValue(FontStyles value)
        {
            fontStyle = value;
        }

        /// <summary>
        /// Gets the size of the font.
        /// </summary>
        /// <value>
        /// The size of the font.
        /// </value>
        internal float GetFontSizeValue()
        {
            return fontSize;
        }

        /// <summary>
        /// Sets the size of the font.
        /// </summary>
        internal void SetFontSizeValue(float value)
        {
            fontSize = value;
        }

        /// <summary>
        /// Gets a value indicating whether extra widths are applied.
        /// </summary>
        internal bool HasCachedFlag()
        {
            return hasExtraWidths;
        }

        /// <summary>
        /// Sets a value indicating whether extra widths are applied.
        /// </summary>
        internal void SetCachedFlag(bool value)
        {
            hasExtraWidths = value;
        }

        /// <summary>
        /// Gets the extra widths keyed by character index.
        /// </summary>
        internal Dictionary<int, double> GetExtraWidths()
        {
            return extraWidths;
        }

        /// <summary>
        /// Sets the extra widths keyed by character index.
        /// </summary>
        internal void SetExtraWidths(Dictionary<int, double> value)
        {
            extraWidths = value;
        }

        public string TabTag
        {
            get
            {
                return ResourceStrings.ezih(936937280);
            }
        }

        #region Event handler(s)

        /// <summary>
        /// Adds a handler to be called when the font is changed.
        /// </summary>
        internal void AddFontChanged(EventHandler value)
        {
            EventHandler oldHandler;
            // This is a lock-free add. The combined delegate is swapped in with CompareExchange,
            // and if another thread replaced the field in between, the loop retries with the newer
            // value.
            EventHandler currentHandler = fontChanged;
            do
            {
                oldHandler = currentHandler;
                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                currentHandler = Interlocked.CompareExchange(ref fontChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
        }

        /// <summary>
        /// Removes a handler called when the font is changed.
        /// </summary>
        internal void RemoveFontChanged(EventHandler value)
        {
            // Same retry loop for removal; removing a handler that was never added leaves the list
            // unchanged.
            EventHandler oldHandler;
            EventHandler currentHandler = fontChanged;
            do
            {
                oldHandler = currentHandler;
                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                currentHandler = Interlocked.CompareExchange(ref fontChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
        }

        /// <summary>
        /// Adds a handler to be called when the font size or horizontal scaling changed.
        /// </summary>
        internal void AddSizeChanged(EventHandler value)
        {
            // Same lock-free add as for fontChanged.
            EventHandler oldHandler;
            EventHandler currentHandler = sizeChanged;

            do
            {
                oldHandler = currentHandler;
                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                currentHandler = Interlocked.CompareExchange(ref sizeChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
        }

        /// <summary>
        /// Removes a handler called when the font size or horizontal scaling changed.
        /// </summary>
        internal void RemoveSizeChanged(EventHandler value)
        {
            // Same lock-free removal as for fontChanged.
            EventHandler oldHandler;
            EventHandler currentHandler = sizeChanged;
            do
            {
                oldHandler = currentHandler;
                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                currentHandler = Interlocked.CompareExchange(ref sizeChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
        }

        #endregion Event handler(s)

        /// <summary>
        /// Gets the string width measurements made with these settings.
        /// </summary>
        private Dictionary<string, double> GetMeasurementCache()
        {
            // Created on demand, because ClearMeasurementCache drops the map.
            if (measurementCache == null)
            {
                measurementCache = new Dictionary<string, double>();
            }

            return measurementCache;
        }

        /// <summary>
        /// Sets the string width measurements made with these settings.
        /// </summary>
        private void SetMeasurementCache(Dictionary<string, double> value)
        {
            measurementCache = value;
        }

        /// <summary>
        /// Gets the background color of the text. Null if it is not yet set
        /// </summary>
        internal Color ReadBackgroundColor()
        {
            // null means never set or cleared, which is distinct from any color value.
            if (!IsBackgroundColorSet)
            {
                return null;
            }

            return GetBackgroundColorValue();
        }

        /// <summary>
        /// Gets or sets whether the background color of the text is set.
        /// </summary>
        /// <value>false if the background color of the text is not set.</value>
        protected bool IsBackgroundColorSet
        {
            get
            {
                // Each Is...Set property owns one bit of setFlags: 0x1 background, 0x2 underline,
                // 0x4 character spacing, 0x8 line spacing, 0x10 font, 0x20 foreground, 0x40
                // horizontal scaling, 0x80 text matrix, 0x100 word spacing, 0x200 font style,
                // 0x400 font size, 0x800 horizontal alignment, 0x1000 vertical alignment, 0x2000
                // strikeout, 0x4000 sub/superscript, 0x8000 stroking color, 0x10000 rendering
                // mode. A new flag needs an unused bit.
                return (setFlags & 0x1) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x1;
                }
                else
                {
                    setFlags &= ~0x1;
                }
            }
        }

        /// <summary>
        /// Gets value of the underline for the text. null if it is not yet set
        /// </summary>
        internal bool? ReadUnderline()
        {
            if (!IsUnderlineSet)
            {
                return null;
            }

            return GetUnderlineValue();
        }

        /// <summary>
        /// Gets or sets whether the font underline is set.
        /// </summary>
        /// <value>false if the font underline is not set.</value>
        protected bool IsUnderlineSet
        {
            get
            {
                return (setFlags & 0x2) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x2;
                }
                else
                {
                    setFlags &= ~0x2;
                }
            }
        }

        /// <summary>
        /// Gets value of the strike-out for the text. null if it is not yet set
        /// </summary>
        internal bool? ReadStrikeOut()
        {
            if (!IsStrikeOutSet)
            {
                return null;
            }

            return GetStrikeOutValue();
        }

        /// <summary>
        /// Gets or sets whether the font strike-out is set.
        /// </summary>
        /// <value>false if the font strike-out is not set.</value>
        protected bool IsStrikeOutSet
        {
            get
            {
                return (setFlags & 0x2000) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x2000;
                }
                else
                {
                    setFlags &= ~0x2000;
                }
            }
        }

        /// <summary>
        /// Gets the character spacing for the text. Null if it is not yet set
        /// </summary>
        internal float? ReadCharacterSpacing()
        {
            if (!IsCharacterSpacingSet)
            {
                return null;
            }

            return GetCharacterSpacingValue();
        }

        /// <summary>
        /// Gets or sets whether the character spacing is set.
        /// </summary>
        /// <value>false if the character spacing is not set.</value>
        protected bool IsCharacterSpacingSet
        {
            get
            {
                return (setFlags & 0x4) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x4;
                }
                else
                {
                    setFlags &= ~0x4;
                }
            }
        }

        /// <summary>
        /// Gets the line spacing for the text. Null if it is not yet set
        /// </summary>
        internal float? ReadLineSpacing()
        {
            if (!IsLineSpacingSet)
            {
                return null;
            }

            return GetLineSpacingValue();
        }

        /// <summary>
        /// Gets or sets whether the line spacing is set.
        /// </summary>
        /// <value>false if the line spacing is not set.</value>
        protected bool IsLineSpacingSet
        {
            get
            {
                return (setFlags & 0x8) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x8;
                }
                else
                {
                    setFlags &= ~0x8;
                }
            }
        }

        /// <summary>
        /// Gets font object for the text. Null if it is not yet set
        /// </summary>
        /// <value>The Font object</value>
        internal Font ReadFont()
        {
            if (!IsFontSet)
            {
                return null;
            }

            return ResolveFont();
        }

        /// <summary>
        /// Gets or sets whether the font is set.
        /// </summary>
        /// <value>False if the font is not set.</value>
        protected bool IsFontSet
        {
            get
            {
                return (setFlags & 0x10) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x10;
                }
                else
                {
                    setFlags &= ~0x10;
                }
            }
        }

        /// <summary>
        /// Gets the foreground color for the text. Null if it is not yet set
        /// </summary>
        /// <value>The Color object</value>
        internal Color ReadForegroundColor()
        {
            if (!IsForegroundColorSet)
            {
                return null;
            }

            return foregroundColor;
        }

        /// <summary>
        /// Gets or sets whether the foreground color of the text is set.
        /// </summary>
        /// <value>false if the foreground color of the text is not set.</value>
        protected bool IsForegroundColorSet
        {
            get
            {
                return (setFlags & 0x20) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x20;
                }
                else
                {
                    setFlags &= ~0x20;
                }
            }
        }

        /// <summary>
        /// Gets the stroking color for the text. Null if it is not yet set
        /// </summary>
        /// <value>The Color object</value>
        internal Color ReadStrokingColor()
        {
            if (!IsStrokingColorSet)
            {
                return null;
            }

            return strokingColor;
        }

        /// <summary>
        /// Gets or sets whether the stroking color of the text is set.
        /// </summary>
        /// <value>false if the stroking color of the text is not set.</value>
        protected bool IsStrokingColorSet
        {
            get
            {
                return (setFlags & 0x8000) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x8000;
                }
                else
                {
                    setFlags &= ~0x8000;
                }
            }
        }

        /// <summary>
        /// Gets horizontal scaling for the text.
        /// Null if it is not yet set
        /// </summary>
        internal float? ReadHorizontalScaling()
        {
            if (!IsHorizontalScalingSet)
            {
                return null;
            }

            return horizontalScaling;
        }

        /// <summary>
        /// Gets or sets whether the horizontal scaling is set.
        /// </summary>
        /// <value>false if the horizontal scaling is not set.</value>
        protected bool IsHorizontalScalingSet
        {
            get
            {
                return (setFlags & 0x40) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x40;
                }
                else
                {
                    setFlags &= ~0x40;
                }
            }
        }

        /// <summary>
        /// Gets text matrix for the text.
        /// Null if it is not yet set
        /// </summary>
        /// <value>The Matrix object</value>
        internal Matrix ReadTextMatrix()
        {
            if (!IsTextMatrixSet)
            {
                return null;
            }

            return GetTextMatrixValue();
        }

        /// <summary>
        /// Gets or sets whether the text matrix is set.
        /// </summary>
        /// <value>false if the text matrix is not set.</value>
        protected bool IsTextMatrixSet
        {
            get
            {
                return (setFlags & 0x80) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x80;
                }
                else
                {
                    setFlags &= ~0x80;
                }
            }
        }

        /// <summary>
        /// Gets word spacing for the text.
        /// Null if it is not yet set
        /// </summary>
        internal float? ReadWordSpacing()
        {
            if (!IsWordSpacingSet)
            {
                return null;
            }

            return GetWordSpacingValue();
        }

        /// <summary>
        /// Gets or sets whether the word spacing is set.
        /// </summary>
        /// <value>false if the word spacing is not set.</value>
        protected bool IsWordSpacingSet
        {
            get
            {
                return (setFlags & 0x100) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x100;
                }
                else
                {
                    setFlags &= ~0x100;
                }
            }
        }

        /// <summary>
        /// Gets the font style. Null if it is not yet set
        /// </summary>
        internal FontStyles? ReadFontStyle()
        {
            if (!IsFontStyleSet)
            {
                return null;
            }

            return GetFontStyleValue();
        }

        /// <summary>
        /// Gets or sets whether the font style is set.
        /// </summary>
        /// <value>false if the font style is not set.</value>
        protected bool IsFontStyleSet
        {
            get
            {
                return (setFlags & 0x200) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x200;
                }
                else
                {
                    setFlags &= ~0x200;
                }
            }
        }

        /// <summary>
        /// Gets font size for the text. Null if it is not yet set
        /// </summary>
        internal float? ReadFontSize()
        {
            if (!IsFontSizeSet)
            {
                return null;
            }

            return GetFontSizeValue();
        }

        /// <summary>
        /// Gets or sets whether the font size is set.
        /// </summary>
        /// <value>false if the font size is not set.</value>
        protected bool IsFontSizeSet
        {
            get
            {
                return (setFlags & 0x400) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x400;
                }
                else
                {
                    setFlags &= ~0x400;
                }
            }
        }

        /// <summary>
        /// Gets HorizontalAlignment for the text.
        /// Null if it is not yet set
        /// </summary>
        internal HorizontalAlignment? ReadHorizontalAlignment()
        {
            if (!IsHorizontalAlignmentSet)
            {
                return null;
            }

            return horizontalAlignment;
        }

        /// <summary>
        /// Gets or sets whether the horizontal alignment is set.
        /// </summary>
        /// <value>false if the horizontal alignment is not set.</value>
        protected bool IsHorizontalAlignmentSet
        {
            get
            {
                return (setFlags & 0x800) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x800;
                }
                else
                {
                    setFlags &= ~0x800;
                }
            }
        }

        /// <summary>
        /// Gets VerticalAlignment for the text.
        /// Null if it is not yet set
        /// </summary>
        internal VerticalAlignment? ReadVerticalAlignment()
        {
            if (!IsVerticalAlignmentSet)
            {
                return null;
            }

            return verticalAlignment;
        }

        /// <summary>
        /// Gets or sets whether the vertical alignment is set.
        /// </summary>
        /// <value>false if the vertical alignment is not set.</value>
        protected bool IsVerticalAlignmentSet
        {
            get
            {
                return (setFlags & 0x1000) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x1000;
                }
                else
                {
                    setFlags &= ~0x1000;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the sub/superscripts are set.
        /// </summary>
        /// <value>false if sub/sup are not set.</value>
        protected bool IsSubSuperscriptSet
        {
            get
            {
                return (setFlags & 0x4000) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x4000;
                }
                else
                {
                    setFlags &= ~0x4000;
                }
            }
        }

        /// <summary>
        /// Gets Rendering mode.
        /// Null if it is not yet set
        /// </summary>
        internal TextRenderingMode? ReadRenderingMode()
        {
            if (!IsRenderingModeSet)
            {
                return null;
            }

            return GetRenderingModeValue();
        }

        /// <summary>
        /// Gets or sets whether the Rendering mode is set.
        /// </summary>
        /// <value>false if the Rendering mode is not set.</value>
        protected bool IsRenderingModeSet
        {
            get
            {
                return (setFlags & 0x10000) != 0;
            }

            set
            {
                if (value)
                {
                    setFlags |= 0x10000;
                }
                else
                {
                    setFlags &= ~0x10000;
                }
            }
        }

        /// <summary>
        /// Gets text invisibility.
        /// Null if it is not yet set
        /// </summary>
        internal bool? ReadInvisibility()
        {
            if (!IsInvisibilitySet)
            {
                return null;
            }

            return GetInvisibleValue();
        }

        /// <summary>
        /// Gets or sets whether the text visibility is specifically assigned value.
        /// </summary>
        /// <value>false if the text visibility is not assigned.</value>
        protected bool IsInvisibilitySet
        {
            get
            {
                // Invisibility lives in its own field, not in setFlags, so GetSetFlags and
                // SetSetFlags neither carry nor restore it.
                return invisibilitySet;
            }

            set { invisibilitySet = value; }
        }

        /// <summary>Gets whether the state is bound to text in a document.</summary>
        internal TextStateMode GetSegmentKind()
        {
            return mode;
        }

        /// <summary>Sets whether the state is bound to text in a document.</summary>
        internal void SetSegmentKind(TextStateMode value)
        {
            mode = value;
        }

        /// <summary>Binds the state to text properties.</summary>
        /// <param name="textProperties">Instance of text properties.</param>
        internal void AttachContext(TextLayoutRun textProperties)
        {
            // Order matters here. layoutRun, styleSource and lockHandle must be in place before
            // InitializeFrom, which locks through lockHandle and builds fonts from layoutRun.
            SetSegmentKind(TextStateMode.Use);

            layoutRun = textProperties;
            styleSource = textProperties.guya();
            lockHandle = textProperties.guvt;
            // An explicitly assigned sub/superscript wins over the flags carried by the run.
            if (!IsSubSuperscriptSet)
            {
                superscript = textProperties.guwz;
                subscript = textProperties.guxa;
            }

            spanData = textProperties.gvcd();

            // Passing this as the initial state keeps values already set here and re-applies them
            // through the setters. Unset values are filled from the style source and marked set.
            InitializeFrom(this, textProperties.guya());
        }

        /// <summary>Clears text properties.</summary>
        internal void DetachContext()
        {
            // The segment reference is kept; only the run, style source, lock and span data are
            // dropped. With the kind NotUse, every property reads from the local fields again.
            SetSegmentKind(TextStateMode.NotUse);
            layoutRun = null;
            styleSource = null;
            lockHandle = null;
            spanData = null;
        }

        private void ApplySpanData()
        {
            layoutRun.gvcc(spanData);
        }

        private void InitializeFrom(TextState initialTextState, TextStyleSource textOps)
        {
            // gflw() and gflx() bracket the whole body, and the finally makes gflx() run even when
            // a step throws.
            lockHandle.gflw();
            try
            {
                //////////////////
                // FONT
                //////////////////
                if (initialTextState.IsFontSet)
                {
                    // A font that is set but resolves to null falls back to TextStamp.hkxg()
                    // before being applied.
                    if (initialTextState.ResolveFont() == null)
                    {
                        initialTextState.SetFontValue(TextStamp.hkxg());
                    }

                    Font = initialTextState.ResolveFont();
                }
                else
                {
                    // With no font in the style source, TextStamp.hkxg() is used instead.
                    initialTextState.SetFontValue(textOps.gnqg() != null ? new Font(layoutRun.guvu, textOps.gnqg()) : TextStamp.hkxg());
                    IsFontSet = true;
                }

                //////////////////
                // FONT SIZE
                //////////////////
                if (initialTextState.IsFontSizeSet)
                {
                    FontSize = initialTextState.GetFontSizeValue();
                }
                else
                {
                    // A source size within 0.000001 of zero counts as missing, and TextStamp.hkxb
                    // is used instead. A negative size is kept as is.
                    initialTextState.SetFontSizeValue(Math.Abs(textOps.gnqi()) > 0.000001f ? textOps.gnqi() : TextStamp.hkxb);
                    IsFontSizeSet = true;
                }

                //////////////////
                // CHARSPACE
                //////////////////
                if (initialTextState.IsCharacterSpacingSet)
                {
                    CharacterSpacing = initialTextState.GetCharacterSpacingValue();
                }
                else
                {
                    initialTextState.SetCharacterSpacingValue(textOps.gnpu());
                    IsCharacterSpacingSet = true;
                }

                //////////////////
                // FGCOLOR and STCOLOR
                //////////////////
                if (initialTextState.IsForegroundColorSet)
                {
                    ForegroundColor = initialTextState.foregroundColor;
                }
                else
                {
                    // Unset colors come from the style source; a color space FromStyleColor does
                    // not recognise becomes black.
                    foregroundColor = FromStyleColor(textOps.gnqm());
                    IsForegroundColorSet = true;
                }


                if (initialTextState.IsStrokingColorSet)
                {
                    StrokingColor = initialTextState.strokingColor;
                }
                else
                {
                    strokingColor = FromStyleColor(textOps.gnqo());
                    IsStrokingColorSet = true;
                }


                //////////////////
                // LINESPACE
                //////////////////
                if (initialTextState.IsLineSpacingSet)
                {
                    // Line spacing, font style, background, underline and strikeout are applied
                    // only when already set. They are never filled from the style source.
                    LineSpacing = initialTextState.GetLineSpacingValue();
                }

                //////////////////
                // HORIZSCALE
                //////////////////
                if (initialTextState.IsHorizontalScalingSet)
                {
                    HorizontalScaling = initialTextState.ReadHorizontalScaling().Value;
                }
                else
                {
                    horizontalScaling = textOps.gnqs();
                    IsHorizontalScalingSet = true;
                }

                //////////////////
                // TEXTMATRIX
                //////////////////
                if (initialTextState.IsTextMatrixSet)
                {
                    SetTextMatrixValue(initialTextState.ReadTextMatrix());
                }
                else
                {
                    SetTextMatrixValue(new Matrix(textOps.gnqu().duxe()));
                    IsTextMatrixSet = true;
                }

                //////////////////
                // WORDSPACE
                //////////////////
                if (initialTextState.IsWordSpacingSet)
                {
                    WordSpacing = initialTextState.GetWordSpacingValue();
                }
                else
                {
                    SetWordSpacingValue(textOps.gnrc());
                    IsWordSpacingSet = true;
                }

                //////////////////
                // FONTSTYLE
                //////////////////
                if (initialTextState.IsFontStyleSet)
                {
                    FontStyle = initialTextState.GetFontStyleValue();
                }

                //////////////////
                // BACKGROUND COLOR
                //////////////////
                if (initialTextState.IsBackgroundColorSet)
                {
                    BackgroundColor = initialTextState.GetBackgroundColorValue();
                }

                //////////////////
                // UNDERLINE
                //////////////////
                if (initialTextState.IsUnderlineSet)
                {
                    Underline = initialTextState.GetUnderlineValue();
                }

                //////////////////
                // STRIKEOUT
                //////////////////
                if (initialTextState.IsStrikeOutSet)
                {
                    StrikeOut = initialTextState.GetStrikeOutValue();
                }

                //////////////////
                // INVISIBILITY
                //////////////////
                if (initialTextState.IsInvisibilitySet)
                {
                    Invisible = initialTextState.GetInvisibleValue();
                }
                else
                {
                    // Mode 3 is the invisible rendering mode. It also fixes the rendering mode and
                    // marks both flags set. When initialTextState is this, as in AttachContext,
                    // the RENDERING MODE step below then takes its set branch.
                    invisible = textOps.gnpw() == 3;
                    if (invisible)
                    {
                        IsInvisibilitySet = true;
                        IsRenderingModeSet = true;
                        renderingMode = (TextRenderingMode)textOps.gnpw();
                    }
                }

                //////////////////
                // RENDERING MODE
                //////////////////
                if (initialTextState.IsRenderingModeSet)
                {
                    RenderingMode = initialTextState.GetRenderingModeValue();
                }
                else
                {
                    // A FillText mode is stored but left unset, so it does not count as an
                    // explicit choice. Any other mode is flagged, and Invisible also flags
                    // invisibility.
                    renderingMode = (TextRenderingMode)textOps.gnpw();
                    if (renderingMode != TextRenderingMode.FillText)
                    {
                        IsRenderingModeSet = true;
                        if (renderingMode == TextRenderingMode.Invisible)
                        {
                            IsInvisibilitySet = true;
                        }
                    }
                }

                //////////////////
                // SUB/SUPERSCRIPT
                //////////////////
                if (initialTextState.IsSubSuperscriptSet)
                {
                    fontResizedForScript = initialTextState.fontResizedForScript;
                    Superscript = initialTextState.Superscript;
                    Subscript = initialTextState.Subscript;
                }

                // The extra widths go into a new dictionary, so later edits to the source map do
                // not reach this state.
                if (initialTextState.HasExtraWidths() &&
                    initialTextState.GetExtraWidthsValue() != null)
                {
                    SetHasExtraWidths(true);
                    SetExtraWidthsValue(new Dictionary<int, double>(initialTextState.GetExtraWidthsValue()));
                }
            }
            finally
            {
                lockHandle.gflx();
            }
        }

        /// <summary>
        /// Applys changes from another TextState object if any properties of the object overrides the existing.
        /// </summary>
        /// <param name="textState">Source TextState object to use for update</param>
        public virtual void ApplyChangesFrom(TextState textState)
        {
            TextFragmentState textFragmentState;
            // A bound state takes font, size, character spacing, foreground color, scaling, matrix
            // and word spacing from the source unconditionally through CopyFromTracked. The
            // per-flag rules below apply only to unbound states.
            if (GetSegmentKind() == TextStateMode.Use)
            {
                CopyFromTracked(textState);
                return;
            }

            textFragmentState = textState as TextFragmentState;
            // For a fragment state with segments, each property comes from the source when set
            // there. Otherwise it comes from fragmentInitialTextState when set there, and
            // otherwise it is left unchanged.
            if (textFragmentState != null && textFragmentState.GetFragment().Segments.Count > 0)
            {
                TextState fragmentInitialTextState = textFragmentState.GetFragment().Segments[1].TextState;

                //////////////////
                // FONT
                //////////////////
                if (textState.IsFontSet)
                {
                    Font = textState.ResolveFont();
                }
                else if (fragmentInitialTextState.IsFontSet)
                {
                    Font = fragmentInitialTextState.ResolveFont();
                }

                //////////////////
                // FONT SIZE
                //////////////////
                if (textState.IsFontSizeSet)
                {
                    FontSize = textState.GetFontSizeValue();
                }
                else if (fragmentInitialTextState.IsFontSizeSet)
                {
                    FontSize = fragmentInitialTextState.FontSize;
                }

                //////////////////
                // CHARSPACE
                //////////////////
                if (textState.IsCharacterSpacingSet)
                {
                    CharacterSpacing = textState.GetCharacterSpacingValue();
                }
                else if (fragmentInitialTextState.IsCharacterSpacingSet)
                {
                    CharacterSpacing = fragmentInitialTextState.CharacterSpacing;
                }

                //////////////////
                // FGCOLOR and STCOLOR
                //////////////////
                if (textState.IsForegroundColorSet)
                {
                    ForegroundColor = textState.foregroundColor;
                }
                else if (fragmentInitialTextState.IsForegroundColorSet)
                {
                    ForegroundColor = fragmentInitialTextState.ForegroundColor;
                }

                if (textState.IsStrokingColorSet)
                {
                    StrokingColor = textState.strokingColor;
                }
                else if (fragmentInitialTextState.IsStrokingColorSet)
                {
                    StrokingColor = fragmentInitialTextState.StrokingColor;
                }

                //////////////////
                // LINESPACE
                //////////////////
                if (textState.IsLineSpacingSet)
                {
                    LineSpacing = textState.GetLineSpacingValue();
                }
                else if (fragmentInitialTextState.IsLineSpacingSet)
                {
                    LineSpacing = fragmentInitialTextState.LineSpacing;
                }

                //////////////////
                // HORIZSCALE
                //////////////////
                if (textState.IsHorizontalScalingSet)
                {
                    HorizontalScaling = textState.horizontalScaling;
                }
                else if (fragmentInitialTextState.IsHorizontalScalingSet)
                {
                    HorizontalScaling = fragmentInitialTextState.HorizontalScaling;
                }

                //////////////////
                // TEXTMATRIX
                //////////////////
                if (textState.IsTextMatrixSet)
                {
                    SetTextMatrix(textState.GetTextMatrixValue());
                }
                else if (fragmentInitialTextState.IsTextMatrixSet)
                {
                    SetTextMatrix(fragmentInitialTextState.GetTextMatrix());
                }

                //////////////////
                // WORDSPACE
                //////////////////
                if (textState.IsWordSpacingSet)
                {
                    WordSpacing = textState.GetWordSpacingValue();
                }
                else if (fragmentInitialTextState.IsWordSpacingSet)
                {
                    WordSpacing = fragmentInitialTextState.WordSpacing;
                }

                //////////////////
                // FONTSTYLE
                //////////////////
                if (textState.IsFontStyleSet)
                {
                    FontStyle = textState.GetFontStyleValue();
                }
                else if (fragmentInitialTextState.IsFontStyleSet)
                {
                    FontStyle = fragmentInitialTextState.GetFontStyleValue();
                }

                //////////////////
                // BACKGROUND COLOR
                //////////////////
                if (textState.IsBackgroundColorSet)
                {
                    BackgroundColor = textState.GetBackgroundColorValue();
                }
                else if (fragmentInitialTextState.IsBackgroundColorSet)
                {
                    BackgroundColor = fragmentInitialTextState.GetBackgroundColorValue();
                }

                //////////////////
                // UNDERLINE
                //////////////////
                if (textState.IsUnderlineSet)
                {
                    Underline = textState.GetUnderlineValue();
                }
                else if (fragmentInitialTextState.IsUnderlineSet)
                {
                    Underline = fragmentInitialTextState.Underline;
                }

                //////////////////
                // STRIKEOUT
                //////////////////
                if (textState.IsStrikeOutSet)
                {
                    StrikeOut = textState.GetStrikeOutValue();
                }
                else if (fragmentInitialTextState.IsStrikeOutSet)
                {
                    StrikeOut = fragmentInitialTextState.StrikeOut;
                }

                //////////////////
                // INVISIBILITY
                //////////////////
                if (textState.IsInvisibilitySet)
                {
                    Invisible = textState.GetInvisibleValue();
                }
                else if (fragmentInitialTextState.IsInvisibilitySet)
                {
                    Invisible = fragmentInitialTextState.Invisible;
                }

                //////////////////
                // RENDERING MODE
                //////////////////
                if (textState.IsRenderingModeSet)
                {
                    RenderingMode = textState.GetRenderingModeValue();
                }
                else if (fragmentInitialTextState.IsRenderingModeSet)
                {
                    RenderingMode = fragmentInitialTextState.RenderingMode;
                }

                //////////////////
                // TEXT ALIGNMENT
                //////////////////
                if (textState.IsHorizontalAlignmentSet)
                {
                    HorizontalAlignment = textState.horizontalAlignment;
                }
                else if (fragmentInitialTextState.IsHorizontalAlignmentSet)
                {
                    HorizontalAlignment = fragmentInitialTextState.horizontalAlignment;
                }

                //////////////////
                // VERTICAL ALIGNMENT
                //////////////////
                if (textState.IsVerticalAlignmentSet)
                {
                    SetVerticalAlignment(textState.verticalAlignment);
                }
                else if (fragmentInitialTextState.IsVerticalAlignmentSet)
                {
                    SetVerticalAlignment(fragmentInitialTextState.verticalAlignment);
                }
            }
            else
            {
                //////////////////
                // FONT
                //////////////////
                if (textState.IsFontSet)
                {
                    // Without a fragment, only properties set on the source are copied; unset ones
                    // leave this state's values untouched.
                    Font = textState.ResolveFont();
                }

                //////////////////
                // FONT SIZE
                //////////////////
                if (textState.IsFontSizeSet)
                {
                    FontSize = textState.GetFontSizeValue();
                }

                //////////////////
                // CHARSPACE
                //////////////////
                if (textState.IsCharacterSpacingSet)
                {
                    CharacterSpacing = textState.GetCharacterSpacingValue();
                }

                //////////////////
                // FGCOLOR
                //////////////////
                if (textState.IsForegroundColorSet)
                {
                    ForegroundColor = textState.foregroundColor;
                }

                //////////////////
                // STCOLOR
                //////////////////
                if (textState.IsStrokingColorSet)
                {
                    StrokingColor = textState.strokingColor;
                }

                //////////////////
                // LINESPACE
                //////////////////
                if (textState.IsLineSpacingSet)
                {
                    LineSpacing = textState.GetLineSpacingValue();
                }

                //////////////////
                // HORIZSCALE
                //////////////////
                if (textState.IsHorizontalScalingSet)
                {
                    HorizontalScaling = textState.horizontalScaling;
                }

                //////////////////
                // TEXTMATRIX
                //////////////////
                if (textState.IsTextMatrixSet)
                {
                    SetTextMatrix(textState.GetTextMatrixValue());
                }

                //////////////////
                // WORDSPACE
                //////////////////
                if (textState.IsWordSpacingSet)
                {
                    WordSpacing = textState.GetWordSpacingValue();
                }

                //////////////////
                // FONTSTYLE
                //////////////////
                if (textState.IsFontStyleSet)
                {
                    FontStyle = textState.GetFontStyleValue();
                }

                //////////////////
                // BACKGROUND COLOR
                //////////////////
                if (textState.IsBackgroundColorSet)
                {
                    BackgroundColor = textState.GetBackgroundColorValue();
                }

                //////////////////
                // UNDERLINE
                //////////////////
                if (textState.IsUnderlineSet)
                {
                    Underline = textState.GetUnderlineValue();
                }

                //////////////////
                // STRIKEOUT
                //////////////////
                if (textState.IsStrikeOutSet)
                {
                    StrikeOut = textState.GetStrikeOutValue();
                }

                //////////////////
                // INVISIBILITY
                //////////////////
                if (textState.IsInvisibilitySet)
                {
                    Invisible = textState.GetInvisibleValue();
                }

                //////////////////
                // RENDERING MODE
                //////////////////
                if (textState.IsRenderingModeSet)
                {
                    RenderingMode = textState.GetRenderingModeValue();
                }

                //////////////////
                // TEXT ALIGNMENT
                //////////////////
                if (textState.IsHorizontalAlignmentSet)
                {
                    HorizontalAlignment = textState.horizontalAlignment;
                }

                //////////////////
                // VERTICAL ALIGNMENT
                //////////////////
                if (textState.IsVerticalAlignmentSet)
                {
                    SetVerticalAlignment(textState.verticalAlignment);
                }

                //////////////////
                // TAB HORIZONTAL POS
                //////////////////
                if (Math.Abs(GetBaselineShift()) < 0.001 && Math.Abs(textState.GetBaselineShift()) > 0.001)
                {
                    SetBaselineShift(textState.GetBaselineShift());
                }

                //////////////////
                // TAB LEADERS
                //////////////////
                if (Math.Abs(GetBaselineAdjustment()) < 0.1 && Math.Abs(textState.GetBaselineAdjustment()) > 0.1)
                {
                    // Same rule with a 0.1 threshold. The leader type is copied together with the
                    // leader location so the two stay paired.
                    SetBaselineAdjustment(textState.GetBaselineAdjustment());
                    SetTabLeader(textState.GetTabLeader());
                }

                //////////////////
                // SUB/SUPERSCRIPT
                //////////////////
                if (textState.IsSubSuperscriptSet)
                {
                    fontResizedForScript = textState.fontResizedForScript;
                    Superscript = textState.Superscript;
                    Subscript = textState.Subscript;
                }
            }

            // Extra widths are applied in every branch and copied into a new dictionary.
            if (textState.HasExtraWidths() && textState.GetExtraWidthsValue() != null)
            {
                SetHasExtraWidths(true);
                SetExtraWidthsValue(new Dictionary<int, double>(textState.GetExtraWidthsValue()));
            }
        }

        private void CopyFromTracked(TextState value)
        {
            // Values are read through the public getters, so a bound source yields what its run
            // currently holds rather than its local fields. The remaining properties are copied
            // only when flagged on the source.
            Font = value.Font;
            FontSize = value.FontSize;
            CharacterSpacing = value.CharacterSpacing;
            ForegroundColor = value.ForegroundColor;
            HorizontalScaling = value.HorizontalScaling;
            SetTextMatrix(value.GetTextMatrix());
            WordSpacing = value.WordSpacing;

            //////////////////
            // FONTSTYLE
            //////////////////
            if (value.IsFontStyleSet)
            {
                FontStyle = value.GetFontStyleValue();
            }

            //////////////////
            // BACKGROUND COLOR
            //////////////////
            if (value.IsBackgroundColorSet)
            {
                BackgroundColor = value.GetBackgroundColorValue();
            }

            //////////////////
            // UNDERLINE
            //////////////////
            if (value.IsUnderlineSet)
            {
                Underline = value.GetUnderlineValue();
            }

            //////////////////
            // STRIKEOUT
            //////////////////
            if (value.IsStrikeOutSet)
            {
                StrikeOut = value.GetStrikeOutValue();
            }

            //////////////////
            // INVISIBILITY
            //////////////////
            if (value.IsInvisibilitySet)
            {
                Invisible = value.GetInvisibleValue();
            }

            //////////////////
            // RENDERING MODE
            //////////////////
            if (value.IsRenderingModeSet)
            {
                RenderingMode = value.GetRenderingModeValue();
            }

            //////////////////
            // SUB/SUPERSCRIPT
            //////////////////
            if (value.IsSubSuperscriptSet)
            {
                fontResizedForScript = value.fontResizedForScript;
                Superscript = value.Superscript;
                Subscript = value.Subscript;
            }

            if (value.HasExtraWidths() && value.GetExtraWidthsValue() != null)
            {
                SetHasExtraWidths(true);
                SetExtraWidthsValue(new Dictionary<int, double>(value.GetExtraWidthsValue()));
            }
        }

        /// <summary>
        /// Reapplies the background color, underline and strikeout that were explicitly set.
        /// </summary>
        private void RefreshDecorations()
        {
            // Re-runs the setters of the decorations that were set, so a bound segment gets them
            // again after a font, size, scale or script change. Unset decorations are not touched.
            if (IsBackgroundColorSet)
            {
                BackgroundColor = GetBackgroundColorValue();
            }

            if (IsUnderlineSet)
            {
                Underline = GetUnderlineValue();
            }

            if (IsStrikeOutSet)
            {
                StrikeOut = GetStrikeOutValue();
            }
        }

        /// <summary>
        /// Creates a Color object from a color defined in the PDF content stream.
        /// </summary>
        /// <param name="value">Color value to convert</param>
        /// <returns>Converted color; black if the color space is not supported</returns>
        private static Color FromStyleColor(IStyleList value)
        {
            // RGB, CMYK and gray values are recognised; any other color space, including null,
            // yields black.
            if (value is ColorValue)
            {
                return FromRgbValue(value as ColorValue);
            }

            if (value is CmykColor)
            {
                return FromCmykValue(value as CmykColor);
            }

            if (value is GrayColorValue)
            {
                return FromGrayValue(value as GrayColorValue);
            }

            return Color.FromRgb(System.Drawing.Color.Black);
        }

        /// <summary>
        /// Creates a content stream color value from a color, using its pattern
        /// color space if it has one.
        /// </summary>
        /// <param name="a">Color value to convert</param>
        /// <param name="rect">Rectangle used for pattern colors</param>
        /// <returns>Converted color value</returns>
        internal IStyleList ResolveColorValue(Color a, Rectangle rect)
        {
            IStyleList ret;
            // A pattern color is resolved through the run with the rectangle. Other colors are
            // converted by their component count.
            if (a.PatternColorSpace != null)
            {
                ret = layoutRun.gvao(a.PatternColorSpace, rect);
            }
            else
            {
                ret = ConvertColor(styleSource.gnqm(), a);
            }

            return ret;
        }


        /// <summary>Translates a color to a colorspace color.</summary>
        /// <param name="textColorSpace">Colorspace of the color.</param>
        /// <param name="currentColor">Color.</param>
        internal static IStyleList ConvertColor(IStyleList textColorSpace, Color currentColor)
        {
            Color color = currentColor;
            IStyleList ret = ToColorValue(color);

            return ret;
        }

        /// <summary>Converts a color to a colorspace color.</summary>
        /// <param name="value">Color to convert.</param>
        internal static IStyleList ToColorValue(Color value)
        {
            Color color = value;
            // The component count picks the color space: 1 is gray, 3 is RGB, 4 is CMYK. Any other
            // count yields RGB (0, 0, 0).
            if (value.Data.Length == 1)
            {
                GrayColorValue result = ToGrayValue(color);
                return result;
            }

            if (value.Data.Length == 3)
            {
                return ToRgbValue(value);
            }

            if (value.Data.Length == 4)
            {
                return ToCmykValue(value);
            }

            return new ColorValue(0, 0, 0);
        }


        /// <summary>Converts a color to an RGB colorspace color.</summary>
        /// <param name="color">Color to convert.</param>
        internal static ColorValue ToRgbValue(Color color)
        {
            Color clr = color.hdlt();
            ColorValue result = new ColorValue(clr.Data[0], clr.Data[1], clr.Data[2]);
            return result;
        }

        /// <summary>Converts an RGB colorspace color to a color.</summary>
        /// <param name="value">Colorspace color.</param>
        internal static Color FromRgbValue(ColorValue value)
        {
            ColorValue textColor = value;
            Color rgb = Color.FromRgb(textColor.Component0(), textColor.Component1(), textColor.Component2());

            return rgb;
        }

        /// <summary>Converts a color to a gray colorspace color.</summary>
        /// <param name="value">Color to convert.</param>
        internal static GrayColorValue ToGrayValue(Color value)
        {
            Color textColor = value;
            GrayColorValue result = new GrayColorValue(textColor.hdlu().Data[0]);

            return result;
        }

        /// <summary>Converts a gray colorspace color to a color.</summary>
        /// <param name="value">Color space color.</param>
        internal static Color FromGrayValue(GrayColorValue value)
        {
            GrayColorValue textColor = value;
            Color result = Color.FromGray(textColor.bspv());

            return result;
        }

        /// <summary>Converts a color to a CMYK colorspace color.</summary>
        /// <param name="color">Color to convert.</param>
        internal static CmykColor ToCmykValue(Color color)
        {
            Color clr = color.hdlv();
            CmykColor result = new CmykColor(clr.Data[0], clr.Data[1], clr.Data[2], clr.Data[3]);
            return result;
        }

        /// <summary>Converts a CMYK colorspace color to a color.</summary>
        /// <param name="value">Color space color.</param>
        internal static Color FromCmykValue(CmykColor value)
        {
            CmykColor textColor = value;
            Color result = Color.FromCmyk(textColor.amtj(), textColor.amtl(), textColor.amtn(), textColor.amtp());

            return result;
        }

        /// <summary>Gets text matrix for the text state.</summary>
        internal virtual Matrix GetTextMatrix()
        {
            return GetTextMatrixValue();
        }

        /// <summary>Sets text matrix for the text state.</summary>
        internal virtual void SetTextMatrix(Matrix value)
        {
            // The flag and local value are stored before the bound update, so the state reflects
            // the request. The value is stored again when guza returns true.
            IsTextMatrixSet = true;
            SetTextMatrixValue(value);
            if (GetSegmentKind() == TextStateMode.Use)
            {
                segment.hkpk(); // triggers the events to actually do the modifying
                // The matrix is passed as its six coefficients in A, B, C, D, E, F order.
                if (layoutRun.guza(new double[] { value.A, value.B, value.C, value.D, value.E, value.F }))
                {
                    SetTextMatrixValue(value);
                }
            }
        }

        /// <summary>
        /// Gets and sets the character spacing for the text. Specifies a nonnegative character spacing parameter, 
        /// which shall be added to the horizontal or vertical component of the glyph’s displacement, 
        /// depending on the writing mode (see 9.2.4, "Glyph Positioning and Metrics").
        /// </summary>
        public virtual float CharacterSpacing
        {
            get
            {
                return GetCharacterSpacingValue();
            }

            set
            {
                IsCharacterSpacingSet = true;
                SetCharacterSpacingValue(value);
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    segment.hkpk(); // triggers the events to actually do the modifying
                    // Stored again after hkpk(), so the field ends up holding value whatever the
                    // triggered events did to it.
                    SetCharacterSpacingValue(value);
                    segment.hkpq().gvbz(value);
                }

                // Widths depend on character spacing, so cached measurements are dropped.
                ClearMeasurementCache();
            }
        }

        /// <summary>
        /// Gets and sets the line spacing for the text. Specifies a nonnegative line spacing parameter, 
        /// which shall be added to the current line’s ordinate in the case of horizontal writing and 
        /// the current line’s abscissa in the case of vertical writing to yield the baseline position of 
        /// the next line
        /// </summary>
        public virtual float LineSpacing
        {
            get
            {
                return GetLineSpacingValue();
            }

            set
            {
                // Stored locally only; a bound run is not updated, and no measurement is affected.
                IsLineSpacingSet = true;
                SetLineSpacingValue(value);
            }
        }

        /// <summary>
        /// Gets and sets the horizontal scaling for the text.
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
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    segment.hkpk(); // triggers the events to actually do the modifying
                    segment.hkpq().guyx(value);
                    // Stored again after the run update, so the field keeps the requested scale.
                    horizontalScaling = value;
                }

                RefreshDecorations();

                // The cache is cleared before sizeChanged fires, so a handler that measures text
                // gets widths at the new scale.
                ClearMeasurementCache();

                if (sizeChanged != null)
                {
                    sizeChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets and sets subscript flag for the text.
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
                // Superscript is turned off before subscript is stored. When moving from
                // superscript to subscript, the Superscript setter therefore sees subscript still
                // false and restores the full size first. The lines below then shrink it again, so
                // the size ends at the script size instead of shrinking twice.
                if (value)
                {
                    Superscript = false;
                }

                subscript = value;
                // Shrinks the size to 58.3 % only once per script run, and fontResizedForScript
                // blocks a second shrink. Example: 12 becomes 6.996. Sizes below 0.01 in magnitude
                // are left alone and leave the flag clear.
                if (value && !fontResizedForScript && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize * 0.583);
                    fontResizedForScript = true;
                }

                // Restores the size only when neither script flag remains on. For example, 6.996 /
                // 0.583 gives 12 again, within float rounding.
                if (!value && !Superscript && fontResizedForScript && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    fontResizedForScript = false;
                }

                if (GetSegmentKind() == TextStateMode.Use)
                {
                    segment.hkpk(); // triggers the events to actually do the modifying
                    segment.hkpq().gvcl(value);
                }

                RefreshDecorations();
                ClearMeasurementCache();
            }
        }

        /// <summary>
        /// Gets and sets superscript flag for the text.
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
                // Subscript is turned off before superscript is stored, so a switch from subscript
                // restores the full size before the shrink below; the net size stays at 58.3 %.
                if (value)
                {
                    Subscript = false;
                }

                superscript = value;
                // Same single shrink as in Subscript: fontResizedForScript is shared by both
                // flags, so only one shrink is ever in effect.
                if (value && !fontResizedForScript && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize * 0.583);
                    fontResizedForScript = true;
                }

                if (!value && !Subscript && fontResizedForScript && Math.Abs(FontSize) >= 0.01)
                {
                    FontSize = (float)(FontSize / 0.583);
                    fontResizedForScript = false;
                }

                if (GetSegmentKind() == TextStateMode.Use)
                {
                    segment.hkpk(); // triggers the events to actually do the modifying
                    segment.hkpq().gvck(value);
                }

                RefreshDecorations();
                ClearMeasurementCache();
            }
        }

        /// <summary>
        /// Drops the string width measurements made with the previous settings.
        /// </summary>
        private void ClearMeasurementCache()
        {
            // Creates an empty map if none exists, clears it and drops the reference. The next
            // measurement allocates a fresh map.
            GetMeasurementCache().Clear();
            SetMeasurementCache(null);
        }

        /// <summary>
        /// Gets and sets the word spacing for the text.
        /// </summary>
        public virtual float WordSpacing
        {
            get
            {
                return GetWordSpacingValue();
            }

            set
            {
                IsWordSpacingSet = true;
                // Word spacing is not part of MeasureWidth, so the measurement cache is kept.
                SetWordSpacingValue(value);
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    segment.hkpk(); // triggers the events to actually do the modifying
                    // Stored again after hkpk() so the run receives the requested value.
                    SetWordSpacingValue(value);
                    segment.hkpq().gvca(GetWordSpacingValue());
                }
            }
        }

        /// <summary>
        /// Gets and sets the invisibility of the text.
        /// </summary>
        public virtual bool Invisible
        {
            get
            {
                // The run is asked only for bound text that is not already invisible and has no
                // explicit setting. A true answer stays in the field, so later reads return it
                // without asking again.
                if (GetInvisibleValue() || IsInvisibilitySet || GetSegmentKind() != TextStateMode.Use)
                {
                    return GetInvisibleValue();
                }

                SetInvisibleValue(segment.hkpq().gvdg(segment.StartCharIndex, segment.EndCharIndex));
                return GetInvisibleValue();
            }

            set
            {
                // Invisibility and rendering mode are kept in step: true means Invisible, false
                // means FillText, and both are flagged set.
                IsInvisibilitySet = true;
                SetInvisibleValue(value);
                IsRenderingModeSet = true;
                SetRenderingModeValue(value ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
                if (GetSegmentKind() != TextStateMode.Use)
                {
                    return;
                }

                segment.hkpk(); // triggers the events to actually do the modifying
                SetInvisibleValue(value);
                // The run is rewritten only when its current mode differs from the one requested.
                if (segment.hkpq().guya().gnpw() != (int)GetRenderingModeValue())
                {
                    segment.hkpq().gvcb(GetInvisibleValue() ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
                }
            }
        }

        /// <summary>
        /// Gets and sets the rendering mode of the text.
        /// </summary>
        public virtual TextRenderingMode RenderingMode
        {
            get
            {
                // Bound text reports the run's mode, not the local field.
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    return (TextRenderingMode)styleSource.gnpw();
                }

                return GetRenderingModeValue();
            }

            set
            {
                IsRenderingModeSet = true;
                SetRenderingModeValue(value);
                // Any mode other than Invisible clears the invisibility flag, so ReadInvisibility
                // then returns null.
                if (value == TextRenderingMode.Invisible)
                {
                    IsInvisibilitySet = true;
                    SetInvisibleValue(true);
                }
                else
                {
                    IsInvisibilitySet = false;
                    SetInvisibleValue(false);
                }

                if (GetSegmentKind() != TextStateMode.Use)
                {
                    return;
                }

                SetRenderingModeValue(value);
                // hkpk() runs only when a change is needed, unlike the Invisible setter, which
                // always calls it.
                if (segment.hkpq().guya().gnpw() != (int)GetRenderingModeValue())
                {
                    segment.hkpk(); // triggers the events to actually do the modifying
                    segment.hkpq().gvcb(value);
                }
            }
        }

        /// <summary>Gets a value indicating whether extra widths are applied.</summary>
        internal virtual bool HasExtraWidths()
        {
            return HasCachedFlag();
        }

        /// <summary>Sets a value indicating whether extra widths are applied.</summary>
        internal virtual void SetHasExtraWidths(bool value)
        {
            SetCachedFlag(value);
        }

        /// <summary>Gets the extra widths keyed by character index.</summary>
        internal virtual Dictionary<int, double> GetExtraWidthsValue()
        {
            return GetExtraWidths();
        }

        /// <summary>Sets the extra widths keyed by character index.</summary>
        internal virtual void SetExtraWidthsValue(Dictionary<int, double> value)
        {
            SetExtraWidths(value);
            // The flag follows the map, so a null map clears it.
            SetCachedFlag(GetExtraWidths() != null);
            ClearMeasurementCache();
        }

        /// <summary>
        /// Gets and sets the font size of the text.
        /// </summary>
        public virtual float FontSize
        {
            get
            {
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    // Bound text reads the size from span data, so the local field can differ from
                    // what is returned.
                    return spanData.gvfm();
                }

                return GetFontSizeValue();
            }

            set
            {
                IsFontSizeSet = true;
                SetFontSizeValue(value);
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    segment.hkpk(); // triggers the events to actually do the modifying
                    // The size goes into span data first; ApplySpanData then hands that data to
                    // the run.
                    spanData.gvfn(value);
                    ApplySpanData();
                }

                RefreshDecorations();
                ClearMeasurementCache();
                if (sizeChanged != null)
                {
                    sizeChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets the height of a line of text with the current font and font size.
        /// </summary>
        internal virtual float GetLineHeight()
        {
            if (GetSegmentKind() == TextStateMode.Use)
            {
                double x1 = 0;
                double x2 = 0;
                double y1;
                // Two points at x 0 are transformed by the run's matrix, and the difference of
                // their results gives the line height.
                layoutRun.guya().gnqw().duxc(x1, layoutRun.guya().gnqg().Translate(FontSize), out x1, out y1);
                double y2;
                layoutRun.guya().gnqw().duxc(x2, layoutRun.guya().gnqg().Skew(FontSize), out x2, out y2);
                // When both matrix terms are within ±0.001 of zero, the transformed x values are
                // used in place of y.
                if (layoutRun.guya().gnqw().duwn() > -0.001 && layoutRun.guya().gnqw().duwn() < 0.001
                    && layoutRun.guya().gnqw().duwt() > -0.001 && layoutRun.guya().gnqw().duwt() < 0.001)
                {
                    y1 = x1;
                    y2 = x2;
                }

                // Example: y1 of -2 and y2 of 8 give a height of 10.
                return (float)(-y1 + y2);
            }

            return (float)(-Font.GetEffectiveProgram().__n0d55d5f82927468fa5589432().Cosine(FontSize)
                + Font.GetEffectiveProgram().__n0d55d5f82927468fa5589432().__n39dfad6717383b75b04efd09(FontSize));
        }

        /// <summary>
        /// Gets and sets the font object.
        /// </summary>
        public virtual Font Font
        {
            get
            {
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    FontMetrics2 fontMetrics = styleSource.gnqg();
                    // When the run's font model is not the one the font object holds, the font is
                    // re-initialised from the run before it is returned.
                    if (!ReferenceEquals(fontMetrics, ResolveFont().GetModel()))
                    {
                        ResolveFont().Initialize(layoutRun.guvu, styleSource.gnqg());
                    }
                }

                return ResolveFont();
            }

            set
            {
                IsFontSet = true;
                SetFontValue(value);
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    segment.hkpk(); // triggers the events to actually do the modifying
                    FontMetrics2 fontMetrics = null;
                    // value is dereferenced here, so bound text needs a non-null font.
                    if (value.GetModelHandle() != null)
                    {
                        // A model handle with a stroke pattern and the flag set goes through guyl
                        // with the segment text. Otherwise guyj is tried, and if that yields
                        // nothing the effective font program is used.
                        if (value.GetModelHandle().StrokePattern() != null && value.GetModelHandle().__nb7bce199cdbe1ef8d9152fca())
                        {
                            fontMetrics = layoutRun.guyl(value.GetModelHandle().StrokePattern(), value.IsEmbedded, value.IsSubset, segment.Text, segment.hkpv(), value.GetModelHandle(), value);
                        }
                        else
                        {
                            fontMetrics = layoutRun.guyj(value.GetModelHandle(), segment.Text);
                        }
                    }

                    if (fontMetrics == null)
                    {
                        fontMetrics = layoutRun.guyl(value.GetEffectiveProgram(), value.IsEmbedded, value.IsSubset, segment.Text, segment.hkpv(), null, value);
                    }

                    if (fontMetrics != null)
                    {
                        // The current font is re-initialised only when it has no model or the
                        // model length differs from the new metrics.
                        if (ResolveFont().GetModelHandle() == null || ResolveFont().GetModelHandle().GetLength()
                            != fontMetrics.GetLength())
                        {
                            ResolveFont().Initialize(layoutRun.guvu, fontMetrics);
                        }
                    }

                    if (fontMetrics != null && !ReferenceEquals(value.GetEffectiveProgram(), fontMetrics.FillPattern()))
                    {
                        // Assigning Text to itself runs the Text setter again, as OnFontChanged
                        // also does.
                        segment.Text = segment.Text;
                    }
                }

                RefreshDecorations();
                ClearMeasurementCache();
                if (fontChanged != null)
                {
                    fontChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>Handles FontChanged event of current font.</summary> 
        /// <param name="sender">Current font.</param> 
        /// <param name="options">Event options.</param> 
        private void OnFontChanged(object sender, EventArgs options)
        {
            if (GetSegmentKind() == TextStateMode.Use)
            {
                segment.Text = segment.Text;
            }
        }

        /// <summary>
        /// Gets and sets foreground color of the text.
        /// </summary>
        public virtual Color ForegroundColor
        {
            get
            {
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    // In bound mode every read overwrites the local field with the run's color.
                    foregroundColor = FromStyleColor(styleSource.gnqm());

                    // In mode 1, the stroking color replaces the fill color when gnqk() exceeds a
                    // tenth of gnqi(). For example, with gnqi() at 12 the threshold is 1.2.
                    if (styleSource.gnpw() == 0x1)
                    {
                        // Stroked text with a wide stroke relative to the font size is shown in its stroking color
                        if (styleSource.gnqk() > (styleSource.gnqi() / 10))
                        {
                            foregroundColor = StrokingColor;
                        }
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
        /// Gets and sets stroking color of the text.
        /// </summary>
        public virtual Color StrokingColor
        {
            get
            {
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    return FromStyleColor(styleSource.gnqo());
                }

                return strokingColor;
            }

            set
            {
                ApplyStrokingColor(value, null);
            }
        }

        /// <summary>
        /// Sets the foreground color and applies it to the text in the document.
        /// </summary>
        /// <param name="color">color.</param>
        /// <param name="rect">rect.</param>
        internal void ApplyForegroundColor(Color color, Rectangle rect)
        {
            IsForegroundColorSet = true;
            foregroundColor = color;

            if (GetSegmentKind() == TextStateMode.Use)
            {
                // hkpk() is skipped only when the segment spans the whole run, from index 0 to
                // length - 1. For a 10-character run, only a segment 0..9 skips it.
                if (segment.StartCharIndex != 0 || segment.EndCharIndex != layoutRun.guxx().gngc().Length - 1)
                {
                    segment.hkpk(); // trigger the event to get color first
                }

                // The alpha is passed separately from the color components.
                layoutRun.gvar(ResolveColorValue(color, rect), color.A);

                // Stored again after the run update so the field holds the requested color.
                foregroundColor = color;
            }
        }

        /// <summary>
        /// Sets the stroking color and applies it to the text in the document.
        /// </summary>
        /// <param name="color">color.</param>
        /// <param name="rect">rect.</param>
        internal void ApplyStrokingColor(Color color, Rectangle rect)
        {
            IsStrokingColorSet = true;
            strokingColor = color;

            if (GetSegmentKind() == TextStateMode.Use)
            {
                // Same whole-run rule as for the foreground color.
                if (segment.StartCharIndex != 0 || segment.EndCharIndex != layoutRun.guxx().gngc().Length - 1)
                {
                    segment.hkpk(); // trigger the event to get color first
                }

                layoutRun.gvat(ResolveColorValue(color, rect));

                strokingColor = color;
            }
        }

        /// <summary>
        /// Gets and sets underline flag for the text.
        /// </summary>
        public virtual bool Underline
        {
            get
            {
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    // An explicit setting wins. Otherwise the content is searched only when the
                    // segment's edit options ask for it, and a match sets the value without
                    // setting the flag.
                    if (IsUnderlineSet)
                    {
                        return GetUnderlineValue();
                    }

                    // Reading the underline from the content is more reliable than relying on
                    // the fonts and characters to get the information
                    if (segment != null && segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                    {
                        if (layoutRun != null)
                        {
                            List<TextOperation> underlineOperations = layoutRun.gvcy(lockHandle.gfli(), false);
                            if (layoutRun.gvcv(underlineOperations) != null)
                            {
                                SetUnderlineValue(true);
                            }
                        }
                    }
                }

                return GetUnderlineValue();
            }

            set
            {
                // Setting false clears the flag, so ReadUnderline returns null, and
                // ApplyChangesFrom, Clone and WriteXml treat underline as unset rather than off.
                if (value == false)
                {
                    IsUnderlineSet = false;
                    SetUnderlineValue(value);
                    if (GetSegmentKind() == TextStateMode.Use)
                    {
                        segment.hkpk(); // triggers the events to actually do the modifying
                        if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            ApplyUnderlineToSource(GetUnderlineValue());
                        }

                        layoutRun.guzu();
                        return;
                    }
                }
                else
                {
                    IsUnderlineSet = true;
                    SetUnderlineValue(value);
                    if (GetSegmentKind() == TextStateMode.Use)
                    {
                        segment.hkpk(); // triggers the events to actually do the modifying

                        if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                        {
                            ApplyUnderlineToSource(GetUnderlineValue());
                        }

                        layoutRun.guzs(true);
                    }
                }
            }
        }

        internal bool ApplyUnderlineToSource(bool value)
        {
            bool needsReset = layoutRun.gvdo();
            if (needsReset == false)
            {
                Rectangle rect;
                if (layoutRun.gvcr(out rect))
                {
                    layoutRun.gvcu(rect, value);
                    return true;
                }
            }

            return needsReset;
        }

        /// <summary>
        /// Gets and sets strikeout flag for the text.
        /// </summary>
        public virtual bool StrikeOut
        {
            get
            {
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    // Unlike Underline, the content is searched without checking any edit option;
                    // a match sets the value but not the flag.
                    if (IsStrikeOutSet)
                    {
                        return GetStrikeOutValue();
                    }

                    // Reading the strikeout from the content is more reliable than relying on
                    // the fonts and characters to get the information
                    if (segment != null)
                    {
                        if (layoutRun != null)
                        {
                            List<TextOperation> strikeoutOperations = layoutRun.gvcy(lockHandle.gfli(), false);
                            if (layoutRun.gvcw(strikeoutOperations) != null)
                            {
                                SetStrikeOutValue(true);
                            }
                        }
                    }
                }

                return GetStrikeOutValue();
            }

            set
            {
                // Setting false clears the flag, so false and unset cannot be told apart
                // afterwards.
                if (value == false)
                {
                    IsStrikeOutSet = false;
                    SetStrikeOutValue(value);

                    if (GetSegmentKind() == TextStateMode.Use)
                    {
                        segment.hkpk(); // triggers the events to actually do the modifying
                        layoutRun.guzo();
                        return;
                    }
                }
                else
                {
                    IsStrikeOutSet = true;
                    SetStrikeOutValue(value);

                    if (GetSegmentKind() == TextStateMode.Use)
                    {
                        segment.hkpk(); // triggers the events to actually do the modifying
                        layoutRun.guzn(true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets background color for the text.
        /// </summary>
        public virtual Color BackgroundColor
        {
            get
            {
                if (GetSegmentKind() == TextStateMode.Use)
                {
                    // The content is searched only under the same option that governs Underline.
                    if (IsBackgroundColorSet)
                    {
                        return GetBackgroundColorValue();
                    }

                    // Reading the background color from the content is more reliable than relying on
                    // the fonts and characters to get the information
                    if (segment != null && segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                    {
                        if (layoutRun != null)
                        {
                            TextOperation opnd = null;
                            List<TextOperation> backgroundColorOperations = layoutRun.gvcy(lockHandle.gfli(), false);
                            opnd = layoutRun.gvcx(backgroundColorOperations);

                            if (opnd != null)
                            {
                                SetBackgroundColorValue(FromStyleColor(opnd.eddr().eqxn().gnqm()));
                            }
                        }
                    }
                }

                return GetBackgroundColorValue();
            }

            set
            {
                // Color.Empty means removal: the flag is cleared and the run's background is
                // removed.
                if (value == Color.Empty)
                {
                    IsBackgroundColorSet = false;
                    SetBackgroundColorValue(value);

                    if (GetSegmentKind() == TextStateMode.Use)
                    {
                        // hkpk() is skipped only when the segment spans the whole run.
                        if (segment.StartCharIndex != 0 || segment.EndCharIndex != layoutRun.guxx().gngc().Length - 1)
                        {
                            segment.hkpk(); // triggers the events to actually do the modifying
                        }

                        layoutRun.gvae();
                        return;
                    }
                }
                else
                {
                    IsBackgroundColorSet = true;
                    SetBackgroundColorValue(value);

                    if (GetSegmentKind() == TextStateMode.Use)
                    {
                        if (segment.StartCharIndex != 0 || segment.EndCharIndex != layoutRun.guxx().gngc().Length - 1)
                        {
                            segment.hkpk(); // triggers the events to actually do the modifying
                        }

                        layoutRun.gvaf(ToColorValue(value), true);
                    }
                }
            }
        }

        private static void AddStyle(FontStyles style, ref FontStyles fstyle)
        {
            fstyle = fstyle | style;
        }

        /// <summary>
        /// Gets and sets the current font style
        /// </summary>
        public virtual FontStyles FontStyle
        {
            get
            {
                FontStyles fstyle = FontStyles.Regular;

                // Resolution order: explicit style; bold or italic bits already stored; Regular
                // when no font is set; font program flags; a font dictionary entry below -1 for
                // italic; substrings of the font name; and last, a fill-then-stroke rendering mode
                // for bold.
                if (IsFontStyleSet)
                {
                    return GetFontStyleValue();
                }

                try
                {
                    // Bits stored without the flag, for example through SetFontStyleValue, are
                    // returned as they are.
                    if ((GetFontStyleValue() & FontStyles.Bold) != 0 ||
                        (GetFontStyleValue() & FontStyles.Italic) != 0)
                    {
                        return GetFontStyleValue();
                    }

                    if (!IsFontSet)
                    {
                        return fstyle;
                    }

                    if (Font.GetEffectiveProgram() != null)
                    {
                        if ((Font.GetEffectiveProgram().__n0e4bba004fa1894d156c86ef() & FontFlagBits.Bold) != 0)
                        {
                            AddStyle(FontStyles.Bold, ref fstyle);
                        }

                        if ((Font.GetEffectiveProgram().__n0e4bba004fa1894d156c86ef() & FontFlagBits.Italic) != 0)
                        {
                            AddStyle(FontStyles.Italic, ref fstyle);
                        }
                    }

                    if (fstyle == FontStyles.Regular && Font.GetModelHandle() != null)
                    {
                        object obj = Font.GetModelHandle().Matrix();
                        PdfFontDictionary tds = obj as PdfFontDictionary;
                        // Italic is inferred when the font dictionary holds the entry named by
                        // that resource string and its value is below -1.
                        if (tds != null && tds.evad().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936789319)) && tds
                            .evad()[ResourceStrings.ezih(936789319)].GetSource().__nc57dc61ffcc610a8b2ababbb()
                            < -1)
                        {
                            AddStyle(FontStyles.Italic, ref fstyle);
                        }
                    }

                    string fName = Font.FontName;
                    if (fName.Contains(ResourceStrings.ezih(936796112)) || fName.Contains(ResourceStrings.ezih(936664090)))
                    {
                        AddStyle(FontStyles.Bold, ref fstyle);
                    }

                    if (fName.Contains(ResourceStrings.ezih(936697345)) || fName.Contains(ResourceStrings.ezih(936664120))
                        || fName.Contains(ResourceStrings.ezih(936898076)) || fName.Contains(ResourceStrings.ezih(936692882)))
                    {
                        AddStyle(FontStyles.Italic, ref fstyle);
                    }

                    // Flag, dictionary and name hints win; the rendering-mode check runs only when
                    // none of them found a style.
                    if (fstyle != FontStyles.Regular)
                    {
                        return fstyle;
                    }

                    // Only the FillThenStrokeText mode counts as bold.
                    if (IsRenderingModeSet && RenderingMode == TextRenderingMode.FillThenStrokeText)
                    {
                        AddStyle(FontStyles.Bold, ref fstyle);
                        // An inferred bold is reported to the page as a message holding the
                        // segment text and position, when a segment exists.
                        if (segment != null && segment.hkpq() != null)
                        {
                            object obj2 = segment.hkpq().guya().gnro();
                            Page p = obj2 as Page;
                            if (p != null)
                            {
                                string message = string.Format(ResourceStrings.ezih(936937308), segment.Text, segment.Position);
                                p.himx(message);
                            }
                        }
                    }

                    return fstyle;
                }
                catch (FontNotFoundException)
                {
                    // A missing font makes the style read as Regular instead of throwing.
                    return FontStyles.Regular;
                }
            }

            set
            {
                // The flag and value are stored before the try, so they remain even if the font
                // swap fails.
                IsFontStyleSet = true;
                SetFontStyleValue(value);

                try
                {
                    if (IsFontSet)
                    {
                        Font font = null;

                        try
                        {
                            // Looks up the same family with the new style and carries over the
                            // embedding choice of the current font.
                            font = FontRepository.FindFont(FontManager.apgv(Font.FontName), value);
                            if (font != null)
                            {
                                font.IsEmbedded = Font.IsEmbedded;
                                this.Font = font;
                                // Stored again after the Font assignment so the requested style
                                // holds.
                                SetFontStyleValue(value);
                            }
                        }
                        catch (DraneZo.PdfException)
                        {
                        }

                        // For bound text, only styles the font program lacks are requested from
                        // the run; styles it already has are not.
                        if (GetSegmentKind() == TextStateMode.Use)
                        {
                            bool bold = false;
                            bool italic = false;

                            if ((value & FontStyles.Bold) != 0 && (Font.GetEffectiveProgram().__n0e4bba004fa1894d156c86ef()
                                & FontFlagBits.Bold) == 0)
                            {
                                bold = true;
                            }

                            if ((value & FontStyles.Italic) != 0 && (Font.GetEffectiveProgram().__n0e4bba004fa1894d156c86ef()
                                & FontFlagBits.Italic) == 0)
                            {
                                italic = true;
                            }

                            if (bold && italic)
                            {
                                segment.hkpk(); // triggers the events to actually do the modifying
                                layoutRun.gvbu(FontStyles.Bold | FontStyles.Italic);
                            }
                            else if (bold)
                            {
                                segment.hkpk(); // triggers the events to actually do the modifying
                                layoutRun.gvbu(FontStyles.Bold);
                            }
                            else if (italic)
                            {
                                segment.hkpk(); // triggers the events to actually do the modifying
                                layoutRun.gvbu(FontStyles.Italic);
                            }
                        }

                        return;
                    }
                }
                catch
                {
                    // Any failure leaves the stored style and whichever font was reached, and the
                    // exception is not passed on.
                    return;
                }
            }
        }

        /// <summary>
        /// Gets and sets horizontal alignment of the text. 
        /// The valid values are: Left, Right, Center, Justify, FullJustify
        /// </summary>
        public virtual HorizontalAlignment HorizontalAlignment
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

        /// <summary>
        /// Gets vertical alignment of the text.
        /// The valid values are: Top, Bottom, Center, Relative
        /// </summary>
        internal virtual VerticalAlignment GetVerticalAlignment()
        {
            return verticalAlignment;
        }


        /// <summary>
        /// Sets vertical alignment of the text.
        /// The valid values are: Top, Bottom, Center, Relative
        /// </summary>
        internal virtual void SetVerticalAlignment(VerticalAlignment value)
        {
            IsVerticalAlignmentSet = true;
            verticalAlignment = value;
        }

        /// <summary>
        /// Gets the foreground color for the text.
        /// </summary>
        internal Color GetForegroundColorValue()
        {
            return foregroundColor;
        }

        /// <summary>
        /// Sets the foreground color for the text.
        /// </summary>
        internal void SetForegroundColorValue(Color value)
        {
            foregroundColor = value;
        }

        /// <summary>
        /// Gets the stroking color for the text.
        /// </summary>
        internal Color GetStrokingColorValue()
        {
            return strokingColor;
        }

        /// <summary>
        /// Sets the stroking color for the text.
        /// </summary>
        internal void SetStrokingColorValue(Color value)
        {
            strokingColor = value;
        }

        /// <summary>
        /// Gets horizontal scaling for the text.
        /// </summary>
        internal float GetHorizontalScalingValue()
        {
            return horizontalScaling;
        }

        /// <summary>
        /// Sets horizontal scaling for the text.
        /// </summary>
        internal void SetHorizontalScalingValue(float value)
        {
            horizontalScaling = value;
        }

        /// <summary>
        /// Gets and sets vertical coordinate origin for the text.
        /// </summary>
        public virtual CoordinateOrigin CoordinateOrigin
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

        /// <summary>
        /// Gets the Tab Horizontal location
        /// </summary>
        internal double GetBaselineShift()
        {
            return baselineShift;
        }

        /// <summary>
        /// Set the Tab Horizontal location
        /// </summary>
        internal void SetBaselineShift(double value)
        {
            baselineShift = value;
        }

        /// <summary>
        /// Gets the Tab leader location
        /// </summary>
        internal double GetBaselineAdjustment()
        {
            return baselineAdjustment;
        }

        /// <summary>
        /// Set the Tab leader location
        /// </summary>
        internal void SetBaselineAdjustment(double value)
        {
            baselineAdjustment = value;
        }

        /// <summary>
        /// Gets the tab leader type
        /// </summary>
        internal TabLeaderType GetTabLeader()
        {
            return tabLeader;
        }

        /// <summary>
        /// Set the tab leader type
        /// </summary>
        internal void SetTabLeader(TabLeaderType value)
        {
            tabLeader = value;
        }

        /// <summary>
        /// Get the Flags bitmap
        /// </summary>
        internal int GetSetFlags()
        {
            return setFlags;
        }

        /// <summary>
        /// Set the Flags bitmap
        /// </summary>
        internal void SetSetFlags(int value)
        {
            setFlags = value;
        }

        /// <summary>Measures the width of a string with the current settings.</summary> 
        /// <returns>The width of the string.</returns> 
        private double MeasureWidth(string s, bool subtractBearing)
        {
            char c;
            double value;
            // The cache is keyed by the string alone, so every setter that changes widths must
            // clear it.
            if (GetMeasurementCache().TryGetValue(s, out value))
            {
                return value;
            }

            double num;
            if (GetSegmentKind() == TextStateMode.Use)
            {
                // Bound text is measured through the run's font model, unbound text through the
                // font program.
                double num2 = Font.GetModelHandle().MeasureText(s, (double)FontSize);
                if (!subtractBearing && IsFontStyleSet && (GetFontStyleValue() & FontStyles.Italic) != 0)
                {
                    FontMetrics2 modelMetrics = Font.GetModelHandle();
                    // This branch reads the last character, so it needs a non-empty string.
                    c = s[s.Length - 1];
                    double num3 = modelMetrics.MeasureText(c.ToString(), (double)FontSize);
                    num = num2 + num3 * 0.0;
                }
                else
                {
                    num = num2;
                }
            }
            else
            {
                // Text that needs a language transformation is transformed first, using the
                // segment's behaviour when one exists, and the transformed text is measured.
                LanguageTransformer transformer = LanguageTransformer.fjtz(s);
                if (transformer != null)
                {
                    TextEditOptions.LanguageTransformation languageTransformationBehavior = TextEditOptions.LanguageTransformation.Default;

                    if (segment != null && segment.TextEditOptions != null)
                    {
                        languageTransformationBehavior = segment.TextEditOptions.LanguageTransformationBehavior;
                    }

                    string text = transformer.__n2b2a3a60b3c16209c324437e(s, true, languageTransformationBehavior);
                    num = Font.GetEffectiveProgram().__n0d55d5f82927468fa5589432().GetMetric(text, (double)FontSize);
                }
                else if (Font.GetEffectiveProgram() is DeflateSource)
                {
                    // DeflateSource programs are measured glyph by glyph.
                    num = MeasureGlyphWidths(s, (double)FontSize);
                }
                else
                {
                    num = Font.GetEffectiveProgram().__n0d55d5f82927468fa5589432().GetMetric(s, (double)FontSize);
                }

                if (!subtractBearing && IsFontStyleSet && (GetFontStyleValue() & FontStyles.Italic) != 0)
                {
                    IGraphicsState2 programMetrics = Font.GetEffectiveProgram().__n0d55d5f82927468fa5589432();
                    c = s[s.Length - 1];
                    double num4 = programMetrics.GetMetric(c.ToString(), (double)FontSize);
                    num = num + num4 * 0.0;
                }
            }

            // Character spacing counts UTF-16 units, and scaling then applies as a percentage. For
            // example, width 50, spacing 1, 5 characters and scaling 80 give (50 + 5) × 80 / 100 =
            // 44.
            num += (double)CharacterSpacing * s.Length;
            double num5 = num * (double)HorizontalScaling / 100.0;

            if (GetExtraWidthsValue() != null)
            {
                // Extra widths are added after scaling, once for each key below the string length.
                // With {0: 2, 7: 3} and a 5-character string, only 2 is added.
                foreach (KeyValuePair<int, double> kv in GetExtraWidthsValue())
                {
                    if (s.Length > kv.Key)
                    {
                        num5 += kv.Value;
                    }
                }
            }

            GetMeasurementCache()[s] = num5;
            return num5;
        }

        /// <summary>Gets string width depend on current font and font size.</summary> 
        /// <param name="str">String to measure.</param> 
        /// <param name="fsize">Font size.</param> 
        /// <returns>String width.</returns> 
        private double MeasureGlyphWidths(string str, double fsize)
        {
            uint[] codes = ToCodePoints(str);
            double value = 0;

            for (int i = 0; i < codes.Length; i++)
            {
                Glyph2 glyph =
                    Font.GetEffectiveProgram().__n6882017dafb73d7f38053d17().__nbd475ba7fb2e5bdd1559e26e(codes[i]);

                if (glyph == null)
                {
                    // A code with no glyph is measured as the default glyph.
                    glyph = DefaultGlyphProvider.gzxi();
                }

                // Widths are summed in thousandths of the font size. A glyph width of 1024 over a
                // GetColorValue() of 2048 adds 500, and two such glyphs at size 12 give 1000 × 12
                // / 1000 = 12.
                value += Font.GetEffectiveProgram().__n0d55d5f82927468fa5589432().GetWidthOf(glyph) /
                    Font.GetEffectiveProgram().__n0d55d5f82927468fa5589432().GetColorValue() * 1000;
            }

            return (value * fsize / 1000);
        }

        /// <summary>Converts string to array of codes.</summary> 
        /// <param name="str">String to convert.</param> 
        /// <returns>Array of string codes.</returns> 
        private static uint[] ToCodePoints(string str)
        {
            uint code = default(uint);
            List<uint> result = new List<uint>();
            for (int i = 0; i < str.Length; i++)
            {
                try
                {
                    // A surrogate pair becomes one code above 65535, and its low half is skipped.
                    // "a" followed by U+1F600 yields two codes.
                    code = (uint)Char.ConvertToUtf32(str, i);

                    if (code > 65535)
                    {
                        i++;
                    }

                    result.Add(code);
                }
                catch (Exception e)
                {
                    // A lone surrogate makes ConvertToUtf32 throw. The raw UTF-16 unit is kept, so
                    // each position still yields one code.
                    result.Add(str[i]);
                    DictionaryHelper.cdsl(e);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Measures the width of the string with the current text state.
        /// </summary>
        /// <returns>
        /// Returns a <see cref="T:System.Double" /> value specifying the width of the text.
        /// </returns>
        public virtual double MeasureString(string str)
        {
            // true skips the italic branches in MeasureWidth.
            return MeasureWidth(str, true);
        }

        /// <summary>Gets the height of a character with the current font and font size.</summary> 
        /// <param name="character">Character to measure.</param> 
        /// <returns>Height of the character.</returns> 
        public double MeasureHeight(char character)
        {
            // Uses the stored font size field rather than the FontSize property.
            return Font.GetModelHandle().__n5b2a74dca29deaa2c1848bc3(character, GetFontSizeValue());
        }

        /// <summary>
        /// Gets the scale that makes the string fill the width of the rectangle.
        /// </summary>
        /// <param name="str">String to measure.</param>
        /// <param name="rect">Rect to use to scale measured value with</param>
        /// <returns>
        /// Returns the rectangle width divided by the unscaled width of the string.
        /// </returns>
        internal virtual double MeasureCharacterScale(string str, Rectangle rect)
        {
            double num;
            if (GetSegmentKind() == TextStateMode.Use)
            {
                num = Font.GetModelHandle().MeasureText(str, 1.0);
            }
            else
            {
                num = Font.GetEffectiveProgram().__n0d55d5f82927468fa5589432().GetMetric(str, 1.0);
            }

            // Width at size 1; a zero width counts as 1 to avoid division by zero. For example, a
            // rectangle width of 200 and a measured width of 40 give 5.
            return rect.Width / (num == 0 ? 1 : num);
        }

        internal bool IsDefaultStyle()
        {
            // Default means no font or the font named by that resource string, size 10 or 0, zero
            // spacings, black foreground, no background and no explicit style, underline or
            // strike-out.
            if (Font == null || Font.FontName == ResourceStrings.ezih(936387054))
            {
                if (FontSize == 10 || FontSize == 0)
                {
                    return CharacterSpacing == 0 && ForegroundColor.hdlw(Color.Black) && LineSpacing == 0 && WordSpacing == 0 && 
                        (!IsFontStyleSet) && !IsUnderlineSet && !IsStrikeOutSet && (BackgroundColor == null || BackgroundColor.hdlw(Color.Empty));
                }
            }

            return false;
        }

        /// <summary> 
        /// Serializes TextState as a <see cref="XmlTextWriter" />.
        /// </summary>
        /// <param name="writer"><see cref="XmlTextWriter" /> for writing.</param>
        /// <param name="elementName">Name of the element to contain this TextState.
        /// </param>
        internal void WriteXml(System.Xml.XmlTextWriter writer, string elementName)
        {
            float value;
            // A default style writes no element at all.
            if (IsDefaultStyle())
            {
                return;
            }

            writer.WriteStartElement(elementName);

            if (IsFontSet)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936650543), Font.FontName);
            }

            if (IsFontSizeSet)
            {
                // Numbers are written with ToString() in the current culture, and ReadXml parses
                // them with Convert.ToSingle in the current culture, so both sides need the same
                // culture.
                writer.WriteAttributeString(ResourceStrings.ezih(937319443), ((value = FontSize)).ToString());
            }

            if (IsCharacterSpacingSet)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937319522), ((value = CharacterSpacing)).ToString());
            }

            // The foreground is written whenever it is not black, even if it was never set.
            if (!ForegroundColor.hdlw(Color.Black))
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936937690), ForegroundColor.ToString());
            }

            // The background is written only when it is neither null nor Color.Empty.
            if (BackgroundColor != null && (!BackgroundColor.hdlw(Color.Empty)))
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936634747), BackgroundColor.ToString());
            }

            if (IsLineSpacingSet)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937333158), ((value = LineSpacing)).ToString());
            }

            if (IsWordSpacingSet)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937319895), ((value = WordSpacing)).ToString());
            }

            if (IsFontStyleSet)
            {
                // The font style is written as its integer value and cast back on read.
                writer.WriteAttributeString(ResourceStrings.ezih(936937708),
                                    Convert.ToInt32(GetFontStyleValue()).ToString());
            }

            if ((IsUnderlineSet))
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937214893), Underline.ToString());
            }

            if (IsStrikeOutSet)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(937214909), StrikeOut.ToString());
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Updates TextState information from an XmlReader.
        /// </summary>
        /// <param name="reader"><see cref="XmlReader" /> for reading.</param>
        internal void ReadXml(XmlReader reader)
        {
            string attrName;
            {
                for (int i = 0, cnt = reader.AttributeCount; i < cnt; i++)
                {
                    char ch;
                    reader.MoveToAttribute(i);
                    attrName = reader.Name;

                    // Attributes are dispatched by name length, then by first letter. Each case
                    // still compares the full name, so unknown attributes are skipped. The lengths
                    // must match the names WriteXml writes.
                    switch (attrName.Length)
                    {
                        case 4:
                            {
                                if (attrName == (ResourceStrings.ezih(936650543)))
                                {
                                    // The setters mark each value as set and, for bound text,
                                    // update the run.
                                    Font = FontRepository.FindFont(reader.Value);
                                }
                            }

                            break;
                        case 8:
                            {
                                if (attrName == (ResourceStrings.ezih(937319443)))
                                {
                                    FontSize = Convert.ToSingle(reader.Value);
                                }
                            }

                            break;
                        case 16:
                            {
                                if (attrName == (ResourceStrings.ezih(937319522)))
                                {
                                    CharacterSpacing = Convert.ToSingle(reader.Value);
                                }
                            }

                            break;
                        case 15:
                            {
                                ch = attrName[0];
                                switch (ch)
                                {
                                    case 'B':
                                        {
                                            if (attrName == (ResourceStrings.ezih(936634747)))
                                            {
                                                BackgroundColor = Color.Parse(reader.Value);
                                            }
                                        }

                                        break;
                                    case 'F':

                                        if (attrName == (ResourceStrings.ezih(936937690)))
                                        {
                                            ForegroundColor = Color.Parse(reader.Value);
                                        }

                                        break;
                                }
                            }

                            break;
                        case 11:
                            {
                                ch = attrName[0];
                                switch (ch)
                                {
                                    case 'L':
                                        {
                                            if (attrName == (ResourceStrings.ezih(937333158)))
                                            {
                                                LineSpacing = Convert.ToSingle(reader.Value);
                                            }
                                        }

                                        break;
                                    case 'W':
                                        if (attrName == (ResourceStrings.ezih(937319895)))
                                        {
                                            WordSpacing = Convert.ToSingle(reader.Value);
                                        }

                                        break;
                                }
                            }

                            break;
                        case 9:
                            {
                                ch = attrName[0];
                                if (ch == 'F')
                                {
                                    if (attrName == (ResourceStrings.ezih(936937708)))
                                    {
                                        FontStyle = (FontStyles)Convert.ToInt32(reader.Value);
                                    }
                                }
                                else
                                {
                                    switch (ch)
                                    {
                                        case 'S':

                                            if (attrName == (ResourceStrings.ezih(937214909)))
                                            {
                                                StrikeOut = Convert.ToBoolean(reader.Value);
                                            }

                                            break;
                                        case 'U':

                                            if (attrName == (ResourceStrings.ezih(937214893)))
                                            {
                                                Underline = Convert.ToBoolean(reader.Value);
                                            }

                                            break;
                                    }
                                }
                            }

                            break;
                    }
                }

                bool repeat = false;
                // repeat lets the loop examine the node where tab stop reading stopped, without
                // reading past it.
                while (repeat || reader.Read())
                {
                    repeat = false;
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                if (reader.Name == ResourceStrings.ezih(936937724))
                                {
                                    // The tab stops element is expected only inside a
                                    // TextFragmentState; for any other state the cast throws
                                    // InvalidCastException.
                                    TextFragmentState fragmentState = (TextFragmentState)this;
                                    fragmentState.SetTabStops(new TabStops());
                                    fragmentState.TabStops.ReadXml(reader);
                                    reader.Read(); // switch to close textStateTabStops
                                    reader.Read(); // switch to close TabStops
                                    reader.Read(); // switch to close textState
                                    reader.Read(); // switch to close TextBlockInfo
                                    repeat = true;
                                }
                                else
                                {
                                    // Any other element, text or end element ends reading and
                                    // leaves the reader on that node.
                                    return;
                                }
                            }

                            break;
                        case XmlNodeType.Text:
                            return;
                        case XmlNodeType.EndElement:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a clone of the TextState object.
        /// </summary>
        /// <returns>A new TextState with the properties that were set.</returns>
        internal virtual TextState Clone()
        {
            // The clone is unbound. Only set properties are copied, through the setters, so each
            // copied property is flagged set on the clone as well.
            TextState value = new TextState();

            if (IsFontSet)
            {
                value.Font = ResolveFont();
            }

            if (IsFontSizeSet)
            {
                value.FontSize = FontSize;
            }

            if (IsCharacterSpacingSet)
            {
                value.CharacterSpacing = GetCharacterSpacingValue();
            }

            if (IsForegroundColorSet)
            {
                value.ForegroundColor = foregroundColor;
            }

            if (IsStrokingColorSet)
            {
                value.StrokingColor = strokingColor;
            }

            if (IsLineSpacingSet)
            {
                value.LineSpacing = GetLineSpacingValue();
            }

            if (IsHorizontalScalingSet)
            {
                value.HorizontalScaling = horizontalScaling;
            }

            if (IsWordSpacingSet)
            {
                value.WordSpacing = GetWordSpacingValue();
            }

            if (IsFontStyleSet)
            {
                value.FontStyle = GetFontStyleValue();
            }

            if (IsBackgroundColorSet)
            {
                value.BackgroundColor = GetBackgroundColorValue();
            }

            if (IsUnderlineSet)
            {
                value.Underline = GetUnderlineValue();
            }

            if (IsStrikeOutSet)
            {
                value.StrikeOut = GetStrikeOutValue();
            }

            if (IsInvisibilitySet)
            {
                value.Invisible = GetInvisibleValue();
            }

            if (IsRenderingModeSet)
            {
                value.RenderingMode = GetRenderingModeValue();
            }

            if (IsHorizontalAlignmentSet)
            {
                value.HorizontalAlignment = horizontalAlignment;
            }

            if (IsSubSuperscriptSet)
            {
                // Superscript is assigned before Subscript; with subscript on, the second call
                // turns superscript off again.
                value.fontResizedForScript = fontResizedForScript;
                value.Superscript = Superscript;
                value.Subscript = Subscript;
            }

            return value;
        }

        /// <summary>Takes the font, font size, foreground color and line spacing from another state where they are not set.</summary> 
        internal void CopyDefaultsFrom(TextState source)
        {
            // Only unset values are taken, through the setters, so they become set here. The
            // source is read through its public getters, so a bound source gives its run's values.
            if (!IsFontSet)
            {
                Font = source.Font;
            }

            if (!IsFontSizeSet)
            {
                FontSize = source.FontSize;
            }

            if (!IsForegroundColorSet)
            {
                ForegroundColor = source.ForegroundColor;
            }

            if (!IsLineSpacingSet)
            {
                LineSpacing = source.LineSpacing;
            }
        }
    }
}
