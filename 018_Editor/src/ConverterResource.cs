using System;
using System.Text;
using ZenbeMex;
using ZenbeMex.Markup;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using SdtLevelEnum = ZenbeMex.Markup.MarkupLevel;
using SdtTypeEnum = ZenbeMex.Markup.SdtType;

/// <summary>
/// Определяет значения отступов по набору CSS-правил, начиная с последнего правила.
/// </summary>
internal sealed class CssLengthResolver
{
    private readonly Resolver resolver;

    internal CssLengthResolver(Resolver source)
    {
        resolver = source;
    }

    /// Проверяет значение режима переноса в последнем правиле, которое его задаёт.
    internal bool HasDisplayBlock()
    {
        // Scans from the last rule to the first, so the most recent rule that sets the property
        // wins; with no rules at all the loop body never runs and false is returned.
        for (int i = resolver.GetItemCount() - 1; i >= 0; i--)
        {
            var rules = resolver.GetItems();
            DeclarationCollection di = rules[i]; // текущее правило

            if (di.Contains(StringResolver.bsm(-1069135938)))
            {
                // Only the last rule that names the property is checked; an earlier rule that sets
                // the mode is never reached once a later rule names the property with any other
                // value.
                return di.GetDeclaration<WordWrapValue>().Equals(WordWrapValue.ModeOne);
            }
        }

        return false;
    }

    /// Возвращает верхний отступ.
    internal Length ResolveWidth()
    {
        // Scans from the last rule backward; a rule that sets the single top property and a rule
        // that sets the margin shorthand rank only by position, so whichever is later wins. With
        // no matching rule the result is a unitless zero.
        for (int i = resolver.GetItemCount() - 1; i >= 0; i--)
        {
            var rules = resolver.GetItems();
            DeclarationCollection di = rules[i]; // текущее правило

            // The specific property is tested before the shorthand, so when one rule holds both,
            // the specific value is returned even if the shorthand is written after it inside that
            // rule.
            if (di.Contains(StringResolver.bsm(-1069136550)))
            {
                return di.GetDeclaration<MarginTop>().GetLength();
            }
            else if (di.Contains(StringResolver.bsm(-1069136561)))
            {
                return di.GetDeclaration<MarginStyle>().GetTop().GetLength();
            }
        }

        return Length.UnitlessZero;
    }

    /// Возвращает правый отступ.
    internal Length ResolveHeight()
    {
        // Same last-rule-wins scan as above, taking the right side from either the single property
        // or the margin shorthand.
        for (int i = resolver.GetItemCount() - 1; i >= 0; i--)
        {
            var rules = resolver.GetItems();
            DeclarationCollection di = rules[i]; // текущее правило

            if (di.Contains(StringResolver.bsm(-1069136535)))
            {
                return di.GetDeclaration<MarginRightValue>().GetLength();
            }
            else if (di.Contains(StringResolver.bsm(-1069136561)))
            {
                return di.GetDeclaration<MarginStyle>().GetRight().GetLength();
            }
        }

        return Length.UnitlessZero;
    }

    /// Возвращает нижний отступ.
    internal Length ResolveMinWidth()
    {
        // Same last-rule-wins scan, taking the bottom side from either the single property or the
        // margin shorthand.
        for (int i = resolver.GetItemCount() - 1; i >= 0; i--)
        {
            var rules = resolver.GetItems();
            DeclarationCollection di = rules[i]; // текущее правило

            if (di.Contains(StringResolver.bsm(-1069136514)))
            {
                return di.GetDeclaration<MarginBottomValue>().GetLength();
            }
            else if (di.Contains(StringResolver.bsm(-1069136561)))
            {
                return di.GetDeclaration<MarginStyle>().GetBottom().GetLength();
            }
        }

        return Length.UnitlessZero;
    }

    /// Возвращает левый отступ.
    internal Length ResolveLineHeight()
    {
        // Same last-rule-wins scan, taking the left side from either the single property or the
        // margin shorthand.
        for (int i = resolver.GetItemCount() - 1; i >= 0; i--)
        {
            var rules = resolver.GetItems();
            DeclarationCollection di = rules[i]; // текущее правило

            if (di.Contains(StringResolver.bsm(-1069136638)))
            {
                return di.GetDeclaration<LeftOffset>().GetLength();
            }
            else if (di.Contains(StringResolver.bsm(-1069136561)))
            {
                return di.GetDeclaration<MarginStyle>().GetLeft().GetLength();
            }
        }

        return Length.UnitlessZero;
    }
}

