/*
 * Holds the formatting of a run of text (font, size, spacings, scaling, text matrix, fill and
 * stroke colors, decorations, rendering mode, script position and alignment) and works in two
 * modes. While detached, setters only store values. After AttachTo binds it to a TextBlockContent,
 * getters read live values from the block's parsed state and metrics, and setters flush the
 * segment and push each change into the block. A bit mask records which properties were set
 * explicitly. ApplyParsedState, ApplyChangesFrom, Clone and WriteXml rely on it to copy or write
 * what was set, with the exceptions noted at each. Measured string widths are cached per string
 * until a width-affecting setter clears the cache.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace DraneZo.Text;

public partial class TextState
{
    /// <summary>
    /// Raw values for the decorations and spacings. Whether each one was set explicitly is tracked
    /// separately in flagBits, not by these fields.
    /// </summary>
    private bool underlined;

    private bool strikedOut;

    private bool overlined;

    private bool hidden;

    private Color backgroundColor;

    private float characterSpacing;

    private float lineSpacing;

    private bool subscript;

    private bool superscript;

    /// <summary>
    /// True while the script setters have shrunk FontSize. This makes the 0.583 factor apply once
    /// when a script position is turned on and be undone once when both are off.
    /// </summary>
    private bool superscriptSubscriptChanged;

    private Matrix textMatrix;

    private float wordSpacingValue;

    private bool invisible;

    private TextRenderingMode textRenderingMode;

    private FontStyles fontStyle;

    private float fontSizeValue;

    /// <summary>
    /// Mirrors whether customCharacterSpacing holds per-index extra widths.
    /// SetCharacterAdjustmentsValue keeps it equal to the dictionary being non-null.
    /// </summary>
    private bool hasCharacterAdjustments;

    /// <summary>
    /// Extra widths keyed by character index. MeasureString adds each value whose index falls
    /// inside the measured string.
    /// </summary>
    private Dictionary<int, double> customCharacterSpacing;

    /// <summary>
    /// parsedState, textBlock, stateLock and metrics are set together by AttachTo and cleared
    /// together by Detach. The attached branches of the getters and setters dereference them
    /// without null checks.
    /// </summary>
    private ParsedTextState parsedState;

    private TextBlockContent textBlock;

    /// <summary>
    /// Segment that owns this state. Attached setters call its FlushChanges before writing into the
    /// block, and read its character range to decide whether a flush is needed.
    /// </summary>
    private TextSegment textSegment;

    private StateLock stateLock;

    private double leftOffset;

    private double tabOffset;

    private EventHandler fontChanged;

    private EventHandler horizontalScalingChanged;

    private TextRunMetrics metrics;

    /// <summary>
    /// Marks Invisible as explicitly set. It lives outside flagBits, so GetFlagBits and SetFlagBits
    /// neither read nor restore it.
    /// </summary>
    private bool invisibleSet;

    /// <summary>
    /// One bit per explicitly set property: 1 background, 2 underline, 4 character spacing, 8 line
    /// spacing, 16 font, 32 foreground, 64 horizontal scaling, 128 text matrix, 256 word spacing,
    /// 512 font style, 1024 font size, 2048 horizontal alignment, 4096 vertical alignment, 8192
    /// strike-out, 16384 script, 32768 stroking color, 65536 rendering mode.
    /// </summary>
    private int flagBits;

    private Font pdfFont;

    /// <summary>
    /// When true, the next GetFont call replaces a null font with the default font and then clears
    /// this. Later null fonts are therefore returned as null.
    /// </summary>
    private bool segmentFontChanged;

    private AttachmentState attachment;

    /// <summary>
    /// Three zero components, so ToColorSpaceFromColor maps this default to an RgbColorSpace. The
    /// stroking default below is built the same way.
    /// </summary>
    private Color foregroundColorReal = new Color(new double[3] { 0.0, 0.0, 0.0 });

    private Color segmentTextStrokingColor = new Color(new double[3] { 0.0, 0.0, 0.0 });

    /// <summary>
    /// Percentage. MeasureString multiplies widths by this value over 100, so the default of 100
    /// leaves widths unchanged and 80 makes them 0.8 as wide.
    /// </summary>
    private float horizontalScalingValue = 100f;

    public readonly string TabTag = StringTable.GetString(-1036397473);

    public readonly float TabstopDefaultValue = 8f;

    private VerticalAlignment verticalAlignment = VerticalAlignment.Bottom;

    private HorizontalAlignment horizontalAlignment = DraneZo.HorizontalAlignment.Left;

    private CoordinateOrigin textCoordinateOrigin = DraneZo.Text.CoordinateOrigin.Descender;

    private TabLeaderType tabLeaderType = TabLeaderType.None;

    /// <summary>
    /// Width cache keyed by the measured string only. ClearMeasureCache empties it whenever a
    /// setter changes something that affects widths.
    /// </summary>
    private Dictionary<string, double> hashMeasureString = new Dictionary<string, double>();

    /// <summary>
    /// Every assignment goes through a public setter, so each one marks its flag bit; a background
    /// equal to Color.Empty clears the background bit instead. FontStyle is assigned before Font,
    /// so the style setter finds no font flag and only stores the style without looking up a styled
    /// font.
    /// </summary>
    internal TextState(Color background, Color foreground, FontStyles style, Font font, float fontSize)
    {
        BackgroundColor = background;
        ForegroundColor = foreground;
        FontStyle = style;
        Font = font;
        FontSize = fontSize;
    }

    /// <summary>
    /// Same as the constructor above, except the System.Drawing colors are first converted with
    /// Color.FromRgb.
    /// </summary>
    internal TextState(System.Drawing.Color background, System.Drawing.Color foreground, FontStyles style, Font font, float fontSize)
    {
        BackgroundColor = Color.FromRgb(background);
        ForegroundColor = Color.FromRgb(foreground);
        FontStyle = style;
        Font = font;
        FontSize = fontSize;
    }

    /// <summary>
    /// Creates a detached state. It sets segmentFontChanged so that the first GetFont call falls
    /// back to the default font when no font has been assigned.
    /// </summary>
    public TextState()
    {
        SetAttachment(AttachmentState.Detached);
        segmentFontChanged = true;
    }

    internal TextState(ParsedTextState textStateOperators)
    {
    }

    /// <summary>
    /// Links the segment and this state both ways before anything else, because the attached
    /// setters reached through AttachTo use textSegment. A segment that is not attached leaves this
    /// state detached.
    /// </summary>
    internal TextState(TextSegment textSegment)
    {
        this.textSegment = textSegment;
        textSegment.TextState = this;
        if (textSegment.GetAttachmentState() == AttachmentState.Attached)
        {
            AttachTo(textSegment.GetTextBlock());
            // AttachTo has already run ApplyParsedState. These lines then take character spacing,
            // scaling, matrix and word spacing directly from the parsed state into the raw fields
            // and mark each one as set.
            SetCharacterSpacingValue(parsedState.GetCharacterSpacing());
            SetCharacterSpacingFlag(true);
            horizontalScalingValue = parsedState.GetHorizontalScaling();
            SetHorizontalScalingFlag(true);
            SetTextMatrix(new Matrix(parsedState.GetTextMatrix().GetElements()));
            SetTextMatrixFlag(true);
            SetWordSpacing(parsedState.GetWordSpacing());
            SetWordSpacingFlag(true);
            // Rendering mode 3 is the value the code casts to TextRenderingMode.Invisible. When it
            // is found here, invisibility is also recorded as explicitly set.
            SetInvisibleFlag(parsedState.GetRenderingMode() == 3);
            if (GetInvisibleFlag())
            {
                SetInvisibleOverride(true);
            }
            SetRenderingMode((TextRenderingMode)parsedState.GetRenderingMode());
            SetRenderingModeFlag(true);
            return;
        }
        SetAttachment(AttachmentState.Detached);
    }

    /// <summary>
    /// Builds the style as a bit set before the lookup. Bold alone gives Bold, italic alone gives
    /// Italic, and both give Bold|Italic. The font assignment goes through the Font setter, so the
    /// font flag is set.
    /// </summary>
    public TextState(string fontFamily, bool bold, bool italic)
        : this()
    {
        FontStyles fontStyles = FontStyles.Regular;
        if (bold)
        {
            fontStyles = FontStyles.Bold;
        }
        if (italic)
        {
            fontStyles |= FontStyles.Italic;
        }
        Font = FontRepository.FindFont(fontFamily, fontStyles);
    }

    /// <summary>
    /// The raw Get and Set pairs from here to the event accessors touch only their backing field.
    /// They set no flag bit, push nothing to the block and leave the measure cache as it is; the
    /// public properties further down do those things.
    /// </summary>
    internal bool GetUnderlineFlag()
    {
        return underlined;
    }

    internal void SetUnderlineFlag(bool value)
    {
        underlined = value;
    }

    internal bool GetStrikeOutFlag()
    {
        return strikedOut;
    }

    internal void SetStrikeOutFlag(bool value)
    {
        strikedOut = value;
    }

    internal bool GetOverlined()
    {
        return overlined;
    }

    internal void SetOverlined(bool value)
    {
        overlined = value;
    }

    internal bool GetHiddenFlag()
    {
        return hidden;
    }

    internal void SetHiddenFlag(bool value)
    {
        hidden = value;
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
    /// Returns pdfFont, substituting DefaultFontProvider's font only on the first call after
    /// segmentFontChanged was set, which only the parameterless constructor does.
    /// </summary>
    internal Font GetFont()
    {
        if (segmentFontChanged)
        {
            if (pdfFont == null)
            {
                pdfFont = DefaultFontProvider.GetDefaultFont();
            }
            segmentFontChanged = false;
        }
        return pdfFont;
    }

    internal void SetFont(Font value)
    {
        pdfFont = value;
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
        return wordSpacingValue;
    }

    internal void SetWordSpacing(float value)
    {
        wordSpacingValue = value;
    }

    internal bool GetInvisibleFlag()
    {
        return invisible;
    }

    internal void SetInvisibleFlag(bool value)
    {
        invisible = value;
    }

    internal TextRenderingMode GetRenderingMode()
    {
        return textRenderingMode;
    }

    internal void SetRenderingMode(TextRenderingMode value)
    {
        textRenderingMode = value;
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
        return fontSizeValue;
    }

    internal void SetFontSize(float value)
    {
        fontSizeValue = value;
    }

    internal bool GetHasCharacterAdjustments()
    {
        return hasCharacterAdjustments;
    }

    internal void SetHasCharacterAdjustments(bool value)
    {
        hasCharacterAdjustments = value;
    }

    internal Dictionary<int, double> GetCharacterAdjustments()
    {
        return customCharacterSpacing;
    }

    internal void SetCharacterAdjustments(Dictionary<int, double> value)
    {
        customCharacterSpacing = value;
    }

    /// <summary>
    /// Adds the handler without a lock. It combines the handler with a snapshot of the field and
    /// swaps the result in only if the field still holds that snapshot. Otherwise it retries with
    /// the value another thread wrote, so concurrent subscriptions are not lost.
    /// </summary>
    internal void AddFontChanged(EventHandler value)
    {
        EventHandler eventHandler = fontChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref fontChanged, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Same compare-and-swap loop as AddFontChanged, using Delegate.Remove. Removing a handler that
    /// is not subscribed leaves the list unchanged.
    /// </summary>
    internal void RemoveFontChanged(EventHandler value)
    {
        EventHandler eventHandler = fontChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref fontChanged, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Subscribers here are raised by both the HorizontalScaling setter and the FontSize setter.
    /// </summary>
    internal void AddHorizontalScalingChanged(EventHandler value)
    {
        EventHandler eventHandler = horizontalScalingChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref horizontalScalingChanged, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    internal void RemoveHorizontalScalingChanged(EventHandler value)
    {
        EventHandler eventHandler = horizontalScalingChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
            eventHandler = Interlocked.CompareExchange(ref horizontalScalingChanged, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Each Has and Set pair tests or toggles one bit of flagBits. Clearing uses AND with the bit's
    /// complement: -2 is ~1, so only bit 1 is dropped and every other explicit flag is kept.
    /// </summary>
    internal bool HasBackgroundColorFlag()
    {
        return (flagBits & 1) != 0;
    }

    internal void SetBackgroundColorFlag(bool value)
    {
        if (value)
        {
            flagBits |= 1;
        }
        else
        {
            flagBits &= -2;
        }
    }

    internal bool HasUnderlineFlag()
    {
        return (flagBits & 2) != 0;
    }

    internal void SetUnderlineFlagSet(bool value)
    {
        if (value)
        {
            flagBits |= 2;
        }
        else
        {
            flagBits &= -3;
        }
    }

    /// <summary>
    /// Strike-out uses bit 8192, out of sequence with underline's bit 2. Any code that builds or
    /// inspects the raw mask must use this value.
    /// </summary>
    internal bool HasStrikeOutFlag()
    {
        return (flagBits & 8192) != 0;
    }

    internal void SetStrikeOutFlagSet(bool value)
    {
        if (value)
        {
            flagBits |= 8192;
        }
        else
        {
            flagBits &= -8193;
        }
    }

    internal bool HasCharacterSpacingFlag()
    {
        return (flagBits & 4) != 0;
    }

    internal void SetCharacterSpacingFlag(bool value)
    {
        if (value)
        {
            flagBits |= 4;
        }
        else
        {
            flagBits &= -5;
        }
    }

    internal bool HasLineSpacingFlag()
    {
        return (flagBits & 8) != 0;
    }

    internal void SetLineSpacingFlag(bool value)
    {
        if (value)
        {
            flagBits |= 8;
        }
        else
        {
            flagBits &= -9;
        }
    }

    internal bool HasFontFlag()
    {
        return (flagBits & 0x10) != 0;
    }

    internal void SetFontFlag(bool value)
    {
        if (value)
        {
            flagBits |= 16;
        }
        else
        {
            flagBits &= -17;
        }
    }

    internal bool HasForegroundColorFlag()
    {
        return (flagBits & 0x20) != 0;
    }

    internal void SetForegroundColorFlag(bool value)
    {
        if (value)
        {
            flagBits |= 32;
        }
        else
        {
            flagBits &= -33;
        }
    }

    /// <summary>
    /// Stroking color uses bit 32768 and rendering mode bit 65536, both above the 16-bit range but
    /// still inside the int mask.
    /// </summary>
    internal bool HasStrokingColorFlag()
    {
        return (flagBits & 0x8000) != 0;
    }

    internal void SetStrokingColorFlag(bool value)
    {
        if (value)
        {
            flagBits |= 32768;
        }
        else
        {
            flagBits &= -32769;
        }
    }

    internal bool HasHorizontalScalingFlag()
    {
        return (flagBits & 0x40) != 0;
    }

    internal void SetHorizontalScalingFlag(bool value)
    {
        if (value)
        {
            flagBits |= 64;
        }
        else
        {
            flagBits &= -65;
        }
    }

    internal bool HasTextMatrixFlag()
    {
        return (flagBits & 0x80) != 0;
    }

    internal void SetTextMatrixFlag(bool value)
    {
        if (value)
        {
            flagBits |= 128;
        }
        else
        {
            flagBits &= -129;
        }
    }

    internal bool HasWordSpacingFlag()
    {
        return (flagBits & 0x100) != 0;
    }

    internal void SetWordSpacingFlag(bool value)
    {
        if (value)
        {
            flagBits |= 256;
        }
        else
        {
            flagBits &= -257;
        }
    }

    internal bool HasFontStyleFlag()
    {
        return (flagBits & 0x200) != 0;
    }

    internal void SetFontStyleFlag(bool value)
    {
        if (value)
        {
            flagBits |= 512;
        }
        else
        {
            flagBits &= -513;
        }
    }

    internal bool HasFontSizeFlag()
    {
        return (flagBits & 0x400) != 0;
    }

    internal void SetFontSizeFlag(bool value)
    {
        if (value)
        {
            flagBits |= 1024;
        }
        else
        {
            flagBits &= -1025;
        }
    }

    internal bool HasHorizontalAlignmentFlag()
    {
        return (flagBits & 0x800) != 0;
    }

    internal void SetHorizontalAlignmentFlag(bool value)
    {
        if (value)
        {
            flagBits |= 2048;
        }
        else
        {
            flagBits &= -2049;
        }
    }

    internal bool HasVerticalAlignmentFlag()
    {
        return (flagBits & 0x1000) != 0;
    }

    internal void SetVerticalAlignmentFlag(bool value)
    {
        if (value)
        {
            flagBits |= 4096;
        }
        else
        {
            flagBits &= -4097;
        }
    }

    internal bool HasScriptFlag()
    {
        return (flagBits & 0x4000) != 0;
    }

    internal void SetScriptFlag(bool value)
    {
        if (value)
        {
            flagBits |= 16384;
        }
        else
        {
            flagBits &= -16385;
        }
    }

    internal bool HasRenderingModeFlag()
    {
        return (flagBits & 0x10000) != 0;
    }

    internal void SetRenderingModeFlag(bool value)
    {
        if (value)
        {
            flagBits |= 65536;
        }
        else
        {
            flagBits &= -65537;
        }
    }

    /// <summary>
    /// Reports the separate invisibleSet boolean rather than a bit of flagBits.
    /// </summary>
    internal bool HasInvisibleFlag()
    {
        return invisibleSet;
    }

    internal void SetInvisibleOverride(bool value)
    {
        invisibleSet = value;
    }

    internal AttachmentState GetAttachment()
    {
        return attachment;
    }

    internal void SetAttachment(AttachmentState value)
    {
        attachment = value;
    }

    /// <summary>
    /// Marks the state attached before ApplyParsedState runs. This means the public setters called
    /// inside it already see the attached state and push their values into the block. stateLock
    /// must be assigned first, because ApplyParsedState enters it.
    /// </summary>
    internal void AttachTo(TextBlockContent block)
    {
        SetAttachment(AttachmentState.Attached);
        textBlock = block;
        parsedState = block.GetTextState();
        stateLock = block.Lock;
        // An explicitly set script position is kept. Otherwise the block's superscript and
        // subscript are copied into the raw fields without resizing the font.
        if (!HasScriptFlag())
        {
            superscript = block.IsSuperscript;
            subscript = block.IsSubscript;
        }
        metrics = block.GetMetrics();
        // Passes this instance as the source. Properties already set explicitly are re-applied to
        // the block, and unset ones are filled from the block's parsed state.
        ApplyParsedState(this, block.GetTextState());
    }

    /// <summary>
    /// Drops the block references only. Flag bits and stored values stay, so detached getters keep
    /// returning the last stored values.
    /// </summary>
    internal void Detach()
    {
        SetAttachment(AttachmentState.Detached);
        textBlock = null;
        parsedState = null;
        stateLock = null;
        metrics = null;
    }

    /// <summary>
    /// Writes the metrics object back into the block. The FontSize setter calls this after changing
    /// the size on metrics.
    /// </summary>
    private void SyncMetrics()
    {
        textBlock.ApplyMetrics(metrics);
    }

    /// <summary>
    /// Runs under stateLock and exits it in the finally block even when a setter throws. Font,
    /// size, character spacing, fill, stroke, scaling, matrix and word spacing are each either
    /// re-applied from the source through the setter when flagged, or read from the parsed state
    /// into the raw field and flagged. After this call all eight of those flags are set. Line
    /// spacing, style, background, underline, strike-out and script are applied only when flagged
    /// on the source.
    /// </summary>
    private void ApplyParsedState(TextState source, ParsedTextState parsed)
    {
        stateLock.Enter();
        try
        {
            if (source.HasFontFlag())
            {
                // A flagged but null font on the source is replaced on the source itself with
                // TextStamp's default font before it is assigned.
                if (source.GetFont() == null)
                {
                    source.SetFont(TextStamp.GetDefaultFont());
                }
                Font = source.GetFont();
            }
            else
            {
                // Wraps the parsed font with the block owner's source, or uses TextStamp's default
                // font when the parsed state has none.
                SetFont(parsed.GetFont() != null ? new Font((INodeInfo)textBlock.Owner.GetSource(), parsed.GetFont()) : TextStamp.GetDefaultFont());
                SetFontFlag(true);
            }
            if (source.HasFontSizeFlag())
            {
                FontSize = source.GetFontSize();
            }
            else
            {
                // A parsed size within 1E-06 of zero counts as missing. For example, 0 becomes
                // TextStamp.DefaultFontSize, while -12 is kept because its magnitude is 12.
                SetFontSize(Math.Abs(parsed.GetFontSize()) > 1E-06 ? parsed.GetFontSize() : TextStamp.DefaultFontSize);
                SetFontSizeFlag(true);
            }
            if (source.HasCharacterSpacingFlag())
            {
                CharacterSpacing = source.GetCharacterSpacing();
            }
            else
            {
                SetCharacterSpacingValue(parsed.GetCharacterSpacing());
                SetCharacterSpacingFlag(true);
            }
            if (source.HasForegroundColorFlag())
            {
                ForegroundColor = source.foregroundColorReal;
            }
            else
            {
                foregroundColorReal = FromColorSpace(parsed.GetFillColorSpace());
                SetForegroundColorFlag(true);
            }
            if (source.HasStrokingColorFlag())
            {
                StrokingColor = source.segmentTextStrokingColor;
            }
            else
            {
                segmentTextStrokingColor = FromColorSpace(parsed.GetStrokeColorSpace());
                SetStrokingColorFlag(true);
            }
            // Line spacing has no parsed counterpart, so it is only taken from the source when
            // flagged.
            if (source.HasLineSpacingFlag())
            {
                LineSpacing = source.GetLineSpacingValue();
            }
            if (source.HasHorizontalScalingFlag())
            {
                HorizontalScaling = source.horizontalScalingValue;
            }
            else
            {
                horizontalScalingValue = parsed.GetHorizontalScaling();
                SetHorizontalScalingFlag(true);
            }
            if (source.HasTextMatrixFlag())
            {
                SetTextMatrixValue(source.GetTextMatrix());
            }
            else
            {
                SetTextMatrix(new Matrix(parsed.GetTextMatrix().GetElements()));
                SetTextMatrixFlag(true);
            }
            if (source.HasWordSpacingFlag())
            {
                WordSpacing = source.GetWordSpacing();
            }
            else
            {
                SetWordSpacing(parsed.GetWordSpacing());
                SetWordSpacingFlag(true);
            }
            if (source.HasFontStyleFlag())
            {
                FontStyle = source.GetFontStyle();
            }
            if (source.HasBackgroundColorFlag())
            {
                BackgroundColor = source.GetBackgroundColor();
            }
            if (source.HasUnderlineFlag())
            {
                Underline = source.GetUnderlineFlag();
            }
            if (source.HasStrikeOutFlag())
            {
                StrikeOut = source.GetStrikeOutFlag();
            }
            // Without an explicit value, invisibility comes from parsed rendering mode 3. In that
            // case the override and rendering-mode flags are set as well.
            if (source.HasInvisibleFlag())
            {
                Invisible = source.GetInvisibleFlag();
            }
            else
            {
                SetInvisibleFlag(parsed.GetRenderingMode() == 3);
                if (GetInvisibleFlag())
                {
                    SetInvisibleOverride(true);
                    SetRenderingModeFlag(true);
                    SetRenderingMode((TextRenderingMode)parsed.GetRenderingMode());
                }
            }
            // The parsed mode is always stored here, but its flag is set only when the mode is not
            // FillText. A parsed Invisible mode also marks invisibility as explicitly set.
            if (source.HasRenderingModeFlag())
            {
                RenderingMode = source.GetRenderingMode();
            }
            else
            {
                SetRenderingMode((TextRenderingMode)parsed.GetRenderingMode());
                if (GetRenderingMode() != TextRenderingMode.FillText)
                {
                    SetRenderingModeFlag(true);
                    if (GetRenderingMode() == TextRenderingMode.Invisible)
                    {
                        SetInvisibleOverride(true);
                    }
                }
            }
            if (source.HasScriptFlag())
            {
                superscriptSubscriptChanged = source.superscriptSubscriptChanged;
                Superscript = source.Superscript;
                Subscript = source.Subscript;
            }
            // The adjustments are copied into a new dictionary so the two states never share one
            // instance.
            if (source.GetHasCharacterAdjustmentsValue() && source.GetCharacterAdjustmentsValue() != null)
            {
                SetHasCharacterAdjustmentsValue(true);
                SetCharacterAdjustmentsValue(new Dictionary<int, double>(source.GetCharacterAdjustmentsValue()));
            }
        }
        finally
        {
            stateLock.Exit();
        }
    }

    /// <summary>
    /// Three paths. An attached target takes everything from CopyAllFrom. A TextFragmentState
    /// source that has segments gives each property from the source when the source flags it,
    /// otherwise from the fragment segment's state when that flags it. Any other source copies only
    /// its flagged properties, plus offsets and script position. Every path ends by copying
    /// character adjustments when the source has them.
    /// </summary>
    public virtual void ApplyChangesFrom(TextState textState)
    {
        if (GetAttachment() == AttachmentState.Attached)
        {
            CopyAllFrom(textState);
            return;
        }
        // In this branch each property falls back to the segment's state only when the incoming
        // state has not flagged it. Offsets and script position are not copied here.
        TextFragmentState textFragmentState = textState as TextFragmentState;
        if (textFragmentState != null && textFragmentState.GetFragment().Segments.Count > 0)
        {
            TextState segmentState = textFragmentState.GetFragment().Segments[1].TextState;
            if (textState.HasFontFlag())
            {
                Font = textState.GetFont();
            }
            else if (segmentState.HasFontFlag())
            {
                Font = segmentState.GetFont();
            }
            if (textState.HasFontSizeFlag())
            {
                FontSize = textState.GetFontSize();
            }
            else if (segmentState.HasFontSizeFlag())
            {
                FontSize = segmentState.FontSize;
            }
            if (textState.HasCharacterSpacingFlag())
            {
                CharacterSpacing = textState.GetCharacterSpacing();
            }
            else if (segmentState.HasCharacterSpacingFlag())
            {
                CharacterSpacing = segmentState.CharacterSpacing;
            }
            if (textState.HasForegroundColorFlag())
            {
                ForegroundColor = textState.foregroundColorReal;
            }
            else if (segmentState.HasForegroundColorFlag())
            {
                ForegroundColor = segmentState.ForegroundColor;
            }
            if (textState.HasStrokingColorFlag())
            {
                StrokingColor = textState.segmentTextStrokingColor;
            }
            else if (segmentState.HasStrokingColorFlag())
            {
                StrokingColor = segmentState.StrokingColor;
            }
            if (textState.HasLineSpacingFlag())
            {
                LineSpacing = textState.GetLineSpacingValue();
            }
            else if (segmentState.HasLineSpacingFlag())
            {
                LineSpacing = segmentState.LineSpacing;
            }
            if (textState.HasHorizontalScalingFlag())
            {
                HorizontalScaling = textState.horizontalScalingValue;
            }
            else if (segmentState.HasHorizontalScalingFlag())
            {
                HorizontalScaling = segmentState.HorizontalScaling;
            }
            if (textState.HasTextMatrixFlag())
            {
                SetTextMatrixValue(textState.GetTextMatrix());
            }
            else if (segmentState.HasTextMatrixFlag())
            {
                SetTextMatrixValue(segmentState.GetTextMatrixCopy());
            }
            if (textState.HasWordSpacingFlag())
            {
                WordSpacing = textState.GetWordSpacing();
            }
            else if (segmentState.HasWordSpacingFlag())
            {
                WordSpacing = segmentState.WordSpacing;
            }
            if (textState.HasFontStyleFlag())
            {
                FontStyle = textState.GetFontStyle();
            }
            else if (segmentState.HasFontStyleFlag())
            {
                FontStyle = segmentState.GetFontStyle();
            }
            if (textState.HasBackgroundColorFlag())
            {
                BackgroundColor = textState.GetBackgroundColor();
            }
            else if (segmentState.HasBackgroundColorFlag())
            {
                BackgroundColor = segmentState.GetBackgroundColor();
            }
            if (textState.HasUnderlineFlag())
            {
                Underline = textState.GetUnderlineFlag();
            }
            else if (segmentState.HasUnderlineFlag())
            {
                Underline = segmentState.Underline;
            }
            if (textState.HasStrikeOutFlag())
            {
                StrikeOut = textState.GetStrikeOutFlag();
            }
            else if (segmentState.HasStrikeOutFlag())
            {
                StrikeOut = segmentState.StrikeOut;
            }
            if (textState.HasInvisibleFlag())
            {
                Invisible = textState.GetInvisibleFlag();
            }
            else if (segmentState.HasInvisibleFlag())
            {
                Invisible = segmentState.Invisible;
            }
            if (textState.HasRenderingModeFlag())
            {
                RenderingMode = textState.GetRenderingMode();
            }
            else if (segmentState.HasRenderingModeFlag())
            {
                RenderingMode = segmentState.RenderingMode;
            }
            if (textState.HasHorizontalAlignmentFlag())
            {
                HorizontalAlignment = textState.horizontalAlignment;
            }
            else if (segmentState.HasHorizontalAlignmentFlag())
            {
                HorizontalAlignment = segmentState.horizontalAlignment;
            }
            if (textState.HasVerticalAlignmentFlag())
            {
                SetVerticalAlignmentValue(textState.verticalAlignment);
            }
            else if (segmentState.HasVerticalAlignmentFlag())
            {
                SetVerticalAlignmentValue(segmentState.verticalAlignment);
            }
        }
        else
        {
            // Plain source: only properties whose flags the source set are copied, each through
            // its setter, so the same flags become set on this state.
            if (textState.HasFontFlag())
            {
                Font = textState.GetFont();
            }
            if (textState.HasFontSizeFlag())
            {
                FontSize = textState.GetFontSize();
            }
            if (textState.HasCharacterSpacingFlag())
            {
                CharacterSpacing = textState.GetCharacterSpacing();
            }
            if (textState.HasForegroundColorFlag())
            {
                ForegroundColor = textState.foregroundColorReal;
            }
            if (textState.HasStrokingColorFlag())
            {
                StrokingColor = textState.segmentTextStrokingColor;
            }
            if (textState.HasLineSpacingFlag())
            {
                LineSpacing = textState.GetLineSpacingValue();
            }
            if (textState.HasHorizontalScalingFlag())
            {
                HorizontalScaling = textState.horizontalScalingValue;
            }
            if (textState.HasTextMatrixFlag())
            {
                SetTextMatrixValue(textState.GetTextMatrix());
            }
            if (textState.HasWordSpacingFlag())
            {
                WordSpacing = textState.GetWordSpacing();
            }
            if (textState.HasFontStyleFlag())
            {
                FontStyle = textState.GetFontStyle();
            }
            if (textState.HasBackgroundColorFlag())
            {
                BackgroundColor = textState.GetBackgroundColor();
            }
            if (textState.HasUnderlineFlag())
            {
                Underline = textState.GetUnderlineFlag();
            }
            if (textState.HasStrikeOutFlag())
            {
                StrikeOut = textState.GetStrikeOutFlag();
            }
            if (textState.HasInvisibleFlag())
            {
                Invisible = textState.GetInvisibleFlag();
            }
            if (textState.HasRenderingModeFlag())
            {
                RenderingMode = textState.GetRenderingMode();
            }
            if (textState.HasHorizontalAlignmentFlag())
            {
                HorizontalAlignment = textState.horizontalAlignment;
            }
            if (textState.HasVerticalAlignmentFlag())
            {
                SetVerticalAlignmentValue(textState.verticalAlignment);
            }
            // The left offset is copied only when this state's offset is near zero and the
            // source's is not. For example, this 0 and source 12.5 give 12.5, while this 5 stays
            // 5.
            if (Math.Abs(GetLeftOffset()) < 0.001 && Math.Abs(textState.GetLeftOffset()) > 0.001)
            {
                SetLeftOffset(textState.GetLeftOffset());
            }
            // Same rule with a 0.1 threshold for the tab offset, and the tab leader type travels
            // with it.
            if (Math.Abs(GetTabOffset()) < 0.1 && Math.Abs(textState.GetTabOffset()) > 0.1)
            {
                SetTabOffset(textState.GetTabOffset());
                SetTabLeaderType(textState.GetTabLeaderType());
            }
            if (textState.HasScriptFlag())
            {
                superscriptSubscriptChanged = textState.superscriptSubscriptChanged;
                Superscript = textState.Superscript;
                Subscript = textState.Subscript;
            }
        }
        // Runs for every path, including after CopyAllFrom. The dictionary is duplicated so that
        // edits on either state do not reach the other.
        if (textState.GetHasCharacterAdjustmentsValue() && textState.GetCharacterAdjustmentsValue() != null)
        {
            SetHasCharacterAdjustmentsValue(true);
            SetCharacterAdjustmentsValue(new Dictionary<int, double>(textState.GetCharacterAdjustmentsValue()));
        }
    }

    /// <summary>
    /// Font, size, character spacing, fill, scaling, matrix and word spacing are copied
    /// unconditionally through the source's public getters, so an attached source gives its live
    /// block values. The remaining properties are copied only when flagged. Stroking color, line
    /// spacing, alignments and offsets are not copied.
    /// </summary>
    private void CopyAllFrom(TextState textState)
    {
        Font = textState.Font;
        FontSize = textState.FontSize;
        CharacterSpacing = textState.CharacterSpacing;
        ForegroundColor = textState.ForegroundColor;
        HorizontalScaling = textState.HorizontalScaling;
        SetTextMatrixValue(textState.GetTextMatrixCopy());
        WordSpacing = textState.WordSpacing;
        if (textState.HasFontStyleFlag())
        {
            FontStyle = textState.GetFontStyle();
        }
        if (textState.HasBackgroundColorFlag())
        {
            BackgroundColor = textState.GetBackgroundColor();
        }
        if (textState.HasUnderlineFlag())
        {
            Underline = textState.GetUnderlineFlag();
        }
        if (textState.HasStrikeOutFlag())
        {
            StrikeOut = textState.GetStrikeOutFlag();
        }
        if (textState.HasInvisibleFlag())
        {
            Invisible = textState.GetInvisibleFlag();
        }
        if (textState.HasRenderingModeFlag())
        {
            RenderingMode = textState.GetRenderingMode();
        }
        // The shrink marker is copied before the script setters run. As traced in Clone, this
        // keeps an already shrunk size from being shrunk a second time.
        if (textState.HasScriptFlag())
        {
            superscriptSubscriptChanged = textState.superscriptSubscriptChanged;
            Superscript = textState.Superscript;
            Subscript = textState.Subscript;
        }
        if (textState.GetHasCharacterAdjustmentsValue() && textState.GetCharacterAdjustmentsValue() != null)
        {
            SetHasCharacterAdjustmentsValue(true);
            SetCharacterAdjustmentsValue(new Dictionary<int, double>(textState.GetCharacterAdjustmentsValue()));
        }
    }

    /// <summary>
    /// Assigns each flagged decoration back to itself so its setter runs again. When attached, this
    /// removes and re-adds the underline, strike-out or background in the block after a font, size,
    /// scaling or script change.
    /// </summary>
    private void ReapplyDecorations()
    {
        if (HasBackgroundColorFlag())
        {
            BackgroundColor = GetBackgroundColor();
        }
        if (HasUnderlineFlag())
        {
            Underline = GetUnderlineFlag();
        }
        if (HasStrikeOutFlag())
        {
            StrikeOut = GetStrikeOutFlag();
        }
    }

    /// <summary>
    /// Chooses the conversion by the runtime type of the color space. Any other type, and null
    /// (which matches no `is` pattern), gives black.
    /// </summary>
    private static Color FromColorSpace(IPathSource colorSpace)
    {
        if (colorSpace is RgbColorSpace rgbColorSpace)
        {
            return FromRgbColorSpace(rgbColorSpace);
        }
        if (colorSpace is CmykColorSpace cmykColorSpace)
        {
            return FromCmykColorSpace(cmykColorSpace);
        }
        if (colorSpace is GrayColorSpace grayColorSpace)
        {
            return FromGrayColorSpace(grayColorSpace);
        }
        return Color.FromRgb(System.Drawing.Color.Black);
    }

    /// <summary>
    /// Needs an attached state. A color with a pattern color space is resolved through the block
    /// for the given rectangle; any other color is converted by its component count.
    /// </summary>
    internal IPathSource ToSegmentColor(Color color, Rectangle rectangle)
    {
        if (color.PatternColorSpace != null)
        {
            return textBlock.GetPatternColorSpace(color.PatternColorSpace, rectangle);
        }
        return ToColorSpace(parsedState.GetFillColorSpace(), color);
    }

    internal static IPathSource ToColorSpace(IPathSource colorSpace, Color color)
    {
        return ToColorSpaceFromColor(color);
    }

    /// <summary>
    /// Picks the color space from the number of components: 1 gives gray, 3 gives RGB and 4 gives
    /// CMYK. Any other count gives an RGB black, for example a 2-component color.
    /// </summary>
    internal static IPathSource ToColorSpaceFromColor(Color color)
    {
        if (color.Data.Length == 1)
        {
            return ToGrayColorSpace(color);
        }
        if (color.Data.Length == 3)
        {
            return ToRgbColorSpace(color);
        }
        if (color.Data.Length == 4)
        {
            return ToCmykColorSpace(color);
        }
        return new RgbColorSpace(0.0, 0.0, 0.0);
    }

    /// <summary>
    /// Converts through ToRgb first, so a gray or CMYK color is also turned into three RGB
    /// components.
    /// </summary>
    internal static RgbColorSpace ToRgbColorSpace(Color color)
    {
        Color rgb = color.ToRgb();
        return new RgbColorSpace(rgb.Data[0], rgb.Data[1], rgb.Data[2]);
    }

    internal static Color FromRgbColorSpace(RgbColorSpace colorSpace)
    {
        return Color.FromRgb(colorSpace.GetRed(), colorSpace.GetGreen(), colorSpace.GetBlue());
    }

    internal static GrayColorSpace ToGrayColorSpace(Color color)
    {
        return new GrayColorSpace(color.ToGray().Data[0]);
    }

    internal static Color FromGrayColorSpace(GrayColorSpace colorSpace)
    {
        return Color.FromGray(colorSpace.GetGray());
    }

    internal static CmykColorSpace ToCmykColorSpace(Color color)
    {
        Color cmyk = color.ToCmyk();
        return new CmykColorSpace(cmyk.Data[0], cmyk.Data[1], cmyk.Data[2], cmyk.Data[3]);
    }

    internal static Color FromCmykColorSpace(CmykColorSpace colorSpace)
    {
        return Color.FromCmyk(colorSpace.GetCyan(), colorSpace.GetMagenta(), colorSpace.GetYellow(), colorSpace.GetBlack());
    }

    /// <summary>
    /// In this class it returns the stored matrix instance itself, the same reference GetTextMatrix
    /// returns.
    /// </summary>
    internal virtual Matrix GetTextMatrixCopy()
    {
        return GetTextMatrix();
    }

    /// <summary>
    /// Flags and stores the matrix first. When attached, it flushes the segment and passes the six
    /// elements A through F to the block.
    /// </summary>
    internal virtual void SetTextMatrixValue(Matrix matrix)
    {
        SetTextMatrixFlag(true);
        SetTextMatrix(matrix);
        if (GetAttachment() != AttachmentState.Attached)
        {
            return;
        }
        textSegment.FlushChanges();
        // The matrix is stored again only when the block reports the write succeeded.
        if (textBlock.SetTextMatrix(new double[6] { matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F }))
        {
            SetTextMatrix(matrix);
        }
    }

    /// <summary>
    /// The setter flags and stores the value, then when attached flushes the segment and sets the
    /// block's spacing. Widths depend on spacing, so the cache is cleared in both modes.
    /// </summary>
    public virtual float CharacterSpacing
    {
        get
        {
            return GetCharacterSpacing();
        }
        set
        {
            SetCharacterSpacingFlag(true);
            SetCharacterSpacingValue(value);
            if (GetAttachment() == AttachmentState.Attached)
            {
                // The value is written again after FlushChanges, so the field holds the new
                // spacing after the flush.
                textSegment.FlushChanges();
                SetCharacterSpacingValue(value);
                textSegment.GetTextBlock().SetCharacterSpacing(value);
            }
            ClearMeasureCache();
        }
    }

    /// <summary>
    /// Line spacing is kept locally only. It is never pushed into the block and does not clear the
    /// measure cache.
    /// </summary>
    public virtual float LineSpacing
    {
        get
        {
            return GetLineSpacingValue();
        }
        set
        {
            SetLineSpacingFlag(true);
            SetLineSpacingValue(value);
        }
    }

    /// <summary>
    /// Scaling is a percentage used by MeasureString. Decorations are redone before the cache is
    /// cleared and handlers are raised, so handlers see the updated state.
    /// </summary>
    public virtual float HorizontalScaling
    {
        get
        {
            return horizontalScalingValue;
        }
        set
        {
            SetHorizontalScalingFlag(true);
            horizontalScalingValue = value;
            if (GetAttachment() == AttachmentState.Attached)
            {
                textSegment.FlushChanges();
                textSegment.GetTextBlock().SetHorizontalScaling(value);
                horizontalScalingValue = value;
            }
            ReapplyDecorations();
            ClearMeasureCache();
            if (horizontalScalingChanged != null)
            {
                horizontalScalingChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Turning subscript on first turns superscript off, which may restore the size, and then
    /// shrinks FontSize by 0.583 once. For example, 12 becomes 6.996. Turning it off while
    /// superscript is also off divides by 0.583, giving back 12. Sizes below 0.01 in magnitude are
    /// never rescaled.
    /// </summary>
    public virtual bool Subscript
    {
        get
        {
            return subscript;
        }
        set
        {
            SetScriptFlag(true);
            // Switching straight from superscript to subscript keeps the size. The superscript
            // setter first restores 6.996 to 12 and clears the marker, then this setter shrinks 12
            // back to 6.996.
            if (value)
            {
                Superscript = false;
            }
            subscript = value;
            if (value && !superscriptSubscriptChanged && Math.Abs(FontSize) >= 0.01)
            {
                FontSize = (float)((double)FontSize * 0.583);
                superscriptSubscriptChanged = true;
            }
            // The shrink is undone only if this setter or Superscript did it, as recorded by
            // superscriptSubscriptChanged. A size set by the caller while shrunk is divided as
            // well.
            if (!value && !Superscript && superscriptSubscriptChanged && Math.Abs(FontSize) >= 0.01)
            {
                FontSize = (float)((double)FontSize / 0.583);
                superscriptSubscriptChanged = false;
            }
            if (GetAttachment() == AttachmentState.Attached)
            {
                textSegment.FlushChanges();
                textSegment.GetTextBlock().SetSubscript(value);
            }
            ReapplyDecorations();
            ClearMeasureCache();
        }
    }

    /// <summary>
    /// Mirror of Subscript: turning superscript on clears subscript first, and the same 0.583
    /// factor and marker govern resizing.
    /// </summary>
    public virtual bool Superscript
    {
        get
        {
            return superscript;
        }
        set
        {
            SetScriptFlag(true);
            if (value)
            {
                Subscript = false;
            }
            superscript = value;
            if (value && !superscriptSubscriptChanged && Math.Abs(FontSize) >= 0.01)
            {
                FontSize = (float)((double)FontSize * 0.583);
                superscriptSubscriptChanged = true;
            }
            if (!value && !Subscript && superscriptSubscriptChanged && Math.Abs(FontSize) >= 0.01)
            {
                FontSize = (float)((double)FontSize / 0.583);
                superscriptSubscriptChanged = false;
            }
            if (GetAttachment() == AttachmentState.Attached)
            {
                textSegment.FlushChanges();
                textSegment.GetTextBlock().SetSuperscript(value);
            }
            ReapplyDecorations();
            ClearMeasureCache();
        }
    }

    /// <summary>
    /// Must be called by any change that alters measured widths, because cached entries are keyed
    /// only by the string.
    /// </summary>
    private void ClearMeasureCache()
    {
        hashMeasureString.Clear();
    }

    /// <summary>
    /// When attached, the spacing is stored again after FlushChanges and then the stored value is
    /// written to the block. Word spacing does not clear the measure cache.
    /// </summary>
    public virtual float WordSpacing
    {
        get
        {
            return GetWordSpacing();
        }
        set
        {
            SetWordSpacingFlag(true);
            SetWordSpacing(value);
            if (GetAttachment() == AttachmentState.Attached)
            {
                textSegment.FlushChanges();
                SetWordSpacing(value);
                textSegment.GetTextBlock().SetWordSpacing(GetWordSpacing());
            }
        }
    }

    /// <summary>
    /// Returns the stored value when it is true, explicitly set, or the state is detached.
    /// Otherwise it asks the block whether the segment's character range contains invisible text. A
    /// true answer is kept and ends later queries; a false answer is queried again on the next
    /// read.
    /// </summary>
    public virtual bool Invisible
    {
        get
        {
            if (GetInvisibleFlag() || HasInvisibleFlag() || GetAttachment() != AttachmentState.Attached)
            {
                return GetInvisibleFlag();
            }
            SetInvisibleFlag(textSegment.GetTextBlock().ContainsInvisibleText(textSegment.StartCharIndex, textSegment.EndCharIndex));
            return GetInvisibleFlag();
        }
        // Also forces the rendering mode: true gives Invisible and false gives FillText, so
        // setting false discards any other mode such as a stroke mode.
        set
        {
            SetInvisibleOverride(true);
            SetInvisibleFlag(value);
            SetRenderingModeFlag(true);
            SetRenderingMode(value ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
            if (GetAttachment() != AttachmentState.Attached)
            {
                return;
            }
            textSegment.FlushChanges();
            SetInvisibleFlag(value);
            // The block's mode is changed only when its parsed mode differs from the new local
            // mode.
            if (textSegment.GetTextBlock().GetTextState().GetRenderingMode() != (int)GetRenderingMode())
            {
                textSegment.GetTextBlock().SetRenderingMode(GetInvisibleFlag() ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
            }
        }
    }

    /// <summary>
    /// When attached, the getter ignores the stored mode and reads the parsed state's mode on every
    /// call.
    /// </summary>
    public virtual TextRenderingMode RenderingMode
    {
        get
        {
            if (GetAttachment() == AttachmentState.Attached)
            {
                return (TextRenderingMode)parsedState.GetRenderingMode();
            }
            return GetRenderingMode();
        }
        set
        {
            SetRenderingModeFlag(true);
            SetRenderingMode(value);
            // Any mode other than Invisible clears the invisible override. After that,
            // HasInvisibleFlag is false, and Clone and ApplyChangesFrom stop copying Invisible.
            if (value == TextRenderingMode.Invisible)
            {
                SetInvisibleOverride(true);
                SetInvisibleFlag(true);
            }
            else
            {
                SetInvisibleOverride(false);
                SetInvisibleFlag(false);
            }
            if (GetAttachment() != AttachmentState.Attached)
            {
                return;
            }
            SetRenderingMode(value);
            // Unlike most setters, the segment is flushed only when the block actually needs a
            // different mode.
            if (textSegment.GetTextBlock().GetTextState().GetRenderingMode() != (int)GetRenderingMode())
            {
                textSegment.FlushChanges();
                textSegment.GetTextBlock().SetRenderingMode(value);
            }
        }
    }

    internal virtual bool GetHasCharacterAdjustmentsValue()
    {
        return GetHasCharacterAdjustments();
    }

    internal virtual void SetHasCharacterAdjustmentsValue(bool value)
    {
        SetHasCharacterAdjustments(value);
    }

    internal virtual Dictionary<int, double> GetCharacterAdjustmentsValue()
    {
        return GetCharacterAdjustments();
    }

    /// <summary>
    /// The has-flag follows the dictionary. Null gives false and any dictionary, even an empty one,
    /// gives true. The cache is cleared because adjustments change widths.
    /// </summary>
    internal virtual void SetCharacterAdjustmentsValue(Dictionary<int, double> value)
    {
        SetCharacterAdjustments(value);
        SetHasCharacterAdjustments(GetCharacterAdjustments() != null);
        ClearMeasureCache();
    }

    /// <summary>
    /// When attached, the size is read from the block's metrics rather than from the stored field.
    /// The setter writes through metrics and SyncMetrics, and then notifies the horizontal-scaling
    /// handlers rather than the font handlers.
    /// </summary>
    public virtual float FontSize
    {
        get
        {
            if (GetAttachment() == AttachmentState.Attached)
            {
                return metrics.GetFontSize();
            }
            return GetFontSize();
        }
        set
        {
            SetFontSizeFlag(true);
            SetFontSize(value);
            if (GetAttachment() == AttachmentState.Attached)
            {
                textSegment.FlushChanges();
                metrics.SetFontSize(value);
                SyncMetrics();
            }
            ReapplyDecorations();
            ClearMeasureCache();
            if (horizontalScalingChanged != null)
            {
                horizontalScalingChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// When attached, it transforms the points (0, Truncate(size)) and (0, Absolute(size)) through
    /// the block's transform and returns the second y minus the first. For an identity transform
    /// giving -3 and 9, the result is 12. When detached, it returns the font node's descent minus
    /// its ascent at the current size.
    /// </summary>
    internal virtual float MeasureLineHeight()
    {
        if (GetAttachment() == AttachmentState.Attached)
        {
            double x = 0.0;
            double y = 0.0;
            double descentY;
            // FontSize here is the public getter, so the attached metrics size is used.
            textBlock.GetTextState().GetTransform().Transform(x, textBlock.GetTextState().GetFont().Truncate(FontSize), out x, out descentY);
            double ascentY;
            textBlock.GetTextState().GetTransform().Transform(y, textBlock.GetTextState().GetFont().Absolute(FontSize), out y, out ascentY);
            // When A and D of the transform are both within ±0.001, the transformed x outputs
            // replace the y outputs before taking the difference.
            if (textBlock.GetTextState().GetTransform().GetA() > -0.001 && textBlock.GetTextState().GetTransform().GetA() < 0.001 && textBlock.GetTextState().GetTransform().GetD() > -0.001 && textBlock.GetTextState().GetTransform().GetD() < 0.001)
            {
                descentY = x;
                ascentY = y;
            }
            return (float)(0.0 - descentY + ascentY);
        }
        return (float)(0.0 - Font.GetFontNode().GetMetrics().GetAscent(FontSize) + Font.GetFontNode().GetMetrics().GetDescent(FontSize));
    }

    /// <summary>
    /// The getter rebinds the font wrapper to the block's parsed font whenever the two differ, so
    /// an attached state always reports the font the block currently uses.
    /// </summary>
    public virtual Font Font
    {
        get
        {
            if (GetAttachment() == AttachmentState.Attached && parsedState.GetFont() != GetFont().GetCurrentFont())
            {
                GetFont().Rebind(textBlock.Owner, parsedState.GetFont());
            }
            return GetFont();
        }
        set
        {
            SetFontFlag(true);
            SetFont(value);
            if (GetAttachment() == AttachmentState.Attached)
            {
                textSegment.FlushChanges();
                IFormattingOptions resolvedFont = null;
                // A font program with inner bounds that reports bold is resolved with those
                // bounds. Any other program is adapted to the segment text. If neither gives a
                // result, the font node is resolved instead.
                if (value.GetFontProgram() != null)
                {
                    if (value.GetFontProgram().GetInnerBounds() != null && value.GetFontProgram().IsBold())
                    {
                        resolvedFont = textBlock.ResolveFont(value.GetFontProgram().GetInnerBounds(), value.IsEmbedded, value.IsSubset, textSegment.Text, textSegment.GetTextContext(), value.GetFontProgram(), value);
                    }
                    else
                    {
                        resolvedFont = textBlock.AdaptFont(value.GetFontProgram(), textSegment.Text);
                    }
                }
                if (resolvedFont == null)
                {
                    resolvedFont = textBlock.ResolveFont(value.GetFontNode(), value.IsEmbedded, value.IsSubset, textSegment.Text, textSegment.GetTextContext(), null, value);
                }
                // SetFont has already stored value, so GetFont returns the new font and the rebind
                // targets it. It happens only when the font has no program yet or the resolved
                // index differs.
                if (resolvedFont != null && (GetFont().GetFontProgram() == null || GetFont().GetFontProgram().GetIndex() != resolvedFont.GetIndex()))
                {
                    GetFont().Rebind(textBlock.Owner, resolvedFont);
                }
                // When the resolved font came from a different node, the segment text is assigned
                // to itself so the segment setter runs again with the new font.
                if (resolvedFont != null && value.GetFontNode() != resolvedFont.GetSource())
                {
                    textSegment.Text = textSegment.Text;
                }
            }
            ReapplyDecorations();
            // Font change handlers run after decorations are redone and the cache is cleared.
            ClearMeasureCache();
            if (fontChanged != null)
            {
                fontChanged(this, EventArgs.Empty);
            }
        }
    }

    private void OnSegmentChanged(object sender, EventArgs e)
    {
        if (GetAttachment() == AttachmentState.Attached)
        {
            textSegment.Text = textSegment.Text;
        }
    }

    /// <summary>
    /// When attached, the color is recomputed from the parsed fill on each read. For rendering mode
    /// 1 with a line width above one tenth of the font size, the stroke color is returned instead.
    /// For example, size 12 gives a threshold of 1.2, so a width of 1.5 reports the stroke color.
    /// </summary>
    public virtual Color ForegroundColor
    {
        get
        {
            if (GetAttachment() == AttachmentState.Attached)
            {
                foregroundColorReal = FromColorSpace(parsedState.GetFillColorSpace());
                if (parsedState.GetRenderingMode() == 1 && parsedState.GetLineWidth() > parsedState.GetFontSize() / 10f)
                {
                    foregroundColorReal = StrokingColor;
                }
            }
            return foregroundColorReal;
        }
        set
        {
            SetForegroundColorInternal(value, null);
        }
    }

    /// <summary>
    /// When attached, the stroke color is rebuilt from the parsed stroke color space on every read.
    /// </summary>
    public virtual Color StrokingColor
    {
        get
        {
            if (GetAttachment() == AttachmentState.Attached)
            {
                return FromColorSpace(parsedState.GetStrokeColorSpace());
            }
            return segmentTextStrokingColor;
        }
        set
        {
            SetStrokingColorInternal(value, null);
        }
    }

    /// <summary>
    /// The rectangle is used only for pattern colors, through ToSegmentColor. The alpha goes to the
    /// block separately as value.A.
    /// </summary>
    internal void SetForegroundColorInternal(Color value, Rectangle rectangle)
    {
        SetForegroundColorFlag(true);
        foregroundColorReal = value;
        if (GetAttachment() == AttachmentState.Attached)
        {
            // A segment covering the whole block text, from 0 to length - 1, writes directly
            // without a flush. For 10 characters, 0..9 writes directly and 2..9 flushes first.
            if (textSegment.StartCharIndex != 0 || textSegment.EndCharIndex != textBlock.GetTextBuilder().GetText().Length - 1)
            {
                textSegment.FlushChanges();
            }
            textBlock.SetFillColor(ToSegmentColor(value, rectangle), value.A);
            foregroundColorReal = value;
        }
    }

    /// <summary>
    /// Same flow as the fill color, but no alpha is passed to the block.
    /// </summary>
    internal void SetStrokingColorInternal(Color value, Rectangle rectangle)
    {
        SetStrokingColorFlag(true);
        segmentTextStrokingColor = value;
        if (GetAttachment() != AttachmentState.Attached)
        {
            return;
        }
        if (textSegment.StartCharIndex != 0 || textSegment.EndCharIndex != textBlock.GetTextBuilder().GetText().Length - 1)
        {
            textSegment.FlushChanges();
        }
        textBlock.SetStrokeColor(ToSegmentColor(value, rectangle));
        segmentTextStrokingColor = value;
    }

    /// <summary>
    /// An explicit flag wins. Otherwise, when the options ask for it, the block's annotations are
    /// searched and a found underline is cached as true. The getter never resets the value to
    /// false.
    /// </summary>
    public virtual bool Underline
    {
        get
        {
            if (GetAttachment() == AttachmentState.Attached)
            {
                if (HasUnderlineFlag())
                {
                    return GetUnderlineFlag();
                }
                if (textSegment != null && textSegment.TextEditOptions != null && textSegment.TextEditOptions.ToAttemptGetUnderlineFromSource && textBlock != null)
                {
                    List<AnnotationItem> items = textBlock.GetAnnotations(stateLock.GetResources(), false);
                    if (textBlock.FindUnderline(items) != null)
                    {
                        SetUnderlineFlag(true);
                    }
                }
            }
            return GetUnderlineFlag();
        }
        set
        {
            // Setting false clears the explicit bit, so a false underline is treated as unset and
            // is not copied by Clone, ApplyChangesFrom or WriteXml.
            if (!value)
            {
                SetUnderlineFlagSet(false);
                SetUnderlineFlag(value);
                if (GetAttachment() == AttachmentState.Attached)
                {
                    textSegment.FlushChanges();
                    if (textSegment.TextEditOptions != null && textSegment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                    {
                        ApplyUnderlineToSegment(GetUnderlineFlag());
                    }
                    textBlock.RemoveUnderline();
                }
            }
            else
            {
                SetUnderlineFlagSet(true);
                SetUnderlineFlag(value);
                if (GetAttachment() == AttachmentState.Attached)
                {
                    textSegment.FlushChanges();
                    if (textSegment.TextEditOptions != null && textSegment.TextEditOptions.ToAttemptGetUnderlineFromSource)
                    {
                        ApplyUnderlineToSegment(GetUnderlineFlag());
                    }
                    textBlock.AddUnderline(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns true without changes if the block already has the underline applied. Otherwise it
    /// applies the underline when bounds can be found and returns true, and returns false when no
    /// bounds are found.
    /// </summary>
    internal bool ApplyUnderlineToSegment(bool underline)
    {
        bool flag = textBlock.IsUnderlineApplied();
        if (!flag)
        {
            Rectangle bounds;
            if (textBlock.TryGetUnderlineBounds(out bounds))
            {
                textBlock.ApplyUnderline(bounds, underline);
                return true;
            }
        }
        return flag;
    }

    /// <summary>
    /// Same pattern as Underline, except that the annotation search runs without checking any edit
    /// options. Setting false likewise clears the explicit bit.
    /// </summary>
    public virtual bool StrikeOut
    {
        get
        {
            if (GetAttachment() == AttachmentState.Attached)
            {
                if (HasStrikeOutFlag())
                {
                    return GetStrikeOutFlag();
                }
                if (textSegment != null && textBlock != null)
                {
                    List<AnnotationItem> items = textBlock.GetAnnotations(stateLock.GetResources(), false);
                    if (textBlock.FindStrikeOut(items) != null)
                    {
                        SetStrikeOutFlag(true);
                    }
                }
            }
            return GetStrikeOutFlag();
        }
        set
        {
            if (!value)
            {
                SetStrikeOutFlagSet(false);
                SetStrikeOutFlag(value);
                if (GetAttachment() == AttachmentState.Attached)
                {
                    textSegment.FlushChanges();
                    textBlock.RemoveStrikeOut();
                }
            }
            else
            {
                SetStrikeOutFlagSet(true);
                SetStrikeOutFlag(value);
                if (GetAttachment() == AttachmentState.Attached)
                {
                    textSegment.FlushChanges();
                    textBlock.AddStrikeOut(true);
                }
            }
        }
    }

    /// <summary>
    /// The getter can take the color from a background annotation's fill color space, but only when
    /// the underline-from-source option is on. Assigning Color.Empty clears the flag and removes
    /// the background from the block.
    /// </summary>
    public virtual Color BackgroundColor
    {
        get
        {
            if (GetAttachment() == AttachmentState.Attached)
            {
                if (HasBackgroundColorFlag())
                {
                    return GetBackgroundColor();
                }
                if (textSegment != null && textSegment.TextEditOptions != null && textSegment.TextEditOptions.ToAttemptGetUnderlineFromSource && textBlock != null)
                {
                    AnnotationItem result = null;
                    List<AnnotationItem> items = textBlock.GetAnnotations(stateLock.GetResources(), false);
                    result = textBlock.FindBackground(items);
                    if (result != null)
                    {
                        SetBackgroundColor(FromColorSpace(result.GetGraphicsState().GetTextState().GetFillColorSpace()));
                    }
                }
            }
            return GetBackgroundColor();
        }
        set
        {
            if (value == Color.Empty)
            {
                SetBackgroundColorFlag(false);
                SetBackgroundColor(value);
                if (GetAttachment() != AttachmentState.Attached)
                {
                    return;
                }
                if (textSegment.StartCharIndex != 0 || textSegment.EndCharIndex != textBlock.GetTextBuilder().GetText().Length - 1)
                {
                    textSegment.FlushChanges();
                }
                textBlock.RemoveBackground();
                return;
            }
            SetBackgroundColorFlag(true);
            SetBackgroundColor(value);
            if (GetAttachment() != AttachmentState.Attached)
            {
                return;
            }
            if (textSegment.StartCharIndex != 0 || textSegment.EndCharIndex != textBlock.GetTextBuilder().GetText().Length - 1)
            {
                textSegment.FlushChanges();
            }
            // Unlike the fill and stroke setters, this converts by component count directly and
            // ignores pattern color spaces.
            textBlock.SetBackground(ToColorSpaceFromColor(value), true);
        }
    }

    /// <summary>
    /// Merges a style bit into result with a bitwise OR.
    /// </summary>
    private static void AddStyle(FontStyles style, ref FontStyles result)
    {
        result = result | style;
    }

    /// <summary>
    /// Resolution order: an explicit style, then a stored Bold or Italic, then Regular if no font
    /// is flagged. After that come the font node's flags, a numeric descriptor entry below -1.0 for
    /// italic, and substrings of the font name. The fallback covered below comes last. A
    /// FontNotFoundException anywhere gives Regular.
    /// </summary>
    public virtual FontStyles FontStyle
    {
        get
        {
            FontStyles result = FontStyles.Regular;
            if (HasFontStyleFlag())
            {
                return GetFontStyle();
            }
            try
            {
                // A stored Bold or Italic bit is returned even without the explicit flag, for
                // example a style assigned through SetFontStyle directly.
                if ((GetFontStyle() & FontStyles.Bold) != 0 || (GetFontStyle() & FontStyles.Italic) != 0)
                {
                    return GetFontStyle();
                }
                result = FontStyles.Regular;
                if (!HasFontFlag())
                {
                    return result;
                }
                if (Font.GetFontNode() != null)
                {
                    if ((Font.GetFontNode().GetFlags() & FontStyleFlags.Bold) != 0)
                    {
                        AddStyle(FontStyles.Bold, ref result);
                    }
                    if ((Font.GetFontNode().GetFlags() & FontStyleFlags.Italic) != 0)
                    {
                        AddStyle(FontStyles.Italic, ref result);
                    }
                }
                // The descriptor is consulted only when the font node gave neither bold nor
                // italic.
                if (result == FontStyles.Regular && Font.GetFontProgram() != null)
                {
                    FontDescriptorDictionary descriptor = Font.GetFontProgram().GetPageSetup() as FontDescriptorDictionary;
                    if (descriptor != null && descriptor.GetEntries().ContainsKey(StringTable.GetString(-1036569094)) && descriptor.GetEntries()[StringTable.GetString(-1036569094)].AsNumber().GetValue() < -1.0)
                    {
                        AddStyle(FontStyles.Italic, ref result);
                    }
                }
                // The name checks add to whatever the flags found. For example, a node with only
                // the italic flag plus a bold name substring gives Bold|Italic.
                string fontName = Font.FontName;
                if (fontName.Contains(StringTable.GetString(-1036566880)) || fontName.Contains(StringTable.GetString(-1036705692)))
                {
                    AddStyle(FontStyles.Bold, ref result);
                }
                if (fontName.Contains(StringTable.GetString(-1036672512)) || fontName.Contains(StringTable.GetString(-1036705786)) || fontName.Contains(StringTable.GetString(-1036609773)) || fontName.Contains(StringTable.GetString(-1036668418)))
                {
                    AddStyle(FontStyles.Italic, ref result);
                }
                if (result != FontStyles.Regular)
                {
                    return result;
                }
                // This is reached only when nothing else gave a style. A flagged FillThenStrokeText
                // rendering mode is reported as Bold, and when the segment has a page the issue is
                // logged there.
                if (HasRenderingModeFlag() && RenderingMode == TextRenderingMode.FillThenStrokeText)
                {
                    AddStyle(FontStyles.Bold, ref result);
                    if (textSegment != null && textSegment.GetTextBlock() != null)
                    {
                        Page page = textSegment.GetTextBlock().GetTextState().GetPage() as Page;
                        if (page != null)
                        {
                            string message = string.Format(StringTable.GetString(-1036397461), textSegment.Text, textSegment.Position);
                            page.ReportIssue(message);
                        }
                    }
                }
                return result;
            }
            catch (FontNotFoundException)
            {
                return FontStyles.Regular;
            }
        }
        // Always flags and stores the requested style. When a font is flagged, it looks for a font
        // of the same name, with the subset prefix stripped, in that style and assigns it with the
        // old embedding setting. Any exception after the style is stored ends the setter, and the
        // stored style is kept.
        set
        {
            SetFontStyleFlag(true);
            SetFontStyle(value);
            try
            {
                if (!HasFontFlag())
                {
                    return;
                }
                Font font = null;
                try
                {
                    // A PdfException during the lookup keeps the current font and moves on to the
                    // synthetic-style step.
                    font = FontRepository.FindFont(FontNameCleaner.StripSubsetPrefix(Font.FontName), value);
                    if (font != null)
                    {
                        font.IsEmbedded = Font.IsEmbedded;
                        Font = font;
                        SetFontStyle(value);
                    }
                }
                catch (PdfException)
                {
                }
                if (GetAttachment() != AttachmentState.Attached)
                {
                    return;
                }
                // Marks each requested style that the current font node does not have. For
                // example, Bold|Italic on a node flagged only Bold leaves just the italic marker,
                // so only Italic is synthesized.
                bool flag = false;
                bool flag2 = false;
                if ((value & FontStyles.Bold) != 0 && (Font.GetFontNode().GetFlags() & FontStyleFlags.Bold) == 0)
                {
                    flag = true;
                }
                if ((value & FontStyles.Italic) != 0 && (Font.GetFontNode().GetFlags() & FontStyleFlags.Italic) == 0)
                {
                    flag2 = true;
                }
                if (flag && flag2)
                {
                    textSegment.FlushChanges();
                    textBlock.ApplySyntheticStyle(FontStyles.Bold | FontStyles.Italic);
                }
                else if (flag)
                {
                    textSegment.FlushChanges();
                    textBlock.ApplySyntheticStyle(FontStyles.Bold);
                }
                else if (flag2)
                {
                    textSegment.FlushChanges();
                    textBlock.ApplySyntheticStyle(FontStyles.Italic);
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Alignment is kept locally and never pushed into the block.
    /// </summary>
    public virtual HorizontalAlignment HorizontalAlignment
    {
        get
        {
            return horizontalAlignment;
        }
        set
        {
            SetHorizontalAlignmentFlag(true);
            horizontalAlignment = value;
        }
    }

    internal virtual VerticalAlignment GetVerticalAlignmentValue()
    {
        return verticalAlignment;
    }

    /// <summary>
    /// Flags and stores the alignment only.
    /// </summary>
    internal virtual void SetVerticalAlignmentValue(VerticalAlignment value)
    {
        SetVerticalAlignmentFlag(true);
        verticalAlignment = value;
    }

    /// <summary>
    /// The raw color and scaling accessors below set no flag and push nothing to the block, unlike
    /// the matching properties.
    /// </summary>
    internal Color GetForegroundColorValue()
    {
        return foregroundColorReal;
    }

    internal void SetForegroundColorValue(Color value)
    {
        foregroundColorReal = value;
    }

    internal Color GetStrokingColorValue()
    {
        return segmentTextStrokingColor;
    }

    internal void SetStrokingColorValue(Color value)
    {
        segmentTextStrokingColor = value;
    }

    internal float GetHorizontalScalingValue()
    {
        return horizontalScalingValue;
    }

    internal void SetHorizontalScalingValue(float value)
    {
        horizontalScalingValue = value;
    }

    /// <summary>
    /// The origin has no flag bit, and none of ApplyChangesFrom, CopyAllFrom or Clone copies it.
    /// </summary>
    public virtual CoordinateOrigin CoordinateOrigin
    {
        get
        {
            return textCoordinateOrigin;
        }
        set
        {
            textCoordinateOrigin = value;
        }
    }

    internal double GetLeftOffset()
    {
        return leftOffset;
    }

    internal void SetLeftOffset(double value)
    {
        leftOffset = value;
    }

    internal double GetTabOffset()
    {
        return tabOffset;
    }

    internal void SetTabOffset(double value)
    {
        tabOffset = value;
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
    /// The whole explicit-property mask at once. SetFlagBits replaces every bit without changing
    /// any stored value, and leaves invisibleSet untouched.
    /// </summary>
    internal int GetFlagBits()
    {
        return flagBits;
    }

    internal void SetFlagBits(int value)
    {
        flagBits = value;
    }

    /// <summary>
    /// Returns a cached width when one exists. Otherwise the raw width comes from the font program
    /// when attached, or from the font node when detached. The detached path transforms script text
    /// through a language mapper first and sums glyph widths for Type3 fonts. Spacing, scaling and
    /// adjustments are then applied, and the result is cached.
    /// </summary>
    private double MeasureString(string str, bool ignoreItalic)
    {
        if (hashMeasureString.ContainsKey(str))
        {
            return hashMeasureString[str];
        }
        double num;
        if (GetAttachment() == AttachmentState.Attached)
        {
            double num2 = Font.GetFontProgram().ComputeWidth(str, (double)FontSize);
            if (!ignoreItalic && HasFontStyleFlag() && (GetFontStyle() & FontStyles.Italic) != 0)
            {
                double num3 = Font.GetFontProgram().ComputeWidth(new string(str[str.Length - 1], 1), (double)FontSize);
                num = num2 + num3 * 0.0;
            }
            else
            {
                num = num2;
            }
        }
        else
        {
            // Text that has a mapper is measured in its transformed form. The segment's options,
            // when present, choose the transformation behavior.
            LanguageFontMapper mapper = LanguageFontMapper.Find(str);
            double num4;
            if (mapper != null)
            {
                TextEditOptions.LanguageTransformation languageTransformationBehavior = TextEditOptions.LanguageTransformation.Default;
                if (textSegment != null && textSegment.TextEditOptions != null)
                {
                    languageTransformationBehavior = textSegment.TextEditOptions.LanguageTransformationBehavior;
                }
                string str2 = mapper.Transform(str, true, languageTransformationBehavior);
                num4 = Font.GetFontNode().GetMetrics().MeasureWidth(str2, FontSize);
            }
            else if (Font.GetFontNode() is Type3Glyph)
            {
                num4 = MeasureGlyphWidths(str, (double)FontSize);
            }
            else
            {
                num4 = Font.GetFontNode().GetMetrics().MeasureWidth(str, FontSize);
            }
            if (!ignoreItalic && HasFontStyleFlag() && (GetFontStyle() & FontStyles.Italic) != 0)
            {
                double num5 = Font.GetFontNode().GetMetrics().MeasureWidth(new string(str[str.Length - 1], 1), FontSize);
                num = num4 + num5 * 0.0;
            }
            else
            {
                num = num4;
            }
        }
        // Character spacing is added once per UTF-16 char and scaled together with the glyph
        // widths. For example, a raw width of 50 for "abcd" with spacing 1 gives 54, and scaling
        // 80 makes it 43.2.
        num += (double)CharacterSpacing * (double)str.Length;
        double num6 = num * (double)HorizontalScaling / 100.0;
        // Each adjustment is added after scaling if its index is below the string length. With {1:
        // 2.0, 10: 5.0} and "abcd", only the first applies, so 43.2 becomes 45.2.
        if (GetCharacterAdjustmentsValue() != null)
        {
            foreach (KeyValuePair<int, double> pair in GetCharacterAdjustmentsValue())
            {
                if (str.Length > pair.Key)
                {
                    num6 += pair.Value;
                }
            }
        }
        // The cache key is the string alone. The size, spacing, scaling, font and character
        // adjustment setters clear the cache. Any other change that alters widths must also call
        // ClearMeasureCache, or stale widths are returned.
        hashMeasureString[str] = num6;
        return num6;
    }

    /// <summary>
    /// Each code point's glyph width is normalized to 1000 units per em and then scaled by size
    /// over 1000. A missing glyph uses DefaultGlyph. For example, a width of 1024 at 2048 units per
    /// em counts 500, and two such glyphs at size 12 give 12.
    /// </summary>
    private double MeasureGlyphWidths(string text, double fontSize)
    {
        uint[] textUtf32 = GetTextUtf32(text);
        double num = 0.0;
        for (int i = 0; i < textUtf32.Length; i++)
        {
            Measurement glyph = Font.GetFontNode().GetCharMap().GetGlyph(textUtf32[i]);
            if (glyph == null)
            {
                glyph = DefaultGlyph.GetInstance();
            }
            num += Font.GetFontNode().GetMetrics().GetGlyphWidth(glyph) / Font.GetFontNode().GetMetrics().GetUnitsPerEm() * 1000.0;
        }
        return num * fontSize / 1000.0;
    }

    /// <summary>
    /// Splits the string into code points rather than UTF-16 chars.
    /// </summary>
    private static uint[] GetTextUtf32(string text)
    {
        uint num = 0u;
        List<uint> list = new List<uint>();
        for (int i = 0; i < text.Length; i++)
        {
            try
            {
                // ConvertToUtf32 reads a full surrogate pair starting at i. A value above 0xFFFF
                // means two chars were used, so i is advanced past the low surrogate. For example,
                // "a" followed by U+1F600 gives two entries.
                int num2 = char.ConvertToUtf32(text, i);
                num = (uint)num2;
                if (num > 65535)
                {
                    i++;
                }
                list.Add(num);
            }
            catch (Exception ex)
            {
                list.Add(text[i]);
                Diagnostics2.Log(ex);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Public measurement always passes ignoreItalic as true.
    /// </summary>
    public virtual double MeasureString(string str)
    {
        return MeasureString(str, ignoreItalic: true);
    }

    /// <summary>
    /// Returns the font program's character width at the stored size. It reads the raw field, not
    /// the attached metrics size.
    /// </summary>
    public double MeasureHeight(char character)
    {
        return Font.GetFontProgram().ComputeCharWidth(character, GetFontSize());
    }

    /// <summary>
    /// Measures the string at size 1 and divides the rectangle width by it. For example, 120 over 6
    /// gives 20. A zero width divides by 1, so the result is the rectangle width itself.
    /// </summary>
    internal virtual double MeasureWidthRatio(string str, Rectangle rec)
    {
        double num;
        if (GetAttachment() == AttachmentState.Attached)
        {
            num = Font.GetFontProgram().ComputeWidth(str, 1.0);
        }
        else
        {
            num = Font.GetFontNode().GetMetrics().MeasureWidth(str, 1.0);
        }
        return rec.Width / ((num == 0.0) ? 1.0 : num);
    }

    /// <summary>
    /// This is default only with the named font or no font, size 10 or 0, zero spacings, black text,
    /// no background and no explicit style, underline or strike-out.
    /// </summary>
    internal bool IsDefaultStyle()
    {
        // The checks read the public getters, so an attached state is tested against its live
        // block values.
        if (Font != null && Font.FontName != StringTable.GetString(-1036958861))
        {
            return false;
        }
        if (FontSize != 10f && FontSize != 0f)
        {
            return false;
        }
        if (CharacterSpacing == 0f && ForegroundColor.IsSameColor(Color.Black) && LineSpacing == 0f && WordSpacing == 0f)
        {
            return !HasFontStyleFlag() && !HasUnderlineFlag() && !HasStrikeOutFlag() && (BackgroundColor == null || BackgroundColor.IsSameColor(Color.Empty));
        }
        return false;
    }

    /// <summary>
    /// Writes nothing for a default style. Otherwise it writes one element with an attribute for
    /// each flagged property.
    /// </summary>
    internal void WriteXml(XmlTextWriter writer, string nodeName)
    {
        if (IsDefaultStyle())
        {
            return;
        }
        writer.WriteStartElement(nodeName);
        if (HasFontFlag())
        {
            writer.WriteAttributeString(StringTable.GetString(-1036692097), Font.FontName);
        }
        if (HasFontSizeFlag())
        {
            writer.WriteAttributeString(StringTable.GetString(-1036049062), FontSize.ToString());
        }
        if (HasCharacterSpacingFlag())
        {
            writer.WriteAttributeString(StringTable.GetString(-1036047701), CharacterSpacing.ToString());
        }
        // Foreground and background are written by value, not by flag: foreground whenever it is
        // not black, and background whenever it is neither null nor Empty.
        if (!ForegroundColor.IsSameColor(Color.Black))
        {
            writer.WriteAttributeString(StringTable.GetString(-1036397339), ForegroundColor.ToString());
        }
        if (BackgroundColor != null && !BackgroundColor.IsSameColor(Color.Empty))
        {
            writer.WriteAttributeString(StringTable.GetString(-1036876455), BackgroundColor.ToString());
        }
        if (HasLineSpacingFlag())
        {
            writer.WriteAttributeString(StringTable.GetString(-1036003127), LineSpacing.ToString());
        }
        if (HasWordSpacingFlag())
        {
            writer.WriteAttributeString(StringTable.GetString(-1036049122), WordSpacing.ToString());
        }
        if (HasFontStyleFlag())
        {
            writer.WriteAttributeString(StringTable.GetString(-1036397317), Convert.ToInt32(GetFontStyle()).ToString());
        }
        if (HasUnderlineFlag())
        {
            writer.WriteAttributeString(StringTable.GetString(-1036142185), Underline.ToString());
        }
        if (HasStrikeOutFlag())
        {
            writer.WriteAttributeString(StringTable.GetString(-1036142169), StrikeOut.ToString());
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// Matches each attribute against the same names WriteXml uses and assigns it through the
    /// public setter, so every attribute read also sets its flag. Unknown attributes are ignored.
    /// </summary>
    internal void ReadXml(XmlReader reader)
    {
        for (int i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            string name = reader.Name;
            if (name == StringTable.GetString(-1036692097))
            {
                Font = FontRepository.FindFont(reader.Value);
            }
            else if (name == StringTable.GetString(-1036049062))
            {
                FontSize = Convert.ToSingle(reader.Value);
            }
            else if (name == StringTable.GetString(-1036047701))
            {
                CharacterSpacing = Convert.ToSingle(reader.Value);
            }
            else if (name == StringTable.GetString(-1036876455))
            {
                BackgroundColor = Color.Parse(reader.Value);
            }
            else if (name == StringTable.GetString(-1036397339))
            {
                ForegroundColor = Color.Parse(reader.Value);
            }
            else if (name == StringTable.GetString(-1036049122))
            {
                WordSpacing = Convert.ToSingle(reader.Value);
            }
            else if (name == StringTable.GetString(-1036003127))
            {
                LineSpacing = Convert.ToSingle(reader.Value);
            }
            else if (name == StringTable.GetString(-1036397317))
            {
                FontStyle = (FontStyles)Convert.ToInt32(reader.Value);
            }
            else if (name == StringTable.GetString(-1036142185))
            {
                Underline = Convert.ToBoolean(reader.Value);
            }
            else if (name == StringTable.GetString(-1036142169))
            {
                StrikeOut = Convert.ToBoolean(reader.Value);
            }
        }
        bool flag = false;
        // flag tells the loop to examine the node the reader already rests on instead of reading
        // the next one.
        while (flag || reader.Read())
        {
            flag = false;
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    if (reader.Name == StringTable.GetString(-1036397429))
                    {
                        // A tab-stop child element requires this instance to be a
                        // TextFragmentState. The cast throws for a plain TextState.
                        TextFragmentState textFragmentState = (TextFragmentState)this;
                        textFragmentState.SetTabStops(new TabStops());
                        textFragmentState.TabStops.ReadXml(reader);
                        // Advances four nodes past the tab-stop content and then examines the
                        // landing node without reading again. Any other element, text node or end
                        // element ends the read.
                        reader.Read();
                        reader.Read();
                        reader.Read();
                        reader.Read();
                        flag = true;
                        break;
                    }
                    return;
                case XmlNodeType.Text:
                    return;
                case XmlNodeType.EndElement:
                    return;
            }
        }
    }

    /// <summary>
    /// Builds a new detached state and copies only flagged properties through their setters, so the
    /// copy ends up with matching flags. The text matrix, vertical alignment, coordinate origin,
    /// offsets and character adjustments are not copied.
    /// </summary>
    internal virtual TextState Clone()
    {
        TextState textState = new TextState();
        if (HasFontFlag())
        {
            textState.Font = GetFont();
        }
        if (HasFontSizeFlag())
        {
            textState.FontSize = FontSize;
        }
        if (HasCharacterSpacingFlag())
        {
            textState.CharacterSpacing = GetCharacterSpacing();
        }
        if (HasForegroundColorFlag())
        {
            textState.ForegroundColor = foregroundColorReal;
        }
        if (HasStrokingColorFlag())
        {
            textState.StrokingColor = segmentTextStrokingColor;
        }
        if (HasLineSpacingFlag())
        {
            textState.LineSpacing = GetLineSpacingValue();
        }
        if (HasHorizontalScalingFlag())
        {
            textState.HorizontalScaling = horizontalScalingValue;
        }
        if (HasWordSpacingFlag())
        {
            textState.WordSpacing = GetWordSpacing();
        }
        if (HasFontStyleFlag())
        {
            textState.FontStyle = GetFontStyle();
        }
        if (HasBackgroundColorFlag())
        {
            textState.BackgroundColor = GetBackgroundColor();
        }
        if (HasUnderlineFlag())
        {
            textState.Underline = GetUnderlineFlag();
        }
        if (HasStrikeOutFlag())
        {
            textState.StrikeOut = GetStrikeOutFlag();
        }
        // Invisible is copied before RenderingMode, and the rendering-mode setter then resets the
        // invisible flags to match the mode.
        if (HasInvisibleFlag())
        {
            textState.Invisible = GetInvisibleFlag();
        }
        if (HasRenderingModeFlag())
        {
            textState.RenderingMode = GetRenderingMode();
        }
        if (HasHorizontalAlignmentFlag())
        {
            textState.HorizontalAlignment = horizontalAlignment;
        }
        // The shrink marker is copied first so that the size is not shrunk again. With a flagged
        // size of 6.996 and superscript on, the inner Subscript reset restores 12 and the
        // Superscript setter shrinks it back to 6.996.
        if (HasScriptFlag())
        {
            textState.superscriptSubscriptChanged = superscriptSubscriptChanged;
            textState.Superscript = Superscript;
            textState.Subscript = Subscript;
        }
        return textState;
    }
}
