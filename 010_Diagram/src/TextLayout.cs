/*
 * Lays out the text of one shape as positioned TextShape runs grouped into TextFlow lines. The
 * caller first sets the fonts, locale, paragraph and tabs, then feeds runs through AppendTxt or
 * AppendText. LayoutText sends each run down one of three paths: horizontal wrapping, a
 * right-to-left path that places reordered words leftwards, or LayoutVertical for column text. The
 * paths share a cursor in position and the open line in currentLine, and NewLine or
 * NewVerticalLine aligns and spaces that line, stores it in lines and opens a new one. FinishLines
 * flushes the last line, shifts all lines vertically and returns their runs in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Diagram;

internal sealed class TextLayout
{
    #region #fields
    /// <summary>
    /// Layout cursor. X advances along a horizontal line, and decreases in the right-to-left path.
    /// Y is the line's vertical position for horizontal text and the advance down the column for
    /// vertical text.
    /// </summary>
    private PointF position;
    /// <summary>
    /// Closed lines in the order they were finished; each line is told its index through
    /// SetIndentLimit when it is added.
    /// </summary>
    private ShapeCollection2 lines;
    /// <summary>
    /// Line that is being filled. NewLine and NewVerticalLine store it in lines and replace it with
    /// a new TextFlow.
    /// </summary>
    private TextFlow currentLine;
    /// <summary>
    /// baseFont drives line spacing, break rules, bullets and separators; textFont is where
    /// SelectFont starts; fallbackFont and symbolFont replace it for text with characters above
    /// 255. baseFont and textFont are dereferenced without checks, so both must be set before any
    /// text is laid out.
    /// </summary>
    private TextMeasurer baseFont, textFont, fallbackFont, symbolFont;
    /// <summary>
    /// Used by SelectFont to choose the symbol font and by AddWords to justify one character at a
    /// time.
    /// </summary>
    private int localeId;

    /// <summary>
    /// Colour handed to every TextShape this class creates.
    /// </summary>
    private ArgbColor textMode = ArgbColor.Black;
    private HorzAlignValue horzAlign;
    /// <summary>
    /// Set by each horizontal NewLine. From then on GetLineSpacing sizes negative line spacing from
    /// baseFont's size instead of view.GetTextSize.
    /// </summary>
    private bool lineBroken;
    /// <summary>
    /// True until a bullet has been drawn for the current paragraph; the paragraph-break paths set
    /// it again so the next paragraph gets its own bullet.
    /// </summary>
    private bool bulletPending = true;
    /// <summary>
    /// True right after a paragraph break and cleared by the next ordinary character or tab;
    /// GetVerticalSpacing reads it.
    /// </summary>
    private bool afterBreak;
    /// <summary>
    /// In the right-to-left path, stops a final label that contains the break string from closing
    /// the line.
    /// </summary>
    private bool keepOpen;
    /// <summary>
    /// Set once a tab followed by U+3000 has been seen. After that, MoveToNextTab for some base
    /// fonts treats the cursor as being at least ten default tab widths minus 0.5 along.
    /// </summary>
    private bool ideographicTab;
    /// <summary>
    /// Decided once in the constructor; lets AddTextRun store the paragraph's space-after as the
    /// line's left margin, which FinishLines later turns into a vertical shift.
    /// </summary>
    private bool applySpaceAfter;
    /// <summary>
    /// Gap between a bullet and the text after it. The bullet methods recompute it, and the
    /// vertical fit tests add it to the column height.
    /// </summary>
    private float bulletIndent;
    private VerticalAlignValue verticalAlign = VerticalAlignValue.Middle;
    /// <summary>
    /// tabs holds the stops given to SetTabs. effectiveTabs is rebuilt by BuildTabs from them,
    /// offset by the left margin and filled out with default stops.
    /// </summary>
    private TabCollection tabs, effectiveTabs;
    private Para paragraph;
    /// <summary>
    /// Line, before and after spacing of the current paragraph. They start at zero inches and
    /// SetParagraph replaces them with the paragraph's own values.
    /// </summary>
    private DoubleValue spLine, spBefore, spAfter;
    /// <summary>
    /// Counts paragraph breaks met so far; GetVerticalSpacing applies space-before only when it is
    /// not zero.
    /// </summary>
    private int paragraphCount;
    /// <summary>
    /// Starts as the view's left text margin. SetParagraph resets it to LeftMargin() + IndentLeft()
    /// when the paragraph has a left indent, and the vertical fit tests read it.
    /// </summary>
    private float leftOffset;
    private RectangleF textRect;
    private float defaultTabSize;
    /// <summary>
    /// Index into the current line's runs from which MoveWrappedRuns may carry runs to the next
    /// line; 0 means no wrap point is set.
    /// </summary>
    private int wrapRunIndex;
    private ShapeView view;
    /// <summary>
    /// Page scale given to the constructor; tab positions in MoveToNextTab, line spacing and
    /// paragraph spacing are divided by it.
    /// </summary>
    private double scale;
    /// <summary>
    /// True when the text rectangle has zero width and its width is a formula. LayoutText then
    /// widens the available width by the text's own measured width.
    /// </summary>
    private bool autoWidth;
    private bool rightToLeft;
    /// <summary>
    /// Both are recorded by NextTabPosition. LayoutText checks them when a run ends on a tab, and
    /// tabOverflow is only ever set to true.
    /// </summary>
    private AlignmentValue lastTabAlignment;
    private bool tabOverflow;
    private IWarningCallback warningCallback;
    /// <summary>
    /// Switches MeasureWidth, AddTextRun and AddRightToLeftWord to measuring or placing one
    /// character at a time, with lower-case letters drawn upper-cased at 0.78 of the font size.
    /// </summary>
    private bool smallCaps;

    // start offset of each text run in the concatenated text
    private IDictionary<Txt, int> txtOffsets = new Dictionary<Txt, int>();
    // the whole text of the shape
    private string fullText = String.Empty;
    // start offsets of the words in the whole text
    private int[] wordStarts;

    /// <summary>
    /// Pattern loaded from the string table for SplitWords. Its groups 1, 5 and 6 decide whether a
    /// match that ends exactly at the end of the text is kept.
    /// </summary>
    private static Regex wordPattern = new Regex(StringTable.GetString2(-231284740));
    #endregion

    #region #methods

    /// <summary>
    /// Reads the margins, text rectangle, vertical alignment and direction from the view and opens
    /// the first line. It then indexes the text's words. The fonts are not set here.
    /// </summary>
    public TextLayout(ShapeView shapeView, double pageScale, IWarningCallback callback)
    {
        leftOffset = shapeView.GetTextLeftMargin();
        textRect = shapeView.GetTextRect();

        warningCallback = callback;

        // A zero width whose value comes from a formula is treated as a width that grows with the
        // text; see LayoutText.
        if (textRect.Width == 0 && shapeView.TextWidthIsFormula())
        {
            autoWidth = true;
        }

        // Middle is used when the shape has no text block or when afys() on the block returns
        // true; otherwise the block's own setting is used.
        if (shapeView.GetTextBlock() == null || shapeView.GetTextBlock().afys())
            verticalAlign = VerticalAlignValue.Middle;
        else
            verticalAlign = shapeView.GetTextBlock().VerticalAlign.Value;

        lines = new ShapeCollection2();

        spLine = new DoubleValue(0, MeasureConst.IN);
        spBefore = new DoubleValue(0, MeasureConst.IN);
        spAfter = new DoubleValue(0, MeasureConst.IN);

        position = new PointF(0, 0);

        view = shapeView;
        scale = pageScale;
        // The direction test uses the shape's afpx() text, but only when the view has text at all;
        // otherwise the empty string is tested.
        String text1 = view.GetText() == null ? String.Empty : view.GetShape().afpx();
        rightToLeft = RunMerger.fmv(text1);
        // with more than one paragraph the spacing has to be handled
        if (shapeView.GetShape().Paras != null && shapeView.GetShape().Paras.Count > 1)
        {
            // The last paragraph is skipped. Any earlier paragraph whose SpAfter is 0, or whose
            // SpLine is set to something other than -1.2, turns applySpaceAfter on. For example,
            // SpAfter 0.1 with a default SpLine leaves it off.
            foreach (Para para in shapeView.GetShape().Paras)
            {
                if (para.IX != shapeView.GetShape().Paras.Count - 1)
                {
                    if (para.SpAfter.Value == 0 || !para.SpLine.IsDefault && para.SpLine.Value != -1.2)
                    {
                        applySpaceAfter = true;
                        break;
                    }
                }
            }
        }

        // Vertical text direction opens the first line with its vertical flag set; both branches
        // mark the first line with true as their fourth argument.
        if (shapeView.GetTextBlock() != null && shapeView.GetTextBlock().TextDirection.Value == TextDirectionValue.Vertical)
        {
            currentLine = new TextFlow(0, textRect.Width, view, true, true, rightToLeft);
        }
        else
        {
            currentLine = new TextFlow(0, textRect.Width, view, true, false, rightToLeft);
        }

        // Runs last so the Txt offsets and word starts exist before any run is laid out;
        // StartsWord, FollowsTab and GetUppercasedText depend on them.
        IndexWords();
    }

    public bool IsSmallCaps()
    {
        return smallCaps;
    }

    public void SetSmallCaps(bool value)
    {
        this.smallCaps = value;
    }

    public bool IsKeepOpen()
    {
        return keepOpen;
    }

    public void SetKeepOpen(bool value)
    {
        keepOpen = value;
    }

    public void SetBaselineY(float y)
    {
        // A negative baseline has baseFont's descent added. For example, y = -0.1 with a descent
        // of 0.05 becomes -0.05. A positive y is stored as given.
        if (y < 0)
            y = y + baseFont.Descent();
        position.Y = y;
    }

    public void SetBaseFont(TextMeasurer font)
    {
        baseFont = font;
    }

    public void SetTextFont(TextMeasurer font)
    {
        textFont = font;
    }

    public void SetFallbackFont(TextMeasurer font)
    {
        fallbackFont = font;
    }

    public void SetSymbolFont(TextMeasurer font)
    {
        symbolFont = font;
    }

    public void SetLocaleId(int value)
    {
        localeId = value;
    }

    public void SetTextMode(ArgbColor value)
    {
        textMode = value;
    }

    public ArgbColor GetTextMode()
    {
        return textMode;
    }

    /// <summary>
    /// Only takes effect while the current line has no runs, so paragraph settings cannot change
    /// partway through a line.
    /// </summary>
    public void SetParagraph(Para para)
    {
        if (currentLine.GetRuns().Count != 0)
        {
            return;
        }
        paragraph = para;
        if (para != null)
        {
            // right to left paragraphs swap left and right alignment
            if (para.Flags.Value == BOOL.True)
            {
                ShapeAttributeCollector collector = new ShapeAttributeCollector(view.GetShape(), para);
                FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
                // Right-to-left paragraphs resolve the alignment through a formula evaluator, with
                // the stored value as the default, then swap left and right. A result of LeftAlign
                // becomes RightAlign; centre and the justify values are kept.
                double num = evaluator.ResolveNumber(para.HorzAlign.Ufe, (int)para.HorzAlign.Value);
                HorzAlignValue horzAlignValue = (HorzAlignValue)(int)num;
                if (horzAlignValue == HorzAlignValue.LeftAlign)
                {
                    horzAlign = HorzAlignValue.RightAlign;
                }
                else if (horzAlignValue == HorzAlignValue.RightAlign)
                {
                    horzAlign = HorzAlignValue.LeftAlign;
                }
                else
                    horzAlign = (HorzAlignValue)(int)num;
            }
            else
            {
                horzAlign = para.HorzAlign.Value;
            }

            // These replace the spacing values for every later line, including the vertical
            // spacing helpers.
            spLine = para.SpLine;
            spBefore = para.SpBefore;
            spAfter = para.SpAfter;

            // leftOffset and bulletIndent change only when IndLeft is set. bulletIndent takes the
            // raw indent value, not divided by page scale as IndentLeft() does; the bullet methods
            // later recompute it.
            if (!para.IndLeft.IsDefault)
            {
                leftOffset = LeftMargin() + IndentLeft();
                if (!para.Bullet.IsDefault && para.Bullet.Value != BulletValue.None)
                {
                    bulletIndent = (float)para.IndLeft.Value;
                }
            }
        }
    }

    public void SetTabs(TabCollection tabCollection, float defaultSize)
    {
        // Only stores the values; BuildTabs turns them into effectiveTabs on the next AppendTxt.
        tabs = tabCollection;
        defaultTabSize = defaultSize;
    }

    public void AppendTxt(Txt txt)
    {
        // Empty runs add nothing and do not rebuild the tabs.
        if (txt.Text.Length == 0)
        {
            return;
        }
        String text = txt.Text;
        // Rebuilt for every run, so the stops follow the current paragraph's margin and indent.
        BuildTabs();
        // At the start of a wrapped vertical line with no runs and X at zero, Y moves down by the
        // paragraph's raw left and first-line indents. This needs a paragraph to have been set.
        if (currentLine.IsWrapped() && currentLine.GetRuns().Count == 0 && position.X == 0 &&
            view.GetTextBlock().TextDirection.Value == TextDirectionValue.Vertical)
        {
            position.Y += (float)paragraph.IndLeft.Value + (float)paragraph.IndFirst.Value;
        }

        TextMeasurer font = textFont;
        // Capitalization comes from textFont. acwb() returning true skips it; AllCapitalLetters
        // upper-cases the whole run, and InitialCapitalLettersOnly upper-cases only letters at
        // word starts found by IndexWords.
        if (font.GetCapitalization() != null && !font.GetCapitalization().acwb())
        {
            if (font.GetCapitalization().Value == CaseValue.AllCapitalLetters)
            {
                text = text.ToUpper();
            }
            else if (font.GetCapitalization().Value == CaseValue.InitialCapitalLettersOnly)
            {
                text = GetUppercasedText(txt);
            }
        }

        // A run equal to either of two string-table values is not drawn. It closes the line with
        // spacing and the line-spacing flag, without justification, and sets the bullet to be
        // drawn again.
        if (text == StringTable.GetString2(-231431176) || text == StringTable.GetString2(-231431227))
        {
            afterBreak = true;
            bulletPending = true;
            this.NewLine(true, false, true);
            return;
        }

        // A run equal to this string-table value moves the cursor to the next tab from a
        // left-started line and draws nothing.
        if (text == StringTable.GetString2(-231468283))
        {
            StartLineLeft();
            MoveToNextTab(string.Empty);
            return;
        }

        // Whether the run starts a word decides whether it may wrap to a new line, and whether it
        // comes right after a tab decides how that wrap is done.
        this.LayoutText(text, StartsWord(txt), FollowsTab(txt), false);
    }

    private void BuildTabs()
    {
        // The collection is reused and cleared, so stops from the previous run do not build up.
        if (effectiveTabs == null)
            effectiveTabs = new TabCollection(null);
        else
        {
            effectiveTabs.Clear();
        }
        // A default tab size of 0.001 or less is replaced by 0.5; this also stops the count below
        // from dividing by zero.
        if (defaultTabSize <= 0.001)
        {
            defaultTabSize = 0.5f;
        }

        float last;
        // With no tabs, the only explicit stop is at the left margin plus the left indent; a
        // negative indent is left out.
        if (tabs == null || tabs.Count == 0)
        {
            if (IndentLeft() < 0)
            {
                last = LeftMargin();
            }
            else
            {
                last = LeftMargin() + IndentLeft();
            }

            Tab firstTab = new Tab(null);
            firstTab.Position.Value = last;
            effectiveTabs.Add(firstTab);
        }
        else
        {
            // Each given stop is shifted by the left margin and keeps its alignment. The last one
            // in the collection's order marks where default stops begin.
            foreach (Tab source in tabs)
            {
                Tab tab = new Tab(null);
                tab.Position.Value = source.Position.Value + LeftMargin();
                tab.Alignment.Value = source.Alignment.Value;
                effectiveTabs.Add(tab);
            }

            last = (float)effectiveTabs[effectiveTabs.Count - 1].Position.Value;
        }

        // Default stops are multiples of defaultTabSize past the left margin that lie beyond the
        // last explicit stop. With width 3, scale 1, size 0.5, margin 0.1, indent 0.25 and no
        // tabs, the stops are 0.35, 0.6, 1.1, 1.6, 2.1, 2.6, 3.1 and 3.6.
        int count = (int)(textRect.Width / scale / defaultTabSize) + 1;
        // When 50 or more default stops would be needed, for example a wide rectangle or a tiny
        // tab size, none are added.
        if (count < 50)
        {
            for (int i = 0; i <= count; i++)
            {
                if (defaultTabSize * i + LeftMargin() > last + 1.0E-5)
                {
                    last = defaultTabSize * i + LeftMargin();
                    Tab tab = new Tab(null);
                    tab.Position.Value = last;
                    effectiveTabs.Add(tab);
                }
            }
        }
    }

    /// <summary>
    /// Text supplied as a plain string, not a Txt run. It has no word index, so it is always laid
    /// out as a word start with no tab before it.
    /// </summary>
    public void AppendText(string text, bool swapDirection)
    {
        // The same two string-table values as in AppendTxt close the line with spacing, but
        // through the NewLine overload that justifies and leaves the line-spacing flag off.
        if (text == StringTable.GetString2(-231431176) || text == StringTable.GetString2(-231431227))
        {
            afterBreak = true;
            bulletPending = true;
            this.NewLine(true);
            return;
        }

        this.LayoutText(text, true, false, swapDirection);
    }

    /// <summary>
    /// Flushes the open line, then adjusts each line's top. shift collects the margins that
    /// AddTextRun stored on the lines, and firstSpaceAfter pulls lines up that follow an empty
    /// line. Finally every run is gathered in line order.
    /// </summary>
    public ShapeList2 FinishLines()
    {
        TextFlow line;
        double shift = 0.0;
        bool trailingBreak = false;
        bool afterEmptyLine = false;
        double firstSpaceAfter = 0.0;
        // Only used when the shape has several paragraphs, the text is top aligned and the first
        // paragraph has a positive space-after.
        if (view.GetShape().Paras != null && view.GetShape().Paras.Count > 1 && !view.GetShape().Paras[0].SpAfter.IsDefault &&
            view.GetShape().Paras[0].SpAfter.Value > 0 && verticalAlign == VerticalAlignValue.Top)
        {
            firstSpaceAfter = view.GetShape().Paras[0].SpAfter.Value;
        }

        if (view.GetText() != null)
        {
            // After trailing carriage returns and line feeds are removed, a string-table value
            // still present in the text sets trailingBreak.
            String text = view.GetText().Value.advm().TrimEnd('\r');
            if (text.TrimEnd('\n').IndexOf(StringTable.GetString2(-231431227)) != -1)
            {
                trailingBreak = true;
            }
        }

        ShapeList2 result = new ShapeList2();
        // The open line is stored if it has runs or if IsWrapped is false. An empty line for which
        // IsWrapped is true is dropped.
        if (currentLine.GetRuns().Count > 0)
        {
            this.NewLine(false);
        }
        else if (!currentLine.IsWrapped())
        {
            this.NewLine(false);
        }

        for (int i = 0; i < lines.Count; i++)
        {
            line = lines[i];
            // A line's left margin counts only when trailingBreak is set and the line is not the
            // last. Every right margin subtracts 1.56 times its value; a right margin of 0.1
            // lowers shift by 0.156.
            if (line.LeftMargin() != 0)
            {
                if (trailingBreak && i != lines.Count - 1)
                {
                    shift += line.LeftMargin();
                }
            }

            if (line.RightMargin() != 0)
            {
                shift -= line.RightMargin() * 1.56f;
            }

            // Once any line follows an empty line, afterEmptyLine stays true, so every later line
            // is marked as aligned too.
            if (i > 0)
            {
                TextFlow previous = lines[i - 1];
                if (previous.GetRuns().Count == 0)
                {
                    afterEmptyLine = true;
                }
            }

            if (afterEmptyLine)
            {
                line.IsAligned(true);
            }
        }

        // Every line moves by half of the total shift. With shift = -0.156, each top drops by
        // 0.078, and aligned lines also rise by firstSpaceAfter.
        for (int j = 0; j < lines.Count; j++)
        {
            line = lines[j];
            if (line.IsAligned())
            {
                line.SetTop(line.GetOrigin().Y - (float)firstSpaceAfter - (float)shift / 2);
            }
            else
            {
                line.SetTop(line.GetOrigin().Y - (float)shift / 2);
            }

            // Runs come out line by line in stored order, so the result follows the layout order,
            // not the order of the source text.
            foreach (TextShape run in line.GetRuns())
            {
                result.AddAndGetIndex(run);
            }
        }

        return result;
    }

    private SizeF GetBlockSize()
    {
        // Width is the text rectangle plus the block's left and right margin values, which are
        // used here without the page-scale division that LeftMargin() and RightMargin() apply.
        // Height is the text rectangle's own height.
        SizeF sizeF = default(SizeF);
        TextBlock textBlock = view.GetTextBlock();
        float num = (!textBlock.RightMargin.IsDefault) ? ((float)textBlock.RightMargin.Value) : 0f;
        float num2 = (!textBlock.LeftMargin.IsDefault) ? ((float)textBlock.LeftMargin.Value) : 0f;
        RectangleF rectangleF = view.GetTextRect();
        sizeF.Width = (rectangleF.Width + num + num2);
        sizeF.Height = (view.GetTextRect().Height);
        return sizeF;
    }

    private bool HasActiveBullet()
    {
        // Same as HasBullet but also needs the current line's IsWrapped flag. The bullet is drawn
        // and sized only on such lines.
        return paragraph != null && !paragraph.Bullet.IsDefault &&
               paragraph.Bullet.Value != BulletValue.None && currentLine.IsWrapped();
    }

    private bool HasBullet()
    {
        return paragraph != null && !paragraph.Bullet.IsDefault && paragraph.Bullet.Value != BulletValue.None;
    }

    private float RightMargin()
    {
        // This and the three margin methods below return 0 for a default margin and otherwise the
        // block's value divided by the view's page scale.
        TextBlock textBlock = view.GetTextBlock();
        if (textBlock.RightMargin.IsDefault)
        {
            return 0f;
        }

        return ((float)textBlock.RightMargin.Value) / view.GetPageScale();
    }

    private float LeftMargin()
    {
        TextBlock textBlock = view.GetTextBlock();
        if (textBlock.LeftMargin.IsDefault)
        {
            return 0f;
        }

        return ((float)textBlock.LeftMargin.Value) / view.GetPageScale();
    }

    private float TopMargin()
    {
        TextBlock textBlock = view.GetTextBlock();
        if (textBlock.TopMargin.IsDefault)
        {
            return 0f;
        }

        return ((float)textBlock.TopMargin.Value) / view.GetPageScale();
    }

    private float BottomMargin()
    {
        TextBlock textBlock = view.GetTextBlock();
        if (textBlock.BottomMargin.IsDefault)
        {
            return 0f;
        }

        return ((float)textBlock.BottomMargin.Value) / view.GetPageScale();
    }

    private float IndentLeft()
    {
        // Unlike IndentRight and IndentFirst, a default IndLeft is not treated as 0; its stored
        // value is used divided by page scale.
        if (paragraph != null)
        {
            return ((float)paragraph.IndLeft.Value) / view.GetPageScale();
        }

        return 0f;
    }

    private float IndentRight()
    {
        if (paragraph != null)
        {
            if (paragraph.IndRight.IsDefault)
            {
                return 0f;
            }

            return ((float)paragraph.IndRight.Value) / view.GetPageScale();
        }

        return 0f;
    }

    private float IndentFirst()
    {
        if (paragraph != null && !paragraph.IndFirst.IsDefault)
        {
            return ((float)paragraph.IndFirst.Value) / view.GetPageScale();
        }

        return 0f;
    }

    private TabCollection GetEffectiveTabs()
    {
        // Built on first use if no run has built the tabs yet.
        if (effectiveTabs == null)
        {
            BuildTabs();
        }

        return effectiveTabs;
    }

    private bool HasLineContent()
    {
        // A line counts as started when it has runs or when the cursor has moved off its origin,
        // for example after a tab.
        if (currentLine.GetRuns().Count > 0)
        {
            return true;
        }

        return position.X != currentLine.GetOrigin().X;
    }

    private void StartLine(float width)
    {
        // Vertical lines keep their own Y positioning, so this does nothing for them.
        if (currentLine.IsVertical())
        {
            return;
        }

        // Runs only on an empty line. Right-to-left lines start at the right edge: width 4, right
        // indent 0.25 and right margin 0.1 give X = 3.65. The first-line indent is added on
        // wrapped lines, and a negative result becomes 0.
        if (!HasLineContent())
        {
            if (rightToLeft)
            {
                position.X = width - IndentRight() - RightMargin();
            }
            else
            {
                position.X = IndentLeft() + LeftMargin();
            }

            if (currentLine.IsWrapped())
            {
                position.X += IndentFirst();
            }

            if (position.X < 0f)
            {
                position.X = 0f;
            }

            currentLine.SetLeft(position.X);
        }
    }

    private void StartLineLeft()
    {
        // Same as StartLine but always starts from the left, which tabs and the left-to-right loop
        // need even when the text is right-to-left.
        if (currentLine.IsVertical())
        {
            return;
        }

        if (!HasLineContent())
        {
            position.X = IndentLeft() + LeftMargin();
            if (currentLine.IsWrapped())
            {
                position.X += IndentFirst();
            }

            if (position.X < 0f)
            {
                position.X = 0f;
            }

            currentLine.SetLeft(position.X);
        }
    }

    /**
     * Determines the width of the given text accounting for per character
     * spacing, taking into consideration whether or not to print the string
     * using small capitals.
     */
    private float MeasureWidth(string text)
    {
        float width = 0;
        TextMeasurer font = SelectFont(text);
        float spacing = 0;
        // Extra spacing is added once per character; infinite spacing is ignored.
        if (font.ExtraSpacing() != 0 && !float.IsInfinity(font.ExtraSpacing()))
        {
            spacing = font.ExtraSpacing();
        }

        if (!this.IsSmallCaps())
        {
            // Text for which RunMerger.fmv is true, in a font other than baseFont, is measured
            // word by word on spaces. Each separator is measured with baseFont. For "ab cd":
            // width(ab) + width(cd) + one separator + 5 × spacing.
            bool isRightToLeft = RunMerger.fmv(text);
            if (isRightToLeft && font.FontName() != baseFont.FontName())
            {
                String[] words = text.Split(' ');
                foreach (string word in words)
                {
                    width += font.MeasureScaledString(word);
                }

                width += baseFont.MeasureScaledString(StringTable.GetString2(-231421870)) * (words.Length - 1) + spacing * text.Length;
                return width;
            }
            else
            {
                return font.MeasureScaledString(text) + spacing * text.Length;
            }
        }

        // Text that is already all upper case is measured as it is. Otherwise upper-case
        // characters use the full font and upper-cased lower-case ones use a font at 0.78 of the
        // size, with 0.78 of the spacing. For "Ab" that is width(A) + small width(B).
        String upper = text.ToUpper();
        if (upper == text)
        {
            return font.MeasureScaledString(text) + spacing * text.Length;
        }

        TextMeasurer smallFont = FontCatalog.GetInstance().MeasureFont(font.FontName(),
            font.FontSize() * 0.78f, font.FontStyle());
        for (int i = 0; i < text.Length; i++)
        {
            if (upper[i] == text[i])
            {
                width += font.MeasureScaledString(upper[i].ToString()) + spacing;
            }
            else
            {
                width += smallFont.MeasureScaledString(upper[i].ToString()) + spacing * 0.78f;
            }
        }

        return width;
    }

    public bool ContainsText(Text text)
    {
        bool found = false;
        // Returns true at the first Txt run for which RunMerger.fmv is true; field runs and other
        // entries are skipped.
        for (int i = 0; i < text.Value.Count; i++)
        {
            FormatTxt formatTxt = text.Value[i];
            if (formatTxt is Txt)
            {
                string value = ((Txt)formatTxt).Text;
                if (RunMerger.fmv(value))
                {
                    return true;
                }
            }
        }

        return found;
    }

    private void IndexWords()
    {
        // Without text there is nothing to index; StartsWord and FollowsTab then return false for
        // every run.
        if (view == null || view.GetText() == null)
        {
            return;
        }

        Text shapeText = view.GetText();
        for (int i = 0; i < shapeText.Value.Count; i++)
        {
            FormatTxt formatTxt = shapeText.Value[i];
            if (formatTxt is Txt)
            {
                Txt text = (Txt)formatTxt;
                // Offsets are keyed by the Txt object, so each Txt object may appear only once in
                // the text; Dictionary.Add throws on a repeated key.
                txtOffsets.Add(text, fullText.Length);
                fullText += text.Text;
            }
        }

        // Word starts are found by searching for each word after the end of the previous one. For
        // "a  bc" the words are "a" and "bc" and their starts are 0 and 3. Searching from the end
        // of the previous word keeps a repeated word from matching an earlier copy.
        char[] separator = new char[] { ' ', '\r', '\n', '\t', '\u2028' };
        string[] array = fullText.Split(separator,
            StringSplitOptions.RemoveEmptyEntries);
        wordStarts = new int[array.Length];
        if (array.Length > 0)
        {
            wordStarts[0] = fullText.IndexOf(array[0], 0);
            for (int j = 1; j < array.Length; j++)
            {
                if (wordStarts[j - 1] + array[j - 1].Length < fullText.Length)
                {
                    wordStarts[j] = fullText.IndexOf(array[j], wordStarts[j - 1] + array[j - 1].Length);
                }
            }
        }
    }

    private bool IsEastAsianLocale(int value)
    {
        // The listed locale ids make AddWords justify one character at a time.
        switch (value)
        {
            case 4:
            case 31748:
            case 2052:
            case 3076:
            case 5124:
            case 4100:
            case 1028:
            case 1041:
            case 17:
            case 1042:
            case 18:
                return true;
            default:
                return false;
        }
    }

    /**
     * Gets the font to use for the given text.
     */
    private TextMeasurer SelectFont(string text)
    {
        TextMeasurer font = textFont;

        // non latin text takes the font from the complex script or symbol font
        if (!IsLatin(text))
        {
            // For non-Latin text, three locale ids take symbolFont when it is set; any other case
            // takes fallbackFont if set. Otherwise textFont stays.
            if ((localeId == 1037 || localeId == 2057 || localeId == 1025) && symbolFont != null)
            {
                font = symbolFont;
            }
            else if (fallbackFont != null)
            {
                font = fallbackFont;
            }
        }

        // Unless the chosen font's name contains a string-table value, GlyphRenderer checks that
        // the font has every glyph in the text and replaces it if not.
        if (font.FontName().IndexOf(StringTable.GetString2(-231348193)) == -1 && !GlyphRenderer.HasAllGlyphs(font, text))
        {
            font = GlyphRenderer.ResolveFont(font, text);
        }
        return font;
    }

    private bool IsLatin(string value)
    {
        // A null or empty string counts as Latin. Any character above 255 makes the text
        // non-Latin.
        if (value == null) return true;

        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if (!IsLatinChar(chars[i]))
            {
                return false;
            }
        }
        return true;
    }

    private bool IsLatinChar(char c)
    {
        return c <= 255;
    }

    private bool HasSurrogate(string value)
    {
        // A null string counts as containing a surrogate. IsSurrogate alone covers both high and
        // low surrogates.
        if (value == null) return true;

        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if (IsSurrogateChar(chars[i]))
            {
                return true;
            }
        }
        return false;
    }

    private bool IsSurrogateChar(char c)
    {
        return char.IsHighSurrogate(c) || char.IsLowSurrogate(c) || char.IsSurrogate(c);
    }

    private void LayoutVerticalSegments(string text, bool wrap)
    {
        // A leading line break closes the current line first. The text must not be empty, since
        // its first character is read.
        if (text.ToCharArray()[0] == '\n' || text.ToCharArray()[0] == '\u2028')
        {
            NewLine(true);
        }

        string[] parts = text.Split('\n', '\u2028');
        bool pendingTab = false;
        if (parts.Length == 0)
        {
            return;
        }

        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i];
            // Parts that are empty once the first control characters are removed add no text but
            // still get the new line below.
            if (StripControls(part) != string.Empty)
            {
                // A part without tabs is laid out normally, with a new line before the next part.
                if (part.IndexOf('\t') < 0)
                {
                    LayoutText(part, wrap, false, false);
                    if (i < parts.Length - 1)
                    {
                        NewLine(true);
                    }
                    continue;
                }

                // Text before the first tab that is more than the leading string-table characters
                // is added first, and the part keeps the tab and what follows.
                if (parts[i].TrimStart(StringTable.GetString2(-231421870).ToCharArray()).IndexOf('\t') > 0)
                {
                    string head = part.Substring(0, parts[i].IndexOf('\t'));
                    this.AddWords(head);
                    part = parts[i].Remove(0, parts[i].IndexOf('\t'));
                }

                string[] pieces = part.Split('\t');
                for (int j = 0; j < pieces.Length; j++)
                {
                    string piece = StripControls(pieces[j]);
                    if (piece.Trim() != string.Empty)
                    {
                        // Each non-blank piece moves to its tab, aligned by the piece's width. A
                        // piece that would pass the right edge also moves one more tab if an
                        // earlier blank piece set pendingTab.
                        if (position.X + this.MeasureWidth(piece) > textRect.Width + 0.055)
                        {
                            MoveToNextTab(piece);
                            if (pendingTab)
                            {
                                MoveToNextTab(string.Empty);
                            }
                        }
                        else
                        {
                            MoveToNextTab(piece);
                        }

                        // Pieces after the first are always allowed to wrap.
                        this.LayoutText(piece, wrap || j > 0, false, false);
                    }
                    else
                    {
                        // A blank piece whose next tab lies past the width starts a new line and
                        // moves to a tab there. Blank pieces after the second set pendingTab.
                        if (NextTabPosition(piece) > textRect.Width)
                        {
                            NewLine(false);
                            MoveToNextTab(piece);
                        }

                        if (j > 1)
                        {
                            pendingTab = true;
                        }
                    }
                }
            }

            // Parts are joined by new lines with spacing; when the whole text ends with a tab,
            // each of those lines starts at a tab.
            if (i < parts.Length - 1)
            {
                NewLine(true);
                if (text[text.Length - 1] == '\t')
                {
                    MoveToNextTab(string.Empty);
                }
            }
        }
    }

    private float NextTabPosition(string text)
    {
        // Finds where text would start at the next stop without moving the cursor. It uses the
        // first effective stop beyond X + 1e-5, not divided by scale, and keeps that stop's
        // alignment in lastTabAlignment. With no stop beyond X the current X is returned.
        float tabPosition, result;
        AlignmentValue alignment = AlignmentValue.Left;
        tabPosition = position.X;
        result = position.X;
        foreach (Tab tab in GetEffectiveTabs())
        {
            if ((float)tab.Position.Value > position.X + 1.0E-5)
            {
                tabPosition = (float)tab.Position.Value;
                alignment = tab.Alignment.Value;
                lastTabAlignment = alignment;
                // tabOverflow is set when the stop plus the right margin passes the shape's afon()
                // width divided by 72.
                if (!(tabPosition + this.RightMargin() > view.GetShape().afon().Width / 72f))
                    break;
                tabOverflow = true;
                break;
            }
        }

        // A centre stop at 2.0 with text 0.6 wide gives 1.7; a right stop gives 1.4; other
        // alignments give 2.0.
        switch (alignment)
        {
            case AlignmentValue.Center:
                result = tabPosition - this.MeasureWidth(text) / 2;
                break;
            case AlignmentValue.Right:
                result = tabPosition - this.MeasureWidth(text);
                break;
            default:
                result = tabPosition;
                break;
        }

        return result;
    }

    private void MoveToNextTab(string text)
    {
        // Vertical text steps along Y through the raw tab list instead.
        if (view.GetTextBlock().TextDirection.Value == TextDirectionValue.Vertical)
        {
            MoveToNextVerticalTab(text);
            return;
        }

        float tabPosition, current;
        AlignmentValue alignmentValue = AlignmentValue.Left;
        current = position.X;
        // For base fonts whose name contains a string-table value, once a tab with U+3000 has been
        // seen, a cursor before ten default tab widths is treated as at that distance minus 0.5.
        if (baseFont.FontName().IndexOf(StringTable.GetString2(-231425155)) != -1 && ideographicTab &&
            current < defaultTabSize * 10f)
            current = defaultTabSize * 10f - 0.5f;

        tabPosition = current;
        // A negative X goes to 0, left aligned, without looking at the stops.
        if (position.X < 0)
        {
            tabPosition = 0;
            alignmentValue = AlignmentValue.Left;
        }
        else
        {
            // Stop positions are divided by scale before the comparison. If no stop lies beyond
            // the cursor, X is set to its current value under left alignment.
            foreach (Tab tab in GetEffectiveTabs())
            {
                if ((float)tab.Position.Value / scale > current + 1.0E-5)
                {
                    tabPosition = (float)tab.Position.Value / (float)scale;
                    alignmentValue = tab.Alignment.Value;
                    break;
                }
            }
        }

        // A right stop at 3.0 with text 0.8 wide sets X = 2.2, so the text ends at the stop; a
        // centre stop sets X = 2.6.
        switch (alignmentValue)
        {
            case AlignmentValue.Center:
                position.X = tabPosition - this.MeasureWidth(text) / 2;
                break;
            case AlignmentValue.Right:
                position.X = tabPosition - this.MeasureWidth(text);
                break;
            default:
                position.X = tabPosition;
                break;
        }
    }

    private bool StartsWord(Txt txt)
    {
        // Runs not found in the index, such as a Txt that is not part of the view's text, are not
        // treated as word starts.
        if (!txtOffsets.ContainsKey(txt))
        {
            return false;
        }

        int offset = txtOffsets[txt];
        // A run starts a word when its offset equals an indexed word start. Otherwise it does when
        // its text begins with a string-table value.
        for (int i = 0; i < wordStarts.Length; i++)
        {
            if (wordStarts[i] == offset)
            {
                return true;
            }
        }

        return txt.Text.StartsWith(StringTable.GetString2(-231421870));
    }

    private bool FollowsTab(Txt txt)
    {
        if (!txtOffsets.ContainsKey(txt))
        {
            return false;
        }

        int offset = txtOffsets[txt];
        // True only when the character just before the run's offset in the joined text is a tab;
        // the first run returns false.
        return offset > 0 && fullText[offset - 1] == '\t';
    }

    internal string GetUppercasedText(Txt txt)
    {
        string text = txt.Text;
        if (!txtOffsets.ContainsKey(txt))
        {
            return text;
        }

        // Each indexed word start inside the run upper-cases one character. A run "hello world" at
        // offset 10 with word starts 10 and 16 becomes "Hello World". The starts rise in order, so
        // the loop stops at the first start past the run.
        int offset = txtOffsets[txt];
        for (int i = 0; i < wordStarts.Length; i++)
        {
            if (wordStarts[i] >= offset + txt.Text.Length)
            {
                break;
            }

            if (wordStarts[i] >= offset)
            {
                int index = wordStarts[i] - offset;
                text = text.Substring(0, index) + text.Substring(index, 1).ToUpper() + text.Substring(index + 1);
            }
        }

        return text;
    }

    private void DrawBulletRightToLeft(float width)
    {
        // An empty bullet name means nothing is drawn and bulletPending stays set.
        string text = BulletRenderer.BulletFontName(paragraph);
        if (text.Length == 0)
        {
            return;
        }

        StartLine(width);
        // Style1 bullets use 0.8 of the size, taken from baseFont unless a positive BulletFontSize
        // is set.
        float factor = 1f;
        if (paragraph.Bullet.Value == BulletValue.Style1)
        {
            factor = 0.8f;
        }

        float size = baseFont.FontSize() * factor;

        if (!paragraph.BulletFontSize.IsDefault &&
            paragraph.BulletFontSize.Value > 0)
        {
            size = (float)paragraph.BulletFontSize.Value * factor;
        }

        // The bullet's indent is the margin plus the left and first-line indents, and is not
        // allowed below 0.
        float indent = (float)(LeftMargin() + IndentLeft() + IndentFirst());
        indent = ((indent > 0f) ? indent : 0f);
        // The bullet glyph uses a font named by a string-table value. A non-empty BulletStr
        // replaces both the text and the font, with baseFont.
        TextMeasurer font = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231344046), size, baseFont.FontStyle());
        if (paragraph.BulletStr != null && paragraph.BulletStr.Value.Length > 0)
        {
            text = paragraph.BulletStr.Value;
            font = baseFont;
        }

        // In vertical text the bullet goes at the cursor with a flipped transform, and Y moves
        // down by the left indent.
        if (view.GetTextBlock().TextDirection.Value == TextDirectionValue.Vertical)
        {
            TextShape shape = new TextShape(font, textMode, ArgbColor.Empty,
                new PointF(position.X, position.Y), text, baseFont.MeasureSize(text), 0f);
            shape.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, textRect.Height * 72f));
            currentLine.AddRun(shape);
            position.Y += IndentLeft();
            bulletPending = false;
            return;
        }

        float bulletWidth = font.MeasureString(text);

        // A TextPosAfterBullet wider than the bullet sets where the text starts. Otherwise the
        // first default tab multiple past bullet plus indent is used, capped by margin plus left
        // indent. With tab size 0.5, bullet 0.1 and indent 0.25 the tab gives 0.5 and the cap
        // gives 0.25.
        float textStart = bulletWidth + indent;
        if (!paragraph.TextPosAfterBullet.IsDefault &&
            paragraph.TextPosAfterBullet.Value > bulletWidth)
        {
            textStart = (float)paragraph.TextPosAfterBullet.Value + indent;
        }
        else
        {
            for (int i = 0; i < 50; i++)
            {
                if (defaultTabSize * i > bulletWidth + indent)
                {
                    textStart = defaultTabSize * i;
                    break;
                }
            }

            if (indent > 1.0E-6)
            {
                if ((float)(LeftMargin() + IndentLeft()) > 0)
                {
                    textStart = Math.Min(textStart, (float)(LeftMargin() + IndentLeft()));
                }
            }
            else if (IndentLeft() > 0)
            {
                textStart = Math.Min(textStart, IndentLeft());
            }
        }

        bulletIndent = textStart - indent;

        // Baseline is half the text height plus half the line spacing; the transform flips Y and
        // places the glyph at that baseline times 72.
        float baseline = textRect.Height / 2 + GetLineSpacing(false) / 2;
        // The bullet's right edge sits at the cursor, since right-to-left text grows leftwards.
        TextShape bullet = new TextShape(font, textMode, ArgbColor.Empty,
            new PointF(position.X - font.MeasureString(text), position.Y), text,
            baseFont.MeasureSize(text), 0f);
        // Style3 bullets are also shifted left by a tenth of their width, times 72.
        if (paragraph.Bullet.Value == BulletValue.Style3)
        {
            bullet.SetBrush(new TransformMatrix(1, 0, 0, -1, font.MeasureString(text) * 72f * -0.1f,
                baseline * 72f));
        }
        else
        {
            bullet.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, baseline * 72f));
        }

        currentLine.AddRun(bullet);
        bulletPending = false;
        // The text then starts bulletIndent further left, and MarkStart records where the line's
        // own text begins.
        position.X -= bulletIndent;
        currentLine.MarkStart();
    }

    private void DrawBullet()
    {
        float indent = 0;
        string text = BulletRenderer.BulletFontName(paragraph);
        if (text.Length == 0)
        {
            return;
        }

        // The left-to-right counterpart of DrawBulletRightToLeft. Differences: the line starts
        // from the left; a BulletFontSize of exactly 0 gives a very small size; and the cap on the
        // text start is skipped when margin plus left indent equals the bullet indent.
        StartLineLeft();
        float factor = 1f;
        if (paragraph.Bullet.Value == BulletValue.Style1)
        {
            factor = 0.8f;
        }

        float size = baseFont.FontSize() * factor;

        if (!paragraph.BulletFontSize.IsDefault &&
            paragraph.BulletFontSize.Value > 0)
        {
            size = (float)paragraph.BulletFontSize.Value * factor;
        }
        else if (paragraph.BulletFontSize.Value == 0)
        {
            // This branch is reached when BulletFontSize is default or not positive and its value
            // is 0.
            size = 0.013888889f;
        }

        indent = (float)(LeftMargin() + IndentLeft() + IndentFirst());
        indent = ((indent > 0f) ? indent : 0f);
        TextMeasurer font = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231344046), size, baseFont.FontStyle());
        if (paragraph.BulletStr != null && paragraph.BulletStr.Value.Length > 0)
        {
            text = paragraph.BulletStr.Value;
            font = baseFont;
        }

        if (view.GetTextBlock().TextDirection.Value == TextDirectionValue.Vertical)
        {
            TextShape shape = new TextShape(font, textMode, ArgbColor.Empty,
                new PointF(position.X, position.Y), text, baseFont.MeasureSize(text), 0f);
            shape.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, textRect.Height * 72f));
            currentLine.AddRun(shape);
            position.Y += IndentLeft();
            bulletPending = false;
            return;
        }

        float bulletWidth = font.MeasureString(text);

        float textStart = bulletWidth + indent;
        if (!paragraph.TextPosAfterBullet.IsDefault &&
            paragraph.TextPosAfterBullet.Value > bulletWidth)
        {
            textStart = (float)paragraph.TextPosAfterBullet.Value + indent;
        }
        else
        {
            for (int i = 0; i < 50; i++)
            {
                if (defaultTabSize * i > bulletWidth + indent)
                {
                    textStart = defaultTabSize * i;
                    break;
                }
            }

            if (indent > 1.0E-6)
            {
                // With margin 0, left indent 0.25 and no first indent, the cap equals the indent
                // and is skipped. The text then starts at 0.5, so bulletIndent becomes 0.25.
                if ((float)(LeftMargin() + IndentLeft()) > 0 &&
                    (float)(LeftMargin() + IndentLeft()) != indent)
                {
                    textStart = Math.Min(textStart, (float)(LeftMargin() + IndentLeft()));
                }
            }
            else if (IndentLeft() > 0)
            {
                textStart = Math.Min(textStart, IndentLeft());
            }
        }

        bulletIndent = textStart - indent;

        float baseline = textRect.Height / 2 + this.GetLineSpacing(false) / 2;
        // Right-to-left text places the bullet bulletIndent to the right of the cursor.
        // Left-to-right text places it at the cursor and then jumps the cursor to textStart.
        if (rightToLeft)
        {
            position.X = position.X + bulletIndent;
        }

        TextShape bullet = new TextShape(font, textMode, ArgbColor.Empty,
            new PointF(position.X, position.Y), text, baseFont.MeasureSize(text), 0f);
        if (paragraph.Bullet.Value == BulletValue.Style3)
        {
            bullet.SetBrush(new TransformMatrix(1, 0, 0, -1, font.MeasureString(text) * 72f * -0.1f,
                baseline * 72f));
        }
        else
        {
            bullet.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, baseline * 72f));
        }

        currentLine.AddRun(bullet);
        bulletPending = false;
        if (!rightToLeft)
        {
            position.X = textStart;
        }

        currentLine.MarkStart();
    }

    internal static void SplitWords(string text, ArrayList words)
    {
        // Adds matches of wordPattern in order, moving on by each match's length. Matching stops
        // at the first failure.
        int length = text.Length;
        if (length < 1)
        {
            return;
        }

        int index = 0;
        while (index < length)
        {
            Match match = wordPattern.Match(text, index);
            if (!match.Success)
            {
                break;
            }

            index += match.Length;
            // A match that reaches the end of the text is kept only when group 1, 5 or 6 matched;
            // otherwise it is dropped.
            if (index == length)
            {
                if (match.Groups[1].Success || match.Groups[5].Success ||
                    match.Groups[6].Success)
                {
                    words.Add(match.Value);
                    return;
                }

                break;
            }

            words.Add(match.Value);
        }
    }

    /// <summary>
    /// Vertical counterpart of the left-to-right loop in LayoutText. Characters build up in a
    /// buffer, and heights from MeasureVerticalHeight are tested against the rectangle's height. A
    /// full column is flushed by AddVerticalText and closed by NewVerticalLine.
    /// </summary>
    private void LayoutVertical(string text, bool wrap)
    {
        char[] chars = text.ToCharArray();
        float height = textRect.Height;
        StringBuilder buffer = new StringBuilder();
        bool flushed = false;
        if (this.HasActiveBullet() && bulletPending)
        {
            DrawBullet();
        }

        for (int i = 0; i < chars.Length; i++)
        {
            // A line break flushes the buffer and closes the column with spacing. U+2028 does not
            // set the bullet again. A line feed that is not the last character draws the next
            // bullet straight away.
            if (IsLineBreak(chars[i]))
            {
                if (chars[i] != '\u2028')
                {
                    bulletPending = true;
                    afterBreak = true;
                }

                AddVerticalText(buffer.ToString());
                NewVerticalLine(true);
                paragraphCount++;
                buffer.Remove(0, buffer.Length);
                if (this.HasActiveBullet() && chars[i] == '\n' && i + 1 != chars.Length)
                {
                    DrawBullet();
                }
            }
            else if (chars[i] == '\t')
            {
                afterBreak = false;
                string rest = text.Substring(i);
                // With two tabs in a row, the buffer is flushed at once, unless the cursor is at
                // the column top and the buffer holds only string-table characters.
                if (i < chars.Length - 1 && chars[i + 1] == '\t')
                {
                    if (position.Y != 0 || buffer.ToString().Trim(StringTable.GetString2(-231421870).ToCharArray()).Length != 0)
                    {
                        flushed = true;
                        AddVerticalText(buffer.ToString());
                    }
                }

                // If the rest of the text holds no break string, the next tab lies past the column
                // end, and visible text follows, a new column is opened first.
                if (rest.IndexOf(StringTable.GetString2(-231431227)) == -1 && position.Y + NextVerticalTabPosition(rest) > textRect.Height)
                {
                    string stripped = StripControls(rest).Replace(StringTable.GetString2(-231468283), string.Empty);
                    if (stripped.Length > 0)
                    {
                        NewVerticalLine(false);
                    }
                }

                if (!flushed)
                {
                    if (position.Y != 0 || buffer.ToString().Trim(StringTable.GetString2(-231421870).ToCharArray()).Length != 0)
                    {
                        AddVerticalText(buffer.ToString());
                    }
                }

                // When all that remains is a string-table value once trimmed, the cursor moves one
                // tab and layout of this text ends.
                if (rest.Trim(StringTable.GetString2(-231421870).ToCharArray()) == StringTable.GetString2(-231468283))
                {
                    MoveToNextTab(string.Empty);
                    return;
                }

                // If the word after the tab would not fit, a new column is started and the tab is
                // taken there. A tab that is the last character hands the rest of the text to
                // LayoutVerticalSegments.
                if (i + 1 < chars.Length && !IsControlBreak(chars[i + 1]) &&
                    position.Y + this.MeasureVerticalHeight(this.NextWord(chars, i + 1)) > textRect.Height)
                {
                    NewVerticalLine(false);
                    MoveToNextTab(string.Empty);
                    buffer.Remove(0, buffer.Length);
                }
                else if (i + 1 < chars.Length)
                {
                    buffer.Remove(0, buffer.Length);
                    MoveToNextTab(string.Empty);
                }
                else
                {
                    LayoutVerticalSegments(rest, wrap);
                    return;
                }
            }
            else
            {
                afterBreak = false;
                float offset = leftOffset;
                buffer.Append(chars[i]);
                string next = i + 1 < chars.Length ? chars[i + 1].ToString() : string.Empty;
                // A break is considered at a break character, or when the buffer plus the next
                // character would pass the height. The height test is skipped for zero height and
                // when the next character equals a string-table value.
                if (this.IsBreakChar(chars[i], baseFont) && i < chars.Length ||
                    height != 0 && next != StringTable.GetString2(-231431227) &&
                    position.Y + offset + bulletIndent + this.MeasureVerticalHeight(buffer.ToString() + next) > height)
                {
                    string word = this.NextWord(chars, i + 1);
                    // For base fonts matched by string-table values, the look-ahead is only the
                    // next character. After a hyphen it is the next segment instead of the next
                    // word.
                    if (baseFont.FontName().IndexOf(StringTable.GetString2(-231425155)) != -1 ||
                        (baseFont.FontName() == StringTable.GetString2(-231362847) && next != StringTable.GetString2(-231468259) &&
                         !DataConversionHelper.IsNumericString(text)))
                    {
                        word = next;
                        if (chars[i] == '-' && baseFont.FontName().IndexOf(StringTable.GetString2(-231425155)) != -1)
                        {
                            word = NextSegment(chars, i + 1);
                        }
                    }

                    float available = offset - TopMargin();
                    // Either the buffer plus the look-ahead overflows the column, or, for left or
                    // justified text, X plus the offset less the top margin overflows it.
                    if (position.Y + bulletIndent + this.MeasureVerticalHeight(buffer.ToString() + word) > height &&
                        word.Length != 0 && next != StringTable.GetString2(-231468259) ||
                        position.X + available + bulletIndent + this.MeasureVerticalHeight(buffer.ToString() + word) > height &&
                        (horzAlign == HorzAlignValue.LeftAlign || horzAlign == HorzAlignValue.Justify))
                    {
                        ArrayList words = new ArrayList();
                        string current = buffer.ToString();
                        SplitWords(current, words);
                        // A buffer of at most one word is either pushed to a new column unflushed,
                        // or flushed whole before a new column. The column is not closed when the
                        // next character is a line break or carriage return, or the buffer is a
                        // single break character.
                        if (words.Count == 0 || words.Count == 1)
                        {
                            ArrayList joined = new ArrayList();
                            string combined = current + word;
                            SplitWords(combined, joined);
                            if (!text.Equals(view.GetText().Value.Text) &&
                                (current == StringTable.GetString2(-231421870) || joined.Count == 0))
                            {
                                NewVerticalLine(false);
                            }
                            else
                            {
                                AddVerticalText(current);
                                bool singleBreak = current.Length == 1 && this.IsBreakChar(current[0], baseFont);
                                if (i + 1 != chars.Length && !singleBreak && !IsLineBreak(chars[i + 1]) && chars[i + 1] != '\r')
                                {
                                    NewVerticalLine(false);
                                }

                                if (i + 1 != chars.Length && chars[i + 1] == '\t')
                                {
                                    MoveToNextTab(string.Empty);
                                }

                                buffer.Remove(0, buffer.Length);
                            }
                        }
                        else
                        {
                            string lastWord = (string)words[words.Count - 1];
                            string bufferText = buffer.ToString();
                            char last = bufferText[bufferText.Length - 1];
                            if (this.IsBreakChar(last, baseFont) ||
                                (lastWord.Length == 1 && this.IsBreakChar(lastWord[0], baseFont)))
                            {
                                // An opening parenthesis, ASCII or full-width, at the end of the
                                // buffer is kept back so it starts the next column with its word.
                                if (last == '(' || last == '\uFF08')
                                {
                                    AddVerticalText(bufferText.Remove(bufferText.Length - 1, 1));
                                    if (i + 1 != chars.Length && !IsLineBreak(chars[i + 1]))
                                    {
                                        NewVerticalLine(false);
                                    }

                                    if (i + 1 != chars.Length && chars[i + 1] == '\t')
                                    {
                                        MoveToNextTab(string.Empty);
                                    }

                                    buffer.Remove(0, buffer.Length - 1);
                                }
                                else
                                {
                                    AddVerticalText(buffer.ToString());
                                    if (i + 1 != chars.Length && !IsLineBreak(chars[i + 1]))
                                    {
                                        NewVerticalLine(false);
                                    }

                                    if (i + 1 != chars.Length && chars[i + 1] == '\t')
                                    {
                                        MoveToNextTab(string.Empty);
                                    }

                                    buffer.Remove(0, buffer.Length);
                                }
                            }
                            else if (next == StringTable.GetString2(-231417474) || last > 255)
                            {
                                AddVerticalText(buffer.ToString());
                                if (i + 1 != chars.Length && !IsLineBreak(chars[i + 1]))
                                {
                                    NewVerticalLine(false);
                                }

                                if (i + 1 != chars.Length && chars[i + 1] == '\t')
                                {
                                    MoveToNextTab(string.Empty);
                                }

                                buffer.Remove(0, buffer.Length);
                            }
                            else
                            {
                                AddVerticalText(buffer.ToString().Substring(0, buffer.Length - lastWord.Length));
                                if (i + 1 != chars.Length && !IsLineBreak(chars[i + 1]))
                                {
                                    NewVerticalLine(false);
                                }

                                if (i + 1 != chars.Length && chars[i + 1] == '\t')
                                {
                                    MoveToNextTab(string.Empty);
                                }

                                buffer.Remove(0, buffer.Length - lastWord.Length);
                            }
                        }
                    }
                }

                // An opening parenthesis as the last character of the text, in a buffer longer
                // than one that overflows, is moved to a new column alone.
                if (this.IsBreakChar(chars[i], baseFont) && i == text.Length - 1 &&
                    buffer.ToString().Length > 1 &&
                    position.Y + offset + bulletIndent + this.MeasureVerticalHeight(buffer.ToString()) > height)
                {
                    if (chars[i] == '(' || chars[i] == '\uFF08')
                    {
                        AddVerticalText(buffer.ToString().Substring(0, buffer.Length - 1));
                        NewVerticalLine(false);
                        buffer.Remove(0, buffer.Length - 1);
                    }
                }
            }
        }

        if (buffer.ToString().Length > 0)
        {
            AddVerticalText(buffer.ToString());
        }
    }

    /// <summary>
    /// Returns the text that follows the first occurrence of this text in the shape's plain text,
    /// up to the next control character. It returns empty when the text is not found or nothing
    /// follows it.
    /// </summary>
    private string GetFollowingText(string text)
    {
        string result = string.Empty;
        string pureText = view.GetShape().GetPureText();
        int index = pureText.IndexOf(text);
        if (index != -1)
        {
            // This guard cannot be met when IndexOf succeeded, so any text found goes on to the
            // scan below.
            if (index + text.Length > pureText.Length)
            {
                return result;
            }

            string rest = pureText.Substring(index + text.Length);
            foreach (char character in rest.ToCharArray())
            {
                if (this.IsControlBreak(character))
                {
                    break;
                }

                result += character;
            }
        }

        return result;
    }

    private void LayoutText(string text, bool wrap, bool afterTab, bool swapDirection)
    {
        // swapDirection inverts the choice: vertical text normally goes to LayoutVertical, and
        // with the swap, horizontal text does.
        if ((view.GetTextBlock().TextDirection.Value == TextDirectionValue.Vertical && !swapDirection) ||
            (swapDirection && view.GetTextBlock().TextDirection.Value != TextDirectionValue.Vertical))
        {
            currentLine.SetVertical(true);
            this.LayoutVertical(text, wrap);
            return;
        }

        currentLine.SetVertical(false);
        float width = textRect.Width;
        TextMeasurer font = SelectFont(text);
        if (autoWidth)
        {
            // For auto width, 1.01 times the text's width is added; a zero width and text 2.0 wide
            // give 2.02.
            width = width + font.MeasureString(text) * 1.01f;
        }

        StartLine(width);
        StringBuilder buffer = new StringBuilder();
        bool skipMiddle = false;
        bool skipTrailing = false;
        char[] chars = text.ToCharArray();
        if (chars.Length == 0)
        {
            return;
        }

        // Text after this run in the shape's plain text, used to align a tab that ends the run.
        string following = this.GetFollowingText(text);
        string firstWord = this.NextWord(chars, 0);
        // If the run's first word would not fit on a line that already has content, the line is
        // broken. A run that does not start a word carries the runs after the wrap point along. A
        // run after a tab opens the new line at a tab.
        if (!rightToLeft && !this.IsControlBreak(chars[0]) && position.X + this.MeasureWidth(firstWord) > width + LeftMargin() &&
            HasLineContent())
        {
            if (wrapRunIndex > 0 && !wrap)
            {
                MoveWrappedRuns();
            }
            else if (wrap)
            {
                if (afterTab)
                {
                    NewLine(false);
                    StartLineLeft();
                    MoveToNextTab(string.Empty);
                }
                else
                {
                    NewLine(false);
                }
            }
        }

        // Left-to-right bullets are drawn here; right-to-left ones are drawn inside the branch
        // below.
        if (this.HasActiveBullet() && bulletPending && !rightToLeft)
        {
            DrawBullet();
        }

        if (rightToLeft)
        {
            ArrayList words = new ArrayList();
            ArrayList labels = new ArrayList();
            if (this.HasActiveBullet() && bulletPending)
            {
                this.DrawBulletRightToLeft(width);
            }

            // Carriage returns become spaces and three string-table values are removed before the
            // text is split into words.
            string line = text.Replace('\r', ' ').Replace(StringTable.GetString2(-231285150), string.Empty)
                .Replace(StringTable.GetString2(-231285126), string.Empty).Replace(StringTable.GetString2(-231285134), string.Empty);
            SplitWords(line, words);
            for (int j = 0; j < words.Count; j++)
            {
                string word = (string)words[j];
                LabelHolder holder = new LabelHolder();
                holder.Label = word;
                labels.Add(holder);
            }

            // The words are wrapped in LabelHolders and passed to the shape through afob. The
            // shape's afoh list is reversed when it holds more than one label and then reordered
            // by BidiReorderer.
            view.GetShape().afob(labels);
            if (view.GetShape().afoh().Count > 1)
                view.GetShape().afoh().Reverse();
            BidiReorderer reorderer = new BidiReorderer();
            reorderer.ReorderLines(view.GetShape().afoh(), true, true);

            for (int k = 0; k < view.GetShape().afoh().Count; k++)
            {
                LabelHolder holder = (LabelHolder)view.GetShape().afoh()[k];
                string label = holder.Label;
                // Labels are placed leftwards from the cursor. A non-final label equal to a
                // string-table value that no longer fits left of X goes to a new line.
                if (label.IndexOf(StringTable.GetString2(-231431227)) == -1 && k != view.GetShape().afoh().Count - 1 &&
                    label == StringTable.GetString2(-231421870) && position.X < this.MeasureWidth(label))
                {
                    NewLine(false);
                    StartLine(width);
                    this.AddRightToLeftWord(label, width);
                }
                else if (k < view.GetShape().afoh().Count - 1)
                {
                    holder = (LabelHolder)view.GetShape().afoh()[k + 1];
                    string nextLabel = holder.Label;
                    // A label holding the break string opens a new line and, when the paragraph
                    // has a bullet, draws it again.
                    if (label.IndexOf(StringTable.GetString2(-231431227)) != -1)
                    {
                        NewLine(false);
                        StartLine(width);
                        if (HasBullet())
                        {
                            DrawBulletRightToLeft(width);
                        }
                    }
                    else
                    {
                        // When this label and the next together would pass the left edge, the line
                        // breaks. It breaks before this label if the label alone does not fit, or
                        // after it if it does. The one exception is when the next label is the
                        // break string or a string-table value and this label is second to last.
                        if (position.X - this.MeasureWidth(label) - this.MeasureWidth(nextLabel) < 0f &&
                            ((!(nextLabel.TrimStart(' ') == StringTable.GetString2(-231431227))
                              && !(nextLabel == StringTable.GetString2(-231421870))) || k !=
                                view.GetShape().afoh().Count - 2))
                        {
                            if (position.X < this.MeasureWidth(label))
                            {
                                NewLine(false);
                                StartLine(width);
                                this.AddRightToLeftWord(label, width);
                            }
                            else
                            {
                                this.AddRightToLeftWord(label, width);
                                NewLine(false);
                                StartLine(width);
                            }
                        }
                        else
                        {
                            this.AddRightToLeftWord(label, width);
                        }
                    }
                }
                else if (label.IndexOf(StringTable.GetString2(-231431227)) != -1 && !keepOpen)
                {
                    NewLine(false);
                    StartLine(width);
                }
                else
                {
                    this.AddRightToLeftWord(label, width);
                    StartLine(width);
                }
            }

            return;
        }

        for (int l = 0; l < chars.Length; l++)
        {
            // Only takes effect while the line is empty, so each new line gets its margin and
            // indent before its first character.
            StartLineLeft();
            if (IsLineBreak(chars[l]))
            {
                // A line break forgets the wrap point, since runs cannot be carried past it.
                ClearWrapPoint();
                if (chars[l] != '\u2028')
                {
                    bulletPending = true;
                    afterBreak = true;
                }

                // A final line break is skipped on a middle-aligned text when the buffer holds
                // only string-table characters and Y is past a third of the height. It is also
                // skipped when the buffer is empty and the break follows ')', a space and a
                // carriage return.
                skipMiddle = (verticalAlign == VerticalAlignValue.Middle && l == text.Length - 1 &&
                              text.Trim(StringTable.GetString2(-231285174).ToCharArray()).Length != 0 &&
                              position.Y * 3 > textRect.Height &&
                              buffer.Length > 0 &&
                              buffer.ToString().Trim(StringTable.GetString2(-231421870).ToCharArray()).Length == 0);
                skipTrailing = (l == text.Length - 1 && buffer.Length == 0 &&
                                l > 3 && text[l - 3] == ')' && text[l - 2] == ' ' && text[l - 1] == '\r');
                if (!skipMiddle && !skipTrailing)
                {
                    AddWords(buffer.ToString());
                    // The buffer is flushed and the line closed without justifying. Spacing is
                    // added unless the break is U+2028.
                    this.NewLine(chars[l] != '\u2028', false, true);
                    paragraphCount++;
                }

                buffer.Remove(0, buffer.Length);
                if (this.HasActiveBullet() && !rightToLeft && chars[l] == '\n' &&
                    l + 1 != chars.Length)
                {
                    DrawBullet();
                }
            }
            else if (chars[l] == '\t')
            {
                // A tab followed by U+3000 sets ideographicTab for the rest of the layout.
                if (l + 1 < chars.Length && chars[l + 1] == '\u3000')
                {
                    ideographicTab = true;
                }

                ClearWrapPoint();
                currentLine.MarkStart();
                afterBreak = false;
                if (buffer.ToString().Length != 0)
                {
                    AddWords(buffer.ToString());
                    buffer.Remove(0, buffer.Length);
                }

                // A tab that ends the run is aligned for the text that follows it in the shape. If
                // that text would pass the width, the tab goes to a new line.
                if (l + 1 == chars.Length)
                {
                    if (NextTabPosition(following) > textRect.Width)
                    {
                        NewLine(false);
                        StartLineLeft();
                    }

                    // When the stop found was right aligned and past the shape's width, the cursor
                    // goes to the first default stop instead.
                    if (lastTabAlignment == AlignmentValue.Right && tabOverflow)
                    {
                        position.X = defaultTabSize + LeftMargin();
                        return;
                    }

                    MoveToNextTab(following);
                    return;
                }

                // If the next word would not fit after the tab, the line breaks first and the tab
                // is taken on the new line.
                if (!this.IsControlBreak(chars[l + 1]) &&
                    NextTabPosition(string.Empty) + this.MeasureWidth(this.NextWord(chars, l + 1)) >
                    textRect.Width + LeftMargin())
                {
                    NewLine(false);
                    StartLineLeft();
                    MoveToNextTab(string.Empty);
                }
                else
                {
                    MoveToNextTab(string.Empty);
                    // Two tabs in a row whose second stop lies past the width start a new line.
                    if (chars[l + 1] == '\t' && NextTabPosition(string.Empty) > textRect.Width)
                    {
                        NewLine(false);
                        StartLineLeft();
                    }
                }
            }
            else
            {
                afterBreak = false;
                // Control characters and U+008D are not buffered, but they still take part in the
                // break tests below.
                if (!this.IsControlBreak(chars[l]) && !this.IsHiddenChar(chars[l]))
                {
                    buffer.Append(chars[l]);
                }

                // A space ends any pending wrap point.
                if (chars[l] == ' ')
                {
                    ClearWrapPoint();
                }

                string next = (l + 1 < chars.Length) ? chars[l + 1].ToString() : string.Empty;
                // A break is considered at a break character, or when the buffer plus the next
                // character would pass width plus left margin.
                if (this.IsBreakChar(chars[l], baseFont) || position.X + this.MeasureWidth(buffer.ToString() + next) > width + LeftMargin())
                {
                    string word = this.NextWord(chars, l + 1);
                    // For base fonts matched by string-table values the look-ahead is the next
                    // segment, not the next word.
                    if (baseFont.FontName().IndexOf(StringTable.GetString2(-231425155)) != -1 ||
                        (baseFont.FontName() == StringTable.GetString2(-231362847) && next != StringTable.GetString2(-231468259) &&
                         !DataConversionHelper.IsNumericString(text)))
                    {
                        word = this.NextSegment(chars, l + 1);
                    }

                    if (word.Length != 0 && next != StringTable.GetString2(-231468259) &&
                        position.X + this.MeasureWidth(buffer.ToString() + word) > width + LeftMargin())
                    {
                        ArrayList words = new ArrayList();
                        string current = buffer.ToString();
                        SplitWords(current, words);
                        if (words.Count == 0 || words.Count == 1)
                        {
                            ArrayList textWords = new ArrayList();
                            ArrayList joined = new ArrayList();
                            string combined = current + word;
                            SplitWords(text, textWords);
                            SplitWords(combined, joined);
                            // The line is broken without flushing when the run is not the whole
                            // shape text and one of these holds. The run has no words; the buffer
                            // is one break character in a one-word run, or is a string-table
                            // value; or the buffer plus the look-ahead has no words. It also holds
                            // when the current character is a high surrogate.
                            if (!text.Equals(view.GetText().Value.Text) &&
                                (textWords.Count == 0 ||
                                 (current.Length == 1 &&
                                  (textWords.Count == 1 || current == StringTable.GetString2(-231285156)) &&
                                  this.IsBreakChar(current[0], baseFont)) ||
                                 current == StringTable.GetString2(-231421870) ||
                                 joined.Count == 0 ||
                                 (chars[l] >= '\uD800' && chars[l] <= '\uDBFF')))
                            {
                                NewLine(false);
                            }
                            else
                            {
                                AddWords(current);
                                // A buffer that is a single break character keeps the line open
                                // unless U+3000 follows. No new line is made before a line break
                                // or carriage return.
                                bool singleBreak = current.Length == 1 && this.IsBreakChar(current[0], baseFont);
                                if (l + 1 != chars.Length)
                                {
                                    if (!singleBreak || chars[l + 1] == '\u3000')
                                    {
                                        if (!IsLineBreak(chars[l + 1]) && chars[l + 1] != '\r')
                                        {
                                            NewLine(false);
                                        }
                                    }
                                }

                                if (l + 1 != chars.Length && chars[l + 1] == '\t')
                                {
                                    MoveToNextTab(string.Empty);
                                }

                                buffer.Remove(0, buffer.Length);
                            }
                        }
                        else
                        {
                            string lastWord = (string)words[words.Count - 1];
                            string bufferText = buffer.ToString();
                            char last = bufferText[bufferText.Length - 1];
                            if (this.IsBreakChar(last, baseFont) ||
                                (lastWord.Length == 1 &&
                                 this.IsBreakChar(lastWord[0], baseFont)))
                            {
                                if (last == '(' || last == '\uFF08')
                                {
                                    AddWords(bufferText.Remove(bufferText.Length - 1, 1));
                                    if (l + 1 != chars.Length && !IsLineBreak(chars[l + 1]))
                                    {
                                        NewLine(false);
                                    }

                                    if (l + 1 != chars.Length && chars[l + 1] == '\t')
                                    {
                                        MoveToNextTab(string.Empty);
                                    }

                                    buffer.Remove(0, buffer.Length - 1);
                                }
                                else
                                {
                                    AddWords(buffer.ToString());
                                    if (l + 1 != chars.Length && !IsLineBreak(chars[l + 1]))
                                    {
                                        NewLine(false);
                                    }

                                    if (l + 1 != chars.Length && chars[l + 1] == '\t')
                                    {
                                        MoveToNextTab(string.Empty);
                                    }

                                    buffer.Remove(0, buffer.Length);
                                }
                            }
                            else if (next == StringTable.GetString2(-231417474) || next == StringTable.GetString2(-231285163) ||
                                     !CharClass.frm(next[0]) || last > 255)
                            {
                                AddWords(buffer.ToString());
                                if (l + 1 != chars.Length && !IsLineBreak(chars[l + 1]))
                                {
                                    NewLine(false);
                                }

                                if (l + 1 != chars.Length && chars[l + 1] == '\t')
                                {
                                    MoveToNextTab(string.Empty);
                                }

                                buffer.Remove(0, buffer.Length);
                            }
                            else
                            {
                                AddWords(buffer.ToString().Substring(0, buffer.Length - lastWord.Length));
                                if (l + 1 != chars.Length && !IsLineBreak(chars[l + 1]))
                                {
                                    NewLine(false);
                                }

                                if (l + 1 != chars.Length && chars[l + 1] == '\t')
                                {
                                    MoveToNextTab(string.Empty);
                                }

                                buffer.Remove(0, buffer.Length - lastWord.Length);
                            }
                        }
                    }
                }

                // an opening parenthesis at the end of the text moves to the next line
                if (this.IsBreakChar(chars[l], baseFont) && l == text.Length - 1)
                {
                    // The character that follows the buffer in the view's advm() text decides
                    // whether a parenthesis ending the run would overflow with it.
                    int found = view.GetText().Value.advm().IndexOf(buffer.ToString());
                    string after = string.Empty;
                    if (found != -1 && found + buffer.Length < view.GetText().Value.advm().Length)
                    {
                        after = view.GetText().Value.advm().Substring(found + buffer.Length, 1);
                    }

                    if (buffer.ToString().Length > 1)
                    {
                        if (position.X + this.MeasureWidth(buffer.ToString()) > width + LeftMargin() ||
                            position.X + this.MeasureWidth(buffer.ToString() + after) > width + LeftMargin())
                        {
                            if (chars[l] == '(' || chars[l] == '\uFF08')
                            {
                                AddWords(buffer.ToString().Substring(0, buffer.Length - 1));
                                NewLine(false);
                                buffer.Remove(0, buffer.Length - 1);
                            }
                        }
                    }
                }
            }
        }

        string remaining = buffer.ToString();
        if (remaining.Length > 0)
        {
            // A trailing piece on a line that already has runs and no wrap point is split at its
            // last string-table value when wrapping is allowed. The head is added, a wrap point is
            // marked, then the tail is added, so a later run that continues the word can move the
            // tail with it.
            if (currentLine.GetRuns().Count != 0 && wrapRunIndex == 0)
            {
                if (wrap && !remaining.EndsWith(StringTable.GetString2(-231421870)))
                {
                    int split = remaining.LastIndexOf(StringTable.GetString2(-231421870));
                    string head = remaining.Substring(0, split + 1);
                    string tail = remaining.Substring(split + 1);
                    AddWords(head);
                    MarkWrapPoint();
                    AddWords(tail);
                    return;
                }
            }

            // Otherwise whatever is left is added as is.
            this.AddWords(remaining);
        }
    }

    private void MarkWrapPoint()
    {
        // The index is the number of runs now on the line, so the next run added is the first one
        // that MoveWrappedRuns will carry.
        wrapRunIndex = currentLine.GetRuns().Count;
    }

    private void ClearWrapPoint()
    {
        wrapRunIndex = 0;
    }

    private void MoveWrappedRuns()
    {
        // Nothing moves when no wrap point is set or no run lies after it.
        if (wrapRunIndex <= 0 || wrapRunIndex >= currentLine.GetRuns().Count)
        {
            return;
        }

        TextFlow previousLine = currentLine;
        ShapeList2 runs = previousLine.GetRuns();
        // The old line is closed without spacing or justification, and the new line is started
        // with zero width.
        this.NewLine(false, false, false);
        this.StartLine(0f);
        PointF startPoint = runs[wrapRunIndex].GetLocation();
        float start = startPoint.X;
        TextShape lastRun = runs[runs.Count - 1];
        PointF lastPoint = lastRun.GetLocation();
        float end = lastPoint.X + lastRun.GetSize().Width;
        // Carried runs keep their spacing but shift so the first one starts at the new cursor.
        // Runs from 2.0 to 2.6 with the new line starting at 0.25 move left by 1.75.
        float offset = start - position.X;
        while (wrapRunIndex < runs.Count)
        {
            TextShape run = runs[wrapRunIndex];
            run.SetLocation(new PointF(run.GetLocation().X - offset, run.GetLocation().Y));
            position.X = run.GetLocation().X + run.GetSize().Width;
            currentLine.AddRun(run);
            runs.RemoveAt(wrapRunIndex);
        }

        // The old line lost end - start of width, so it is re-aligned. Centre moves it right by
        // half of that, 0.3 in the example; right moves it the full 0.6; justify values justify it
        // again.
        switch (horzAlign)
        {
            case HorzAlignValue.Center:
                previousLine.SetLeft(previousLine.GetOrigin().X + (end - start) / 2);
                break;
            case HorzAlignValue.RightAlign:
                previousLine.SetLeft(previousLine.GetOrigin().X + (end - start));
                break;
            case HorzAlignValue.Justify:
                previousLine.Justify();
                break;
            case HorzAlignValue.ForceJustify:
                previousLine.Justify();
                break;
        }

        ClearWrapPoint();
    }

    /**
     * Reads the next word, or the text within parentheses.
     */
    private string NextWord(char[] chars, int start)
    {
        StringBuilder stringBuilder = new StringBuilder();

        // Right after '(' and not before ')', the word is read from the shape's afpx() text via
        // ReadToken. This happens only when that text lacks a string-table value or ends with it.
        // Note that it reads at start + 1, counted in that text.
        if (start > 0 && start < chars.Length && chars[start - 1] == '(' && chars[start] != ')')
        {
            string pageText = view.GetShape().afpx();
            if (pageText.Length > 0)
            {
                if (pageText.IndexOf(StringTable.GetString2(-231431176)) == -1 ||
                    pageText.Substring(pageText.Length - 2, 2) == StringTable.GetString2(-231431176))
                {
                    return ReadToken(pageText.ToCharArray(), start + 1);
                }
            }
        }

        // The word runs up to and including the first break character, or up to the first control
        // character. Trailing string-table characters are trimmed.
        for (int i = start; i < chars.Length; i++)
        {
            if (this.IsBreakChar(chars[i], baseFont))
            {
                stringBuilder.Append(chars[i]);
                break;
            }

            if (IsControlBreak(chars[i]))
            {
                break;
            }

            stringBuilder.Append(chars[i]);
        }

        return stringBuilder.ToString().TrimEnd(StringTable.GetString2(-231421870).ToCharArray());
    }

    private string NextSegment(char[] chars, int start)
    {
        StringBuilder stringBuilder = new StringBuilder();
        // A segment ends after a segment-break character. It also ends before a control character
        // or one that fails CharClass.frm; if that character comes first, it is returned alone.
        for (int i = start; i < chars.Length; i++)
        {
            if (this.IsSegmentBreak(chars[i]))
            {
                stringBuilder.Append(chars[i]);
                break;
            }

            if (IsControlBreak(chars[i]) || !CharClass.frm(chars[i]))
            {
                if (stringBuilder.Length != 0)
                {
                    break;
                }

                stringBuilder.Append(chars[i]);
                break;
            }

            stringBuilder.Append(chars[i]);
        }

        return stringBuilder.ToString().TrimEnd(StringTable.GetString2(-231421870).ToCharArray());
    }

    internal static string ReadToken(char[] chars, int start)
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = start; i < chars.Length; i++)
        {
            // Reads up to and including the first space or ')'; trailing string-table characters
            // are trimmed.
            if (chars[i] == ' ' || chars[i] == ')')
            {
                stringBuilder.Append(chars[i]);
                break;
            }

            stringBuilder.Append(chars[i]);
        }

        return stringBuilder.ToString().TrimEnd(StringTable.GetString2(-231421870).ToCharArray());
    }

    private bool IsBreakChar(char c, TextMeasurer font)
    {
        // For fonts matched by string-table values, the ASCII parentheses are not break
        // characters, but both full-width parentheses are. The default set has both ASCII
        // parentheses and the full-width opening one.
        if (font.FontName().IndexOf(StringTable.GetString2(-231425155)) != -1 || font.FontName() == StringTable.GetString2(-231362847))
        {
            switch (c)
            {
                case ' ':
                case '\u3000':
                case '-':
                case '+':
                case '\uFF08':
                case '\uFF09':
                case '?':
                case '/':
                case '\u25CF':
                    return true;
            }

            return false;
        }

        switch (c)
        {
            case ' ':
            case '\u3000':
            case '-':
            case '+':
            case '(':
            case ')':
            case '?':
            case '/':
            case '\uFF08':
            case '\u25CF':
                return true;
        }

        return false;
    }

    private bool IsSegmentBreak(char c)
    {
        // Same set as the default break characters minus '/'.
        switch (c)
        {
            case ' ':
            case '\u3000':
            case '-':
            case '+':
            case '(':
            case ')':
            case '?':
            case '\uFF08':
            case '\u25CF':
                return true;
        }

        return false;
    }

    private bool IsLineBreak(char c)
    {
        // Only line feed and U+2028 end a line; IsControlBreak also counts carriage return and
        // tab.
        return c == '\n' || c == '\u2028';
    }

    private bool IsControlBreak(char c)
    {
        return c == '\n' || c == '\r' || c == '\t' || c == '\u2028';
    }

    private bool IsHiddenChar(char c)
    {
        return c == '\u008D';
    }

    private void AddVerticalText(string text)
    {
        // Text that is empty once its first control characters are removed adds nothing.
        string visible = StripControls(text);
        if (visible == string.Empty)
        {
            return;
        }

        TextMeasurer font = SelectFont(text);
        // Small-caps or all-caps fonts are replaced by the same font at 0.666978 of the size; the
        // caps flags are not carried over.
        if (font.IsSmallCaps() || font.IsAllCaps())
        {
            font = FontCatalog.GetInstance().MeasureFont(font.FontName(), font.FontSize() * 0.666978f,
                font.FontStyle());
        }

        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            TextShape shape;
            // Each character is its own run. Characters passing CharClass.frm sit upright and
            // advance Y by their width. Others are flipped, drawn one ascent lower, and advance Y
            // by their height; U+3002, U+302A and U+302D are drawn as U+302C.
            if (CharClass.frm(chars[i]))
            {
                shape = new TextShape(font, textMode, ArgbColor.Empty, new PointF(position.X, position.Y),
                    text.Substring(i, 1), font.MeasureSize(text.Substring(i, 1)), 0f);
                position.Y += shape.GetSize().Width;
            }
            else if (!char.IsControl(chars[i]))
            {
                if (chars[i] == '\u3002' || chars[i] == '\u302A' || chars[i] == '\u302D')
                {
                    chars[i] = '\u302C';
                }

                string glyph = chars[i].ToString();
                shape = new TextShape(font, textMode, ArgbColor.Empty,
                    new PointF(position.X, position.Y + font.Ascent()), glyph,
                    font.MeasureSize(glyph), 0f);
                shape.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, textRect.Height * 72f));
                position.Y += shape.GetSize().Height;
            }
            else
            {
                continue;
            }

            // Every vertical run is marked hidden; control characters get no run at all.
            shape.SetHidden(true);
            currentLine.AddRun(shape);
        }
    }

    private void AddWords(string text)
    {
        // Text that is not justified goes out as a single run.
        if (horzAlign != HorzAlignValue.Justify && horzAlign != HorzAlignValue.ForceJustify)
        {
            AddWord(text);
            return;
        }

        // For the locale ids in IsEastAsianLocale each character becomes its own run.
        if (IsEastAsianLocale(localeId))
        {
            for (int i = 0; i < text.Length; i++)
            {
                AddWord(text[i].ToString());
            }
            return;
        }

        // Otherwise each match of a pattern from the string table becomes its own run; text the
        // pattern does not match is not added.
        Regex regex = new Regex(StringTable.GetString2(-231285202));
        MatchCollection matchCollection = regex.Matches(text);
        foreach (Match match in matchCollection)
        {
            if (match.Success)
            {
                AddWord(match.Value);
            }
        }
    }

    private void AddTextRun(string text, string visible, TextMeasurer font)
    {
        // Text whose width measures as infinite is dropped without moving the cursor.
        float width = font.MeasureString(visible);
        if (float.IsInfinity(width))
        {
            return;
        }

        // Caps fonts are swapped for the same font at 0.666978 of the size, keeping their
        // small-caps and all-caps flags.
        if (font.IsSmallCaps() || font.IsAllCaps())
        {
            bool isSmallCaps = font.IsSmallCaps();
            bool isAllCaps = font.IsAllCaps();
            font = FontCatalog.GetInstance().MeasureFont(font.FontName(), font.FontSize() * 0.666978f, font.FontStyle());
            font.SetSmallCaps(isSmallCaps);
            font.SetAllCaps(isAllCaps);
        }

        String upper = visible.ToUpper();
        // With small caps on and lower-case letters present, each character is placed by AddGlyph,
        // at 0.78 of the size when it was lower case.
        if (this.IsSmallCaps() && visible != upper)
        {
            TextMeasurer smallFont = FontCatalog.GetInstance().MeasureFont(font.FontName(),
                font.FontSize() * 0.78f, font.FontStyle());
            for (int j = 0; j < visible.Length; j++)
            {
                if (upper[j] == visible[j])
                {
                    this.AddGlyph(upper[j].ToString(), font);
                }
                else
                {
                    this.AddGlyph(upper[j].ToString(), smallFont);
                }
            }
        }
        else if (font.ExtraSpacing() != 0 && !float.IsInfinity(font.ExtraSpacing()))
        {
            // With extra spacing, each character is its own run and the cursor moves by its width
            // plus the spacing; spaces are measured and drawn with baseFont.
            for (int k = 0; k < visible.Length; k++)
            {
                TextMeasurer charFont = font;
                if (visible[k] == ' ')
                {
                    charFont = baseFont;
                }

                float spacing = font.ExtraSpacing();

                TextShape shape = new TextShape(charFont, textMode, ArgbColor.Empty,
                    new PointF(position.X, position.Y), visible[k].ToString(),
                    charFont.MeasureSize(visible[k].ToString()), 0f);
                float baseline = textRect.Height / 2 + this.GetLineSpacing(false) / 2;
                if (font.IsSmallCaps())
                {
                    baseline *= 0.98f;
                }
                else if (font.IsAllCaps())
                {
                    baseline += 0.05f;
                }

                shape.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, baseline * 72f));
                currentLine.AddRun(shape);
                // On wrapped lines the paragraph's space-after becomes the line's left margin when
                // applySpaceAfter is set, and space-before becomes its right margin. FinishLines
                // turns both into a vertical shift.
                if (!spAfter.IsDefault && currentLine.IsWrapped() && applySpaceAfter)
                {
                    currentLine.LeftMargin(spAfter.Value);
                }

                if (!spBefore.IsDefault && currentLine.IsWrapped())
                {
                    currentLine.RightMargin(spBefore.Value);
                }

                position.X += charFont.MeasureString(visible[k].ToString()) + spacing;
            }
        }
        else
        {
            TextShape shape = new TextShape(font, textMode, ArgbColor.Empty, new PointF(position.X, position.Y),
                visible, font.MeasureSize(visible), 0f);
            float baseline = textRect.Height / 2 + this.GetLineSpacing(false) / 2;
            if (font.IsSmallCaps())
            {
                baseline *= 0.9917f;
            }
            else if (font.IsAllCaps())
            {
                baseline += 0.05f;
            }

            // A font line spacing of 1.5 or more divides the baseline, raising the run.
            if (font.LineSpacing() >= 1.5)
            {
                baseline /= (float)font.LineSpacing();
            }

            shape.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, baseline * 72f));
            shape.SetHidden(currentLine.IsVertical());
            currentLine.AddRun(shape);
            if (!spAfter.IsDefault && currentLine.IsWrapped() && applySpaceAfter)
            {
                currentLine.LeftMargin(spAfter.Value);
            }

            if (!spBefore.IsDefault && currentLine.IsWrapped())
            {
                currentLine.RightMargin(spBefore.Value);
            }

            // The cursor moves by the width of text, the argument before control characters were
            // removed.
            position.X += font.MeasureString(text);
        }
    }

    private void AddWord(string text)
    {
        string visible = StripControls(text);
        if (visible == string.Empty)
        {
            return;
        }

        // Zero width here means a right-to-left start on an empty line lands at or left of 0 and
        // is clamped to 0.
        StartLine(0f);
        TextMeasurer font = this.SelectFont(text);
        // When SelectFont picks a font other than baseFont, and its name lacks a string-table
        // value, non-Latin text without surrogates is placed one character at a time, each with
        // its own chosen font.
        if (baseFont.FontName() != font.FontName() && font.FontName().IndexOf(StringTable.GetString2(-231285188)) == -1)
        {
            if (!IsLatin(text) && !HasSurrogate(text))
            {
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    TextMeasurer charFont = this.SelectFont(chars[i].ToString());
                    this.AddTextRun(chars[i].ToString(), chars[i].ToString(), charFont);
                }

                return;
            }
        }

        this.AddTextRun(text, visible, font);
    }

    private void AddRightToLeftWord(string text, float width)
    {
        string visible = StripControls(text);
        if (visible == string.Empty)
        {
            return;
        }

        // Places the word so it ends at the cursor and moves the cursor left by its width,
        // mirroring AddTextRun.
        StartLine(width);
        TextMeasurer font = SelectFont(text);
        float textWidth = font.MeasureString(visible);
        if (float.IsInfinity(textWidth))
        {
            return;
        }

        if (font.IsSmallCaps() || font.IsAllCaps())
        {
            bool isSmallCaps = font.IsSmallCaps();
            bool isAllCaps = font.IsAllCaps();
            font = FontCatalog.GetInstance().MeasureFont(font.FontName(), font.FontSize() * 0.666978f, font.FontStyle());
            font.SetSmallCaps(isSmallCaps);
            font.SetAllCaps(isAllCaps);
        }

        String upper = visible.ToUpper();
        if (this.IsSmallCaps() && visible != upper)
        {
            TextMeasurer smallFont = FontCatalog.GetInstance().MeasureFont(font.FontName(), font.FontSize() * 0.78f, font.FontStyle());
            for (int i = 0; i < visible.Length; i++)
            {
                if (upper[i] == visible[i])
                {
                    this.AddGlyph(upper[i].ToString(), font);
                }
                else
                {
                    this.AddGlyph(upper[i].ToString(), smallFont);
                }
            }
        }
        else if (font.ExtraSpacing() != 0 && !float.IsInfinity(font.ExtraSpacing()))
        {
            // Each character is placed at the cursor minus the whole word's width, then the cursor
            // moves left by that character's width plus spacing.
            for (int j = 0; j < visible.Length; j++)
            {
                TextMeasurer charFont = font;
                if (visible[j] == ' ')
                {
                    charFont = baseFont;
                }

                float spacing = font.ExtraSpacing();

                TextShape shape = new TextShape(charFont, textMode, ArgbColor.Empty,
                    new PointF(position.X - textWidth, position.Y), visible[j].ToString(),
                    charFont.MeasureSize(visible[j].ToString()), 0f);
                float baseline = textRect.Height / 2 + this.GetLineSpacing(false) / 2;
                if (font.IsSmallCaps())
                {
                    baseline *= 0.98f;
                }
                else if (font.IsAllCaps())
                {
                    baseline += 0.05f;
                }

                shape.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, baseline * 72f));
                currentLine.AddRun(shape);
                position.X -= charFont.MeasureString(visible[j].ToString()) + spacing;
            }
        }
        else
        {
            TextShape shape = new TextShape(font, textMode, ArgbColor.Empty,
                new PointF(position.X - textWidth, position.Y), visible,
                font.MeasureSize(visible), 0f);
            float baseline = textRect.Height / 2 + this.GetLineSpacing(false) / 2;
            if (font.IsSmallCaps())
            {
                baseline *= 0.98f;
            }
            else if (font.IsAllCaps())
            {
                baseline += 0.05f;
            }

            shape.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, baseline * 72f));
            currentLine.AddRun(shape);
            position.X -= font.MeasureString(text);
        }
    }

    private void AddGlyph(string text, TextMeasurer font)
    {
        // Places one glyph at the cursor with the usual baseline and caps tweaks, then moves the
        // cursor right by its width.
        TextShape shape = new TextShape(font, textMode, ArgbColor.Empty, new PointF(position.X, position.Y), text,
            font.MeasureSize(text), 0f);
        float baseline = textRect.Height / 2 + this.GetLineSpacing(false) / 2;
        if (font.IsSmallCaps())
        {
            baseline *= 0.98f;
        }
        else if (font.IsAllCaps())
        {
            baseline += 0.05f;
        }

        shape.SetBrush(new TransformMatrix(1, 0, 0, -1, 0, baseline * 72f));
        currentLine.AddRun(shape);
        position.X += font.MeasureString(text);
    }

    private void NewLine(bool addSpacing)
    {
        // Closes the line with justification and without the line-spacing flag.
        this.NewLine(addSpacing, true, false);
    }

    private void NewLine(bool addSpacing, bool justify, bool lineSpacingFlag)
    {
        // Vertical lines are closed as columns instead.
        if (currentLine.IsVertical())
        {
            this.NewVerticalLine(addSpacing);
            return;
        }

        if (currentLine.GetRuns().Count > 0)
        {
            // Trailing spaces are trimmed from the last run that has other text; runs made only of
            // spaces at the end are removed.
            for (int index = currentLine.GetRuns().Count - 1; index >= 0; index--)
            {
                TextShape run = currentLine.GetRuns()[index];
                String text = run.GetText().TrimEnd(' ');
                if (text.Length > 0)
                {
                    run.SetText(text);
                    break;
                }

                currentLine.GetRuns().RemoveAt(index);
            }

            float left;
            // With a positive left indent and margins wider than half of the block width less the
            // indent, the line starts at the largest of the margins and the block width less the
            // left margin. Example: width 4, margins 2.5 and 0.5, indent 0.5 gives start 2.5.
            if (IndentLeft() > 0 &&
                LeftMargin() + RightMargin() > (this.GetBlockSize().Width - IndentLeft()) / 2)
            {
                float start = Math.Max(LeftMargin(), RightMargin());
                start = Math.Max(start, this.GetBlockSize().Width - LeftMargin());
                // If the line would not fit after that start it stays there; otherwise centre and
                // right alignment place it in the space left.
                if (start + RightMargin() + currentLine.MeasureExtent() > this.GetBlockSize().Width)
                {
                    left = start;
                }
                else
                {
                    switch (horzAlign)
                    {
                        case HorzAlignValue.Center:
                            left = ((this.GetBlockSize().Width - currentLine.MeasureExtent() - start - this.RightMargin()) / 2f) + start;
                            break;
                        case HorzAlignValue.RightAlign:
                            left = this.GetBlockSize().Width - currentLine.MeasureExtent() - this.RightMargin();
                            break;
                        default:
                            left = start;
                            break;
                    }
                }
            }
            else
            {
                left = this.GetAlignedLeft();
            }

            // The line is moved right if its first run would start left of 0.
            if (currentLine.GetRuns().Count > 0 && currentLine.GetRuns()[0].GetLeft() + left < 0f)
            {
                left = -currentLine.GetRuns()[0].GetLeft();
            }

            currentLine.SetLeft(left);
            if (justify)
            {
                this.JustifyLine();
            }
        }

        ApplyLineSpacing(lineSpacingFlag);
        // On wrapped bulleted lines Y also moves by the line's span times 0.015, or 0.012 for
        // Style2 bullets.
        if (this.HasActiveBullet() && currentLine.IsWrapped())
        {
            float factor = 0.015f;
            if (paragraph.Bullet.Value == BulletValue.Style2)
            {
                factor = 0.012f;
            }

            position.Y += currentLine.MeasureSpan() * factor;
        }

        currentLine.SetTop(position.Y);
        currentLine.SetIndentLimit(lines.AddAndGetIndex(currentLine));
        // Paragraph spacing is added only when both space-after and space-before are set, divided
        // by scale.
        if (addSpacing && !spAfter.IsDefault && !spBefore.IsDefault)
        {
            position.Y += ((float)spAfter.Value + (float)spBefore.Value) /
                          (float)scale;
        }

        // The next line opens at the new Y, the cursor returns to its origin, and lineBroken
        // switches line spacing to baseFont's size.
        currentLine = new TextFlow(position.Y, textRect.Width, view, addSpacing, false, rightToLeft);
        position.X = currentLine.GetOrigin().X;
        lineBroken = true;
    }

    private void JustifyLine()
    {
        if (horzAlign == HorzAlignValue.Justify || horzAlign == HorzAlignValue.ForceJustify)
        {
            currentLine.Justify();
        }
    }

    /// <summary>
    /// Half the gap between columns. A positive SpLine gives half its value, and a negative one
    /// gives half its multiple of the font or bullet size. Otherwise half the size is used. Top and
    /// bottom alignment double it.
    /// </summary>
    private float GetVerticalSpacing(bool addBefore)
    {
        float spacing = 0;
        float lineValue = (float)spLine.Value;
        if (DataConversionHelper.IsFiniteNumber(spLine.Value))
        {
            if (lineValue > 0)
            {
                spacing = lineValue / 2;
            }
            else if (lineValue < 0)
            {
                spacing = (float)(baseFont.FontSize() * -lineValue) / 2;
                if (this.HasActiveBullet() &&
                    !paragraph.BulletFontSize.IsDefault &&
                    paragraph.BulletFontSize.Value > 0)
                {
                    spacing = (float)(paragraph.BulletFontSize.Value * -lineValue) / 2;
                }
            }
            else
            {
                spacing = baseFont.FontSize() / 2;
                if (this.HasActiveBullet() &&
                    !paragraph.BulletFontSize.IsDefault &&
                    paragraph.BulletFontSize.Value > 0)
                {
                    spacing = (float)paragraph.BulletFontSize.Value / 2;
                }
            }
        }
        else
        {
            spacing = baseFont.FontSize() / 2;
            if (this.HasActiveBullet() &&
                !paragraph.BulletFontSize.IsDefault &&
                paragraph.BulletFontSize.Value > 0)
            {
                spacing = (float)paragraph.BulletFontSize.Value / 2;
            }
        }

        if (verticalAlign == VerticalAlignValue.Bottom)
        {
            spacing *= 2;
        }

        if (verticalAlign == VerticalAlignValue.Top)
        {
            spacing *= 2;
        }

        // Space-before counts only after the first paragraph break and only when addBefore is
        // passed. A negative space-after is also added then.
        if (DataConversionHelper.IsFiniteNumber(spBefore.Value) && spBefore.Value != 0 && paragraphCount != 0)
        {
            if (addBefore)
            {
                if (spAfter.Value < 0)
                {
                    spacing += (float)spBefore.Value + (float)spAfter.Value;
                }
                else
                {
                    spacing += (float)spBefore.Value;
                }
            }
        }

        // For the first paragraph with positive line spacing, half of space-after times 72 is
        // added.
        if (spAfter != null && DataConversionHelper.IsFiniteNumber(spAfter.Value) && spAfter.Value != 0 &&
            lineValue > 0 && paragraph != null && paragraph.IX == 0)
        {
            spacing += (float)spAfter.Value * 72 / 2;
        }

        // For the first paragraph right after a break with negative line spacing, the size of
        // space-after less 0.01 is taken off. A space-after of 0.1 changes the spacing by -0.09.
        if (spAfter != null && DataConversionHelper.IsFiniteNumber(spAfter.Value) && spAfter.Value != 0 &&
            spBefore.Value != 0 && lineValue < 0 && paragraph != null &&
            paragraph.IX == 0 && afterBreak)
        {
            if (spAfter.Value < 0)
            {
                spacing += (float)spAfter.Value + 0.01f;
            }
            else
            {
                spacing += (float)(-spAfter.Value) + 0.01f;
            }
        }

        return spacing;
    }

    private float MeasureVerticalHeight(string text)
    {
        float height = 0;
        TextMeasurer font = SelectFont(text);
        char[] chars = text.ToCharArray();
        // Characters passing CharClass.frm add their own measured size and others add the font's
        // full height; "a中" adds MeasureChar('a') plus TotalHeight() when only 'a' passes.
        foreach (char c in chars)
        {
            if (CharClass.frm(c))
            {
                height += font.MeasureChar(c);
            }
            else
            {
                height += font.TotalHeight();
            }
        }

        return height;
    }

    private float NextVerticalTabPosition(string text)
    {
        // Reads the raw stops, not effectiveTabs, with no margin offset or scaling. With no stops
        // it returns 0, not the current Y.
        if (tabs == null || tabs.Count == 0)
            return 0;
        float tabPosition, result;
        AlignmentValue alignmentValue = AlignmentValue.Left;
        tabPosition = position.Y;
        result = position.Y;
        foreach (Tab tab in tabs)
        {
            if ((float)tab.Position.Value > position.Y)
            {
                tabPosition = (float)tab.Position.Value;
                alignmentValue = tab.Alignment.Value;
                break;
            }
        }

        switch (alignmentValue)
        {
            case AlignmentValue.Center:
                result = tabPosition - this.SelectFont(text).MeasureString(text) / 2;
                break;
            case AlignmentValue.Right:
                result = tabPosition - this.SelectFont(text).MeasureString(text);
                break;
            default:
                result = tabPosition;
                break;
        }

        return result;
    }

    private void MoveToNextVerticalTab(string text)
    {
        // With no stops Y does not change; with no stop past Y, Y stays where it is under left
        // alignment.
        if (tabs == null || tabs.Count == 0)
            return;
        AlignmentValue alignmentValue = AlignmentValue.Left;
        float tabPosition = position.Y;
        if (position.Y < 0)
        {
            tabPosition = 0;
            alignmentValue = AlignmentValue.Left;
        }
        else
        {
            foreach (Tab tab in tabs)
            {
                if ((float)tab.Position.Value > position.Y)
                {
                    tabPosition = (float)tab.Position.Value;
                    alignmentValue = tab.Alignment.Value;
                    break;
                }
            }
        }

        switch (alignmentValue)
        {
            case AlignmentValue.Center:
                position.Y = tabPosition - this.MeasureVerticalHeight(text) / 2;
                break;
            case AlignmentValue.Right:
                position.Y = tabPosition - this.MeasureVerticalHeight(text);
                break;
            default:
                position.Y = tabPosition;
                break;
        }
    }

    private void NewVerticalLine(bool addSpacing)
    {
        // Closes a vertical column. extent is the column's width plus the gap from
        // GetVerticalSpacing, and the earlier columns shift to make room.
        float extent = currentLine.MeasureExtent() + GetVerticalSpacing(false);
        switch (verticalAlign)
        {
            case VerticalAlignValue.Top:
                // Top alignment puts the new column at the right edge and shifts earlier ones left
                // by extent; bottom alignment puts it at the left margin and shifts earlier ones
                // right.
                currentLine.SetLeft(textRect.Width + LeftMargin() - currentLine.MeasureExtent());
                foreach (TextFlow line in lines)
                {
                    line.SetLeft(line.GetOrigin().X - extent);
                }
                break;
            case VerticalAlignValue.Bottom:
                currentLine.SetLeft(LeftMargin());
                foreach (TextFlow line in lines)
                {
                    line.SetLeft(line.GetOrigin().X + extent);
                }
                break;
            case VerticalAlignValue.Middle:
            default:
                // Middle alignment marks earlier columns as justified and shifts them right by
                // half of extent. It then centres the new column using their total width. With
                // width 3, extent 0.4 and one earlier column 0.4 wide, it starts 1.1 past the left
                // margin.
                float total = 0;
                foreach (TextFlow line in lines)
                {
                    line.IsJustified(true);
                    line.SetLeft(line.GetOrigin().X + extent / 2);
                    total += line.MeasureExtent();
                }
                currentLine.SpacingFactor(spLine.Value);
                currentLine.SetLeft((textRect.Width - extent - total) / 2 + LeftMargin());
                break;
        }

        // Horizontal alignment places the column along its length: centred, against the bottom
        // margin, or at the top margin.
        switch (horzAlign)
        {
            case HorzAlignValue.Center:
                currentLine.SetTop((textRect.Height - currentLine.MeasureSpan()) / 2 + TopMargin());
                break;
            case HorzAlignValue.RightAlign:
                currentLine.SetTop(textRect.Height - currentLine.MeasureSpan() - BottomMargin());
                break;
            default:
                currentLine.SetTop(TopMargin());
                break;
        }

        currentLine.SetIndentLimit(lines.AddAndGetIndex(currentLine));
        // The next column starts at the left indent, plus the first-line indent when it opens a
        // paragraph.
        position.Y = IndentLeft();
        currentLine = new TextFlow(0, textRect.Height, view, addSpacing, true, rightToLeft);
        if (addSpacing)
        {
            position.Y += IndentFirst();
        }
    }

    private void ApplyLineSpacing(bool lineSpacingFlag)
    {
        float spacing = GetLineSpacing(true);
        // Top-aligned text just moves the cursor down by the spacing.
        if (verticalAlign == VerticalAlignValue.Top)
        {
            position.Y = position.Y + spacing;
            return;
        }

        // Bottom-aligned text pushes the stored lines up instead. Only on the very first line does
        // the cursor move, by a quarter of the spacing.
        if (verticalAlign == VerticalAlignValue.Bottom)
        {
            foreach (TextFlow line in lines)
            {
                line.SetTop(line.GetOrigin().Y - spacing);
            }
            if (lines.Count == 0)
            {
                position.Y = position.Y + spacing / 4;
            }
        }
        else
        {
            // Middle alignment moves stored lines up and the cursor down by the same spacing.
            foreach (TextFlow line in lines)
            {
                line.SetTop(line.GetOrigin().Y - spacing);
            }
            position.Y = position.Y + spacing;
        }
    }

    private float GetLineSpacing(bool forLine)
    {
        // Half the line pitch. SpLine 0.2 at scale 1 gives 0.1, doubled to 0.2 for top or bottom
        // alignment. SpLine -1.2 gives 0.6 times the font size; before the first break that size
        // comes from view.GetTextSize. A positive bullet size replaces the font size.
        float spacing = 0;
        if (DataConversionHelper.IsFiniteNumber(spLine.Value))
        {
            if (spLine.Value > 0)
            {
                spacing = (float)spLine.Value / 2 / (float)scale;
            }
            else if (spLine.Value < 0)
            {
                if (lineBroken)
                {
                    spacing = (float)(baseFont.FontSize() * -spLine.Value) / 2;
                }
                else
                {
                    spacing = (float)(view.GetTextSize(baseFont.FontSize()) * -spLine.Value) / 2;
                }

                if (this.HasActiveBullet() && !paragraph.BulletFontSize.IsDefault && paragraph.BulletFontSize.Value > 0)
                {
                    spacing = (float)(paragraph.BulletFontSize.Value * -spLine.Value) / 2;
                }
            }
            else
            {
                spacing = baseFont.FontSize() / 2;
                if (this.HasActiveBullet() && !paragraph.BulletFontSize.IsDefault && paragraph.BulletFontSize.Value > 0)
                {
                    spacing = (float)paragraph.BulletFontSize.Value / 2;
                }
            }
        }
        else
        {
            spacing = baseFont.FontSize() / 2;
            if (this.HasActiveBullet() && !paragraph.BulletFontSize.IsDefault && paragraph.BulletFontSize.Value > 0)
            {
                spacing = (float)paragraph.BulletFontSize.Value / 2;
            }
        }

        if (verticalAlign == VerticalAlignValue.Bottom)
        {
            spacing *= 2;
        }

        if (verticalAlign == VerticalAlignValue.Top)
        {
            spacing *= 2;
        }

        return spacing;
    }

    private float GetAlignedLeft()
    {
        float left = 0;
        switch (horzAlign)
        {
            case HorzAlignValue.Center:
                if (rightToLeft)
                {
                    // Right-to-left centring subtracts half the block width, half the line and the
                    // right margin and indent from the origin. A positive result is then
                    // subtracted from the origin; otherwise the origin is used.
                    left = currentLine.GetOrigin().X - GetBlockSize().Width / 2 - currentLine.MeasureExtent() / 2 - RightMargin() - IndentRight();
                    if (left > 0)
                    {
                        left = currentLine.GetOrigin().X - left;
                    }
                    else
                    {
                        left = currentLine.GetOrigin().X;
                    }
                }
                else
                {
                    left = GetBlockSize().Width - currentLine.GetOrigin().X - currentLine.MeasureExtent() - RightMargin() - IndentRight();
                    if (left > 0)
                    {
                        left = left / 2 + currentLine.GetOrigin().X;
                    }
                    else
                    {
                        left = currentLine.GetOrigin().X;
                    }
                }
                break;
            case HorzAlignValue.RightAlign:
                if (rightToLeft)
                {
                    // Right alignment starts right-to-left lines at the block width less the right
                    // margin. Left-to-right lines start there less their width and right indent.
                    // Neither may start before the origin.
                    left = GetBlockSize().Width - RightMargin();
                    if (left < currentLine.GetOrigin().X)
                    {
                        left = currentLine.GetOrigin().X;
                    }
                }
                else
                {
                    left = GetBlockSize().Width - currentLine.MeasureExtent() - RightMargin() - IndentRight();
                    if (left < currentLine.GetOrigin().X)
                    {
                        left = currentLine.GetOrigin().X;
                    }
                }
                break;
            default:
                left = currentLine.GetOrigin().X;
                break;
        }

        // A zero-width text rectangle puts every line at 0.
        if (textRect.Width == 0)
        {
            left = 0;
        }

        return left;
    }

    /**
     * Removes the first line break, tab and paragraph separator from the text.
     */
    private string StripControls(string text)
    {
        if (text.IndexOf('\r') != -1)
            text = text.Remove(text.IndexOf('\r'), 1);
        if (text.IndexOf('\n') != -1)
            text = text.Remove(text.IndexOf('\n'), 1);
        if (text.IndexOf('\t') != -1)
            text = text.Remove(text.IndexOf('\t'), 1);
        if (text.IndexOf('\u2028') != -1)
            text = text.Remove(text.IndexOf('\u2028'), 1);

        // U+F020 is removed only when textFont's name equals a string-table value.
        if (text.IndexOf('\uF020') != -1
            && textFont.FontName() == StringTable.GetString2(-231460713))
            text = text.Remove(text.IndexOf('\uF020'), 1);
        return text;
    }
    #endregion
}