/// Преобразует настраиваемые элементы документа (StructuredDocumentTag) в HTML-элементы.
internal static class StructuredTagConverter
{
    /// Создает HTML-элемент из указанного настраиваемого элемента документа и возвращает следующий узел.
    internal static Node ConvertTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        // All three arguments are checked before dispatch, so every handler below may assume a
        // non-null tag, parent and style sheet.
        if (tag == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069166329), StringResolver.bsm(-1069186044));
        }

        if (parent == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069166308), StringResolver.bsm(-1069181779));
        }

        if (styles == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069166295), StringResolver.bsm(-1069181854));
        }

        // Every branch returns the sibling that follows the tag, so the caller continues its walk
        // after the whole tag and never enters its children again.
        switch (tag.SdtType)
        {
            case SdtTypeEnum.DocPartObj:
                return DocPartObjTag(tag, parent, styles);
            case SdtTypeEnum.Checkbox:
                // определяет настраиваемый элемент документа, содержащий элементы, 
                // представляющие флажок на управляемой форме.
                return RecognizedTag(tag, parent, styles);
            case SdtTypeEnum.DropDownList:
            case SdtTypeEnum.ComboBox:
                // определяет настраиваемый элемент документа, содержащий элементы, 
                // которые отображают раскрывающийся список на управляемой форме.
                return ChoiceTag(tag, parent, styles);
            case SdtTypeEnum.Date:
                // определяет настраиваемый элемент документа, содержащий элементы, 
                // которые отображают элемент управления выбора даты на управляемой форме.
                return DateTag(tag, parent, styles);
            case SdtTypeEnum.RichText:
            case SdtTypeEnum.PlainText:
                // определяет настраиваемый элемент документа, содержащий текст.
                return RichTextTag(tag, parent, styles);
            case SdtTypeEnum.Citation:
                return CitationTag(tag, parent, styles);
            case SdtTypeEnum.Bibliography:
                return BibliographyTag(tag, parent, styles);
            case SdtTypeEnum.BuildingBlockGallery:
                return BuildingBlockGalleryTag(tag, parent, styles);
            // Any type without its own case, including types added to the library later, gets a
            // fragment wrapper and its children are processed as ordinary content.
            default:
                return DefaultTag(tag, parent, styles);
        }
    }

    private static void LinkTag(StructuredDocumentTag tag, DeclarationCollection declarations)
    {
    }

    /// Обрабатывает дочерние узлы настраиваемого элемента документа типа DocPartObj.
    private static Node DocPartObjTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        if (tag.SdtType != SdtTypeEnum.DocPartObj)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069166298), SdtTypeEnum.DocPartObj),
                StringResolver.bsm(-1069166399));
        }

        // Get child nodes of the structured tag.
        NodeCollection children = tag.ChildNodes;

        SdtLevelEnum sdtLevel = tag.Level;

        // Inline content sits inside a paragraph and is processed as a run of nodes, while block
        // content is processed as whole blocks; any other level throws rather than dropping the
        // content silently.
        switch (sdtLevel)
        {
            case SdtLevelEnum.Inline:
                // The content is at the inline level meaning the
                // structured document tag has been placed in a paragraph.
                NodeCollectionProcessor.ProcessNodesFrom(children, null, parent, null, styles);
                break;
            case SdtLevelEnum.Block:
                NodeCollectionProcessor.ProcessNodes(children, parent, styles);
                break;
            default:
                // unknown type
                throw new NotSupportedException(string.Format(StringResolver.bsm(-1069166370), tag.SdtType.ToString(), sdtLevel.ToString()));
        }

        return tag.NextSibling;
    }

    /// Создает текстовый элемент, содержащий флажок, 
    /// соответствующий флажку, хранящемуся в управляемом документе, с помощью настраиваемого элемента документа.
    private static Node RecognizedTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        if (tag.SdtType != SdtTypeEnum.Checkbox)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069166298), SdtTypeEnum.Checkbox),
                StringResolver.bsm(-1069166518));
        }

        // The SDT can could be represented by anything even plain text,
        // but we create a custom checkbox here.
        TextElement2 container = parent.PrependElement<TextElement2>(new TextElement2());
        DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(container, null, styles);
        LinkTag(tag, declarations);

        CheckBoxBuilder checkBox = new CheckBoxBuilder(tag.Checked);
        container.PrependElement<InputElement>(checkBox.iny());

        return tag.NextSibling;
    }

    /// Создает текстовый элемент, содержащий элемент select, 
    /// соответствующий раскрывающемуся списку, хранящемуся в управляемом документе, с помощью настраиваемого элемента документа.
    private static Node ChoiceTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        if (parent == null)
            throw new ArgumentNullException(StringResolver.bsm(-1069166521), StringResolver.bsm(-1069181779));

        if (tag.SdtType != SdtTypeEnum.DropDownList && tag.SdtType != SdtTypeEnum.ComboBox)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069166298), SdtTypeEnum.ComboBox),
                StringResolver.bsm(-1069166500));
        }

        TextElement2 container = parent.PrependElement<TextElement2>(new TextElement2());

        DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(container, null, styles);

        LinkTag(tag, declarations);

        // The name falls back from the tag value to the title and then to a generated name, so the
        // select element always gets a non-blank name.
        string name = tag.Tag;
        if (StringHelpers.IsBlank(name))
        {
            name = tag.Title;
            if (StringHelpers.IsBlank(name))
                name = NameGenerator.GetFor(container).NameFor<SelectElement>();
        }

        DropDownBuilder dropDown = new DropDownBuilder(name);

        // Show items in the drop-down list.
        SdtListItemCollection items = tag.ListItems;
        SdtListItem selected = items.SelectedValue;
        // Only an item that is the same object as the selected value is marked; an equal item at a
        // different reference stays unselected.
        for (int i = 0; i < items.Count; i++)
        {
            SdtListItem item = items[i];// current item

            // Mark the selected item if needed
            bool isSelected = selected != null && selected == item;

            // Add the option to the list
            dropDown.AddEntry(isSelected, false, item.DisplayText, item.Value);
        }

        // If there is no selected value then the structured tag may contain some placeholder text.
        if (dropDown.CurrentEntry() == null)
        {
            NodeCollection children = tag.ChildNodes;
            if (children.Count > 0)
            {
                StringBuilder text = StringBuilderPool.Acquire();

                Node node = children[0];
                // Only direct child runs are gathered; runs nested deeper, for example inside a
                // paragraph of a block-level tag, are not part of the placeholder text.
                while (node != null)
                {
                    if (node.NodeType != NodeType.Run)
                    {
                        node = node.NextSibling;
                        continue;
                    }

                    Run run = (Run) node;

                    // Append the text of the run
                    text.Append(run.Text);

                    // Move to the next node
                    node = run.NextSibling;
                }

                // Release returns the pooled builder, so the builder must not be touched after
                // this call.
                dropDown.InsertEntry(true, true, StringBuilderPool.Release(text), null);
            }
        }

        container.PrependElement<SelectElement>(dropDown.ToNode());
        return tag.NextSibling;
    }

    /// Создает текстовый элемент, содержащий поле ввода даты, 
    /// соответствующее элементу управления выбора даты, хранящемуся в управляемом документе, с помощью настраиваемого элемента документа.
    private static Node DateTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        if (tag.SdtType != SdtTypeEnum.Date)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069166298), SdtTypeEnum.Date),
                StringResolver.bsm(-1069166487));
        }

        TextElement2 container = parent.PrependElement<TextElement2>(new TextElement2());
        DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(container, null, styles);
        LinkTag(tag, declarations);

        InputElement date = container.PrependElement<InputElement>(new InputElement(InputElement.TextRunKind.Date));

        // Set the value of the date
        DateTime fullDate = tag.FullDate;
        // The date input gets the full date formatted with a fixed pattern, so the value does not
        // depend on the current culture.
        string value = fullDate.ToString(StringResolver.bsm(-1069196571));
        date.Name(value);
        return tag.NextSibling;
    }

    /// Создает HTML-элемент для представления текста структурированного элемента документа.
    private static HtmlNode CreateTextElement(StructuredDocumentTag document, string text)
    {
        string cleaned = text
            .Replace(StringResolver.bsm(-1069210344), StringResolver.bsm(-1069163374))
            .Replace(StringResolver.bsm(-1069096458), StringResolver.bsm(-1069163345));

        // Placeholder text goes through a second replacement pass that ordinary content skips.
        if (document.IsShowingPlaceholderText)
        {
            cleaned = cleaned
                .Replace(StringResolver.bsm(-1069182790), StringResolver.bsm(-1069166490))
                .Replace(StringResolver.bsm(-1069081214), StringResolver.bsm(-1069166479));
        }

        // A multiline element is created for multiline tags and for tags inside a shape.
        bool insideShape = document.ParentNode.NodeType == NodeType.Shape;
        if (document.Multiline || insideShape)
        {
            InputElement2 block = new InputElement2();

            if (document.IsShowingPlaceholderText)
            {
                block.SetValue(cleaned);
            }
            else
            {
                block.SetText(cleaned);
            }

            return block;
        }
        else
        {
            // This is a simple text box.
            InputElement input = new InputElement(InputElement.TextRunKind.Text);

            if (document.IsShowingPlaceholderText)
            {
                input.Placeholder(cleaned);
            }
            else
            {
                input.Name(cleaned);
            }

            // Inputs keep the default width up to 20 characters; longer text sets the size to its
            // length, which is measured before the replacements and so may differ from the shown
            // text. For example, 35 characters gives size 35.
            if (text.Length > 20)
            {
                input.Size((ushort) text.Length);
            }

            return input;
        }
    }

    /// Создает HTML-элемент, 
    /// соответствующий текстовому полю, хранящемуся в управляемом документе, с помощью настраиваемого элемента документа.
    private static Node RichTextTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        if (parent == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069166580), StringResolver.bsm(-1069181779));
        }

        if (tag.SdtType != SdtTypeEnum.PlainText && tag.SdtType != SdtTypeEnum.RichText)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069166298), SdtTypeEnum.RichText),
                StringResolver.bsm(-1069166567));
        }

        NodeCollection children = tag.ChildNodes;

        // Check for special case if the structured tag has no content.
        if (children.Count == 0)
        {
            CellFormat format = new CellFormat();
            if (!StringHelpers.IsBlank(tag.PlaceholderName))
                format.Format(tag.PlaceholderName);
            parent.PrependElement<InputElement>(format.ToCellValue());
            return tag.NextSibling;
        }

        // Determine whether the child nodes of the structured tag are just text runs.
        bool onlyText = true;
        StringBuilder text = new StringBuilder();
        for (int i = 0; i < children.Count; i++)
        {
            Node child = children[i];

            if (child.NodeType == NodeType.Run)
            {
                Run run = (Run) child;
                text.Append(run.Text);
            }
            else if (child.NodeType == NodeType.BookmarkStart)
            {
                if (((BookmarkStart) child).Name.Equals(StringResolver.bsm(-1069185083), StringComparison.OrdinalIgnoreCase))
                    continue;

                onlyText = false;
                break;
            }
            else if (child.NodeType == NodeType.BookmarkEnd)
            {
                if (((BookmarkEnd) child).Name.Equals(StringResolver.bsm(-1069185083), StringComparison.OrdinalIgnoreCase))
                    continue;

                onlyText = false;
                break;
            }
            else
            {
                // some other kind of node, cannot use this method
                onlyText = false;
                break;
            }
        }

        if (onlyText)
        {
            // create a simple text input
            parent.PrependElement<HtmlNode>(CreateTextElement(tag, text.ToString()));
        }
        else if (children.Count == 1)
        {
            // there is only one child
            Node single = children[0];

            if (single.NodeType == NodeType.Paragraph)
            {
                // convert it directly
                Paragraph paragraph = (Paragraph) children[0];
                text.Append(paragraph.GetText().Trim());

                HtmlNode element = CreateTextElement(tag, text.ToString());
                parent.PrependElement<HtmlNode>(element);

                // The paragraph-break colour is copied only when it is set and not fully
                // transparent.
                if (!paragraph.ParagraphBreakFont.AutoColor.IsEmpty)
                {
                    if (paragraph.ParagraphBreakFont.AutoColor.A != 0) // ignore transparent
                        StyleEntries.GetOrCreateEntries(element, null, styles).Add(new ColorValue(paragraph.ParagraphBreakFont.AutoColor));
                }
            }
            else if (single.NodeType == NodeType.StructuredDocumentTag)
            {
                // Start this process again from the nested structured tag.
                ConvertTag((StructuredDocumentTag) single, parent, styles);
            }
            else
            {
                // A single child that is neither a paragraph nor a nested tag cannot be mapped, so
                // the conversion fails instead of dropping it.
                throw new InvalidOperationException(
                    string.Format(StringResolver.bsm(-1069166570), single.NodeType, tag.SdtType));
            }
        }
        else
        {
            // There is more than one child of this structured tag
            SdtLevelEnum sdtLevel = tag.Level;
            switch (sdtLevel)
            {
                case SdtLevelEnum.Inline:
                    // The content is at the inline level meaning the
                    // structured document tag has been placed in a
                    // paragraph and processed as a unit.
                    NodeCollectionProcessor.ProcessNodesFrom(children, null, parent, null, styles);
                    break;
                case SdtLevelEnum.Block:
                    NodeCollectionProcessor.ProcessNodes(children, parent, styles);
                    break;
                default:
                    // unknown type
                    throw new NotSupportedException(string.Format(StringResolver.bsm(-1069166370), tag.SdtType.ToString(), sdtLevel.ToString()));
            }
        }

        return tag.NextSibling;
    }

    /// Обрабатывает дочерние узлы настраиваемого элемента документа типа Citation.
    private static Node CitationTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        if (tag.SdtType != SdtTypeEnum.Citation)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069166298), SdtTypeEnum.Citation),
                StringResolver.bsm(-1069165670));
        }

        NodeCollection children = tag.ChildNodes;

        SdtLevelEnum sdtLevel = tag.Level;
        switch (sdtLevel)
        {
            case SdtLevelEnum.Inline:
                NodeCollectionProcessor.ProcessNodesFrom(children, null, parent, null, styles);
                break;
            case SdtLevelEnum.Block:
                NodeCollectionProcessor.ProcessNodes(children, parent, styles);
                break;
            default:
                // unknown type
                throw new NotSupportedException(string.Format(StringResolver.bsm(-1069166370), tag.SdtType.ToString(), sdtLevel.ToString()));
        }

        return tag.NextSibling;
    }

    /// Обрабатывает дочерние узлы настраиваемого элемента документа типа Bibliography.
    private static Node BibliographyTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        if (tag.SdtType != SdtTypeEnum.Bibliography)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069166298), SdtTypeEnum.Bibliography),
                StringResolver.bsm(-1069165673));
        }

        // Get child nodes of the structured tag
        NodeCollection children = tag.ChildNodes;

        SdtLevelEnum sdtLevel = tag.Level;
        switch (sdtLevel)
        {
            case SdtLevelEnum.Inline:
                NodeCollectionProcessor.ProcessNodesFrom(children, null, parent, null, styles);
                break;
            case SdtLevelEnum.Block:
                NodeCollectionProcessor.ProcessNodes(children, parent, styles);
                break;
            default:
                // unknown type
                throw new NotSupportedException(string.Format(StringResolver.bsm(-1069166370), tag.SdtType.ToString(), sdtLevel.ToString()));
        }

        return tag.NextSibling;
    }

    /// Обрабатывает дочерние узлы настраиваемого элемента документа типа BuildingBlockGallery.
    private static Node BuildingBlockGalleryTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        if (tag.SdtType != SdtTypeEnum.BuildingBlockGallery)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069166298), SdtTypeEnum.BuildingBlockGallery),
                StringResolver.bsm(-1069165637));
        }

        NodeCollection children = tag.ChildNodes;

        SdtLevelEnum sdtLevel = tag.Level;
        switch (sdtLevel)
        {
            case SdtLevelEnum.Inline:
                NodeCollectionProcessor.ProcessNodesFrom(children, null, parent, null, styles);
                break;
            case SdtLevelEnum.Block:
                NodeCollectionProcessor.ProcessNodes(children, parent, styles);
                break;
            default:
                // unknown type
                throw new NotSupportedException(string.Format(StringResolver.bsm(-1069166370), tag.SdtType.ToString(), sdtLevel.ToString()));
        }

        return tag.NextSibling;
    }

    /// Создает фрагмент для остальных типов настраиваемых элементов документа и обрабатывает их дочерние узлы.
    private static Node DefaultTag(StructuredDocumentTag tag, Element3 parent, CssStylesheet styles)
    {
        // The fragment is inserted and styled even when the tag has no children, so an empty tag
        // still leaves an element in the output.
        FragmentElement fragment = parent.PrependElement<FragmentElement>(new FragmentElement());
        DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(fragment, null, styles);
        LinkTag(tag, declarations);

        NodeCollection children = tag.ChildNodes;

        if (children.Count > 0)
        {
            SdtLevelEnum sdtLevel = tag.Level;
            switch (sdtLevel)
            {
                case SdtLevelEnum.Inline:
                    NodeCollectionProcessor.ProcessNodesFrom(children, null, fragment, null, styles);
                    break;
                case SdtLevelEnum.Block:
                    NodeCollectionProcessor.ProcessNodes(children, fragment, styles);
                    break;
                default:
                    // unknown type
                    throw new NotSupportedException(string.Format(StringResolver.bsm(-1069166370), tag.SdtType.ToString(), sdtLevel.ToString()));
            }
        }

        return tag.NextSibling;
    }
}
