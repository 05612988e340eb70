using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

/// <summary>
/// Text rectangle manager for ReplaceText
/// </summary>
internal sealed class FragmentLayout
{
    private double indentWidth; // text indent
    private TextFragment fragment;
    private GraphicsOperator baseToken; // the main token of the text
    private Page currentPage;
    private List<GraphicsOperator> lineTokens; // Gets the tokens on the left to indent in a new line
    private Dictionary<GraphicsOperator, DraneZo.Rectangle> tokenRects;
    /// <summary>
    /// These four ThreadStatic fields outlive each instance, so later fragments on the same thread
    /// reuse the last line and the table cells; the constructor clears them when the fragment's
    /// document changes.
    /// </summary>
    [ThreadStatic]
    private static DraneZo.Rectangle lastLine; // The coordinates of the last occurred line
    [ThreadStatic]
    private static int cachedPageNumber; // Number of the page whose table cells are cached
    [ThreadStatic]
    private static DraneZo.Rectangle[] tableCells;
    [ThreadStatic]
    private static Document cachedDocument;
    private bool isSingleToken;
    private bool ignoreParagraphs;
    private DraneZo.Rectangle tableArea;

    internal FragmentLayout(TextFragment textFragment, double indent)
    {
        // The cache is keyed only by page number, so it must be dropped here when the document
        // changes. A fragment without a page leaves the cache as it is.
        if (textFragment.Page != null && cachedDocument != textFragment.Page.hirq)
        {
            lastLine = null;
            cachedPageNumber = 0;
            tableCells = null;
            cachedDocument = textFragment.Page.hirq;
        }

        indentWidth = indent;
        // CollectLineTokens reads the fragment field rather than its parameter, so the field has
        // to be set first.
        fragment = textFragment;
        // Segments is indexed from 1, so this reads the first segment.
        baseToken = textFragment.Segments[1].hkxs();
        ignoreParagraphs = textFragment.ReplaceOptions != null && textFragment.ReplaceOptions.IgnoreParagraphs;
        // This also fills tokenRects. When ReplaceOptions.Rectangle is set it returns early and
        // tokenRects stays null, so tokenRects is only read on paths where no rectangle is set.
        lineTokens = CollectLineTokens(fragment, indentWidth);
        // True only when the line holds nothing but the main token.
        isSingleToken = lineTokens.Count == 1 && lineTokens[0] == baseToken;
    }

