/// <summary>
/// Lays out a cell's rich-text runs into measured lines and turns each measured box into drawing
/// elements. LayoutLines keeps creating TextMeasurer3 lines from the cell model. Under CJK settings
/// it then adds phonetic lines placed over the characters they annotate. EmitRuns later walks the
/// same Lines list, expands fill runs to the cell width and positions each run by alignment. It
/// draws an optional cell-wide underline first, which turns off the per-run underlines.
/// </summary>
internal class FlowLayoutBase : TextLayout2 {
    internal FlowLayoutBase(WorksheetCellModel cell, float width, float height, float scale, double[] columnWidths) : base(cell, width, height, scale, columnWidths) {
    }
    /// <summary>
    /// offset scales RowHeight() by dpi / 72, so 15 at 96 dpi gives 20. It is taken off the line
    /// width once, or twice when the style needs a double indent.
    /// </summary>
    [BoolFlag(true)]
    protected override void LayoutLines(double[] columnWidths) {
        float offset = Model.RowHeight() * FontScale.GetDpi() / 72f;
        float lineWidth = Width - offset;
        if (FontScale.NeedsDoubleIndent(Model.CellStyle())) {
            lineWidth -= offset;
        }
        // Only the first line gets the first-line flag. The loop ends only once Model.Items() is
        // empty, so it relies on each line's Layout to remove the runs it places from the model.
        while (Model.Items().Count > 0) {
            TextMeasurer3 line = new TextMeasurer3(Lines.Count == 0, Origin, lineWidth, Height, Model, Scale, columnWidths);
            line.Context = Context;
            line.Settings = Settings;
            line.Layout();
            Lines.Add((object)line);
        }
        // Runs after the normal lines exist, because phonetic lines are positioned against the
        // boxes of those lines.
        LayoutPhoneticLines();
    }
    /// <summary>
    /// Does nothing unless the edit language is CJK, the source cell reports phonetic text and that
    /// text is a RowData. All phonetic runs share one font, looked up by the font index of the
    /// RowData.
    /// </summary>
    private void LayoutPhoneticLines() {
        if (Settings == null || Settings.DefaultEditLanguage != Aspose.Cells.DefaultEditLanguage.CJK) {
            return;
        }
        if (Model.SourceCell() == null || !Model.SourceCell().HasPhonetic()) {
            return;
        }
        if (Model.SourceCell().Data == null || Model.SourceCell().Data.Phonetic == null || !(Model.SourceCell().Data.Phonetic is RowData)) {
            return;
        }
        RowData phonetic = (RowData)Model.SourceCell().Data.Phonetic;
        WorksheetCellModel phoneticModel;
        TextMeasurer3 line;
        Aspose.Cells.Font font = Model.SourceCell().Worksheet.WorkbookData.GetFonts().GetFont(phonetic.fontIndex);
        phoneticModel = new WorksheetCellModel();
        phoneticModel.CellStyle(Model.SourceCell().Worksheet.Workbook.CreateStyle());
        // Each run replaces the model's item list with that single run. It is measured at the full
        // cell width, without the indent taken off normal lines.
        foreach (CellRun run in phonetic.runs) {
            RichTextRun textRun = new RichTextRun();
            textRun.text = run.Text;
            textRun.font = font;
            System.Collections.ArrayList runs = new System.Collections.ArrayList();
            runs.Add((object)textRun);
            phoneticModel.Items(runs);
            if (phonetic.GetAlignment() == CellPositionKind.Distributed) {
                FontScale.DistributeRuns(phoneticModel.Items(), Settings.DefaultEditLanguage, false, phoneticModel.isSelected);
            }
            line = new TextMeasurer3(false, Origin, Width, Height, phoneticModel, Scale, ColumnWidths);
            line.Context = Context;
            line.Settings = Settings;
            line.IsPhonetic = true;
            line.Layout();
            InsertPhoneticLine(line, run, phonetic.GetAlignment());
            // Called after every insertion, so left-aligned phonetic lines are repacked each time
            // a run is added.
            ResetPhoneticOffsets(phonetic.GetAlignment());
        }
    }
    /// <summary>
    /// charIndex counts characters across all normal lines in order and advances by each box's text
    /// length. A run's first and last characters are therefore matched only where a box begins at
    /// exactly those indexes. If the last index is never reached, the line is not inserted.
    /// </summary>
    private void InsertPhoneticLine(TextMeasurer3 line, CellRun run, CellPositionKind alignment) {
        int i;
        float start;
        int charIndex = 0;
        for (i = 0; i < Lines.Count; i++) {
            float span;
            int index;
            TextMeasurer3 current = (TextMeasurer3)Lines[i];
            if (!current.IsPhonetic) {
                start = 0f;
                float spacing = 0f;
                foreach (SpacedBox box in current.Boxes) {
                    if (charIndex >= run.StartIndex && charIndex < run.StartIndex + run.Length) {
                        if (charIndex == run.StartIndex) {
                            start = box.Left;
                        }
                        // Applies when the annotated span is wider than the phonetic text. Center
                        // shifts the text by half the excess, so span 40 and text 30 move it 5
                        // right. Distributed with three boxes uses spacing (40 - 3 - 30) / 2 = 3.5
                        // and moves start 1 right. In all other cases the boxes only shift by
                        // start.
                        if (charIndex == run.StartIndex + run.Length - 1) {
                            span = box.Left + box.Width - start;
                            if (span > line.ContentWidth) {
                                if (alignment == CellPositionKind.Center) {
                                    start += (span - line.ContentWidth) / 2f;
                                } else if (alignment == CellPositionKind.Distributed && line.Boxes.Count >= 2) {
                                    spacing = (span - 3f - line.ContentWidth) / (line.Boxes.Count - 1);
                                    start++;
                                }
                            }
                            index = 0;
                            foreach (object item in line.Boxes) {
                                ((SpacedBox)item).Left += start + index * spacing;
                                index++;
                            }
                            // A later run over the same line merges its boxes into the phonetic
                            // line already inserted above that line.
                            if (i > 0 && ((TextMeasurer3)Lines[i - 1]).IsPhonetic) {
                                ((TextMeasurer3)Lines[i - 1]).Boxes.AddRange((System.Collections.ICollection)line.Boxes);
                                return;
                            }
                            Lines.Insert(i, (object)line);
                            return;
                        }
                    }
                    charIndex += box.Run.text.Length;
                }
            }
        }
    }
    /// <summary>
    /// Applies only to Left alignment. Every phonetic line's boxes are packed from zero, so widths
    /// 5 and 7 give lefts 0 and 5, replacing the offsets that InsertPhoneticLine applied.
    /// </summary>
    private void ResetPhoneticOffsets(CellPositionKind alignment) {
        if (alignment != CellPositionKind.Left) {
            return;
        }
        for (int i = 0; i < Lines.Count; i++) {
            TextMeasurer3 line = (TextMeasurer3)Lines[i];
            if (line.IsPhonetic) {
                float left = 0f;
                foreach (SpacedBox box in line.Boxes) {
                    box.Left = left;
                    left += box.Width;
                }
            }
        }
    }
    /// <summary>
    /// Returns FontScale.ScaleFontSize for the given size and scale. EmitRuns and EmitCellUnderline
    /// size their fonts through this method.
    /// </summary>
    protected override float MeasureWidth(double size, float scale) {
        return FontScale.ScaleFontSize(size, scale);
    }
    /// <summary>
    /// Only for wrapped text, this walks back from the last run down to index 1, and index 0 is
    /// always kept. It removes a non-null whitespace-only Text run, or, when the model is not
    /// flagged, a Space run under Right alignment or under Center with isLocked false. It stops at
    /// any other run or at a run that directly follows a line break. Example: [Text "ab", Space,
    /// Text "  "], right-aligned, ends as [Text "ab"].
    /// </summary>
    protected override void TrimTrailing(WorksheetCellModel model) {
        System.Collections.ArrayList items = model.Items();
        if (model.CellStyle() != null && model.CellStyle().IsTextWrapped) {
            for (int i = items.Count - 1; i > 0; i--) {
                RichTextRun run = (RichTextRun)items[i];
                if ((run.flags != RunKind.Text || run.text == null || run.text.TrimEnd(System.Array.Empty<char>()).Length != 0) && (run.flags != RunKind.Space || model.CellStyle().HorizontalAlignment != Aspose.Cells.TextAlignmentType.Right && (model.CellStyle().HorizontalAlignment != Aspose.Cells.TextAlignmentType.Center || model.isLocked) || model.isFlagged) || ((RichTextRun)items[i - 1]).flags == RunKind.LineBreak) {
                    break;
                }
                items.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// spaceIndex starts at 1 when HasLeadingSpace() is true and grows with every box that has text
    /// or an underline. It multiplies line.Spacing in mirrored and distributed positions.
    /// </summary>
    [BoolFlag(true)]
    internal override void EmitRuns(DrawingElement element) {
        FontHeightCalculator line;
        TextDecoration decoration;
        DrawingElement rotated = null;
        float gap = 0f;
        float posX;
        int lineIndex, spaceIndex;
        float runX, fontSize, cellWidth;
        string text;
        int k;
        System.Drawing.Color color;
        MeasuredFont font;
        float available;
        string pattern;
        float patternWidth;
        int repeat;
        float startX;
        bool cellUnderline = EmitCellUnderline(element);
        for (lineIndex = 0; lineIndex < Lines.Count; lineIndex++) {
            line = (FontHeightCalculator)Lines[lineIndex];
            spaceIndex = HasLeadingSpace() != false ? 1 : 0;
            runX = line.StartX;
            foreach (SpacedBox box in line.Boxes) {
                if (box != null) {
                    fontSize = MeasureWidth(box.Run.font.DoubleSize, Scale);
                    if (box.Run.font.IsSubscript || box.Run.font.IsSuperscript) {
                        fontSize *= FontScale.SubscriptScale;
                    }
                    // Fill runs repeat their pattern across the cell width in points, less 3. With
                    // cell width 100, TextWidth 40 and pattern width 10, the available 57 fits 5
                    // copies, giving box width 50 and TextWidth 90. gap is what remains, here 7,
                    // and is never negative; it shifts later non-fill runs right.
                    if (box.Run.flags == RunKind.Fill) {
                        cellWidth = Width / FontScale.GetDpi() * 72f;
                        if (box.Run.text == StringTable.GetString(-301352415)) {
                            box.Run.text = string.Empty;
                        } else {
                            available = cellWidth - 3f - TextWidth;
                            pattern = box.Run.text;
                            box.Run.text = string.Empty;
                            if (available > 0f) {
                                patternWidth = FontCatalog.GetInstance().GetFontMetrics(box.Run.font.Name, box.Run.font.GetFontStyle(), false).MeasureText(pattern, fontSize);
                                repeat = (int)(available / patternWidth);
                                for (k = 0; k < repeat; k++) {
                                    box.Run.text = box.Run.text + pattern;
                                }
                                box.Width = patternWidth * repeat;
                                TextWidth += box.Width;
                            }
                        }
                        gap = cellWidth - 3f - TextWidth;
                        if (gap < 0f) {
                            gap = 0f;
                        }
                        // Marks the cell as filled and reports the full cell width as the text
                        // width.
                        if (TextWidth < cellWidth) {
                            IsFilled = true;
                            TextWidth = cellWidth;
                        }
                    }
                    color = System.Drawing.Color.FromArgb(box.Run.font.Color.ToArgb());
                    System.Drawing.FontStyle style = box.Run.font.GetFontStyle();
                    box.Run.text = box.Run.text.Replace('\r', ' ');
                    posX = 0f;
                    text = box.Run.text;
                    Aspose.Cells.FontUnderlineType underline;
                    // Boxes with no text and no underline draw nothing and do not advance
                    // spaceIndex.
                    if (text.Length != 0 || box.Run.font.Underline != Aspose.Cells.FontUnderlineType.None) {
                        font = MeasuredFont.Create(box.Run.font.Name, fontSize, style);
                        // IsDirty positions runs mirrored from the right end of TextWidth and
                        // never builds rotated glyphs.
                        if (Model.IsDirty()) {
                            posX = TextWidth - (line.StartX + box.Left + box.Width) - spaceIndex * line.Spacing;
                            decoration = new TextDecoration(font, color, new System.Drawing.PointF(posX, line.Baseline - line.Ascent), text, box.Run.font.IsSuperscript, box.Run.font.IsSubscript);
                            decoration.SetUnderlineY(line.UnderlineY);
                        } else {
                            posX = line.StartX + box.Left;
                            // Distributed and justified text keeps the box positions and adds
                            // per-box spacing. Other alignments place runs at the running x, runX,
                            // and advance it by the box width. Phonetic lines are the exception
                            // and keep their own box offsets.
                            if (Alignment == Aspose.Cells.TextAlignmentType.Distributed || Alignment == Aspose.Cells.TextAlignmentType.Justify) {
                                decoration = new TextDecoration(font, color, new System.Drawing.PointF(posX + spaceIndex * line.Spacing, line.Baseline - line.Ascent), text, box.Run.font.IsSuperscript, box.Run.font.IsSubscript);
                                rotated = CreateRotatedGlyph(line, box, decoration);
                            } else {
                                startX = line.IsPhonetic ? posX : runX;
                                decoration = new TextDecoration(font, color, new System.Drawing.PointF(box.Run.flags == RunKind.Fill ? startX : startX + gap, line.Baseline - line.Ascent), text, box.Run.font.IsSuperscript, box.Run.font.IsSubscript);
                                rotated = CreateRotatedGlyph(line, box, decoration);
                                runX += box.Width;
                                decoration.SetLineEndX(runX + gap);
                            }
                            decoration.SetUnderlineY(line.UnderlineY);
                        }
                        // When the cell-wide underline was drawn, each run's underline is set to
                        // None so the line is not drawn twice.
                        underline = box.Run.font.Underline;
                        if (cellUnderline) {
                            decoration.SetUnderlineType(Aspose.Cells.FontUnderlineType.None);
                        } else {
                            decoration.SetUnderlineType(underline);
                        }
                        // Space runs are measured and counted but not added. A rotated group, when
                        // one was built, is added in place of the plain decoration.
                        if (box.Run.flags != RunKind.Space) {
                            if (rotated != null) {
                                element.Add((IDrawable2)rotated);
                                rotated = null;
                            } else {
                                element.Add((IDrawable2)decoration);
                            }
                        }
                        spaceIndex++;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies only when RotationAngle is exactly 255 and the text is a single character that
    /// CharClassifier.NeedsRotation accepts; otherwise it returns null and the caller draws the
    /// decoration unrotated. The decoration moves to (0, -Ascent) inside a group translated to the
    /// original x and to a y centred on the line. The group is then turned 90 degrees about its
    /// origin. Center and Right alignment pull x left to allow for the turned glyph.
    /// </summary>
    private DrawingElement CreateRotatedGlyph(FontHeightCalculator line, SpacedBox box, TextDecoration decoration) {
        DrawingElement group = null;
        float offsetX;
        string text = decoration.GetText();
        if (Model.CellStyle().RotationAngle == 255 && text.Length == 1 && CharClassifier.NeedsRotation(text[0])) {
            offsetX = decoration.GetLocation().X;
            float offsetY = line.Baseline - line.LineHeight / 2f - box.Width / 2f;
            if (Alignment == Aspose.Cells.TextAlignmentType.Center) {
                offsetX -= (line.LineHeight - line.ContentWidth) / 2f;
            } else if (Alignment == Aspose.Cells.TextAlignmentType.Right) {
                offsetX -= decoration.GetTextSize().Height - line.ContentWidth;
            }
            group = new DrawingElement();
            group.SetTransform(new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, offsetX, offsetY));
            group.GetTransform().RotateAt(90f, new System.Drawing.PointF(0f, 0f));
            decoration.SetLocation(new System.Drawing.PointF(0f, -line.Ascent));
            group.Add((IDrawable2)decoration);
        }
        return group;
    }
    /// <summary>
    /// Draws one underline across the last line in the cell style's font, with a size of at least
    /// 0.1, and returns whether it drew. It expects Lines to hold at least one line. A leading
    /// space box moves the start right, and a trailing space box moves the end left on lines with
    /// two or more boxes.
    /// </summary>
    private bool EmitCellUnderline(DrawingElement element) {
        if (!HasCellUnderline()) {
            return false;
        }
        Aspose.Cells.Font cellFont = Model.CellStyle().Font;
        FontHeightCalculator line;
        float fontSize, startX, endInset;
        TextDecoration decoration;
        SpacedBox first, last;
        float lineEnd;
        System.Drawing.Color color = System.Drawing.Color.FromArgb(cellFont.Color.ToArgb());
        fontSize = System.Math.Max(0.1f, MeasureWidth(cellFont.DoubleSize, Scale));
        if (cellFont.IsSubscript || cellFont.IsSuperscript) {
            fontSize *= FontScale.SubscriptScale;
        }
        MeasuredFont font = MeasuredFont.Create(cellFont.Name, fontSize, cellFont.GetFontStyle());
        line = (FontHeightCalculator)Lines[Lines.Count - 1];
        startX = Alignment == Aspose.Cells.TextAlignmentType.Right ? 2f : 1f;
        endInset = 1f;
        if (line.Boxes.Count > 0) {
            first = (SpacedBox)line.Boxes[0];
            if (first.Run.flags == RunKind.Space) {
                startX += first.Width;
            }
        }
        if (line.Boxes.Count > 1) {
            last = (SpacedBox)line.Boxes[line.Boxes.Count - 1];
            if (last.Run.flags == RunKind.Space) {
                endInset += last.Width;
            }
        }
        decoration = new TextDecoration(font, color, new System.Drawing.PointF(startX, line.Baseline - line.Ascent), string.Empty, cellFont.IsSuperscript, cellFont.IsSubscript);
        // The end is the full cell width in points when one column is visible, the level flag is
        // set or autofit is on. For example, 96 pixels at 96 dpi gives 72, and 71 after the end
        // inset of 1. Otherwise the end is the first column's width times ColumnWidths[0].
        if (Model.VisibleSpan() == 1 || Model.IsLevelFlagged() || Model.IsAutoFit()) {
            lineEnd = Width / FontScale.GetDpi() * 72f;
        } else {
            lineEnd = (float)(SheetRenderUtils.GetColumnWidth(Model.SourceCell().ParentCells, Model.FirstColumn()) * ColumnWidths[0]);
        }
        decoration.SetLineEndX(lineEnd - endInset);
        decoration.SetUnderlineType(cellFont.Underline);
        element.Add((IDrawable2)decoration);
        return true;
    }
}
