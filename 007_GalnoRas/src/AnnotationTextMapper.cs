/// <summary>
/// Turns stored annotations into page rectangles and then finds the document runs that those
/// rectangles cover. BuildAnnotations and BuildTextReplacements turn AnnotationInfo records into
/// PageSummary objects that carry the rectangles parsed from the SVG path, the page index, the
/// title and the replies. Text replacements are also sorted with RowOrderComparer and filtered by
/// MergeLines. FindRunsForAnnotation probes the start and end of a PageSummary and passes each
/// probe down through FindRunInSection, FindRunInParagraph, FindRunByBounds and FindRunForText.
/// Those methods compare layout rectangles within a slack of 7 and may merge or split runs in the
/// document itself. GetNextRun and GetNextParagraph walk forward through body paragraphs and table
/// cells, and the culture and resources are static state shared by every caller.
/// </summary>
internal static class AnnotationTextMapper
{
    // Default culture of Galnoras.Annotation. It is static, so it affects entire Galnoras.Annotation library!
    private static System.Globalization.CultureInfo culture = null;
    /// <summary>
    /// Used only by FindRunsForAnnotation, which passes it the message key together with
    /// GetCulture(), so the culture is null unless SetCulture has been called.
    /// </summary>
    private static readonly IStringFormatter resources = new LocalizedResources();
    /// <summary>
    /// Static field initializers run in textual order, so this must stay above MultiSpacePattern,
    /// whose initializer reads it.
    /// </summary>
    private static System.Text.RegularExpressions.RegexOptions regexOptions =
        System.Text.RegularExpressions.RegexOptions.None;

    /// <summary>
    /// Matches two or more consecutive plain spaces but not tabs; in "a   b" it matches the three
    /// spaces.
    /// </summary>
    internal static readonly System.Text.RegularExpressions.Regex MultiSpacePattern = new System.Text.RegularExpressions.Regex(
        "[ ]{2,}", regexOptions);

    /// <summary>
    /// Gets Galnoras.Annotation default culture.
    /// </summary>
    /// <returns>CultureInfo</returns>
    public static System.Globalization.CultureInfo GetCulture()
    {
        // Returns null until SetCulture stores a value.
        return culture;
    }

    /// <summary>
    /// Sets Galnoras.Annotation default culture. It is static, so it affects entire Galnoras.Annotation library!
    /// </summary>
    /// <param name="value">Culture to set.</param>
    public static void SetCulture(System.Globalization.CultureInfo value)
    {
        culture = value;
    }
    /// <summary>
    /// Returns the run after the given one in the same paragraph; if the run is the last in its
    /// paragraph, it returns the first run of the next paragraph that GetNextParagraph finds with
    /// at least one run, and null when none is left.
    /// </summary>
    internal static ZenbeMex.Run GetNextRun(ZenbeMex.Run run)
    {
        // A NullReferenceException raised anywhere below, for example by a run whose
        // ParentParagraph is null, is turned into a null result.
        try
        {
            int position = run.ParentParagraph.Runs.IndexOf(run);
            if (position == run.ParentParagraph.Runs.Count - 1)
            {
                ZenbeMex.Paragraph nextParagraph = run.ParentParagraph;
                // The do-while skips paragraphs without runs: if the next two paragraphs are
                // empty, the first run of the third is returned.
                do
                {
                    nextParagraph = GetNextParagraph(nextParagraph);
                    if (nextParagraph == null)
                    {
                        return null;
                    }
                } while (nextParagraph.Runs.Count == 0);
                return nextParagraph.Runs[0];
            }

            return run.ParentParagraph.Runs[position + 1];
        }
        catch (System.NullReferenceException)
        {
            return null;
        }
    }

