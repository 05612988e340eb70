using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using ZenbeMex;
using ZenbeMex.Lists;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Images.Raster;

/// <summary>
/// Helps to convert MsWord document lists to HTML lists.
/// </summary>
internal static partial class ListConverter
{
    /// <summary>
    /// List states of the documents, by document identifier.
    /// </summary>
    private static readonly Dictionary<Guid, ListState> properties = new Dictionary<Guid, ListState>();

    /// <summary>
    /// Helps synchronize use of static fields.
    /// </summary>
    private static readonly object syncRoot = new object();

    /// <summary>
    /// Returns the number for the specified list format.
    /// </summary>
    /// <returns>Next number.</returns>
    private static ushort GetNumber(ListFormat format, HtmlCssDocument document)
    {
        // Counters are keyed by ListId, so all parts of one list share one running number and
        // numbering continues across interruptions between them.
        int listId = format.List.ListId;
        // The cast to ushort keeps only the low 16 bits, so a StartAt above 65535 or below zero
        // wraps instead of failing.
        ushort startNumber = (ushort)format.ListLevel.StartAt;
        ushort number;
        lock (syncRoot)
        {
            // Try to get properties for a Document by its unique Id.
            ListState properties;
            // Every read and write of the per-document map happens under syncRoot, because the map
            // is static and shared by all conversions.
            if (ListConverter.properties.TryGetValue(document.GetId(), out properties))
            {
                // Try to get a number for a list by its unique identifier.
                ushort value;
                if (properties.GetNumbers().TryGetValue(listId, out value))
                {
                    // Only level 0 items advance the stored counter; nested levels restart at
                    // their own StartAt each time and are not tracked here.
                    if (format.ListLevelNumber == 0)
                    {
                        // At any new parent list item we should increment the number.
                        number = ++properties.GetNumbers()[listId];
                    }
                    else
                    {
                        // A nested level gets StartAt and leaves the stored counter unchanged, so
                        // its value is never recorded for the list.
                        number = startNumber;
                    }
                }
                else
                {
                    // Every new list should start counting without interruption.
                    number = startNumber;
                    // The first time a ListId is seen, its counter is seeded with StartAt; for
                    // example StartAt 3 stores 3, and the next level 0 item via HasNumber makes it
                    // 4.
                    properties.GetNumbers().Add(listId, number);
                }
            }
            else
            {
                // ConvertListLabelImageResource may already have created the state for this
                // document, which is why the branch above checks for it before this one adds a new
                // state.
                number = startNumber;
                properties = new ListState();
                properties.GetNumbers().Add(listId, number);
                ListConverter.properties.Add(document.GetId(), properties);
            }
        }
        return number;
    }

