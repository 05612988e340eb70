/*
 * Collects positioned text segments from a page's content stream, its annotation appearances, or a
 * form XObject, and then serves searches and text output over that list. Each constructor sets the
 * source contents, resources and kind, then calls LoadTextItems, which runs the extraction engine,
 * fills textItems and fixes searchRect from the search options. The text output methods first call
 * DetectRotation, which finds the most common right-angle orientation and, when it is not zero,
 * reloads the items with that rotation applied. Searches go through a cached TextSearcher in
 * flatten mode or a cached TextSegmenter otherwise, and FindPhrase matches a phrase character by
 * character.
 */
using System;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;

using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class TextExtractor
{
    /// <summary>
    /// Decides in LoadTextItems whether annotations are searched and whether the page rectangle or
    /// the form bounding box bounds the search.
    /// </summary>
    internal enum SourceKind
    {
        Page,
        Form
    }

    /// <summary>
    /// Runs the full page extraction through the three-argument constructor without fast
    /// extraction, then resets spaced-text lines once the items exist.
    /// </summary>
    public TextExtractor(Page page, TextSearchOptions options)
        : this(page, options, false)
    {
        NormalizeSpacedText();
    }
    
    /// <summary>
    /// Extracts from every page of the collection in turn and appends to the same textItems,
    /// because LoadTextItems is called with isClear false. The source page, contents and resources
    /// left afterwards belong to the last page.
    /// </summary>
    public TextExtractor(PageCollection pc, TextSearchOptions opt)
    {
        foreach (Page page in pc)
        {
            sourcePage = page;
            
            sourceContents = page.Contents;
            sourceResources = page.Resources;

            sourceKind = SourceKind.Page;
            if (opt != null)
            {
                //handle options
                searchOptions = opt;
                // The visitor runs over the contents before LoadTextItems reads them, so the
                // extraction sees any change it makes.
                sourceContents.Accept(opt.GetVisitor());
            }

            isFastExtraction = false;
            LoadTextItems(false);
        }
    }

    /// <summary>
    /// Uses the given operators instead of the page's own contents, with default options that have
    /// an empty rectangle, and marks the extraction as fast.
    /// </summary>
    public TextExtractor(Page page, List<Operator> optionsList)
    {
        sourcePage = page;
        sourceContents = new OperatorList(optionsList);
        sourceResources = page.Resources;

        sourceKind = SourceKind.Page;

        searchOptions = new TextSearchOptions(Rectangle.Empty);

        isFastExtraction = true;

        LoadTextItems(true);
    }

    /// <summary>
    /// Fast extraction wraps the page contents in an OperatorList, and otherwise the page's
    /// contents object is used directly. When options is null, the default empty-rectangle options
    /// from the field initializer stay in effect.
    /// </summary>
    public TextExtractor(Page page, TextSearchOptions options, bool isFastExtraction)
    {
        sourcePage = page;
        if (isFastExtraction)
        {
            sourceContents = new OperatorList(page.Contents);
        }
        else
        {
            sourceContents = page.Contents;
        }

        sourceResources = page.Resources;

        sourceKind = SourceKind.Page;
        if (options != null)
        {
            //handle options
            searchOptions = options;
            sourceContents.Accept(options.GetVisitor());
        }

        this.isFastExtraction = isFastExtraction;

        LoadTextItems(true);
        // Resets the font matcher cache once the items are loaded.
        FontMatcher3.ResetCache();
    }

    /// <summary>
    /// Extracts from contents and resources supplied by the caller while still tying the results to
    /// the page.
    /// </summary>
    public TextExtractor(Page page, TextSearchOptions options, Resources res, BaseOperatorCollection content, bool isFastExtraction)
    {
        sourcePage = page;
        if (isFastExtraction)
        {
            if (content is OperatorCollection)           
                sourceContents = new OperatorList((OperatorCollection)content);           
            else           
                sourceContents = content;           
        }
        else
        {
            sourceContents = content;
        }

        sourceResources = res;

        sourceKind = SourceKind.Page;
        if (options != null)
        {
            //handle options
            searchOptions = options;
        }

        // Fast mode is recomputed from the actual type of the contents. A fast request whose
        // content is neither an OperatorCollection nor an OperatorList therefore ends up not fast.
        this.isFastExtraction = (sourceContents is OperatorList);
        LoadTextItems(true);
    }
    /// <summary>
    /// Extracts from a form XObject using contents supplied by the caller, with resources taken
    /// from the form.
    /// </summary>
    public TextExtractor(XForm xform, TextSearchOptions options, BaseOperatorCollection content, bool recursive)
    {
        sourceForm = xform;
        if (isFastExtraction)
        {
            if (content is OperatorCollection)            
                sourceContents = new OperatorList((OperatorCollection)content);           
            else           
                sourceContents = content;            
        }
        else
        {
            sourceContents = content;
        }

        sourceResources = xform.GetResources();

        sourceKind = SourceKind.Form;
        if (options != null)
        {
            //handle options
            searchOptions = options;
        }
        // As in the page overload, the final mode depends only on whether the contents are an
        // OperatorList.
        isFastExtraction = (sourceContents is OperatorList);
        LoadTextItems(true);
    }

    /// <summary>
    /// Extracts the form's own contents, wrapping them in an OperatorList in fast mode, and
    /// normalizes spaced text once they are loaded.
    /// </summary>
    public TextExtractor(XForm xform, TextSearchOptions options, bool isFastExtraction)
    {
        sourceForm = xform;
        if (isFastExtraction)
        {
            sourceContents = new OperatorList(xform.Contents);
        }
        else
        {
            sourceContents = xform.Contents;
        }
        sourceResources = xform.GetResources();

        sourceKind = SourceKind.Form;
        if (options != null)
        {
            //handle options
            searchOptions = options;
        }

        this.isFastExtraction = (sourceContents is OperatorList);

        LoadTextItems(true);

        NormalizeSpacedText();
    }

    /// <summary>
    /// Returns the engine from the most recent ExtractItems call, which after annotation extraction
    /// or a rotation reload is the last engine created.
    /// </summary>
    internal ColorTypes GetEngine()
    {
        return engine;
    }

    internal Page GetPage()
    {
        return sourcePage;
    }

    internal XForm GetForm()
    {
        return sourceForm;
    }

    /// <summary>
    /// Reflects only the latest error collection, which runs only when LogTextExtractionErrors is
    /// set.
    /// </summary>
    internal bool HasErrors()
    {
        return hasErrors;
    }

    internal List<TextExtractionError> GetErrors()
    {
        return errors;
    }

    public QueryState[] SearchText(string s, bool ignoreCase)
    {
        return SearchTextCore(s, ignoreCase, null, TextExtractionOptions.TextFormattingMode.Raw);
    }
    /// <summary>
    /// Flatten mode searches through a TextSearcher. Every other mode, Raw included, goes through a
    /// TextSegmenter. When the options carry regions, the segmenter returns the fragments inside
    /// the merged regions and the search string is ignored. Otherwise the segmenter is called
    /// repeatedly until it returns no fragments.
    /// </summary>
    internal QueryState[] SearchTextCore(string s, bool ignoreCase, Regex regex, TextExtractionOptions.TextFormattingMode mode)
    {
        List<QueryState> list = new List<QueryState>();
        if (mode != TextExtractionOptions.TextFormattingMode.Raw)
        {
            if (mode == TextExtractionOptions.TextFormattingMode.Flatten)
            {
                // Built once and cached, so the textItems and searchRect present at the first
                // flatten search are the ones used by later calls.
                if (searcher == null)
                {
                    searcher = new TextSearcher(textItems, searchRect);
                }

                // A non-empty segment array from the searcher takes priority and is returned as it
                // is; otherwise any matched fragments become one QueryState.
                TextSegment3[] tfs = searcher.SearchText(s, ignoreCase, regex, out TextEditState unused, out QueryState[] segmentArray);
                if (segmentArray != null && segmentArray.Length != 0)
                {
                    return segmentArray;
                }

                if (tfs != null && tfs.Length != 0)
                {
                    QueryState ts = new QueryState();
                    ts.Items = tfs;
                    list.Add(ts);
                }
                return list.ToArray();
            }
        }

        // Cached like the searcher, so items reloaded after the first search are not seen by this
        // segmenter.
        if (segmenter == null)
        {
            segmenter = new TextSegmenter(textItems, searchRect, false);
        }
        if (searchOptions.GetRegions() != null && searchOptions.GetRegions().Length != 0)
        {
            return segmenter.ExtractFragments(MergeRegions(searchOptions.GetRegions()));
        }

        int startFrom = 0;
        TextSegment3[] tfs2;
        do
        {
            // startFrom is passed by reference so each call resumes after the previous match; a
            // returned segment array ends the search at once.
            tfs2 = segmenter.SearchTextWithPattern(ref startFrom, s, ignoreCase, regex, out TextEditState unused2, out int count, out QueryState[] segmentArray);
            if (segmentArray != null && segmentArray.Length != 0)
            {
                return segmentArray;
            }

            if (tfs2 != null && tfs2.Length != 0)
            {
                // A non-empty search string, or an empty search rectangle, keeps the match whole.
                // An empty string with a rectangle clips each fragment to the characters whose
                // midpoints fall inside the rectangle.
                if (!string.IsNullOrEmpty(s) || searchRect.Equals(Rectangle.Empty))
                {
                    QueryState ts = new QueryState();
                    ts.Items = tfs2;
                    ts.Text = unused2;
                    ts.Count = count;
                    list.Add(ts);
                }
                else
                {
                    foreach (TextSegment3 tf in tfs2)
                    {
                        QueryState ts = new QueryState();
                        ts.Items = new TextSegment3[] { tf };

                        if (tf.GetCharacters() != null)
                        {
                            int numberOfChars = tf.GetCharacters().GetPrimaryText().Length;
                            // A fragment with no text produces no entry.
                            if (numberOfChars == 0)
                            {
                                ts.Text = new TextEditState();
                                ts.Text.SetText(string.Empty);
                                ts.Count = 0;
                                continue;
                            }
                            int endIndex = numberOfChars - 1;

                            // if Text is written vertically (tm.angle == 90)
                            double mAngle = tf.IsRotated() ? tf.GetAngle() : 0.0;
                            // Angles within 0.05 radians of pi/2 or 3pi/2 count as vertical. Such
                            // a fragment is dropped when its horizontal extent, from its first x
                            // offset across one line height, misses the rectangle.
                            if (PdfUtility.AreEqualWithinTolerance(mAngle, Math.PI / 2, 0.05) || PdfUtility.AreEqualWithinTolerance(mAngle, Math.PI / 2 * 3, 0.05)) 
                            {
                                double fx = tf.GetOffsetX(0);
                                double sx = fx + tf.GetLineHeight();
                                double xMin = Math.Min(fx, sx), xMax = Math.Max(fx, sx);
                                if (xMax < searchRect.LLX || xMin > searchRect.URX)
                                    continue;
                                // At about pi/2 the characters advance upward, so each glyph spans
                                // fy to fy plus its width; at 3pi/2 they advance downward.
                                bool inc = PdfUtility.AreEqualWithinTolerance(mAngle, Math.PI / 2, 0.05);
                                // Count is reused to hold the index of the first character inside
                                // the rectangle, with -1 meaning none found yet; endIndex tracks
                                // the last one.
                                ts.Count = -1;
                                endIndex = -1;
                                for (int i = 0; i < numberOfChars; i++)
                                {
                                    double fy = tf.GetOffsetY(i);
                                    double dely = tf.MeasureWidth(i, i, false);
                                    double sy = inc ? fy + dely : fy - dely;
                                    double avery = (fy + sy) / 2d;
                                    // For example, a glyph from y 100 to 110 has its midpoint at
                                    // 105 and is kept when LLY is at most 105 and URY at least
                                    // 105.
                                    if (avery >= searchRect.LLY && avery <= searchRect.URY)
                                    {
                                        if (ts.Count == -1)
                                            ts.Count = i;
                                        endIndex = i;
                                    }
                                }

                                // No character lies inside the rectangle, so this fragment adds
                                // nothing.
                                if (ts.Count == -1)
                                    continue;
                            }
                            else {
                                // text is written horizontal
                                double firstY = tf.GetOffsetX(0);
                                // Horizontal text runs right to left when rotated by about pi. For
                                // text with more than one character, it also runs right to left
                                // when the second character's x offset lies more than 0.01 left of
                                // the first.
                                bool inverse = PdfUtility.AreEqualWithinTolerance(mAngle, Math.PI, 0.05);
                                if (!inverse && numberOfChars > 1)
                                {
                                    double firstOffset = tf.GetOffsetX(0);
                                    double secondOffset = tf.GetOffsetX(1);
                                    if (!PdfUtility.AreEqualWithinTolerance(firstOffset, secondOffset, 0.01)) {
                                        inverse = secondOffset < firstOffset;
                                    }
                                }
                                ts.Count = -1;
                                endIndex = -1;
                                // Each character's span starts at the first x offset moved by the
                                // width of the characters before it. With first x 50 and widths 6
                                // and 4, the second character spans 56 to 60, midpoint 58.
                                for (int i = 0; i < numberOfChars; i++)
                                {
                                    double tempFirstX, tempSecondX;
                                    if (inverse)
                                    {
                                        tempFirstX = i == 0 ? firstY : firstY - tf.MeasureWidth(0, i - 1, false);
                                        tempSecondX = firstY - tf.MeasureWidth(0, i, false);
                                    }
                                    else
                                    {
                                        tempFirstX = i == 0 ? firstY : firstY + tf.MeasureWidth(0, i - 1, false);
                                        tempSecondX = firstY + tf.MeasureWidth(0, i, false);
                                    }
                                    double tempAvgXForChar = (tempFirstX + tempSecondX) / 2d;
                                    if (tempAvgXForChar >= searchRect.LLX && tempAvgXForChar <= searchRect.URX)
                                    {
                                        if (ts.Count == -1)
                                            ts.Count = i;
                                        endIndex = i;
                                    }
                                }
                                if (ts.Count == -1)
                                    continue;
                            }

                            // The fragment's own character state is reused only when every
                            // character is inside. Otherwise a new state holds the substring from
                            // Count to endIndex; for example, Count 2 and endIndex 4 take three
                            // characters.
                            if (ts.Count == 0 && endIndex == numberOfChars - 1)
                            {
                                ts.Text = tf.GetCharacters();
                            }
                            else
                            {
                                ts.Text = new TextEditState();
                                var ost = tf.GetCharacters().GetPrimaryText().Substring(ts.Count, endIndex - ts.Count + 1);
                                ts.Text.SetPrimaryText(ost);
                            }

                            list.Add(ts);
                        }
                    }
                }
            }

        } while (tfs2 != null && tfs2.Length != 0);

        return list.ToArray();
    }

    /// <summary>
    /// Merges the rectangles in the passed array in place, then compacts it to drop the slots
    /// emptied by merging.
    /// </summary>
    private Rectangle[] MergeRegions(Rectangle[] regions)
    {
        JoinOverlapping(regions);
	    return RemoveEmpty(regions);
    }

    /// <summary>
    /// Passes repeat until one of them merges nothing. With C at index 0, A at 1 and B at 2, where
    /// C overlaps only the union of A and B, the first pass joins A and B and the second pass joins
    /// C.
    /// </summary>
    private void JoinOverlapping(Rectangle[] regions)
    {
        bool flag;
        do
        {
            flag = false;
            for (int i = 0; i < regions.Length; i++)
            {
                if (regions[i] != null)
                {
                    flag |= JoinFollowing(regions, i);
                }
            }
        }
        while (flag);
    }

    /// <summary>
    /// Absorbs every later rectangle that intersects the selected one and nulls each absorbed slot.
    /// The selected rectangle grows as it goes, so later candidates are tested against the enlarged
    /// shape.
    /// </summary>
    private bool JoinFollowing(Rectangle[] src, int selectedIndex)
    {
        bool changes = false;
        for (int i = selectedIndex + 1; i < src.Length; i++)
        {
            if (src[i] != null && src[selectedIndex].IsIntersect(src[i]))
            {
                src[selectedIndex] = src[selectedIndex].Join(src[i]);
                src[i] = null;
                changes = true;
            }
        }
        return changes;
    }

    /// <summary>
    /// Counts the non-null entries to size the result, then copies them in their original order.
    /// </summary>
    private Rectangle[] RemoveEmpty(Rectangle[] src)
    {
        int i;
        int resultCount = 0;
        for (i = 0; i < src.Length; i++)
        {
            if (src[i] != null)
            {
                resultCount++;
            }
        }

        Rectangle[] dest = new Rectangle[resultCount];
        int j = 0;
        for (i = 0; i < src.Length; i++)
        {
            if (src[i] != null)
            {
                dest[j++] = src[i];
            }
        }

        return dest;
    }

    /// <summary>
    /// Extracts text
    /// </summary>
    internal string GetPlainText()
    {
        // Rotation must be settled first, because a non-zero dominant angle reloads textItems
        // before the segmenter reads them.
        DetectRotation();
        return new TextSegmenter(textItems, searchRect, true).GetKey();
    }

    /// <summary>
    /// Extracts text
    /// </summary>
    internal string GetTextLines()
    {
        // Same rotation step as for plain text, then line-oriented extraction over the possibly
        // reloaded items.
        DetectRotation();
        return new PageTextExtractor(textItems, searchRect).GetKey();

    }

    /// <summary>
    /// Extracts text
    /// </summary>
    internal string GetFormattedText(TextExtractionOptions options)
    {
        DetectRotation();
        var sb = new StringBuilder();

        // Each owner page is formatted separately, in ascending page number. A newline separates
        // pages only when both the text so far and that page's text are non-empty.
        SortedList<double, List<TextSegment3>> lists = GroupByPage();
        foreach(KeyValuePair<double, List<TextSegment3>> list in lists)
        {
            PageTextExtractor ex = new PageTextExtractor(list.Value, searchRect, options);
            if (sb.Length > 0 && ex.GetKey().Length > 0) 
                sb.Append("\n");
            sb.Append(ex.GetKey());

        }
        return sb.ToString();
    }

    /// <summary>
    /// Extracts text
    /// </summary>
    internal string GetFlattenedText()
    {
        // Rotation is settled before a fresh searcher is built, so this output does not reuse the
        // cached search objects.
        DetectRotation();
        return new TextSearcher(textItems, searchRect).GetKey();
    }

    /// <summary>
    /// Compares only the first character of each fragment, since findIndex stays 0, and requires
    /// each matched character to be near the one before it. Fragments already in prevSegments are
    /// left out. Search text shorter than three characters after trimming trailing spaces, or an
    /// empty item list, returns no results.
    /// </summary>
    internal QueryState[] FindPhrase(string text, QueryState[] prevSegments)
    {
        bool copy;
        TextSegment3 tf;
        List<QueryState> res = new List<QueryState>();
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.TrimEnd(' ')) || textItems.Count == 0)
        {
            return res.ToArray();
        }

        var findText = text.TrimEnd(' ');
        if (findText.Length < 3)
        {
            return res.ToArray();
        }
        var fragmentsList = new List<TextSegment3>();
        foreach (TextSegment3 frag in textItems)
        {
            copy = true;
            tf = frag;

            // Comparison is by reference, so a fragment counts as used only if that same object
            // appears in an earlier result.
            foreach (QueryState ts in prevSegments)
            {
                foreach (TextSegment3 prev in ts.Items)
                {
                    if (copy && (tf == prev))
                    {
                        copy = false;
                    }
                }
            }

            if (copy)
            {
                fragmentsList.Add(tf);
            }
        }

        bool isNewSegment = true;
        var segmentText = new StringBuilder();
        var segmentFragments = new List<TextSegment3>();
        int findIndex = 0;
        int segmentChars = 0;
        Position prevChar = null;

        foreach (TextSegment3 fragment in fragmentsList)
        {
            // CharMatches can step segmentChars over a space in the search text. Searching "ab c"
            // over fragments a, b, c reaches 4 at c, because the space is skipped before c is
            // compared.
            bool isCondition = CharMatches(fragment, findIndex, findText, ref segmentChars);

            // After the first matched character, a match also needs to lie within the adjacency
            // distance of the previous one.
            if (isCondition && !isNewSegment)
                isCondition = IsAdjacent(fragment, findIndex, prevChar);

            if (isCondition)
            {
                segmentText.Append(fragment.GetCharacters().GetOriginalText()[findIndex]);
                segmentFragments.Add(fragment);

                ++segmentChars;
                prevChar = new Position(fragment.GetOffsetX(findIndex), fragment.GetOffsetY(findIndex, CoordinateOrigin.BaseLine));
                isNewSegment = false;
            }
            else
            {
                segmentText = new StringBuilder();
                segmentFragments.Clear();
                segmentChars = 0;
                prevChar = null;
                isNewSegment = true;
            }

            // A complete match is recorded with Count 0 and the state is reset, so the next
            // fragment starts a fresh search.
            if (segmentChars == findText.Length)
            {
                var ts = new QueryState();
                ts.Items = segmentFragments.ToArray();
                ts.Text = new TextEditState();
                ts.Text.SetText(segmentText.ToString());
                ts.Count = 0;
                res.Add(ts);

                segmentText = new StringBuilder();
                segmentFragments.Clear();
                segmentChars = 0;
                prevChar = null;
                isNewSegment = true;
            }
        }

        return res.ToArray();
    }

    /// <summary>
    /// A whitespace character in the fragment matches only a space in the search text. Any other
    /// character first skips one space in the search text, unless that space is the last character,
    /// and must then equal the search character exactly, including its case.
    /// </summary>
    private bool CharMatches(TextSegment3 tf, int index, string searchText, ref int searchIndex)
    {
        if (tf.GetCharacters() == null || string.IsNullOrEmpty(tf.GetCharacters().GetOriginalText()))
            return false;
        char fch = tf.GetCharacters().GetOriginalText()[index];
        char sch = searchText[searchIndex];
        if (!char.IsWhiteSpace(fch))
        {
            if (sch == ' ' && searchIndex < searchText.Length - 1)
            {
                searchIndex++;
                sch = searchText[searchIndex];
            }

            if (fch != sch)
            {
                return false;
            }
        }
        else
        {
            if (sch != ' ')
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Uses the straight-line distance between the two baseline positions. It rejects anything
    /// beyond three times the font size scaled by the length of the text matrix's b, d column,
    /// using a size of 10 when there is no graphics state. Font size 12 with b 0 and d 1 allows up
    /// to 36.
    /// </summary>
    private bool IsAdjacent(TextSegment3 tf, int index, Position prevChar)
    {
        if (prevChar == null)
            return false;
        double offsetX = tf.GetOffsetX(index) - prevChar.XIndent;
        double offsetY = tf.GetOffsetY(index, CoordinateOrigin.BaseLine) - prevChar.YIndent;
        double dist = Math.Sqrt(offsetX * offsetX + offsetY * offsetY);
        double fontSize = tf.GetGraphicsState() == null ? 10 : Math.Abs(tf.GetGraphicsState().GetFontSize());
        double m = tf.GetGraphicsState() == null ? fontSize : Math.Sqrt(tf.GetGraphicsState().GetTextMatrix().GetB() * tf.GetGraphicsState().GetTextMatrix().GetB() + tf.GetGraphicsState().GetTextMatrix().GetD() * tf.GetGraphicsState().GetTextMatrix().GetD()) * fontSize;
        if (dist > 3 * (m))
            return false;
        return true;
    }

    /// <summary>
    /// For a page, this extracts the page contents and, when requested, the normal appearance of
    /// each widget and free-text annotation, bounded by the annotation rectangle. Passing false
    /// keeps the earlier items, so the new ones are appended.
    /// </summary>
    private void LoadTextItems(bool isClear)
    {
        if (isClear)
            textItems.Clear();

        Rectangle pageRect = Rectangle.Empty;

        switch (sourceKind)
        {
            case SourceKind.Page:
                ExtractItems(sourceContents, sourceResources, Rectangle.Empty);
                if (searchOptions.SearchInAnnotations)
                {
                    foreach (Annotation annot in sourcePage.Annotations)
                    {
                        XForm xf = null;
                        if (annot is WidgetAnnotation)
                            xf = ((WidgetAnnotation)annot).NormalAppearance;
                        else if (annot is FreeTextAnnotation)
                            xf = ((FreeTextAnnotation)annot).NormalAppearance;
                        if (xf != null)
                            ExtractItems(xf.Contents, xf.Resources, annot.Rect);
                    }
                }
                // A page load that finds searchRect already set keeps it and the earlier bounds,
                // as on the reload from DetectRotation; form loads always recompute it.
                if (searchRect != null)
                    return;
                pageRect = (Rectangle)sourcePage.Rect.Clone();
                if (sourcePage.Rotate != Rotation.None)
                    pageRect = sourcePage.RotationMatrix.Transform(pageRect);
                break;
            case SourceKind.Form:
                {
                    ExtractItems(sourceContents, sourceResources, Rectangle.Empty);

                    pageRect = (Rectangle)sourceForm.BBox.Clone();

                    break;
                }
        }

        searchRect = searchOptions.Rectangle;
        // With LimitToPageBounds, the search area becomes the page or form bounds, narrowed to a
        // non-empty options rectangle, and Rectangle.Trivial when the intersection is null.
        if (searchOptions.LimitToPageBounds)
        {
            if (!searchRect.IsEmpty)
            {
                pageRect = pageRect.Intersect(searchRect);
            }

            if (pageRect == null)
            {
                pageRect = Rectangle.Trivial;
            }

            searchRect = pageRect;
        }
    }

    private void ExtractItems(BaseOperatorCollection contents, Resources resources, Rectangle annotRect)
    {
        if (contents != null)
        {
            // Shadow copies are removed per call, before the new items join the list.
            textItems.AddRange(!searchOptions.IgnoreShadowText ? ExtractItems(contents, resources, sourcePage, annotRect) : RemoveShadowText(ExtractItems(contents, resources, sourcePage, annotRect)));
        }
        // Errors are collected again over the whole accumulated list, so the result covers every
        // item loaded so far.
        if (searchOptions.LogTextExtractionErrors)
        {
            ErrorLogger to = new ErrorLogger(GetPage());
            hasErrors = to.CollectErrors(textItems, out errors);
        }
    }

    /// <summary>
    /// Works out the page rotation in degrees, builds a rotation matrix and its inverse for the
    /// engine, then runs the engine over the contents and returns the segments it produced.
    /// </summary>
    private System.Collections.Generic.List<TextSegment3> ExtractItems(BaseOperatorCollection contents, Resources resources, Page page, Rectangle AnnotRect)
    {
        int val;
        IAxisRange mediaBoxInfo;
        AffineMatrix6 rotationMatrix = null;
        IStreamObject pageInfo;
        float width, height;
        AffineMatrix6 rotationMatrix2 = null;
        TextOptions textOptions;
        GraphicsState5 graphicsState;
        if (page != null)
        {
            pageInfo = page.EnginePage.GetPageInfo().GetRotationInfo();
            mediaBoxInfo = page.EnginePage.GetPageInfo().GetMediaBox();
            width = (float)Math.Max(mediaBoxInfo.GetRight(), mediaBoxInfo.GetLeft());
            height = (float)Math.Max(mediaBoxInfo.GetBottom(), mediaBoxInfo.GetTop());

            val = 0;
            if (pageInfo != null)
            {
                // Rotation info is used only when HasFme is false and HasSm is true; its value is
                // normalised into 0 to 359, so -90 becomes 270.
                if (!pageInfo.HasFme() && pageInfo.HasSm())
                {
                    val = val + pageInfo.GetSm().GetValue();
                    while (val < 0)
                        val = val + 360;
                    while (val >= 360)
                        val = val - 360;
                }
            }
            // The angle from DetectRotation is added after normalisation, so the total is not
            // wrapped back into 0 to 359.
            if (rotationAngle != 0)
                val += rotationAngle;
            if (val != 0)
            {
                // The inverse matrix is sized to the rotated dimensions, which come from
                // transforming two media box corners.
                rotationMatrix = new AffineMatrix6(PageRenderer2.RotationMatrixValues(val, width, height));
                {
                    double minX, maxX, minY, maxY;
                    rotationMatrix.Transform(mediaBoxInfo.GetLeft(), mediaBoxInfo.GetTop(), out minX, out minY);
                    rotationMatrix.Transform(mediaBoxInfo.GetRight(), mediaBoxInfo.GetBottom(), out maxX, out maxY);
                    width = (float)Math.Max(maxX, minX);
                    height = (float)Math.Max(maxY, minY);
                    rotationMatrix2 = new AffineMatrix6(PageRenderer2.RotationMatrixValues(-val, width, height));
                }
                // A non-empty search rectangle is transformed by a rotation of rotationAngle
                // degrees, sized to the media box after the page's own rotation matrix.
                if (searchRect != null && !searchRect.IsEmpty)
                {
                    var r = new Rectangle(mediaBoxInfo.GetLeft(), mediaBoxInfo.GetTop(), mediaBoxInfo.GetRight(), mediaBoxInfo.GetBottom(), true);
                    r = page.RotationMatrix.Transform(r);
                    var m = new Matrix(PageRenderer2.RotationMatrixValues(rotationAngle, (float)r.Width, (float)r.Height));
                    searchRect = m.Transform(searchRect);
                }
            }
        }

        textOptions = new TextOptions();
        textOptions.UseFontEngineEncoding = searchOptions.UseFontEngineEncoding;
        // Graphics collection is turned on either by the option or when the options request
        // graphics.
        textOptions.SearchForTextRelatedGraphics = searchOptions.SearchForTextRelatedGraphics || searchOptions.IsGraphicsRequested();
        textOptions.GraphicsMode = searchOptions.GetGraphicsMode();
        textOptions.MaxWidth = searchOptions.StoredGraphicElementsMaxCount;
        textOptions.IgnoreResourceFontErrors = searchOptions.IgnoreResourceFontErrors;
        graphicsState = new GraphicsState5();
        graphicsState.SetDashPattern(page);
        graphicsState.SetBoundingBox(AnnotRect);
        // A new engine replaces the previous one on every call, which is what GetEngine later
        // returns.
        engine = new ColorTypes(contents, resources, rotationMatrix, rotationMatrix2, graphicsState, textOptions);
        engine.ProcessPage(page);
        return engine.GetSegments();
    }

    /// <summary>
    /// Drops a segment whose text equals that of an adjacent entry at nearly the same position when
    /// both fills are gray and this segment's gray value is higher. The tolerance is a tenth of the
    /// line height against the next segment and a tenth of the font size against the previous one.
    /// A line height of 12 gives 1.2, so offsets 100 and 100.5 count as the same.
    /// </summary>
    private List<TextSegment3> RemoveShadowText(List<TextSegment3> tfs)
    {
        if (tfs.Count <= 1)
            return tfs;
        List<TextSegment3> result = new List<TextSegment3>();
        for (int i = 0; i < tfs.Count; ++i)
        {
            var curTf = tfs[i];
            if (i + 1 < tfs.Count)
            {
                var nextTf = tfs[i + 1];
                if (curTf.GetCharacters().GetPrimaryText() == nextTf.GetCharacters().GetPrimaryText())
                {
                    if (Math.Abs(curTf.GetOffsetX(0) - nextTf.GetOffsetX(0)) < curTf.GetLineHeight() / 10 &&
                        Math.Abs(curTf.GetOffsetY(0) - nextTf.GetOffsetY(0)) < curTf.GetLineHeight() / 10 &&
                        curTf.GetGraphicsState().GetFillSpace() is GrayColor &&
                        nextTf.GetGraphicsState().GetFillSpace() is GrayColor &&
                        ((GrayColor)curTf.GetGraphicsState().GetFillSpace()).GetGray() > ((GrayColor)nextTf.GetGraphicsState().GetFillSpace()).GetGray()
                        )
                        continue;
                }
            }
            if (i - 1 >= 0)
            {
                var prevTf = tfs[i - 1];
                if (curTf.GetCharacters().GetPrimaryText() == prevTf.GetCharacters().GetPrimaryText())
                {
                    if (Math.Abs(curTf.GetOffsetX(0) - prevTf.GetOffsetX(0)) < curTf.GetGraphicsState().GetFontSize() / 10 &&
                        Math.Abs(curTf.GetOffsetY(0) - prevTf.GetOffsetY(0)) < curTf.GetGraphicsState().GetFontSize() / 10 &&
                        curTf.GetGraphicsState().GetFillSpace() is GrayColor &&
                        prevTf.GetGraphicsState().GetFillSpace() is GrayColor &&
                        ((GrayColor)curTf.GetGraphicsState().GetFillSpace()).GetGray() > ((GrayColor)prevTf.GetGraphicsState().GetFillSpace()).GetGray()
                        )
                        continue;
                }
            }
            result.Add(curTf);
        }

        return result;
    }

    /// <summary>
    /// Counts SpacedTextLine segments and keeps those of at least two characters that accept size
    /// r. If more than half pass, every loaded segment is reset instead. Resetting happens only
    /// when the chosen set is larger than a tenth of the spaced lines, rounded half away from zero.
    /// With 10 spaced lines, 6 passing resets all segments, while 1 passing resets nothing.
    /// </summary>
    private void NormalizeSpacedText()
    {
        List<TextSegment3> fragmentsFiltered = new List<TextSegment3>();
        int numOfFragments = 0;
        foreach (TextSegment3 tf in textItems)
        {
            if (tf is SpacedTextLine)
            {
                numOfFragments++;
                string tfText = tf.GetCharacters().GetPrimaryText();
                if (tfText.Length >= 2)
                {
                    // r is 1000, or 200 when the text's transformer is a TextDirectionConverter.
                    double r = 1000;
                    if (TextTransformer.Create(tfText) is TextDirectionConverter)
                        r = 200;
                    if (tf.CanApplySize(r))
                        fragmentsFiltered.Add(tf);
                }
            }
        }

        if (fragmentsFiltered.Count > numOfFragments * 0.5)
        {
            fragmentsFiltered = textItems;
        }

        if (fragmentsFiltered.Count > Math.Round(numOfFragments * 0.1, MidpointRounding.AwayFromZero))
        {
            foreach (TextSegment3 item in fragmentsFiltered)
            {
                item.OnReset();
            }
        }
    }

    /// <summary>
    /// Runs once per extractor and picks the angle with the most segments. Because the comparison
    /// is strict, the first key to reach the highest count in enumeration order wins. A non-zero
    /// angle is normalised into 0 to 359 and the items are reloaded so that ExtractItems applies
    /// it.
    /// </summary>
    private void DetectRotation()
    {
        if (!rotationDetected)
        {
            int identifiedAngle = 0;
            int maxCount = 0;
            foreach (KeyValuePair<double, int> item in CountRotations(textItems))
            {
                if (item.Value > maxCount)
                {
                    identifiedAngle = Convert.ToInt32(item.Key);
                    maxCount = item.Value;
                }
            }

            if (identifiedAngle != 0)
            {
                rotationAngle = identifiedAngle;
                while (rotationAngle < 0)
                    rotationAngle += 360;
                while (rotationAngle >= 360)
                    rotationAngle -= 360;
                LoadTextItems(true);
            }

            rotationDetected = true;
        }
    }

    /// <summary>
    /// For each segment with a text matrix, combines it with the current matrix when there is one.
    /// It then takes the angle of the linear part, rounds it to whole degrees and then to the
    /// nearest multiple of 90, and tallies the result. Segments without a graphics state or text
    /// matrix are not counted.
    /// </summary>
    internal Dictionary<double, int> CountRotations(List<TextSegment3> tfs)
    {
        TextSegment3 a = null;
        double tempAngle;
        var elements = new Dictionary<double, int>();
        foreach (TextSegment3 tf in tfs)
        {
            a = tf;
            if (a.GetGraphicsState() == null)
                continue;
            if (a.GetGraphicsState().GetTextMatrix() != null)
            {
                AffineMatrix6 x = a.GetGraphicsState().GetCurrentMatrix() != null ? a.GetGraphicsState().GetTextMatrix().Multiply(a.GetGraphicsState().GetCurrentMatrix()) : a.GetGraphicsState().GetTextMatrix();
                tempAngle = DraneZo.Matrix.ComputeAngle(new Matrix(x.GetA(), x.GetB(), x.GetC(), x.GetD(), 0, 0));
                tempAngle = Math.Round(tempAngle * 180 / Math.PI);
                tempAngle = RoundToRightAngle(tempAngle);
                if (!elements.ContainsKey(tempAngle))
                {
                    elements.Add(tempAngle, 1);
                }
                else
                {
                    elements[tempAngle] += 1;
                }
            }
        }
        return elements;
    }

    /// <summary>
    /// Segments without an owner page go under 1. The SortedList keeps page numbers ascending, and
    /// segments within a page stay in list order.
    /// </summary>
    private SortedList<double, List<TextSegment3>> GroupByPage()
    {
        TextSegment3 a = null;
        int index;
        var elements = new SortedList<double, List<TextSegment3>>();
        foreach (TextSegment3 tf in textItems)
        {
            a = tf;
            index = a.GetOwnerPage() == null ? 1 : a.GetOwnerPage().Number;
            if (!elements.ContainsKey(index))
            {
                elements.Add(index, new List<TextSegment3>());
            }
            elements[index].Add(a);
        }
        return elements;
    }

    /// <summary>
    /// Math.Round rounds halves to even by default, so 45 degrees gives 0, 135 gives 180 and 47
    /// gives 90.
    /// </summary>
    private static int RoundToRightAngle(double angle)
    {
        double val = angle;
        int res = (int)(Math.Round(val / 90) * 90);
        return (int)(res);
    }

    private Page sourcePage;
    private XForm sourceForm;
    private Resources sourceResources;
    private BaseOperatorCollection sourceContents;
    private SourceKind sourceKind;
    /// <summary>
    /// Created on the first non-flatten search and reused afterwards.
    /// </summary>
    private TextSegmenter segmenter;
    private TextSearcher searcher;
    private ColorTypes engine;

    /// <summary>
    /// Default options with an empty rectangle, replaced by any non-null options passed to a
    /// constructor.
    /// </summary>
    private TextSearchOptions searchOptions = new TextSearchOptions(Rectangle.Empty);
    /// <summary>
    /// Null until the first load sets it from the options; later page loads leave it as it is.
    /// </summary>
    private Rectangle searchRect;

    private bool isFastExtraction;
    private bool hasErrors;
    /// <summary>
    /// Dominant text angle in degrees set by DetectRotation, a multiple of 90 from 0 to 270, added
    /// to the page rotation in ExtractItems.
    /// </summary>
    private int rotationAngle;
    private bool rotationDetected;

    /// <summary>
    /// Filled by ExtractItems and cleared only by a load that passes isClear true.
    /// </summary>
    internal List<TextSegment3> textItems = new List<TextSegment3>();
    private List<TextExtractionError> errors = new List<TextExtractionError>();
}