    /// <summary>
    /// Finds the paragraph after this one in reading order. Inside a cell, it goes to the next
    /// paragraph of the cell, then to the first paragraph of the next cell, then to the first cell
    /// of the next row, and after the last row to a paragraph directly after the table. Outside
    /// tables, a following table is entered at its first cell, and otherwise the next body
    /// paragraph is taken.
    /// </summary>
    internal static ZenbeMex.Paragraph GetNextParagraph(ZenbeMex.Paragraph paragraph)
    {
        if (paragraph == null)
        {
            return null;
        }

        int num = 0;

        // The casts below assume the cell, row and table chain: parent is a Cell, grandparent a
        // Row, great-grandparent a Table.
        if (paragraph.IsInCell)
        {
            if (paragraph.IsEndOfCell)
            {
                if (((ZenbeMex.Tables.Cell)paragraph.ParentNode).IsLastCell)
                {
                    if (((ZenbeMex.Tables.Row)paragraph.ParentNode.ParentNode).IsLastRow)
                    {
                        num = paragraph.ParentSection.Body.ChildNodes.IndexOf(
                            (ZenbeMex.Tables.Table)paragraph.ParentNode.ParentNode.ParentNode);
                        if (paragraph.ParentSection.Body.ChildNodes[num + 1] != null)
                        {
                            // Any node after the table other than a paragraph, such as a second
                            // table, ends the walk with null.
                            if (!(paragraph.ParentSection.Body.ChildNodes[num + 1] is ZenbeMex.Paragraph))
                            {
                                return null;
                            }

                            return paragraph.ParentSection.Body.ChildNodes[num + 1] as ZenbeMex.Paragraph;
                        }

                        return null;
                    }

                    // The row's position in its table selects the next row, whose first cell's
                    // first paragraph is returned.
                    num = ((ZenbeMex.Tables.Table)paragraph.ParentNode.ParentNode.ParentNode as
                        ZenbeMex.Tables.Table).IndexOf(
                        (ZenbeMex.Tables.Row)paragraph.ParentNode.ParentNode as ZenbeMex.Tables.Row);
                    return ((ZenbeMex.Tables.Table)paragraph.ParentNode.ParentNode.ParentNode as
                        ZenbeMex.Tables.Table).Rows[num + 1].FirstCell.FirstParagraph;
                }

                num = ((ZenbeMex.Tables.Row)paragraph.ParentNode.ParentNode).Cells.IndexOf(paragraph.ParentNode);
                return ((ZenbeMex.Tables.Row)paragraph.ParentNode.ParentNode).Cells[num + 1].FirstParagraph;
            }

            // Not at the end of the cell, so the sibling paragraph in the same cell is next.
            num = ((ZenbeMex.Tables.Cell)paragraph.ParentNode as ZenbeMex.Tables.Cell).Paragraphs.IndexOf(
                paragraph);
            return (paragraph.ParentNode as ZenbeMex.Tables.Cell).Paragraphs[num + 1];
        }

        // This index counts tables as well as paragraphs, so it is used only to look at the node
        // right after the paragraph.
        num = paragraph.ParentSection.Body.ChildNodes.IndexOf(paragraph);
        if ((paragraph.ParentSection.Body.ChildNodes[num + 1] != null)
            && paragraph.ParentSection.Body.ChildNodes[num + 1] is ZenbeMex.Tables.Table)
        {
            return (paragraph.ParentSection.Body.ChildNodes[num + 1] as
                ZenbeMex.Tables.Table).Rows[0].FirstCell.FirstParagraph;
        }

        // The index among Body.Paragraphs alone is used here; with five paragraphs, index 4 equals
        // Count - 1 and yields null.
        num = paragraph.ParentSection.Body.Paragraphs.IndexOf(paragraph);
        if (num != paragraph.ParentSection.Body.Paragraphs.Count - 1)
        {
            return paragraph.ParentSection.Body.Paragraphs[num + 1];
        }

        return null;
    }
    /// <summary>
    /// Makes one LabeledTimestamp per reply, in array order, from its message, reply time and user
    /// name; an empty array gives an empty list.
    /// </summary>
    internal static System.Collections.Generic.List<LabeledTimestamp> ConvertReplies(
        GalnoRas.Annotation.Domain.AnnotationReplyInfo[] replies)
    {
        System.Collections.Generic.List<LabeledTimestamp> list = new System.Collections.Generic.List<LabeledTimestamp>();
        foreach (GalnoRas.Annotation.Domain.AnnotationReplyInfo reply in replies)
        {
            list.Add(new LabeledTimestamp(reply.Message, reply.RepliedOn, reply.UserName));
        }

        return list;
    }