    /// <summary>
    /// Increments the number of the list of the specified format when it is known for the document and the item is at the first level.
    /// </summary>
    /// <returns><c>true</c> if the number has been incremented, otherwise <c>false</c>.</returns>
    private static bool HasNumber(ListFormat format, HtmlCssDocument document)
    {
        // This works on the same shared counter as GetNumber and advances it for each following
        // item of the same list, which is how a later part of the list learns where to continue.
        int listId = format.List.ListId;
        lock (syncRoot)
        {
            // Try to get properties of a Document by it's Id.
            ListState properties;
            // Without any state for the document, nothing is incremented, so items reached before
            // GetNumber has seeded the list are not counted.
            if (ListConverter.properties.TryGetValue(document.GetId(), out properties) == false)
                // It means haven't been used lists.
                return false;
            // Check whether there is the specified identifier in lists.
            if (properties.GetNumbers().ContainsKey(listId) == false)
                return false;
            // Items on nested levels return false and leave the counter untouched, matching
            // GetNumber.
            if (format.ListLevelNumber == 0)
            {
                // At any new parent list item we should increment the number.
                ushort value = properties.GetNumbers()[listId];
                // A local copy is incremented and written back, because the dictionary holds
                // ushort values and not references.
                properties.GetNumbers()[listId] = ++value;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Releases the list state of the specified document.
    /// </summary>
    /// <param name="document">The document whose state to release.</param>
    /// <returns><c>true</c> if the state has been released; <c>false</c> otherwise.</returns>
    /// <exception cref="ArgumentNullException">If <paramref name="document"/> is null.</exception>
    internal static bool ReleaseState(HtmlCssDocument document)
    {
        if (document == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069178701), StringResolver.Resolve(-1069179205));
        lock (syncRoot)
        {
            // Removing the state means the next conversion of the same document identifier starts
            // its numbering and picture bullet cache from scratch.
            return properties.Remove(document.GetId());
        }
    }

    /// <summary>
    /// Converts list items of the specified <paramref name="paragraph"/> including its siblings to HTML hierarchical structure.
    /// </summary>
    /// <param name="paragraph"><see cref="Paragraph"/> to convert to list.</param>
    /// <param name="target">Element to which the list is added.</param>
    /// <param name="defaultStyles">Style sheet that receives the list styles.</param>
    /// <returns>The node that follows the converted list items.</returns>
    /// <exception cref="ArgumentNullException">If the <paramref name="paragraph"/>, <paramref name="target"/> or <paramref name="defaultStyles"/> are null.</exception>
    /// <exception cref="ArgumentException">If the <paramref name="paragraph"/> has no list item formatting.</exception>
    internal static Node ConvertList(Paragraph paragraph, Element3 target, CssStylesheet defaultStyles)
    {
        if (paragraph == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069178808), StringResolver.Resolve(-1069186044));
        if (target == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069178811), StringResolver.Resolve(-1069181779));
        if (defaultStyles == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069178798), StringResolver.Resolve(-1069181854));
        // The target must be backed by an HtmlCssDocument, because numbering and image caching
        // below are keyed by that document's identifier.
        if (!(bool)((NodeWrapper)target).As())
            throw new ArgumentException(StringResolver.Resolve(-1069178769), StringResolver.Resolve(-1069178843));
        // CheckShape is run before anything is written, so an invalid paragraph leaves target and
        // defaultStyles untouched.
        KeyValuePair<bool, string> exceptionCheck = CheckShape(paragraph);
        if (exceptionCheck.Key == false)
        {
            // The conversion list is possible only if the paragraph is valid.
            throw new ArgumentException(exceptionCheck.Value, StringResolver.Resolve(-1069178830));
        }
        // Stack that stores information about the previous levels of lists.
        Stack<LevelFrame> levels = new Stack<LevelFrame>();
        // updateLevels is true only at the obdera, so only the outermost list may reset its
        // counter to continue an earlier part; nested calls pass false.
        Node node = ConvertList(paragraph, levels, target, defaultStyles, true);
        return node;
    }

    /// <summary>
    /// Converts list items of the specified <paramref name="paragraph"/> including its siblings to HTML hierarchical structure.
    /// </summary>
    /// <param name="paragraph"><see cref="Paragraph"/> to convert to list.</param>
    /// <param name="levels">Information about the previous levels of list items.</param>
    /// <param name="target">Element to which the list is added.</param>
    /// <param name="defaultStyles">Style sheet that receives the list styles.</param>
    /// <param name="updateLevels">Indicates that the numbering may continue a previous part of the list.</param>
    /// <returns>The last processed node.</returns>
    private static Node ConvertList(Paragraph paragraph, Stack<LevelFrame> levels, Element3 target, CssStylesheet defaultStyles, bool updateLevels)
    {
        ListFormat listFormat = paragraph.ListFormat;
        int listLevelNumber = listFormat.ListLevelNumber;
        NumberStyle numberStyle = listFormat.ListLevel.NumberStyle;
        // A picture bullet takes the place of a number, so when there is one GetNumber is skipped
        // and the counter for this list is not seeded.
        IImageResource listLabelImageResource = ConvertListLabelImageResource(paragraph, (HtmlCssDocument)((NodeWrapper)target).As());

        // The picture width is turned from pixels into points, since indents and label widths
        // below are all in points.
        double labelImageWidth = listLabelImageResource == null ? 0 : ConvertUtil.PixelToPoint(listLabelImageResource.LinearDimensions.Width);
        ushort number = 0;
        if (listLabelImageResource == null && numberStyle != NumberStyle.Bullet && numberStyle != NumberStyle.None)
        {
            number = GetNumber(listFormat, (HtmlCssDocument)((NodeWrapper)target).As());
        }
        // The list element is created with the current number as its start value, so a list part
        // resumed after an interruption starts at the continued number.
        FlowElementBase listElement = target.PrependElement<FlowElementBase>(CreateListElement(numberStyle, number));
        ColumnSpan listItem = listElement.PrependElement<ColumnSpan>(new ColumnSpan());

        // The class name links the list element to its CSS rules; the item, indent and label rules
        // are all built from it.
        string className = NameGenerator.NameFor(listElement);
        listElement.GetAttributes().GetClassAttribute().SetValue(className);
        SelectorGroup listSelector = SelectorParser.Parse(string.Format(StringResolver.Resolve(-1069177905), listElement.GetTagName(), className));
        DeclarationCollection listDeclarations = new DeclarationCollection();
        // AppendListStyles must run before the items are converted, because the label style it
        // returns is passed to every item.
        StyleBlock labelStyle = AppendListStyles(listLabelImageResource, listFormat.ListLevel, paragraph.ListLabel, (byte)listLevelNumber, listDeclarations, className, updateLevels, number);
        StyleBlock listStyle = new StyleBlock(listSelector, listDeclarations);
        defaultStyles.Add(listStyle);
        List<float> allIndents = new List<float>();

        DeclarationCollection itemDeclarations = ConvertListItemParagraph(paragraph, levels, labelImageWidth, listItem, defaultStyles, labelStyle);
        // Each item's indent is read back from the style just written for it, so that style has to
        // exist in defaultStyles before this call.
        allIndents.Add(GetBidiIndent(paragraph.ParagraphFormat.Bidi, listItem, defaultStyles));
        // Cache the last list item to hold nested lists.
        Element3 lastItem = listItem;
        Node nextNode = paragraph.NextSibling;
        Paragraph item = paragraph;
        Paragraph previousItem = paragraph;
        // The walk stops at the first sibling that is not a valid list paragraph; that node is
        // returned for the caller to go on from.
        while (nextNode != null && nextNode.NodeType == NodeType.Paragraph && CheckShape((Paragraph)nextNode).Key)
        {
            previousItem = item;
            item = (Paragraph)nextNode;
            ListFormat format = item.ListFormat;
            int nextLevelNumber = format.ListLevelNumber;
            NumberStyle nextNumberStyle = format.ListLevel.NumberStyle;
            // When current item has different level the converter should work recursively.
            if (listLevelNumber != nextLevelNumber)
            {
                // A jump of more than one level is handled the same way; the deeper call builds
                // its list directly inside lastItem, with no empty lists for the skipped levels.
                if (nextLevelNumber == listLevelNumber + 1)
                {
                    // All subsequent levels will be analyzed in recursion.
                    nextNode = ConvertList(item, levels, lastItem, defaultStyles, false);
                }
                else if (nextLevelNumber > listLevelNumber + 1)
                {
                    // There are the missed lists, the internal recursion should convert them.
                    nextNode = ConvertList(item, levels, lastItem, defaultStyles, false);
                }
                else if (nextLevelNumber < listLevelNumber)
                {
                    // There are the previous list ends, should return to the previous recursion level.
                    UpdateIndents(previousItem.ParagraphFormat.Bidi, allIndents, listElement.GetTagName(), className, defaultStyles);
                    // The item of the lower level is returned unconsumed, so the caller's loop
                    // picks it up and compares it with its own level.
                    return item;
                }
                else
                {
                    // It's something wrong with the logic.
                    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069177895),
                        listLevelNumber, nextLevelNumber));
                }
            }
            else
            {
                // The list may finish writes with the same list level.
                if (listLevelNumber == nextLevelNumber)
                {
                    // A change of style, picture, start value or list on the same level ends this
                    // HTML list, so the next part gets its own element, class and counter.
                    if (numberStyle != nextNumberStyle || listFormat.ListLevel.ImageData != format.ListLevel.ImageData ||
                        listFormat.ListLevel.StartAt != format.ListLevel.StartAt ||
                        listFormat.List.ListId != format.List.ListId)
                    {
                        // The margin rule for this list is written before leaving, so every exit
                        // path aligns the items already added.
                        UpdateIndents(previousItem.ParagraphFormat.Bidi, allIndents, listElement.GetTagName(), className, defaultStyles);
                        // There are no more same lists, returns to the parent lists if there are one.
                        return item;
                    }
                }
                // Get next numbers for list formats.
                HasNumber(format, (HtmlCssDocument)((NodeWrapper)target).As());

                // Later items reuse the declarations of the first item, which keeps the items of
                // one HTML list styled alike.
                ColumnSpan nextItem = listElement.PrependElement<ColumnSpan>(new ColumnSpan());
                lastItem = nextItem;
                ConvertListItemParagraph(item, levels, labelImageWidth, itemDeclarations, nextItem, defaultStyles, labelStyle);
                allIndents.Add(GetBidiIndent(item.ParagraphFormat.Bidi, nextItem, defaultStyles));
                nextNode = item.NextSibling;
            }
        }
        // The loop also ends at the end of siblings or at a non-list node; here the indents of
        // this list are aligned as well.
        UpdateIndents(previousItem.ParagraphFormat.Bidi, allIndents, listElement.GetTagName(), className, defaultStyles);
        return nextNode;
    }

    /// <summary>
    /// Retrieves indent value of the list item.
    /// </summary>
    /// <param name="bidi">Indicates whether the indent is right to left (RTL), or left to right (LTR).</param>
    /// <param name="listItem">The list item element.</param>
    /// <param name="styles">Style sheet that holds the list item style.</param>
    /// <returns>Returns indent in points.</returns>
    private static float GetBidiIndent(bool bidi, ColumnSpan listItem, CssStylesheet styles)
    {
        // The selector is rebuilt from the list class and the item class, and has to match the
        // rule ConvertListItemParagraph wrote, or the lookup below fails.
        string selectorFormat = StringResolver.Resolve(-1069177937);
        string tagName = ((HtmlNode)((NodeWrapper)listItem).As()).GetTagName();
        AttributeSet classAttribute = ((HtmlNode)((NodeWrapper)listItem).As()).GetAttributes().GetClassAttribute();
        string listClass = classAttribute.GetValue(true, new string[] { StringResolver.Resolve(-1069177936) });
        classAttribute = listItem.GetAttributes().GetClassAttribute();
        string cssSelector = string.Format(selectorFormat, tagName, listClass, classAttribute.GetValue(true, null));

        // The lookup does not create a missing rule, so a missing item style becomes an exception
        // rather than a silent zero indent.
        StyleBlock rule = styles[cssSelector, false];
        if (rule == null)
        {
            throw new InvalidOperationException(
                string.Format(
                    StringResolver.Resolve(-1069178044),
                    cssSelector));
        }
        DeclarationCollection decl = rule.GetContents();
        WidthValue width;
        Length indent;
        // Left-to-right items take their indent from margin-left and right-to-left items from
        // margin-right.
        if (!bidi)
        {
            width = decl.RequireDeclaration<MarginLeft>(StringResolver.Resolve(-1069136638)).GetValue();
            indent = width.GetLength();
        }
        else
        {
            width = decl.RequireDeclaration<MarginRightValue>(StringResolver.Resolve(-1069136535)).GetValue();
            indent = width.GetLength();
        }
        // Only point lengths are accepted, because the indents are compared and taken as a maximum
        // without unit conversion.
        if (indent.UnitType != Length.Unit.Pt)
        {
            throw new InvalidOperationException(StringResolver.Resolve(-1069178067));
        }

        return indent.FloatValue;
    }

    /// <summary>
    /// Adds the style that aligns all items of the list by the biggest indent.
    /// </summary>
    /// <param name="bidi">Indicates whether the indent is right to left (RTL), or left to right (LTR).</param>
    /// <param name="allIndents">All indents.</param>
    /// <param name="tagName">Tag name of the list element.</param>
    /// <param name="className">Class of the list element.</param>
    /// <param name="styles">Style sheet that receives the style.</param>
    private static void UpdateIndents(bool bidi, List<float> allIndents, string tagName, string className, CssStylesheet styles)
    {
        // The list gets the largest indent of its items; for example indents 18, 36 and 24 give a
        // margin of 36 pt for the whole list.
        float maxIndent = CollectionHelpers.Max(allIndents);
        DeclarationCollection declarations = new DeclarationCollection();
        // Top and bottom margins are zeroed so the HTML list adds no vertical space of its own.
        declarations.Add(MarginTop.FromLength(Length.FromValueWithUnit(0f, Length.Unit.Pt)));
        declarations.Add(MarginBottomValue.FromLength(Length.FromValueWithUnit(0f, Length.Unit.Pt)));
        // The direction is taken from the last item handled before the list ended, not from each
        // item.
        if (!bidi)
        {
            declarations.Add(MarginLeft.FromLength(Length.FromValueWithUnit(maxIndent, Length.Unit.Pt)));
        }
        else
        {
            declarations.Add(MarginRightValue.FromLength(Length.FromValueWithUnit(maxIndent, Length.Unit.Pt)));
        }
        StyleBlock result = new StyleBlock(SelectorParser.Parse(string.Format(StringResolver.Resolve(-1069178123), tagName, className)), declarations);
        styles.Add(result);
    }

    /// <summary>
    /// Indicates that it is a list item, otherwise <c>false</c>.
    /// </summary>
    /// <param name="paragraph">The paragraph to check.</param>
    /// <returns><c>true</c> if it is a list item; otherwise, <c>false</c>.</returns>
    internal static bool IsListParagraph(Paragraph paragraph)
    {
        // All three list item flags must agree, the same condition CheckShape accepts.
        return paragraph != null && paragraph.IsListItem && paragraph.ParagraphFormat.IsListItem && paragraph.ListFormat.IsListItem;
    }

    /// <summary>
    /// Checks whether a specified <paramref name="node"/> is a valid list item.
    /// </summary>
    /// <param name="node">The node to check.</param>
    /// <returns>Whether a specified <paramref name="node"/> is valid, and the error message when it is not.</returns>
    private static KeyValuePair<bool, string> CheckShape(Node node)
    {
        // The result starts as invalid; for a null or non-paragraph node the message set below is
        // returned unchanged.
        KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, null);
        if (node == null)
        {
            result = new KeyValuePair<bool, string>(false, StringResolver.Resolve(-1069178214));
        }
        else if (node.NodeType != NodeType.Paragraph)
        {
            result = new KeyValuePair<bool, string>(false, string.Format(StringResolver.Resolve(-1069178203), node.NodeType));
        }
        Paragraph paragraph = node as Paragraph;
        if (paragraph == null)
        {
            return result;
        }
        // The checks run in order and the first failing one gives the message, so each message
        // names the first flag that is not set.
        if (paragraph.IsListItem == false)
        {
            result = new KeyValuePair<bool, string>(false, StringResolver.Resolve(-1069178247));
        }
        else if (paragraph.ParagraphFormat.IsListItem == false)
        {
            result = new KeyValuePair<bool, string>(false, StringResolver.Resolve(-1069178349));
        }
        else if (paragraph.ListFormat.IsListItem == false)
        {
            result = new KeyValuePair<bool, string>(false, StringResolver.Resolve(-1069177369));
        }
        else
        {
            result = new KeyValuePair<bool, string>(true, null);
        }
        return result;
    }

    /// <summary>
    /// Adds the list style declarations and creates the style of the list label when the label needs its own content.
    /// </summary>
    /// <param name="image">Picture bullet of the list, or null.</param>
    /// <param name="level">List level.</param>
    /// <param name="label">List label.</param>
    /// <param name="levelNumber">Number of the list level.</param>
    /// <param name="declarations">Declarations of the list element.</param>
    /// <param name="className">Class of the list element.</param>
    /// <param name="updateLevels">Indicates that the numbering may continue a previous part of the list.</param>
    /// <param name="number">Current number of the list.</param>
    /// <returns>The list label style, or null.</returns>
    private static StyleBlock AppendListStyles(IImageResource image, ListLevel level, ListLabel label, byte levelNumber, DeclarationCollection declarations, string className, bool updateLevels, ushort number)
    {
        if (level == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069176960), StringResolver.Resolve(-1069186044));
        if (declarations == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069176931), StringResolver.Resolve(-1069185420));
        // Levels 0 to 8 are accepted, nine levels in all; the number format below relies on that
        // range.
        if (levelNumber > 8)
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069176918), levelNumber, StringResolver.Resolve(-1069176921));
        ListStyle listStyle;
        bool isNumbered;
        NumberStyle numberStyle;
        char symbol;
        StyleBlock labelStyle = null;
        // Margin and left padding are zeroed so the margins written for the items alone decide the
        // indent.
        declarations.Add(MarginStyle.FromLength(Length.FromValueWithUnit(0f, Length.Unit.Pt)));
        declarations.Add(PaddingLeft.FromLength(Length.FromValueWithUnit(0f, Length.Unit.Pt)));
        // Only nested lists lose their right padding; the top list keeps it.
        if (levelNumber > 0)
        {
            declarations.Add(PaddingRight.FromLength(Length.FromValueWithUnit(0f, Length.Unit.Pt)));
        }
        if (image != null)
        {
            declarations.Add(ListStyleImage.CreateFromImage(image));
        }
        else
        {
            isNumbered = false;
            listStyle = ListStyle.CreateDefault();
            numberStyle = level.NumberStyle;
            CounterReset counterReset;
            string numberFormat;
            switch (numberStyle)
            {
                case NumberStyle.Bullet:
                {
                    numberFormat = level.NumberFormat;
                    if (numberFormat.Length == 1)
                    {
                        symbol = numberFormat[0];
                        // These symbol bullets map to the CSS disc, circle and square markers;
                        // other bullets are written out as text with their own font.
                        if (symbol == '\uF0B7')
                        {
                            listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.Disc));
                        }
                        else if (symbol == 'o')
                        {
                            listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.Circle));
                        }
                        else if (symbol == '\uF0A7')
                        {
                            listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.Square));
                        }
                        else if (char.IsSymbol(symbol) || char.IsLetterOrDigit(symbol))
                        {
                            listStyle.SetMarkerType(ListMarker.None);
                            labelStyle = CreateBulletLabelStyle(level, className);
                        }
                        else
                        {
                            listStyle.SetMarkerType(ListMarker.None);
                            labelStyle = CreateBulletLabelStyle(level, className);
                        }
                    }
                    else
                    {
                        listStyle.SetMarkerType(ListMarker.None);
                        // A bullet format longer than one character returns early, so no list
                        // style declaration is added for it.
                        return CreateBulletLabelStyle(level, className);
                    }
                    break;
                }
                case NumberStyle.None:
                {
                    listStyle.SetMarkerType(ListMarker.None);
                    break;
                }
                case NumberStyle.Arabic:
                case NumberStyle.ArabicFullWidth:
                case NumberStyle.ArabicHalfWidth:
                case NumberStyle.DecimalFullWidth:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.Decimal));
                    break;
                }
                case NumberStyle.LeadingZero:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.DecimalLeadingZero));
                    break;
                }
                case NumberStyle.LowercaseRoman:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.LowerRoman));
                    break;
                }
                case NumberStyle.UppercaseRoman:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.UpperRoman));
                    break;
                }
                case NumberStyle.LowercaseLetter:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.LowerAlpha));
                    break;
                }
                case NumberStyle.UppercaseLetter:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.UpperAlpha));
                    break;
                }
                case NumberStyle.Arabic1:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.ArabicIndic));
                    break;
                }
                case NumberStyle.HindiArabic:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.Devanagari));
                    break;
                }
                case NumberStyle.Kanji:
                case NumberStyle.KanjiDigit:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.CjkIdeographic));
                    break;
                }
                case NumberStyle.Hebrew1:
                case NumberStyle.Hebrew2:
                {
                    isNumbered = true;
                    listStyle.SetMarkerType(ListMarker.FromKind(ListMarker.MarkerKind.Hebrew));
                    break;
                }
                default:
                {
                    throw new NotSupportedException(string.Format(StringResolver.Resolve(-1069177007),
                        level.NumberStyle.ToString(), (int)level.NumberStyle));
                }
            }
            // The default format is the level placeholder character followed by a fixed suffix; a
            // numbered level with any other format cannot use a plain CSS marker and gets a
            // counter.
            string defaultFormat = string.Concat(((char)levelNumber).ToString(), StringResolver.Resolve(-1069082034));
            if (isNumbered && !string.Equals(level.NumberFormat, defaultFormat, StringComparison.Ordinal))
            {
                declarations.Add(ListMarker.None);
                // StartAt minus one is used because the counter is incremented before its first
                // use; StartAt 5 resets it to 4 so the first item shows 5.
                if (level.StartAt != 1)
                {
                    counterReset = CounterReset.CreateIndexed(className, level.StartAt - 1);
                }
                else if (updateLevels && level.StartAt == 1 && number > 1)
                {
                    counterReset = CounterReset.CreateIndexed(className, number - 1);
                }
                else
                {
                    counterReset = CounterReset.Create(className);
                }
                declarations.Add(counterReset);
                labelStyle = CreateNumberLabelStyle(level, label, levelNumber, listStyle.GetMarkerType(), className);
            }
            else
            {
                // When the format is the default one, the plain marker style is enough and no
                // label style is produced.
                declarations.Add(listStyle);
            }
        }
        return labelStyle;
    }

    /// <summary>
    /// Creates the label style of a bullet that is written as text.
    /// </summary>
    /// <param name="level">List level.</param>
    /// <param name="className">Class of the list element.</param>
    /// <returns>List label style.</returns>
    private static StyleBlock CreateBulletLabelStyle(ListLevel level, string className)
    {
        if (level == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069177070), StringResolver.Resolve(-1069186044));
        if (className == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069177041), string.Format(StringResolver.Resolve(-1069177052), StringResolver.Resolve(-1069092318)));
        DeclarationCollection declarations = new DeclarationCollection();
        // The format text is quoted as CSS content, so the bullet character is drawn as text in
        // the level's font.
        declarations.Add(ContentValue2.Parse(StringResolver.Resolve(-1069182790) + level.NumberFormat + StringResolver.Resolve(-1069182790)));
        declarations.Add(new FontFamilyValue(level.Font.Name));
        return new StyleBlock(SelectorParser.Parse(string.Format(StringResolver.Resolve(-1069177159), className)), declarations);
    }

    /// <summary>
    /// Creates the label style of a numbered list item from the number format of the level.
    /// </summary>
    /// <param name="level">List level.</param>
    /// <param name="label">List label.</param>
    /// <param name="levelNumber">Number of the list level.</param>
    /// <param name="marker">Marker type of the list.</param>
    /// <param name="className">Class of the list element.</param>
    /// <returns>List label style.</returns>
    private static StyleBlock CreateNumberLabelStyle(ListLevel level, ListLabel label, byte levelNumber, ListMarker marker, string className)
    {
        if (level == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069177280), StringResolver.Resolve(-1069186044));
        if (label == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069177251), StringResolver.Resolve(-1069186044));
        if (className == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069177238), string.Format(StringResolver.Resolve(-1069177052), StringResolver.Resolve(-1069092309)));
        string prefix = string.Empty;
        string numberFormat;
        string suffix = string.Empty;
        string labelString;
        int index, code;
        int labelIndex = 0;
        DeclarationCollection declarations, fontDeclarations;
        bool beforeNumber = true;
        numberFormat = level.NumberFormat;
        labelString = label.LabelString;
        char character;
        string counter, content;
        for (index = 0; index < numberFormat.Length; index++)
        {
            character = numberFormat[index];
            code = character;
            // A character whose code is below the level number is a placeholder for a parent
            // level; its value is copied from the label up to the character that follows it.
            if (code < levelNumber)
            {
                // Numbers of the parent levels are taken from the label.
                char next = index + 1 < numberFormat.Length ? numberFormat[index + 1] : '\0';
                while (labelIndex < labelString.Length)
                {
                    prefix += labelString[labelIndex++].ToString();
                    if (next <= 8 || labelIndex >= labelString.Length || labelString[labelIndex] == next)
                        break;
                }
            }
            else if (code == levelNumber)
            {
                // The placeholder of the current level splits the format: text before it is the
                // prefix and text after it is the suffix.
                beforeNumber = false;
            }
            else
            {
                // A placeholder for a deeper level cannot be shown at this level and is rejected;
                // codes above 8 are plain text.
                if (code > levelNumber && code <= 8)
                {
                    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069164142),
                        new object[] { numberFormat, code, levelNumber, className, marker.GetCssValue() }));
                }
                if (beforeNumber)
                {
                    prefix += character.ToString();
                    labelIndex++;
                }
                else
                {
                    suffix += character.ToString();
                }
            }
        }
        // The counter uses the list class and the marker type, so each list counts on its own in
        // the style of its level.
        counter = string.Format(StringResolver.Resolve(-1069184688), className, marker.GetCssValue());
        if (prefix != string.Empty)
        {
            prefix = string.Concat(StringResolver.Resolve(-1069182790), prefix, StringResolver.Resolve(-1069164336));
        }
        if (suffix != string.Empty)
        {
            suffix = string.Concat(StringResolver.Resolve(-1069164305), suffix, StringResolver.Resolve(-1069182790));
        }
        content = string.Format(StringResolver.Resolve(-1069213369), prefix, counter, suffix);
        declarations = new DeclarationCollection();
        declarations.Add(ListLabelValue.CreateCounter(className));
        declarations.Add(ContentValue2.Parse(content));
        fontDeclarations = new DeclarationCollection();
        // Label fonts are merged without overwriting the counter and content already set.
        CssStyleConverter.AppendFontStyles(label.Font, null, fontDeclarations, null);
        if (!fontDeclarations.IsEmpty())
        {
            declarations.MergeFrom(fontDeclarations, false);
        }
        return new StyleBlock(SelectorParser.Parse(string.Format(StringResolver.Resolve(-1069164314), className)), declarations);
    }

    /// <summary>
    /// Gets the picture bullet of the list item as an image resource, cached per document.
    /// </summary>
    /// <param name="paragraph">List item paragraph.</param>
    /// <param name="document">Document that receives the image.</param>
    /// <returns>Image resource, or null if the list item has no picture bullet.</returns>
    private static IImageResource ConvertListLabelImageResource(Paragraph paragraph, HtmlCssDocument document)
    {
        if (document == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069164403), StringResolver.Resolve(-1069179205));
        // Linked pictures and empty picture data give no bullet, so the item falls back to a text
        // label.
        ZenbeMex.Drawing.ImageData imageData = paragraph.ListFormat.ListLevel.ImageData;
        if (imageData == null || !imageData.HasImage || imageData.IsLinkOnly)
        {
            return null;
        }
        if (CollectionHelpers.IsEmpty(imageData.ImageBytes))
        {
            return null;
        }

        IImageResource imageResource;
        ushort labelFontHeight;
        Guid documentId;

        double fontSize = paragraph.ListLabel.Font.Size;
        // Picture bullets are sized 2 points below the label font and never under 2 points; for a
        // 12 pt label that is 10 pt, about 14 px at 96 DPI.
        labelFontHeight = (ushort)Math.Ceiling(ConvertUtil.PointToPixel(Math.Max(2d, fontSize - 2d)));
        // Images are cached per document and keyed by their ImageData, so the same picture bullet
        // is loaded only once.
        lock (syncRoot)
        {
            documentId = document.GetId();
            ListState property;
            if (properties.TryGetValue(documentId, out property))
            {
                if (property.GetImages().TryGetValue(imageData, out imageResource) == false)
                {
                    imageResource = ConvertImage(imageData, labelFontHeight, document);
                    property.GetImages().Add(imageData, imageResource);
                }
            }
            else
            {
                imageResource = ConvertImage(imageData, labelFontHeight, document);
                // Creating the state here means a later GetNumber finds it and adds its counters
                // to the same state.
                properties.Add(documentId, new ListState(imageData, imageResource));
            }
            return imageResource;
        }
    }

    /// <summary>
    /// Converts image.
    /// </summary>
    /// <param name="imageData">Image data.</param>
    /// <param name="fontHeight">Font height in pixels.</param>
    /// <param name="document">Document that receives the image.</param>
    /// <returns>Image resource, or null if the image type is not known.</returns>
    /// <exception cref="ArgumentNullException">If the <paramref name="imageData"/> is null.</exception>
    private static IImageResource ConvertImage(ZenbeMex.Drawing.ImageData imageData, ushort fontHeight, HtmlCssDocument document)
    {
        if (imageData == null)
            throw new ArgumentNullException(StringResolver.Resolve(-1069164390), StringResolver.Resolve(-1069186044));
        MemoryStream stream = new MemoryStream(imageData.ImageBytes);
        ImageType imageType = ShapeHtmlConverter.ConvertImageType(imageData.ImageType);
        IImageResource image;
        if (imageType != ImageType.Undefined)
        {
            image = ImageLoader.LoadImage(stream, ShapeHtmlConverter.GetImageName(imageData, document), imageType, false);
            // Only raster images taller than the font height are scaled down; vector images keep
            // their size.
            if (image.LinearDimensions.Height > fontHeight && image is RasterImageResourceBase)
            {
                image = ((RasterImageResourceBase)image).ReduceToNewHeight(fontHeight);
            }
        }
        else
        {
            // An unknown image type gives null, and the caller then treats the item as having no
            // picture bullet.
            image = null;
        }
        return image;
    }

    /// <summary>
    /// Creates the list element for the specified number style.
    /// </summary>
    /// <param name="style">Number style of the list.</param>
    /// <param name="number">Start number of the list.</param>
    /// <returns>List element.</returns>
    /// <exception cref="NotSupportedException">If the <paramref name="style"/> is not supported.</exception>
    private static FlowElementBase CreateListElement(NumberStyle style, int number)
    {
        OrderedListElement orderedList = null;
        BulletStyleElement bulletList = null;
        switch (style)
        {
            case NumberStyle.None:
            {
                bulletList = new BulletStyleElement();
                break;
            }
            case NumberStyle.Bullet:
            {
                bulletList = new BulletStyleElement();
                // None also gets a bullet element but with no shape set; its marker is turned off
                // in the styles.
                bulletList.Style(BulletStyleElement.BulletShape.Disc);
                break;
            }
            case NumberStyle.Arabic:
            case NumberStyle.ArabicFullWidth:
            case NumberStyle.ArabicHalfWidth:
            case NumberStyle.DecimalFullWidth:
            case NumberStyle.LeadingZero:
            case NumberStyle.Arabic1:
            {
                orderedList = new OrderedListElement(OrderedListElement.NumberingStyle.Decimal);
                break;
            }
            case NumberStyle.LowercaseRoman:
            {
                orderedList = new OrderedListElement(OrderedListElement.NumberingStyle.LowerRoman);
                break;
            }
            case NumberStyle.UppercaseRoman:
            {
                orderedList = new OrderedListElement(OrderedListElement.NumberingStyle.UpperRoman);
                break;
            }
            case NumberStyle.LowercaseLetter:
            {
                orderedList = new OrderedListElement(OrderedListElement.NumberingStyle.LowerAlpha);
                break;
            }
            case NumberStyle.UppercaseLetter:
            {
                orderedList = new OrderedListElement(OrderedListElement.NumberingStyle.UpperAlpha);
                break;
            }
            case NumberStyle.Kanji:
            case NumberStyle.KanjiDigit:
            case NumberStyle.Hebrew1:
            case NumberStyle.Hebrew2:
            case NumberStyle.HindiArabic:
            {
                // These styles have no matching HTML type, so a default ordered list is used and
                // the CSS marker decides how numbers look.
                orderedList = new OrderedListElement();
                break;
            }
            default:
            {
                throw new NotSupportedException(string.Format(StringResolver.Resolve(-1069164393),
                    style, (int)style));
            }
        }
        if (bulletList != null)
        {
            return bulletList;
        }
        // The number is cast to short, so values above 32767 wrap to negative start values.
        orderedList.SetStartValue((short)number);
        return orderedList;
    }

    /// <summary>
    /// Calculates the positions of the list item and updates the information about the list levels.
    /// </summary>
    /// <param name="paragraph">List item to process.</param>
    /// <param name="levels">Information about the previous levels of list items.</param>
    /// <returns>Positions of the list item.</returns>
    private static ListLevelMetrics GetListPositions(Paragraph paragraph, Stack<LevelFrame> levels)
    {
        float textOffset, tabPosition, listLabelWidth, labelPosition;
        byte listLevelNumber = (byte)paragraph.ListFormat.ListLevelNumber;
        // A level with a picture in its image data is measured by its picture, otherwise by the
        // label text in the label font.
        listLabelWidth = paragraph.ListFormat.ListLevel.ImageData != null && paragraph.ListFormat.ListLevel.ImageData.HasImage ? GetLabelImageWidth(paragraph) : GetListItemTextWidth(paragraph, paragraph.ListLabel.LabelString);

        #region Calculate the position of the list items depending of the alignment value.

        // Text offset starts at left indent plus first line indent, where the label begins for
        // left alignment.
        textOffset = (float)paragraph.ParagraphFormat.LeftIndent + (float)paragraph.ParagraphFormat.FirstLineIndent;
        float listItemTextOffset, marginFactorialNumber;
        switch (paragraph.ListFormat.ListLevel.Alignment)
        {
            case ListLevelAlignment.Center:
            {
                // Centered labels are moved left by half their width, right aligned ones by their
                // whole width; for a 20 pt label at 36 pt that is 26 or 16 pt.
                textOffset -= listLabelWidth / 2f;
                break;
            }
            case ListLevelAlignment.Right:
            {
                textOffset -= listLabelWidth;
                break;
            }
            case ListLevelAlignment.Left:
            {
                break;
            }
            default:
            {
                throw new NotSupportedException(string.Format(StringResolver.Resolve(-1069164528),
                    paragraph.ListFormat.ListLevel.Alignment, (int)paragraph.ListFormat.ListLevel.Alignment));
            }
        }

        labelPosition = textOffset + listLabelWidth;
        #endregion
        #region Calculate the list item text offset(before the the list item text begin).

        switch (paragraph.ListFormat.ListLevel.TrailingCharacter)
        {
            case ListTrailingCharacter.Space:
            {
                // A space after the label moves the tab position by the measured width of that
                // space.
                tabPosition = labelPosition + GetListItemTextWidth(paragraph, StringResolver.Resolve(-1069069169));
                break;
            }
            case ListTrailingCharacter.Tab:
            {
                tabPosition = GetTabPosition(paragraph, labelPosition);
                break;
            }
            case ListTrailingCharacter.Nothing:
            {
                tabPosition = labelPosition;
                break;
            }
            default:
            {
                throw new NotSupportedException(string.Format(StringResolver.Resolve(-1069163633),
                    paragraph.ListFormat.ListLevel.TrailingCharacter, (int)paragraph.ListFormat.ListLevel.TrailingCharacter));
            }
        }
        #endregion
        // Frames deeper than this level are dropped, so returning to a shallower level forgets the
        // deeper positions.
        while (levels.Count > listLevelNumber)
        {
            levels.Pop();
        }
        // The frame of the parent level is popped; it is pushed back below to fill the stack up to
        // this level.
        LevelFrame previousLevel = levels.Count > 0 ? levels.Pop() : LevelFrame.Empty;
        float levelTextOffset = previousLevel.IsEmpty() ? textOffset : textOffset - previousLevel.GetTextOffset();
        // Skipped levels are filled with copies of the parent frame, so the stack always holds one
        // frame per level below this one.
        while (levels.Count < listLevelNumber)
        {
            levels.Push(previousLevel);
        }

        // The 5 point gap is taken off the space between label and text and never goes below zero;
        // for a label ending at 20 pt and a tab at 36 pt it is 11 pt.
        listItemTextOffset = Math.Max(tabPosition - labelPosition - 5f, 0f);
        float textIndent = tabPosition - listItemTextOffset - previousLevel.GetTextIndent();
        // The frame for this level is pushed last, so the next item at a deeper level finds it on
        // top.
        levels.Push(new LevelFrame(tabPosition, textOffset));

        marginFactorialNumber = 0f;
        // Only when the tab differs from the left indent by 1 point or more is an extra margin
        // computed.
        if (Math.Abs(tabPosition - paragraph.ParagraphFormat.LeftIndent) >= 1d)
        {
            marginFactorialNumber = tabPosition - textOffset - listLabelWidth - 5f;
        }
        return new ListLevelMetrics(textOffset, listLabelWidth, labelPosition, tabPosition, textIndent, listItemTextOffset, levelTextOffset, listLevelNumber, marginFactorialNumber);
    }

    /// <summary>
    /// Measures the width of the text written with the list label font.
    /// </summary>
    /// <param name="paragraph">List item paragraph.</param>
    /// <param name="text">Text to measure.</param>
    /// <returns>Width of the text in points.</returns>
    private static float GetListItemTextWidth(Paragraph paragraph, string text)
    {
        if (!paragraph.IsListItem)
        {
            return 0f;
        }
        ZenbeMex.Font font = paragraph.ListLabel.Font;
        FontStyle style = FontStyle.Regular;
        if (font.Italic)
        {
            style |= FontStyle.Italic;
        }
        if (font.Bold)
        {
            style |= FontStyle.Bold;
        }
        // A 1 by 1 bitmap only supplies a Graphics object for measuring; nothing is drawn.
        using (Bitmap bitmap = new Bitmap(1, 1))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            using (System.Drawing.Font drawingFont = new System.Drawing.Font(font.Name, (float)font.Size, style))
            {
                StringFormat format = StringFormat.GenericTypographic;
                // Trailing spaces are measured so a label or single space ending in blanks keeps
                // its width.
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                SizeF size = graphics.MeasureString(text, drawingFont, int.MaxValue, format);
                // Pixels are turned into points by DPI; at 96 DPI, 48 px is 36 pt.
                return size.Width / graphics.DpiX * 72f;
            }
        }
    }

    /// <summary>
    /// Gets the width of the picture bullet scaled to the list label font size.
    /// </summary>
    /// <param name="paragraph">List item paragraph.</param>
    /// <returns>Width in points.</returns>
    private static float GetLabelImageWidth(Paragraph paragraph)
    {
        if (paragraph.ListFormat.ListLevel.ImageData == null || !paragraph.ListFormat.ListLevel.ImageData.HasImage)
        {
            return 0f;
        }
        ZenbeMex.Drawing.ImageSize imageSize = paragraph.ListFormat.ListLevel.ImageData.ImageSize;
        // The picture is scaled so its height equals the label font size, and its width keeps the
        // aspect ratio.
        double scale = paragraph.ListLabel.Font.Size / imageSize.HeightPoints;
        return (float)(imageSize.WidthPoints * scale);
    }

    /// <summary>
    /// Gets the position of the tab that follows the list label.
    /// </summary>
    /// <param name="paragraph">List item paragraph.</param>
    /// <param name="labelPosition">Position where the label ends.</param>
    /// <returns>Tab position in points.</returns>
    private static float GetTabPosition(Paragraph paragraph, float labelPosition)
    {
        IndentBox box = new IndentBox();
        box.Indent = labelPosition;
        // The first effective tab stop that box.Matches accepts for the label end is used before
        // any default.
        TabStop tabStop = CollectionHelpers.FindInArray<TabStop>(paragraph.GetEffectiveTabStops(), new Predicate<TabStop>(box.Matches), null);
        if (tabStop != null)
        {
            return (float)tabStop.Position;
        }
        Document document = paragraph.Document as Document;
        if (document == null)
        {
            return box.Indent;
        }
        // Unless the compatibility option forbids it, a left indent beyond the label acts as the
        // numbering tab stop.
        if (!document.CompatibilityOptions.DoNotUseIndentAsNumberingTabStop && paragraph.ParagraphFormat.LeftIndent >= box.Indent)
        {
            return (float)paragraph.ParagraphFormat.LeftIndent;
        }
        // Otherwise the next default tab stop past the label is used; with 36 pt stops, a label
        // ending at 40 pt gives 72 pt.
        return (float)(Math.Truncate(box.Indent / document.DefaultTabStop) + 1d) * (float)document.DefaultTabStop;
    }

    /// <summary>
    /// Holds the indent that tab stops are compared with.
    /// </summary>
    private sealed partial class IndentBox
    {
        public float Indent;
    }

    /// <summary>
    /// Properties of all positions of lists items.
    /// </summary>
    private partial struct ListLevelMetrics
    {
        private readonly float textOffset;
        private readonly float labelWidth;
        private readonly float labelPosition;
        private readonly float tabPosition;
        private readonly float textIndent;
        private readonly float listItemTextOffset;
        private readonly float levelTextOffset;
        private readonly byte levelNumber;
        private readonly float marginOffset;

        /// <summary>
        /// Constructs an instance.
        /// </summary>
        internal ListLevelMetrics(float textOffset, float labelWidth, float labelPosition, float tabPosition, float textIndent,
            float listItemTextOffset, float levelTextOffset, byte levelNumber, float marginOffset)
        {
            this.textOffset = textOffset;
            this.labelWidth = labelWidth;
            this.labelPosition = labelPosition;
            this.tabPosition = tabPosition;
            this.textIndent = textIndent;
            this.listItemTextOffset = listItemTextOffset;
            this.levelTextOffset = levelTextOffset;
            this.levelNumber = levelNumber;
            this.marginOffset = marginOffset;
        }

        /// <summary>
        /// Overrides <c>ToString()</c>.
        /// </summary>
        /// <returns>All positions as a string.</returns>
        public override string ToString()
        {
            return string.Format(StringResolver.Resolve(-1069178540), new object[] { levelNumber,
                textOffset, labelWidth, labelPosition, tabPosition, GetListItemLeftIndent(), textIndent, listItemTextOffset, levelTextOffset, marginOffset });
        }
    }

    /// <summary>
    /// Helps to manage list numbers and picture bullets of a document.
    /// </summary>
    private sealed partial class ListState
    {
        /// <summary>
        /// Helps store image at the Document.
        /// </summary>
        private readonly Dictionary<ZenbeMex.Drawing.ImageData, IImageResource> images;

        /// <summary>
        /// Represents numbers that incremented.
        /// </summary>
        private readonly Dictionary<int, ushort> numbers;

        /// <summary>
        /// Creates a ListState object.
        /// </summary>
        internal ListState()
        {
            this.images = new Dictionary<ZenbeMex.Drawing.ImageData, IImageResource>();
            this.numbers = new Dictionary<int, ushort>();
        }

        /// <summary>
        /// Creates a ListState object.
        /// </summary>
        /// <param name="imageData">Image data to store.</param>
        /// <param name="imageResource">Image resource to store.</param>
        internal ListState(ZenbeMex.Drawing.ImageData imageData, IImageResource imageResource)
            : this()
        {
            // The first picture bullet of a document is stored as the state is created, so it is
            // not converted again.
            images.Add(imageData, imageResource);
        }
    }

    /// <summary>
    /// Information about a previous list level.
    /// </summary>
    private partial struct LevelFrame
    {
        private readonly float tabPosition;
        private readonly float textOffset;

        /// <summary>
        /// Level without information.
        /// </summary>
        internal static readonly LevelFrame Empty;

        internal LevelFrame(float tabPosition, float textOffset)
        {
            this.tabPosition = tabPosition;
            this.textOffset = textOffset;
        }
    }
}