    /// <summary>
    /// Adjusts the pixels of text fragments (tokens of text offsets) for text replace
    /// </summary>
    internal void Layout()
    {
        bool isCoveredRectangle = fragment.ReplaceOptions != null && fragment.ReplaceOptions.Rectangle != null;
        // A caller-given rectangle always takes the general path.
        if (!isCoveredRectangle && TryFitSingleToken(baseToken)) return;

        List<GraphicsOperator> tokensArray = lineTokens;
        bool isWholeWordsMode = false;
        List<GraphicsOperator> filteredTokensArray;
        FlowHost tokensManager;

        double usedSpaceWidth;
        double rightAdjustment = 0;
        double leftAdjustment = 0;
        double maxX = 0;
        double lastTokensLineWidth = baseToken.ecfb(true) - indentWidth;

        if (fragment.ReplaceOptions != null)
        {
            isWholeWordsMode = (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.WholeWordsHyphenation) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.WholeWordsHyphenation
                    || (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode;
            rightAdjustment = fragment.ReplaceOptions.RightAdjustment;
            leftAdjustment = fragment.ReplaceOptions.LeftAdjustment;
        }

        if (isCoveredRectangle == false)
        {
            // Find the maximum X coordinate of the tokens.
            foreach (var tmpRectKV in this.tokenRects)
            {
                if (tmpRectKV.Key != this.baseToken)
                {
                    var rectMaxX = tmpRectKV.Value.URX;
                    if (rectMaxX > maxX)
                        maxX = rectMaxX;
                }
            }

            // maxX never falls short of the base token's eccb(0) plus the indent.
            maxX = System.Math.Max(maxX, this.baseToken.eccb(0) + this.indentWidth);

            // First of all we keep only the tokens on the line of the original/main token.
            filteredTokensArray = new List<GraphicsOperator>();
            DraneZo.Rectangle pageArea = null;
            if (tableCells != null)
            {
                foreach (var rect in tableCells)
                {
                    if (rect.ContainsCorners(this.baseToken.echy()))
                    {
                        pageArea = rect;
                        break;
                    }
                }
            }

            foreach (GraphicsOperator token in tokensArray)
            {
                double tokenBaselineShift = token.ecfb(false);
                if (pageArea != null && !pageArea.ContainsCorners(token.echy()))
                    continue;
                if (token.ecbu().gcoc().Length > 0 && tokenBaselineShift == 0)
                    continue;

                // Keeps tokens whose eccc(0) is at most two ecca() above the base token. For
                // example, with 700 and 12 the limit is 724.
                if (token.eccc(0) <= this.baseToken.eccc(0) + (this.baseToken.ecca() * 2))
                    filteredTokensArray.Add(token);
            }

            // Widening the last token to the right edge of the page.
            GraphicsOperator addSpaceToToken = fragment.Segments[1].hkyb();
            // Only a lone token inside a table cell gets extra space added by ecfq.
            if (pageArea != null && filteredTokensArray.Count == 1 && addSpaceToToken != null)
            {
                float addSpace = (float)(this.fragment.Rectangle.URX - lastTokensLineWidth);
                float currentFontSize = (float)addSpaceToToken.eccc(0, addSpaceToToken.ecbz());
                addSpaceToToken.ecfq(addSpace, currentFontSize, addSpaceToToken.ecbz());
            }

            tokensArray = filteredTokensArray;
            // Outside whole-words and form-filling mode the computed maxX is discarded, and the
            // width runs to the MediaBox right edge.
            if (!isWholeWordsMode)
            {
                // Calculate the width to which you can extend the replaced text.
                maxX = fragment.Page.MediaBox.URX;
            }
        }
        else
        {
            tokensArray = fragment.hkmz();
        }

        usedSpaceWidth = maxX;
        List<GraphicsOperator> darr = new List<GraphicsOperator>(tokensArray);
        // The base token is left out of AdjustTokens but is still passed to FlowHost in
        // tokensArray.
        darr.Remove(this.baseToken);
        AdjustTokens(darr);

        bool isValidReplaceOptions = fragment != null && fragment.ReplaceOptions != null;
        FlowHost.ReflowOptions textBoundaries = new FlowHost.ReflowOptions();
        textBoundaries.giui(fragment.ReplaceOptions != null ? fragment.ReplaceOptions.FontSizeAdjustmentAction : default(TextReplaceOptions.FontSizeAdjustment));
        textBoundaries.giue(usedSpaceWidth);
        textBoundaries.giua(rightAdjustment);
        textBoundaries.giuc(leftAdjustment);
        textBoundaries.gits(fragment.ReplaceOptions != null ? fragment.ReplaceOptions.Rectangle : null);
        textBoundaries.gitu(isValidReplaceOptions && (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth);
        textBoundaries.gitw(isCoveredRectangle || isWholeWordsMode);
        textBoundaries.gity(isValidReplaceOptions ? fragment.ReplaceOptions.AdjustmentNewLineSpacing : 0);
        textBoundaries.giuk(this.baseToken.ecbu().gcof());
        FlowHost.ReflowOptions replaceProps = textBoundaries;
        // giue is called again here, with the cell's right edge in place of usedSpaceWidth, and
        // the cell's left edge goes to giug.
        if (tableArea != null)
        {
            replaceProps.giug(tableArea.LLX);
            replaceProps.giue(tableArea.URX);
        }

        tokensManager = new FlowHost(lastTokensLineWidth, fragment, tokensArray, this.baseToken, replaceProps);
        tokensManager.giso();
    }

    private static void AdjustTokens(List<GraphicsOperator> tokens)
    {
        // ecgx is never called with an empty list.
        if (tokens.Count == 0)
            return;

        GraphicsOperator.ecgx(tokens);
    }

    /// <summary>
    /// Is it necessary to adjust the length of a line?
    /// </summary>
    private bool TryFitSingleToken(GraphicsOperator tokenOrig)
    {
        double rightAdjustment = 0;
        double leftAdjustment = 0;
        if (fragment.ReplaceOptions != null)
        {
            rightAdjustment = fragment.ReplaceOptions.RightAdjustment;
            leftAdjustment = fragment.ReplaceOptions.LeftAdjustment;
        }

        bool isFormFillingMode = fragment.ReplaceOptions != null && (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode;
        // Form-filling mode takes this path even when the line holds several tokens. Once past
        // this check the method always returns true, so Layout stops.
        if (!isSingleToken && !isFormFillingMode)
            return false;

        double baselineShift = tokenOrig.ecfb(false);
        double fontSize = tokenOrig.ecca();
        bool isValidReplaceOptions = fragment != null && fragment.ReplaceOptions != null;

        // This product is the area limit for AdjustArea. For example, 50 × 12 gives 600.
        double tokenWordSpace = baselineShift * fontSize;
        double xPosition = tokenOrig.eccb(0) + leftAdjustment;
        DraneZo.Rectangle targetRect = GetLineStartArea(xPosition, tokenOrig.eccc(0, tokenOrig.ecbz()), fontSize);

        targetRect = AdjustArea(targetRect, tokenWordSpace);
        // In form-filling mode the width comes from the indent rather than from the free area.
        // RightAdjustment is added in both cases.
        double targetWidth = isFormFillingMode ? indentWidth : targetRect.Width;
        targetWidth += rightAdjustment;
        double targetHeight = targetRect.Height;
        targetRect = new DraneZo.Rectangle(targetRect.LLX, targetRect.LLY, targetRect.LLX + targetWidth, targetRect.LLY + targetHeight, true);

        var textBoundaries = new FlowHost.ReflowOptions();
        textBoundaries.giue(targetRect.URX);
        textBoundaries.gitu(isValidReplaceOptions && (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth);
        textBoundaries.gitw(true);
        textBoundaries.gity(isValidReplaceOptions ? fragment.ReplaceOptions.AdjustmentNewLineSpacing : 0);
        FlowHost.ReflowOptions replaceProps = textBoundaries;

        var tokensManager = new FlowHost(0, fragment, new List<GraphicsOperator> { tokenOrig }, this.baseToken, replaceProps);
        tokensManager.giso();
        return true;
    }

    /// <summary>
    /// Check the possibility of saving the entire fragment within a given rectangle
    /// </summary>
    private DraneZo.Rectangle GetLineStartArea(double xStartY, double yStartX, double fontSize)
    {
        // This is the tolerance, in page units, for the coordinate comparisons below.
        double maxIndent = 1;
        if (currentPage == null)
            currentPage = fragment.Page;
        // The area runs from the start point to the right and bottom edges of hitq(), and from the
        // bottom up to one font size above yStartX.
        DraneZo.Rectangle lineStartContainer = new Rectangle(xStartY, currentPage.hitq().LLY, currentPage.hitq().URX, yStartX + fontSize, true);

        foreach (var token in this.tokenRects.Values)
        {
            if (CharTable.arfq(token.LLX, xStartY, maxIndent) && CharTable.arfq(token.LLY, yStartX, maxIndent))
                continue; // The very first token of this line
            if (token.LLX + maxIndent < lineStartContainer.LLX || token.LLY + maxIndent > lineStartContainer.URY)
                continue;
            if (!lineStartContainer.IsIntersect(token))
                continue;

            // Token and current line are intersected: you need to move containers down to the Token baseline
            if (token.URY + maxIndent > lineStartContainer.LLY && token.URY + maxIndent < yStartX)
            {
                // An overlapping token below the start raises the bottom to just above that token.
                lineStartContainer.LLY = token.URY + maxIndent;
            }
            else if (token.URY + maxIndent > yStartX)
            {
                // Current line is unavailable to be inserted, so move it next
                lineStartContainer.URX = token.LLX - token.Height + maxIndent; // next line
            }
        }

        return lineStartContainer;
    }

    /// <summary>
    /// Check and possibly change the position of containers along X and Y to save the text on one line.
    /// </summary>
    private DraneZo.Rectangle AdjustArea(DraneZo.Rectangle targetRect, double originalArea)
    {
        double maxFontSize = 72;
        // The rectangle is cloned so the caller's one is not changed.
        DraneZo.Rectangle area = (Rectangle)targetRect.Clone();
        double areaOfTarget = area.Width * area.Height;
        double initialArea = areaOfTarget;
        // An area within 10% of originalArea is returned as is. For example, 100 × 20 = 2000 is at
        // most 1.1 × 1900 = 2090.
        if (areaOfTarget <= originalArea * 1.1)
            return area;

        double posX = area.LLX;
        // The margins below are half of 72, which is 36 units. Each cut is applied only while the
        // remaining area still exceeds originalArea.
        double fontSize = maxFontSize;
        // check rigth boundary
        double rightDelta = currentPage.hitq().URX - area.URX;
        // Is line can be enlarged at the beginning.
        if (rightDelta < fontSize / 2)
        {
            initialArea = areaOfTarget - ((fontSize / 2) - rightDelta) * area.Height;
            if (initialArea > originalArea)
            {
                area.URX = currentPage.hitq().URX - fontSize / 2;
                areaOfTarget = initialArea;
            }
            if (posX >= fontSize && posX < currentPage.hitq().LLX + (currentPage.hitq().Width / 3))
            {
                // Left align
                initialArea = areaOfTarget - ((fontSize / 2) - rightDelta) * area.Height;
                if (initialArea > originalArea)
                {
                    area.URX -= fontSize / 2;
                    areaOfTarget = initialArea;
                }
            }
        }

        rightDelta = currentPage.hitq().URX - area.URX;
        // Text is near the boundary of the beginning of word: Can we move to the left.
        if (posX > rightDelta && posX < currentPage.hitq().LLX + (currentPage.hitq().Width / 3))
        {
            initialArea = areaOfTarget - (posX - rightDelta) * area.Height;
            if (initialArea > originalArea)
            {
                area.URX -= (posX - rightDelta);
                areaOfTarget = initialArea;
            }
        }

        // Is not enough value on Y-axis
        var lowDelta = area.LLY - currentPage.hitq().LLY;
        if (lowDelta < fontSize / 2)
        {
            initialArea = areaOfTarget - ((fontSize / 2) - lowDelta) * area.Width;
            if (initialArea > originalArea)
            {
                area.LLY = currentPage.hitq().LLY + (fontSize / 2);
            }
        }

        return area;
    }

    /// <summary>
    /// Gets the tokens on the left to indent in a new line
    /// </summary>
    private List<GraphicsOperator> CollectLineTokens(TextFragment textFragment, double indent)
    {
        if (fragment.ReplaceOptions != null && fragment.ReplaceOptions.Rectangle != null)
        {
            return new List<GraphicsOperator>();
        }

        GraphicsOperator mainToken = textFragment.Segments[1].hkxs();
        double mainTokenRotation = 0;
        if (mainToken.ecbx() != null)
        {
            mainTokenRotation = DraneZo.Matrix.hicn(Matrix.hicr(mainToken.ecbx().bgva()));
        }

        var allMatchedTokens = new List<GraphicsOperator>();
        // GetRange makes a new list, so adding mainToken does not change ecby()'s own list.
        List<GraphicsOperator> tokensArray = (mainToken.ecby() != null && mainToken.ecby().aghu().Count > 2)
         ? mainToken.ecby().aghu().GetRange(0, mainToken.ecby().aghu().Count)
         : mainToken.ebzr.gtpj();

        // The lookup tokenRects[mainToken] below throws if the main token is missing from the
        // list.
        if (!tokensArray.Contains(mainToken))
            tokensArray.Add(mainToken);


        // For example, 12 × 1 × 1 gives a size of 12.
        double tokenMaxFontSize = mainToken.ecbx().bgtq() * mainToken.ecbx().bguc().gvtw() * mainToken.ecbx().bgue().gvtw();
        bool isFirstMatchToken = true;

        this.tokenRects = BuildTokenRects(tokensArray);
        // tokenRects is built before this return because Layout and GetLineStartArea read it.
        if (ignoreParagraphs)
        {
            return tokensArray;
        }

        // Rectangle is a class, so initialLine is the very object stored in tokenRects. Changing
        // URX here, and the bounds in the loop below, also changes tokenRects[mainToken].
        DraneZo.Rectangle initialLine = this.tokenRects[mainToken];
        initialLine.URX = initialLine.LLX + indent;
        initialLine = ReuseLastLine(initialLine);

        // For example, a size of 10 pads the left, bottom and top by 6.5 and the right by 6.
        DraneZo.Rectangle biggerLine = new Rectangle(
                 initialLine.LLX - tokenMaxFontSize * 0.65,
                 initialLine.LLY - tokenMaxFontSize * 0.65,
                 initialLine.URX + tokenMaxFontSize * 0.6,
                 initialLine.URY + tokenMaxFontSize * 0.65,
                 true);

        var pageAreaResult = false;
        DraneZo.Rectangle pageArea = null;
        if (textFragment.Page != null)
        {
            // This also refreshes the tableCells cache that Layout reads. tableArea stays null
            // when no cell holds the line.
            pageAreaResult = FindFreePageArea(textFragment.Page, initialLine, ref pageArea);
        }

        this.tableArea = pageArea;

        allMatchedTokens.Add(mainToken);

        // Add near tokens
        List<GraphicsOperator> restTokens = new List<GraphicsOperator>(tokensArray);
        restTokens.Remove(mainToken);
        bool foundTokens;
        // Each match widens biggerLine and can bring in tokens that an earlier pass skipped. The
        // loop repeats until a pass adds nothing, and it ends because every productive pass
        // removes at least one token.
        do
        {
            foundTokens = false;
            // The pass iterates restTokens and removes from a copy, because removing from a list
            // inside its own foreach throws.
            var newRestTokens = new List<GraphicsOperator>(restTokens);
            foreach (GraphicsOperator restToken in restTokens)
            {
                var tokenRotation = DraneZo.Matrix.hicn(Matrix.hicr(restToken.ecbx().bgva()));
                // Only tokens whose rotation is within 0.01 of the main token's are considered.
                if (!CharTable.arfq(mainTokenRotation, tokenRotation, 0.01))
                    continue;   // Token has different rotation

                var restTokenRect = this.tokenRects[restToken];
                if (!biggerLine.IsIntersect(restTokenRect))
                    continue; // Token sits outside container.

                // Token belongs within the container
                foundTokens = true;
                newRestTokens.Remove(restToken);
                allMatchedTokens.Add(restToken);

                // Tokens whose gcod() equals this string, and every token while a cached lastLine
                // is reused, are matched without growing the line or changing the font size.
                if (restToken.ecbu().gcod() == StringTable2.GetString2(-1499668061) || lastLine != null)
                    continue;

                initialLine.LLX = System.Math.Min(initialLine.LLX, restTokenRect.LLX);
                initialLine.LLY = System.Math.Min(initialLine.LLY, restTokenRect.LLY);
                initialLine.URX = System.Math.Max(initialLine.URX, restTokenRect.URX);
                initialLine.URY = System.Math.Max(initialLine.URY, restTokenRect.URY);

                // The first match replaces the main token's size. After that the smallest size
                // wins, so the 0.69 padding follows the smallest font among the matched tokens.
                if (isFirstMatchToken)
                {
                    isFirstMatchToken = false;
                    tokenMaxFontSize = restToken.ecbx().bgtq() * restToken.ecbx().bguc().gvtw() * restToken.ecbx().bgue().gvtw();
                }
                else
                {
                    var biggerTokenFontSize = restToken.ecbx().bgtq() * restToken.ecbx().bguc().gvtw() * restToken.ecbx().bgue().gvtw();
                    tokenMaxFontSize = System.Math.Min(tokenMaxFontSize, biggerTokenFontSize);
                }

                // Expand container boundaries around matching token
                biggerLine = new Rectangle(
                    initialLine.LLX - tokenMaxFontSize * 0.69,
                    initialLine.LLY - tokenMaxFontSize * 0.69,
                    initialLine.URX + tokenMaxFontSize * 0.69,
                    initialLine.URY + tokenMaxFontSize * 0.69,
                    true);
                // The padded search area is clipped to the table cell, so tokens in neighbouring
                // cells are never gathered.
                if (pageAreaResult && pageArea != null)
                {
                    biggerLine.LLX = System.Math.Max(biggerLine.LLX, pageArea.LLX);
                    biggerLine.LLY = System.Math.Max(biggerLine.LLY, pageArea.LLY);
                    biggerLine.URX = System.Math.Min(biggerLine.URX, pageArea.URX);
                    biggerLine.URY = System.Math.Min(biggerLine.URY, pageArea.URY);
                }
            }

            restTokens = new List<GraphicsOperator>(newRestTokens);
        } while (foundTokens);

        // The first line found is kept for the next fragment on this thread. ReuseLastLine drops
        // it once a fragment starts outside it.
        if (lastLine == null)
            lastLine = initialLine;

        // When the line is about one font size high (within 0.5) and there is no ecby(), the hkmv
        // result is used if it finds more tokens.
        if (System.Math.Abs(initialLine.Height - tokenMaxFontSize) < 0.5 && mainToken.ecby() == null)
        {
            List<GraphicsOperator> withBraces = textFragment.hkmv(
                this.tokenRects[mainToken].LLX, this.tokenRects[mainToken].LLY, mainTokenRotation);

            if (withBraces.Count > allMatchedTokens.Count)
                return withBraces;
        }

        allMatchedTokens = FilterOtherLineTokens(allMatchedTokens, this.tokenRects);
        return allMatchedTokens;
    }

    /// <summary>
    /// Создает словарь прямоугольных областей, соответствующих 
    /// позиции текстового токена на странице.
    /// </summary>
    /// <param name="matchedObjects">
    /// Список объектов токенов, полученных в процессе поиска.
    /// Каждый токен используется для вычисления размеров и позиции 
    /// прямоугольника, а также для формирования ключа словаря.
    /// </param>
    /// <returns>
    /// Словарь, в котором ключом является объект текстового токена, 
    /// а значением — его позиция и размер в формате Rectangle.
    /// </returns>
    private static Dictionary<GraphicsOperator, DraneZo.Rectangle> BuildTokenRects(List<GraphicsOperator> matchedObjects)
    {
        var result = new Dictionary<GraphicsOperator, DraneZo.Rectangle>();

        GraphicsOperator token;
        foreach (var x in matchedObjects)
        {
            token = x;

            var tokenLeftBottomCornerY = token.eccc(0, token.ecbz());
            var tokenLeftBottomCornerX = token.eccb(0);
            var tokenWidth = token.ecfb(false);
            var tokenMaxFontSize = token.ecbx().bgtq() * token.ecbx().bguc().gvtw() * token.ecbx().bgue().gvtw();
            DraneZo.Rectangle kLevel_wordPlace;

            kLevel_wordPlace = new DraneZo.Rectangle(
                tokenLeftBottomCornerX,
                tokenLeftBottomCornerY,
                tokenLeftBottomCornerX + tokenWidth,
                tokenLeftBottomCornerY + tokenMaxFontSize,
                true);

            result.Add(token, kLevel_wordPlace);
        }


        return result;
    }
    /// <summary>
    /// Существующую область заменяет на новую из зафиксированных ранее областей, если она была зафиксирована.
    /// </summary>
    /// <param name="initialTokenFirstRect">Первоначальная область, которую следует проверить и, возможно, заменить.</param>
    /// <returns>
    /// Объект типа <see cref="DraneZo.Rectangle"/>, содержащий результирующую область:
    /// - если ранее была сохранена область (lastLine) и текущая область находится в её границах, возвращается ранее сохранённая область;
    /// - в противном случае возвращается изначально переданная проверяемая область.
    /// </returns>
    private static DraneZo.Rectangle ReuseLastLine(DraneZo.Rectangle initialTokenFirstRect)
    {
        var result = initialTokenFirstRect;
        if (lastLine != null)
        {
            if (initialTokenFirstRect.LLX >= lastLine.LLX && initialTokenFirstRect.LLX < lastLine.URX &&
                initialTokenFirstRect.LLY >= lastLine.LLY && initialTokenFirstRect.LLY < lastLine.URY)
            {
                result = lastLine;
            }
            else
            {
                lastLine = null;
            }
        }

        return result;
    }

    /// <summary>
    /// Проверяет и определяет, попадает ли заданная область на страницу в одну из свободных зон страницы. Области отсечены таблицами.
    /// </summary>
    /// <param name="page">Объект страницы, для которой выполняется проверка.</param>
    /// <param name="selectedPosition">Область-кандидат, попадание которой в свободную область проверяется.</param>
    /// <param name="freePageArea">Результат определения свободной области страницы.</param>
    /// <returns>true, если область выбранной позиции (<paramref name="selectedPosition"/>) попадает на свободную область страницы, иначе – false.</returns>
    private static bool FindFreePageArea(Page page, DraneZo.Rectangle selectedPosition, ref DraneZo.Rectangle freePageArea)
    {
        bool result = false;
        // Table cells are found again only when the page number differs from the cached one.
        if (tableCells == null || cachedPageNumber != page.Number)
        {
            var selectPagetable = new DraneZo.Text.TableAbsorber();
            tableCells = selectPagetable.hkgh(page);
            cachedPageNumber = page.Number;
        }

        if (tableCells.Length > 0)
        {
            var rightCells = new List<DraneZo.Rectangle>();
            foreach (var kvp in tableCells)
            {
                if (kvp.ContainsRotated(selectedPosition, 0))
                {
                    rightCells.Add(kvp);
                }
            }

            double minSquare = double.MaxValue;
            // The smallest cell that contains the position wins. Because only a strictly larger
            // area is skipped, the last of several equal smallest cells is chosen. The method
            // returns false when the page has no cells or none contains the position.
            foreach (var kvp in rightCells)
            {
                var square = kvp.Width * kvp.Height;
                if (square > minSquare)
                    continue;
                minSquare = square;
                freePageArea = kvp;
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Метод предназначен для удаления токенов, которые находятся не на одной строке.
    /// </summary>
    /// <param name="searchedTokens"> Список токенов, в которых нужно убрать лишние токены</param>
    /// <param name="tokensWithRect">Словарь с токенами - ключем и координатами левого нижнего угла токена в качестве значения </param>
    /// <returns> Список токенов, в которых отфильтровали токены, сдвигающие текст на другую строку</returns>
    private List<GraphicsOperator> FilterOtherLineTokens(List<GraphicsOperator> searchedTokens, Dictionary<GraphicsOperator, DraneZo.Rectangle> tokensWithRect)
    {
        var miniDictionary = GetLineStarts(searchedTokens, tokensWithRect);
        var useCases = new SortedDictionary<double, bool>();
        // With fewer than two indented lines the tokens are returned unchanged.
        if (MarkIndentedLines(miniDictionary, ref useCases) < 2)
            return searchedTokens;

        double lineStart = this.baseToken.eccc(0, this.baseToken.ecbz());
        bool isWritingCanContinue = false;
        var line = new double[useCases.Count];
        useCases.Keys.CopyTo(line, 0);
        double botmostTextYCord = line[0];
        double topmostTextYCord = line[line.Length - 1];
        for (int a = useCases.Count - 1; a >= 0; a--)
        {
            var currentKey = line[a];
            var currentValue = useCases[currentKey];
            // isWritingCanContinue is still false on the first pass, so line[a + 1] is only read
            // when it exists. The scan runs from the top line down. It stops at an indented line
            // below the base line when the line above it was not indented.
            if (currentValue && isWritingCanContinue && !useCases[line[a + 1]])
                break;

            // Keys are rounded LLY values, so a 0.5 tolerance is needed. For example, a baseline
            // of 700.3 becomes key 700 and still matches.
            if (System.Math.Abs(currentKey - lineStart) < 0.5)
                isWritingCanContinue = true;
            // Насколько Y символа верхнего
            if (currentValue)
                topmostTextYCord = currentKey;

            // Насколько Y символов нижних
            botmostTextYCord = currentKey;
        }

        // The kept band always reaches at least up to the base token's baseline.
        if (topmostTextYCord < lineStart)
            topmostTextYCord = lineStart;
        searchedTokens = FilterByBaseline(searchedTokens, botmostTextYCord, topmostTextYCord);
        return RemoveBlankTokens(searchedTokens);
    }

    private static List<GraphicsOperator> FilterByBaseline(List<GraphicsOperator> tokensArray, double lowestPoint, double topPoint)
    {
        GraphicsOperator el;
        var result = new List<GraphicsOperator>();
        foreach (GraphicsOperator kElement in tokensArray)
        {
            el = kElement;

            var currentTokenBaseline = el.eccc(0, el.ecbz());
            // The bounds are inclusive with a 0.5 margin. For example, the bounds 680 and 700 keep
            // baselines from 679.5 to 700.5.
            if (currentTokenBaseline < lowestPoint - 0.5)
                continue;
            if (currentTokenBaseline > topPoint + 0.5)
                continue;
            result.Add(el);
        }

        return result;
    }

    /// <summary>
    /// Removes tokens within the string that are blank
    /// </summary>
    private static List<GraphicsOperator> RemoveBlankTokens(List<GraphicsOperator> randomTokensArray)
    {
        GraphicsOperator tok;
        var result = new List<GraphicsOperator>(randomTokensArray);
        bool nearbyExist;
        double baselineYPosition;
        foreach (GraphicsOperator token in randomTokensArray)
        {
            tok = token;
            if (!IsBlank(tok.ecbu().gcoc()))
                continue;

            baselineYPosition = tok.eccc(0, tok.ecbz());
            // Despite its name, nearbyExist is true when no other token lies within 1 unit of the
            // baseline. Only such isolated blank tokens are removed.
            nearbyExist = true;
            foreach (GraphicsOperator t in randomTokensArray)
            {
                // Search for another token on the same baseline
                if (t != tok && CharTable.arfq(baselineYPosition, t.eccc(0, t.ecbz()), 1d))
                {
                    nearbyExist = false;
                    break;
                }
            }

            if (nearbyExist)
                result.Remove(tok);
        }

        return result;
    }

    /// <summary>
    /// Method aims at defining lines which have unnecessary symbols to the left of main token
    /// </summary>
    /// <param name="miniDictionary">The dictionary which has keys of type double (the baseline of a line) and values of type double (x coord of leftmost token which is not empty)</param>
    /// <returns>The number of lines that start too far to the right; each line baseline is added to organizedCases with that flag.</returns>
    private int MarkIndentedLines(
        SortedDictionary<double, double> miniDictionary,
        ref SortedDictionary<double, bool> organizedCases)
    {
        KeyValuePair<double, double> startCase = default;
        double startingPosX = double.MaxValue;
        int numFalse;

        foreach (var miniCase in miniDictionary)
        {
            startCase = miniCase;
            if (startCase.Value >= startingPosX)
                continue;
            startingPosX = startCase.Value;
        }

        // For example, a bgtq() of 12 gives 2 × ecfh(1.56).
        double darelandJusC = 2 * baseToken.ecfh(130 * baseToken.ecbx().bgtq() / 1000);
        numFalse = 0;
        foreach (var kv in miniDictionary)
        {
            // Lines starting more than the threshold to the right of the leftmost line start are
            // flagged true. An empty input adds nothing and returns 0.
            var isLineOutsideDarelandJusC = kv.Value > startingPosX + darelandJusC;
            organizedCases.Add(kv.Key, isLineOutsideDarelandJusC);
            if (isLineOutsideDarelandJusC)
                numFalse++;
        }

        return numFalse;
    }

    /// <summary>
    /// Creates a temporary transitional array of keys and values
    /// </summary>
    /// <returns>SortedDictionary&lt;double, double></returns>
    private static SortedDictionary<double, double> GetLineStarts(List<GraphicsOperator> tokensArray, Dictionary<GraphicsOperator, DraneZo.Rectangle> tokensWithRect)
    {
        var result = new SortedDictionary<double, double>();

        double baselineYPosition;
        double leftTopCornerX;
        GraphicsOperator element;
        foreach (GraphicsOperator x1 in tokensArray)
        {
            element = x1;
            var tokenRect = tokensWithRect[element];
            // The rounded LLY values group tokens into lines. The first token sets the start of a
            // line, even if it is blank. A later token replaces it only when it lies further left
            // and is not blank.
            baselineYPosition = System.Math.Round(tokenRect.LLY);
            leftTopCornerX = tokenRect.LLX;
            if (result.ContainsKey(baselineYPosition))
            {
                if (leftTopCornerX < result[baselineYPosition] &&
                    !IsBlank(element.ecbu().gcoc()))
                {
                    result[baselineYPosition] = leftTopCornerX;
                }

                continue;
            }

            result.Add(baselineYPosition, leftTopCornerX);
        }

        return result;
    }

    private static bool IsBlank(string str)
    {
        // An empty string counts as blank.
        foreach (char t in str)
        {
            if (char.IsWhiteSpace(t) != true)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Method aims to get substring whichi corresponds to defined width
    /// </summary>
    internal static string SplitWrappedLine(double targetAreaWidth, TextState targetTokenState, ref string text)
    {
        double remainderWidth = 0;
        int beforeSpaceCharPos;
        // Abs keeps this limit positive for a negative FontSize. For example, size 24 gives 4.8.
        double charWidth = System.Math.Abs(targetTokenState.FontSize) * 0.2;
        var result = new System.Text.StringBuilder();
        beforeSpaceCharPos = -1;
        for (int i = 0; i < text.Length; i++)
        {
            // A missing glyph switches targetTokenState.Font to the fallback, and the new font
            // stays for later characters.
            if (FontResolver.gyrl(text[i].ToString(), targetTokenState.Font, out Font fallbackFont) == false)
            {
                targetTokenState.Font = fallbackFont;
            }
            double temp = targetTokenState.MeasureString(text[i].ToString());
            remainderWidth += temp;
            if (remainderWidth <= targetAreaWidth)
            {
                result.Append(text[i]);
                if (text[i] == ' ')
                    beforeSpaceCharPos = i;

                continue;
            }

            // When a space overflows, the space is dropped and the text after it is left in text.
            if (text[i] == ' ')
            {
                text = text.Remove(0, i + 1);
                return result.ToString();
            }

            if (i == text.Length - 1 || text[i + 1] == ' ')
            {
                // A small overflow at a word's end is squeezed in. For example, width 104 in area
                // 100 with a limit of 4.8 sets the scaling to 96.15.
                if (remainderWidth - targetAreaWidth < charWidth)
                {
                    result.Append(text[i]);
                    targetTokenState.HorizontalScaling = (float)(100 * targetAreaWidth / remainderWidth);
                    text = text.Remove(0, i + 1);
                    return result.ToString();
                }
            }

            // Otherwise the line breaks at the last space, removing the space and the partial
            // word. A space at index 0 is not used as a break point.
            if (beforeSpaceCharPos > 0)
            {
                result.Remove(beforeSpaceCharPos, i - beforeSpaceCharPos);
                text = text.Remove(0, beforeSpaceCharPos + 1);
                return result.ToString();
            }

            // When there is no break point, an empty string is returned and text is left
            // unchanged.
            return string.Empty;
        }

        // Everything fit, so no text remains.
        text = string.Empty;
        return result.ToString();
    }
}