    /// <summary>
    /// Keeps only annotations of the given type. Any that fail to convert are logged with their
    /// Guid and left out, so the result can be shorter than the matching input.
    /// </summary>
    internal static System.Collections.Generic.List<PageSummary> BuildAnnotations(
        System.Collections.Generic.IEnumerable<GalnoRas.Annotation.Domain.AnnotationInfo> annotations,
        GalnoRas.Annotation.Domain.AnnotationType type)
    {
        System.Collections.Generic.List<PageSummary> list = new System.Collections.Generic.List<PageSummary>();
        foreach (GalnoRas.Annotation.Domain.AnnotationInfo annotation in annotations)
        {
            if (annotation.Type == type)
            {
                try
                {
                    PageSummary rect = new PageSummary();
                    rect.Rectangles = AnnotationShapeUtils.ToRectangles(AnnotationShapeUtils.ParseCoordinateList(annotation.SvgPath));
                    // A missing page number becomes 0, and a missing background color on the next
                    // lines also becomes 0.
                    rect.PageIndex = annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0;
                    rect.SetTitle(annotation.Text);
                    rect.SetColumns(annotation.BackgroundColor.HasValue ? annotation.BackgroundColor.Value : 0);
                    rect.SetCreated(annotation.CreatedOn);
                    rect.SetNotes(annotation.CreatorEmail);
                    rect.SetThreshold(annotation.Opacity);
                    // Replies are attached only when present; otherwise the PageSummary keeps
                    // whatever SetItems default it has.
                    if (annotation.Replies != null)
                    {
                        rect.SetItems(ConvertReplies(annotation.Replies));
                    }

                    list.Add(rect);
                }
                catch (System.Exception innerException)
                {
                    GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error(
                        "Error occurred with InnerAnnotation. Guid: " + annotation.Guid, innerException);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Works like BuildAnnotations but only for TextReplacement annotations, with FieldText as the
    /// title after each "&amp;nbsp;" is turned into a space. It sets no color, dates, creator or
    /// opacity.
    /// </summary>
    internal static System.Collections.Generic.List<PageSummary> BuildTextReplacements(
        System.Collections.Generic.IEnumerable<GalnoRas.Annotation.Domain.AnnotationInfo> annotations)
    {
        System.Collections.Generic.List<PageSummary> list = new System.Collections.Generic.List<PageSummary>();
        foreach (GalnoRas.Annotation.Domain.AnnotationInfo annotation in annotations)
        {
            if (annotation.Type == GalnoRas.Annotation.Domain.AnnotationType.TextReplacement)
            {
                try
                {
                    PageSummary rect = new PageSummary();
                    rect.Rectangles = AnnotationShapeUtils.ToRectangles(AnnotationShapeUtils.ParseCoordinateList(annotation.SvgPath));
                    rect.PageIndex = annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0;
                    rect.SetTitle(annotation.FieldText.Replace("&nbsp;", " "));
                    if (annotation.Replies != null)
                    {
                        rect.SetItems(ConvertReplies(annotation.Replies));
                    }

                    list.Add(rect);
                }
                catch (System.Exception innerException)
                {
                    GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error(
                        "Error occurred with InnerAnnotation. Guid: " + annotation.Guid, innerException);
                }
            }
        }

        // MergeLines reads the last element right away, so an empty list must be returned before
        // it is called.
        if (list.Count == 0)
        {
            return list;
        }

        // MergeLines compares each item with a kept neighbour, so the items must first be in the
        // order RowOrderComparer gives.
        list.Sort(new RowOrderComparer());
        list = MergeLines(list);
        return list;
    }

    /// <summary>
    /// Walks the list from its end and always keeps the last item. An earlier item is kept when it
    /// ends strictly before the current reference. The reference is the item num places later,
    /// which is the last kept one while num is reset. The input must be non-empty and each item
    /// must have at least one rectangle.
    /// </summary>
    internal static System.Collections.Generic.List<PageSummary> MergeLines(System.Collections.Generic.List<PageSummary> rectInnerAnnotationsList)
    {
        System.Collections.Generic.List<PageSummary> list = new System.Collections.Generic.List<PageSummary>();
        int num = 1;
        list.Add(rectInnerAnnotationsList[rectInnerAnnotationsList.Count - 1]);
        for (int num2 = rectInnerAnnotationsList.Count - 2; num2 > -1; num2--)
        {
            // When the reference lies on a lower page than the candidate, the candidate is kept by
            // the else branch and num is left as it is.
            if (rectInnerAnnotationsList[num2 + num].PageIndex >= rectInnerAnnotationsList[num2].PageIndex)
            {
                // The test passes when the reference's last rectangle has a smaller Y than the
                // candidate's first rectangle. It also passes when the two Y values differ by less
                // than 0.1 and the reference's right edge is at or left of the candidate's X. For
                // example, reference Y=100, X=10, W=40 against candidate Y=100.05, X=60: 50 <= 60,
                // so the candidate is kept.
                if (((rectInnerAnnotationsList[num2 + num].Rectangles[rectInnerAnnotationsList[num2 + num].Rectangles.Count - 1].Y <
                       rectInnerAnnotationsList[num2].Rectangles[0].Y)
                      || ((System.Math.Abs(rectInnerAnnotationsList[num2 + num].Rectangles[
                               rectInnerAnnotationsList[num2 + num].Rectangles.Count - 1].Y -
                           rectInnerAnnotationsList[num2].Rectangles[0].Y) < 0.1f)
                          && (rectInnerAnnotationsList[num2 + num].Rectangles[
                                  rectInnerAnnotationsList[num2 + num].Rectangles.Count - 1].X +
                              rectInnerAnnotationsList[num2 + num].Rectangles[
                                  rectInnerAnnotationsList[num2 + num].Rectangles.Count - 1].Width) <=
                          rectInnerAnnotationsList[num2].Rectangles[0].X)))
                {
                    list.Add(rectInnerAnnotationsList[num2]);
                    num = 1;
                }
                else
                {
                    // A rejected candidate is dropped, and num grows so that the next candidate is
                    // still compared with the same reference.
                    num++;
                }
            }
            else
            {
                list.Add(rectInnerAnnotationsList[num2]);
            }
        }

        // Items were added back to front, so reversing puts them back into ascending order.
        list.Reverse();
        return list;
    }
    /// <summary>
    /// Returns two runs, either of which may be null: one for the first rectangle and one for a
    /// zero-width probe at the right edge of the last rectangle. PageIndex is used minus one as the
    /// index into annotator.zf().
    /// </summary>
    internal static System.Collections.Generic.List<ZenbeMex.Run> FindRunsForAnnotation(AnnotationDocument annotator, PageSummary annotation)
    {
        ZenbeMex.Section section = annotator.zf()[annotation.PageIndex - 1].amq();
        if (section == null)
        {
            throw new GalnoRas.Annotation.Exception.AnnotatorException(
                resources.FormatText("CANNOT.FIND.SECTION.ON.PAGE", GetCulture()));
        }

        System.Collections.Generic.List<ZenbeMex.Run> list = new System.Collections.Generic.List<ZenbeMex.Run>();
        System.Drawing.RectangleF rectangleF = annotation.Rectangles[0];
        System.Drawing.RectangleF rectangleF2 = annotation.Rectangles[annotation.Rectangles.Count - 1];
        // The end probe moves to the right edge, so a last rectangle with X=100 and W=40 becomes
        // X=140 with W=0.
        rectangleF2.X = rectangleF2.Width + rectangleF2.X;
        rectangleF2.Width = 0f;
        list.Add(FindRunInSection(annotator, section, annotation, rectangleF));
        list.Add(FindRunInSection(annotator, section, annotation, rectangleF2));
        return list;
    }

    /// <summary>
    /// Visits body nodes in order and returns the first run found. Paragraphs are searched
    /// directly. In tables, a row and then a cell must pass IsAlignedWithin in either argument
    /// order, based on the akg() of the first entry from annotator.aoj, before their paragraphs are
    /// searched.
    /// </summary>
    internal static ZenbeMex.Run FindRunInSection(
        AnnotationDocument annotator, ZenbeMex.Section section, PageSummary annotation, System.Drawing.RectangleF rectangle)
    {
        ZenbeMex.Run result;
        // This page height is the pageY passed to the rectangle tests.
        float height = annotator.zf()[annotation.PageIndex - 1].akg().Height;
        result = null;
        //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        ////Find first run
        //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        foreach (ZenbeMex.Node node in section.Body.ChildNodes)
        {
            if (node is ZenbeMex.Paragraph)
            {
                result = FindRunInParagraph(annotator, node as ZenbeMex.Paragraph, annotation, rectangle);
                if (result != null)
                {
                    return result;
                }
            }

            if (node is ZenbeMex.Tables.Table)
            {
                foreach (ZenbeMex.Tables.Row row in (node as ZenbeMex.Tables.Table).Rows)
                {
                    if (IsAlignedWithin(rectangle, annotator.aoj(row)[0].akg(), height) ||
                        IsAlignedWithin(annotator.aoj(row)[0].akg(), rectangle, height))
                    {
                        foreach (ZenbeMex.Tables.Cell cell in row.Cells)
                        {
                            System.Drawing.RectangleF pos = annotator.aoj(cell)[0].akg();
                            if (IsAlignedWithin(pos, rectangle, height) || IsAlignedWithin(rectangle, pos, height))
                            {
                                foreach (ZenbeMex.Paragraph paragraph in cell.Paragraphs)
                                {
                                    result = FindRunInParagraph(annotator, paragraph, annotation, rectangle);
                                    if (result != null)
                                    {
                                        return result;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return result;
    }
    /// <summary>
    /// Looks at each entry of annotator.aoj(paragraph) whose le() equals PageIndex. The first one
    /// that passes IsBelowWithinTolerance in either order decides the result, even if
    /// FindRunByBounds returns null there.
    /// </summary>
    internal static ZenbeMex.Run FindRunInParagraph(
        AnnotationDocument annotator, ZenbeMex.Paragraph paragraph, PageSummary annotation, System.Drawing.RectangleF rectangle)
    {
        float height;
        ZenbeMex.Run result;

        height = annotator.zf()[annotation.PageIndex - 1].akg().Height;

        foreach (LayoutEntity lineI in annotator.aoj(paragraph))
        {
            if (lineI.le().Equals(annotation.PageIndex))
            {
                if (!(IsBelowWithinTolerance(rectangle, lineI.akg(), annotator.zf()[annotation.PageIndex - 1].akg().Height) ||
                      IsBelowWithinTolerance(lineI.akg(), rectangle, annotator.zf()[annotation.PageIndex - 1].akg().Height)))
                {
                    continue;
                }
                result = FindRunByBounds(annotator, rectangle, lineI, paragraph, height);
                return result;

            }
        }

        return null;
    }
    internal static ZenbeMex.Run FindRunByBounds(
        AnnotationDocument annotator, System.Drawing.RectangleF origRectangle, LayoutEntity line, ZenbeMex.Paragraph paragraph, float height)
    {
        int lineOffset;
        ZenbeMex.Run result;

        // If the probe reaches past the right edge of ri(), it is shifted left to end there. For
        // example, a probe at X=500 with W=20 against a bound at X=300 with W=200 becomes X=480.
        if (origRectangle.X + origRectangle.Width >
            line.le(ZenbeMex.Layout.LayoutEntityType.Span, false).ri().akg().X +
            line.le(ZenbeMex.Layout.LayoutEntityType.Span, false).ri().akg().Width)
        {
            System.Drawing.RectangleF rectangle = line.le(ZenbeMex.Layout.LayoutEntityType.Span, false).ri().akg();
            origRectangle.X = rectangle.X +
                              line.le(ZenbeMex.Layout.LayoutEntityType.Span, false).ri().akg().Width -
                              origRectangle.Width;
        }

        foreach (LayoutEntity lineL in line.le(ZenbeMex.Layout.LayoutEntityType.Span, false))
        {
            // Field markers, hyperlink field text and spans with empty text are never matched.
            if (IsHyperlinkOrField(lineL))
            {
                continue;
            }

            if (lineL.__nfe93f7caf24022aef99bbec4() == "")
            {
                continue;
            }

            // Together with the inner check, a span is taken only when one of the two
            // IsBelowWithinTolerance tests holds.
            if ((IsDifferent(paragraph.ListLabel.LabelString, lineL.__nfe93f7caf24022aef99bbec4()) ||
                 IsBelowWithinTolerance(lineL.akg(), origRectangle, height)) ||
                IsBelowWithinTolerance(origRectangle, lineL.akg(), height))
            {
                if (!(IsBelowWithinTolerance(lineL.akg(), origRectangle, height) || IsBelowWithinTolerance(origRectangle, lineL.akg(), height)))
                {
                    continue;
                }

                // The span's character offset within the paragraph text decides which run
                // FindRunForText returns.
                lineOffset = GetListItemOffset(annotator, lineL);
                result = FindRunForText(paragraph, lineL, lineOffset);
                return result;
            }
        }

        return null;
    }
    /// <summary>
    /// Walks the paragraph's runs with a character offset and returns the run where the span's text
    /// begins. It may change the document by merging neighbouring runs or by splitting a run at the
    /// offset or at the span's length. If nothing matches, it returns the last run.
    /// </summary>
    internal static ZenbeMex.Run FindRunForText(ZenbeMex.Paragraph paragraph, LayoutEntity line, int offset)
    {
        int tmpOffset = offset;
        foreach (ZenbeMex.Run currRun in paragraph.Runs)
        {
            if (currRun.Text == "")
            {
                continue;
            }

            // When the span's text holds both this run's text and the next run's text and is
            // longer than this run's text, the next run is joined into this one and removed.
            if (line.__nfe93f7caf24022aef99bbec4().Contains(currRun.Text) &&
                (line.__nfe93f7caf24022aef99bbec4().Length > currRun.Text.Length) &&
                ((paragraph.Runs.Count - 1) != paragraph.IndexOf(currRun)) &&
                (currRun.NextSibling is ZenbeMex.Run) &&
                line.__nfe93f7caf24022aef99bbec4().Contains(((ZenbeMex.Run)currRun.NextSibling).Text))
            {
                currRun.Text += ((ZenbeMex.Run)currRun.NextSibling).Text;
                (((ZenbeMex.Run)currRun.NextSibling)).Remove();
            }

            // Runs holding raw HYPERLINK field code do not use up any of the offset.
            if (!IsHyperlinkRun(currRun, paragraph))
            {
                // With the offset used up, or with a tab span, this run starts the match.
                if ((tmpOffset == 0) || line.__nfe93f7caf24022aef99bbec4() == "\t")
                {
                    // A run at least as long as the span is cut to the span's length: "Hello
                    // world" for span "Hello" keeps "Hello" and inserts " world" after it.
                    if (currRun.Text.Length >= line.__nfe93f7caf24022aef99bbec4().Length &&
                        line.__nfe93f7caf24022aef99bbec4() != "\t")
                        SplitRun(currRun, line.__nfe93f7caf24022aef99bbec4().Length);

                    return currRun;
                }
                else if (((paragraph.Runs.Count - 1) == paragraph.IndexOf(currRun)) &&
                         (currRun.Text.Length + 1 == tmpOffset))
                {
                    // For the last run, if its length plus one equals the offset, the offset drops
                    // by 2: length 3 with offset 4 gives 2, and the run is then split after two
                    // characters.
                    tmpOffset -= 2;
                }

                if ((currRun.Text.Length > tmpOffset) && (tmpOffset != 0))
                {
                    // The run is split so that the remainder starts exactly at the offset, and the
                    // offset becomes 0.
                    SplitRun(currRun, tmpOffset);
                    tmpOffset = 0;
                }
                else if (currRun.Text.Length <= tmpOffset)
                {
                    // A run that lies wholly before the offset uses up its length.
                    tmpOffset -= currRun.Text.Length;
                }
            }
        }

        return (paragraph.Runs[paragraph.Runs.Count - 1]);
    }
    /// <summary>
    /// Adds up the text lengths of the spans before the given span across all entries of its
    /// paragraph, leaving out list-label text and a tab right after the label. With spans "1.",
    /// "\t", "Hello ", "world" and label "1.", the span "world" gives 6. The result is 0 when the
    /// span is not found.
    /// </summary>
    internal static int GetListItemOffset(AnnotationDocument annotator, LayoutEntity line)
    {
        string prevString;
        int offset = 0;
        // Starting from the label means a tab that opens the paragraph is also skipped when the
        // label is not empty.
        prevString = ((ZenbeMex.Paragraph)line.aki().__nfe93f7caf24022aef99bbec4()).ListLabel.LabelString;

        foreach (LayoutEntity linePage in annotator.aoj(line.aki().__nfe93f7caf24022aef99bbec4()))
        {
            foreach (LayoutEntity lineI in linePage.le(ZenbeMex.Layout.LayoutEntityType.Span, false))
            {
                if (lineI == line)
                {
                    return offset;
                }

                if (!IsDifferent(((ZenbeMex.Paragraph)linePage.__nfe93f7caf24022aef99bbec4()).ListLabel.LabelString,
                        lineI.__nfe93f7caf24022aef99bbec4()))
                {
                    prevString = lineI.__nfe93f7caf24022aef99bbec4();
                    continue;
                }

                if ((prevString == ((ZenbeMex.Paragraph)linePage.__nfe93f7caf24022aef99bbec4()).ListLabel.LabelString)
                    && prevString != ""
                    &&
                    lineI.__nfe93f7caf24022aef99bbec4() == "\t")
                {
                    continue;
                }

                {
                    offset += lineI.__nfe93f7caf24022aef99bbec4().Length;
                    prevString = lineI.__nfe93f7caf24022aef99bbec4();
                }
            }
        }

        return 0;
    }
    /// <summary>
    /// Uses ordinal string inequality, so null against "" counts as different.
    /// </summary>
    internal static bool IsDifferent(string parentString, string lineString)
    {
        if (parentString != lineString)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// True for field start, separator or end nodes, and for any span whose text contains
    /// "HYPERLINK".
    /// </summary>
    internal static bool IsHyperlinkOrField(LayoutEntity line)
    {
        if (line.__nfe93f7caf24022aef99bbec4() != null)
        {
            if (line.__nfe93f7caf24022aef99bbec4().NodeType == ZenbeMex.NodeType.FieldStart ||
                line.__nfe93f7caf24022aef99bbec4().NodeType == ZenbeMex.NodeType.FieldSeparator ||
                line.__nfe93f7caf24022aef99bbec4().NodeType == ZenbeMex.NodeType.FieldEnd)
            {
                return true;
            }
        }

        if (line.__nfe93f7caf24022aef99bbec4().Contains("HYPERLINK"))
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Not symmetric: r1's Y is measured from the other edge of the page (pageY - r1.Y) and must
    /// lie within 7 of r2.Y, while r1 must fit horizontally inside r2 with a slack of 7. For
    /// example, pageY=842, r1.Y=742 and r2.Y=104 give |104-100|=4, which passes. This is why
    /// callers test both orders.
    /// </summary>
    internal static bool IsBelowWithinTolerance(System.Drawing.RectangleF r1, System.Drawing.RectangleF r2, float pageY)
    {
        return System.Math.Abs(r2.Y - (pageY - r1.Y)) < 7d && r1.X + 7d >= r2.X && r1.X + r1.Width <= r2.X + r2.Width + 7d;
    }

    /// <summary>
    /// Passes when r1.Y is at most pageY - r2.Y + 7 and r1 fits horizontally inside r2 with a slack
    /// of 7.
    /// </summary>
    internal static bool IsAlignedWithin(System.Drawing.RectangleF r1, System.Drawing.RectangleF r2, float pageY)
    {
        return pageY - r2.Y + 7d >= r1.Y && r1.X + 7d >= r2.X && r1.X + r1.Width <= r2.X + r2.Width + 7d;
    }

    internal static bool IsHyperlinkRun(ZenbeMex.Run currRun, ZenbeMex.Paragraph paragraph)
    {
        //some hrefs was added as a raw text in the runs so checking if it's there
        if (paragraph.Runs.Count > 1 && currRun.Text.Contains("HYPERLINK") &&
            currRun.PreviousSibling.NodeType == ZenbeMex.NodeType.FieldStart &&
            currRun.NextSibling.NodeType == ZenbeMex.NodeType.FieldSeparator)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Splits a run at the given position. The original keeps the first characters, and a formatted
    /// clone holding the rest is inserted right after it and returned. If Substring throws, the
    /// original run is left as it was, the error is logged, and the original is returned.
    /// </summary>
    internal static ZenbeMex.Run SplitRun(ZenbeMex.Run run, int position)
    {
        try
        {
            ZenbeMex.Run newRun = (ZenbeMex.Run)run.Clone(true);
            newRun.Text = run.Text.Substring(position);
            run.Text = run.Text.Substring(0, position);
            run.ParentNode.InsertAfter(newRun, run);
            return newRun;
        }
        catch (System.Exception ex)
        {
            GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error(
                "Position of substring bigger than length of string " + ex.Message, ex);
            return run;
        }
    }
}
