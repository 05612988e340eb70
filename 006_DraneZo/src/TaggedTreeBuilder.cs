/*
 * Builds a tagged logical structure tree from analysed page content and inserts matching
 * marked-content operators into page and form content streams. It works as a visitor: each node's
 * Accept calls back into one Visit method. That method creates a structure element under the
 * element on top of elementStack, pushes it while its children are visited, and pops it
 * afterwards. elementStack starts with the given root element. pathStack holds the heading paths
 * of the sections that are still open, so a new heading first closes sections at the same or a
 * higher index and then opens its own. Text, link and image content is tagged by inserting BDC and
 * EMC operators around it, with updates to the operator collection suspended during the edits.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.LogicalStructure;
using DraneZo.Operators;
using DraneZo.Tagged;


/// <summary>
/// The primary constructor parameters seed the bottom of elementStack and supply the query provider
/// used for table cells.
/// </summary>
internal sealed class TaggedTreeBuilder(DraneZo.LogicalStructure.StructureElement structureElement, IQueryProvider taggedSdkHost)
    : IVisitor2, IVisitTarget
{
    private readonly IQueryProvider queryProvider = taggedSdkHost;
    /// <summary>
    /// Seeded with the root element, so the first Peek always has a parent to append to.
    /// </summary>
    private readonly System.Collections.Generic.Stack<DraneZo.LogicalStructure.Element> elementStack = 
        new System.Collections.Generic.Stack<DraneZo.LogicalStructure.Element>(new[] { (DraneZo.LogicalStructure.Element)structureElement });
    /// <summary>
    /// Holds one heading path for each group element that ProcessHeadedSection leaves on
    /// elementStack, and the two stacks are popped together.
    /// </summary>
    private readonly System.Collections.Generic.Stack<TextPath> pathStack = new System.Collections.Generic.Stack<TextPath>();

    public void VisitSection(ScopeBuilder taggedContent)
    {
        // Content that passes IsValid becomes a headed section; anything else becomes a paragraph.
        if (taggedContent.IsValid())
        {
            ProcessHeadedSection(taggedContent);
        }
        else
        {
            ProcessParagraphSection(taggedContent);
        }
    }

    private void ProcessHeadedSection(ScopeBuilder taggedContent)
    {
        // Example: headings with indexes 1, 2, 2 give a section for 1 and a nested section for the
        // first 2. For the second 2, the earlier 2 is closed first because its index is not
        // smaller, so the new section becomes its sibling under 1.
        while (ShouldClosePath(taggedContent.GetResult()))
        {
            pathStack.Pop();
            elementStack.Pop();
        }

        pathStack.Push(taggedContent.GetResult());

        DraneZo.LogicalStructure.Element parent = elementStack.Peek();
        ITaggedContent parentTaggedContent = parent.GetTaggedContent();

        // Directly under a DocumentElement a Part is created; anywhere else a Sect is created.
        GroupingElement groupElement = parent is DocumentElement
            ? parentTaggedContent.CreatePartElement()
            : parentTaggedContent.CreateSectElement();

        parent.AppendChild(groupElement, true);
        // The group stays on the stack after this method returns, so later sections and paragraphs
        // nest inside it until a heading closes it.
        elementStack.Push(groupElement);

        // The header is built from the heading's index and filled by VisitContents while it is on
        // top of the stack. It is appended to the group only if it gained children, whereas the
        // group is already attached.
        HeaderElement header = parentTaggedContent.CreateHeaderElement(taggedContent.GetResult().GetIndex());
        elementStack.Push(header);
        VisitContents(taggedContent);
        elementStack.Pop();
        if (header.ChildElements.Count > 0)
        {
            groupElement.AppendChild(header, true);
        }
    }

    private void ProcessParagraphSection(ScopeBuilder taggedContent)
    {
        DraneZo.LogicalStructure.Element parent = elementStack.Peek();
        // The paragraph is attached to its parent only if visiting its contents added children, so
        // empty content leaves no element.
        ParagraphElement paragraphElement = parent.GetTaggedContent().CreateParagraphElement();
        elementStack.Push(paragraphElement);
        VisitContents(taggedContent);
        elementStack.Pop();
        if (paragraphElement.ChildElements.Count > 0)
        {
            parent.AppendChild(paragraphElement, true);
        }
    }
    
    private void VisitContents(ScopeBuilder taggedContent)
    {
        // Items are visited in a fixed order: regular items first, then the first scope that has
        // children, then deferred items.
        foreach (TextFragmentBase ta in taggedContent.GetItems())
        {
            ta.Accept(this);
        }
        TreeNode13 taggedPart = null;
        // Only the first scope with children is visited; later scopes with children are not.
        for (int i = 0; i < taggedContent.GetScopes().Count; i++)
        {
            TreeNode13 t = taggedContent.GetScopes()[i];
            if (t.GetChildren().Count > 0)
            {
                taggedPart = t;
                break;
            }
        }
        if (taggedPart != null)
        {
            VisitParagraph(taggedPart);
        }
        foreach (TextFragmentBase ta in taggedContent.GetDeferred())
        {
            ta.Accept(this);
        }
    }

    /// <summary>
    /// Follows the same attach-only-if-not-empty rule as ProcessParagraphSection, over the
    /// fragments of the read-only view.
    /// </summary>
    public void VisitTableRow(ImageElement taggedParagraph)
    {
        DraneZo.LogicalStructure.Element parent = elementStack.Peek();
        ParagraphElement paragraphElement = parent.GetTaggedContent().CreateParagraphElement();
        elementStack.Push(paragraphElement);
        foreach (TextFragmentBase t in taggedParagraph.AsReadOnly())
        {
            t.Accept(this);
        }
        elementStack.Pop();
        if (paragraphElement.ChildElements.Count > 0)
        {
            parent.AppendChild(paragraphElement, true);
        }
    }

    public void VisitParagraph(TreeNode13 taggedPart)
    {
        if (taggedPart.GetChildren().Count == 0)
        {
            return;
        }

        Fragment ta = taggedPart.GetChildren()[0];
        // Follows the chain from the first child through GetChild until it returns null. The other
        // entries of GetChildren are not visited directly.
        while (ta != null)
        {
            ta.Accept(this);
            ta = ta.GetChild();
        }
    }

    public void VisitTable(FragmentCollection taggedMCR)
    {
        // Collections without a parent are treated as plain text; those with a parent are handled
        // as link content.
        if (!taggedMCR.HasParent())
        {
            TagTextContent(taggedMCR);
        }
        else
        {
            TagLinkContent(taggedMCR);
        }
    }

    private void TagTextContent(FragmentCollection taggedMCR)
    {
        if (taggedMCR.GetFragments().Count == 0) return;
        // A run of consecutive text collections shares one marked-content element. A new one is
        // opened only when the top of the stack is not already an MCRElement. It is closed only
        // when the collection from GetChild is missing or has a parent. A collection in the middle
        // of a run does neither and returns early.
        bool isParentMCR = !(elementStack.Peek() is MCRElement);
        FragmentCollection prevMCR = taggedMCR.GetChild() as FragmentCollection;
        bool isPrevArtifact = prevMCR != null ? prevMCR.HasParent() : true;
        if (!(isParentMCR || isPrevArtifact))
        {
            return;
        }

        DraneZo.Text.TextFragment firstFragment = taggedMCR.GetFragments()[0];
        // Fragments on a page edit the page's content stream; otherwise the form's content stream
        // is edited.
        OperatorCollection contents = (firstFragment.Page != null ? firstFragment.Page.Contents : firstFragment.Form.Contents);
        try
        {
            // Updates are suspended for the edits and resumed in finally, including when an insert
            // throws.
            contents.SuppressUpdate();

            if (isParentMCR)
            {
                DraneZo.LogicalStructure.Element parent = elementStack.Peek();
                // Segments are indexed from 1 to Count: the first is read at 1 and the last at
                // Count.
                TextSegment3 firstSndm = firstFragment.Segments[1].GetSegmentData();
                // The BDC tag uses the parent's structure type label, or Span when the parent is
                // any other element.
                BDC bdc = new BDC((parent is StructureElement) ? ((StructureElement)parent).GetStructureType().GetLabel() : "Span");
                firstSndm.OperatorList.InsertOperator(FindStartIndex(firstSndm.HeadMarker, contents), bdc);

                // Tagging the BDC ties the operator to a new MCRElement under the parent. The
                // element is pushed so the following collections of the run are recognised as
                // inside it.
                MCRElement mcr = parent.Tag(bdc);
                elementStack.Push(mcr);
            }

            if (isPrevArtifact)
            {
                DraneZo.Text.TextFragment lastFragment = taggedMCR.GetFragments()[taggedMCR.GetFragments().Count - 1];
                TextSegment3 lastSndm = lastFragment.Segments[lastFragment.Segments.Count].GetSegmentData();
                lastSndm.OperatorList.AddOperatorAfter(FindEndIndex(lastSndm.TailMarker, contents), new EMC());

                // This pops the MCRElement pushed either by this call or by an earlier collection
                // of the same run.
                elementStack.Pop();
            }
        }
        finally
        {
            contents.ResumeUpdate();
        }
    }

    /// <summary>
    /// Finds the index of the BT operator at or before the marker, or 1 if there is none.
    /// </summary>
    private static int FindStartIndex(ColorTypes.Color2 startLa, DraneZo.BaseOperatorCollection operators)
    {
        // A marker that sits on a BT operator is used as it is; otherwise the scan goes backwards
        // from the marker's operator.
        if (startLa.Operator is BT && startLa.GetIndex() >= startLa.Operator.Index)
        {
            return startLa.GetIndex();
        }
        else
        {
            for (int i = startLa.Operator.Index; i >= 1; i--)
            {
                if (operators[i] is BT)
                {
                    return i;
                }
            }
            return 1;
        }
    }

    /// <summary>
    /// Finds the index of the ET operator at or after the marker, or the last index if there is none.
    /// </summary>
    private static int FindEndIndex(ColorTypes.Color2 endLa, DraneZo.BaseOperatorCollection operators)
    {
        if (endLa.Operator is ET && endLa.GetIndex() >= endLa.Operator.Index)
        {
            return endLa.GetIndex();
        }
        else
        {
            // The scan runs up to Count inclusive because indexes start at 1.
            for (int i = endLa.Operator.Index; i <= operators.Count; i++)
            {
                if (operators[i] is ET)
                {
                    return i;
                }
            }
            return operators.Count;
        }
    }
    private void TagLinkContent(FragmentCollection taggedMCR)
    {
        DraneZo.LogicalStructure.Element parent = elementStack.Peek();

        LinkElement link = parent.GetTaggedContent().CreateLinkElement();
        // The link element is attached and tagged with its annotation even when there are no
        // fragments to wrap.
        parent.AppendChild(link, true);

        var annotation = taggedMCR.Parent.LinkAnnotation;
        link.Tag(annotation);
        if (String.IsNullOrEmpty(annotation.Contents))
        {
            // An empty annotation Contents is filled with the link's text.
            annotation.Contents = taggedMCR.Parent.GetText();
        }

        if (taggedMCR.GetFragments().Count == 0)
        {
            return;
        }

        DraneZo.Text.TextFragment firstFragment = taggedMCR.GetFragments()[0];
        TextSegment3 firstSndm = firstFragment.Segments[1].GetSegmentData();
        DraneZo.Text.TextFragment lastFragment = taggedMCR.GetFragments()[taggedMCR.GetFragments().Count - 1];
        TextSegment3 lastSndm = lastFragment.Segments[lastFragment.Segments.Count].GetSegmentData();


        OperatorCollection contents = (firstFragment.Page != null ? firstFragment.Page.Contents : firstFragment.Form.Contents);
        try
        {
            contents.SuppressUpdate();

            // Link text is always wrapped as Span, whatever the parent is, and the link is tagged
            // with that BDC as well as with the annotation.
            BDC bdc = new BDC("Span");
            firstSndm.OperatorList.InsertOperator(FindStartIndex(firstSndm.HeadMarker, contents), bdc);
            lastSndm.OperatorList.AddOperatorAfter(FindEndIndex(lastSndm.TailMarker, contents), new EMC());
            link.Tag(bdc);
        }
        finally
        {
            contents.ResumeUpdate();
        }
    }

    public void VisitImage(ImageDrawing2 taggedImage)
    {
        DraneZo.LogicalStructure.Element parent = elementStack.Peek();
        FigureElement figureElement = parent.GetTaggedContent().CreateFigureElement();

        parent.AppendChild(figureElement, true);
        // The figure gets a layout BBox attribute taken from the image bounds.
        StructureAttributes structureAttributes = figureElement.Attributes.CreateAttributes(AttributeOwnerStandard.Layout);
        StructureAttribute attribute = new StructureAttribute(AttributeKey.BBox);
        attribute.SetRectangleValue(taggedImage.GetBounds());
        structureAttributes.SetAttribute(attribute);

        DraneZo.BaseOperatorCollection operators = (taggedImage.DoOperator != null ? taggedImage.DoOperator.OwnerCollection : taggedImage.InlineImageOperator.OwnerCollection);
        try
        {
            operators.SuppressUpdate();

            BDC bdc = new BDC("Figure");
            if (taggedImage.DoOperator != null)
            {
                // The EMC is inserted after the Do before the BDC is placed at the Do's own index.
                // This leaves the Do's index unchanged when the BDC is placed, giving the order
                // BDC, Do, EMC.
                operators.Insert(taggedImage.DoOperator.Index + 1, new EMC());
                operators.Insert(taggedImage.DoOperator.Index, bdc);
            }
            else
            {
                Operator prevOperator = null;
                // For inline images the wrap widens to the nearest BI before and the nearest EI
                // after the inline operator. If either is missing, the inline operator's own
                // position is used on that side.
                for (int i = taggedImage.InlineImageOperator.Index - 1; i >= 1; i--)
                {
                    Operator oc = operators[i];
                    if (oc is BI)
                    {
                        prevOperator = (BI)oc;
                        break;
                    }
                }

                Operator nexttOperator = null;
                for (int i = taggedImage.InlineImageOperator.Index + 1; i <= operators.Count; i++)
                {
                    Operator oc = operators[i];
                    if (oc is EI)
                    {
                        nexttOperator = (EI)oc;
                        break;
                    }
                }

                // As with Do, the end is inserted first so the start position found above is not
                // shifted.
                operators.Insert(nexttOperator != null ? nexttOperator.Index + 1 : taggedImage.InlineImageOperator.Index + 1, new EMC());
                operators.Insert(prevOperator != null ? prevOperator.Index : taggedImage.InlineImageOperator.Index, bdc);
            }
            figureElement.Tag(bdc);

            // The alternative text uses the BDC's MCID read after tagging; for example, an id of 3
            // gives Image #3.
            figureElement.AlternativeText = "Image #" + bdc.Properties.MCID.ToString();
        }
        finally
        {
            operators.ResumeUpdate();
        }
    }

    public void VisitLink(SubPathItem taggedFigureRed)
    {
        if (taggedFigureRed.Group.GetElements().Count == 0) return;
        // Keys are sorted in descending order, so insertions run from the end of the stream
        // backwards and never shift positions that are still to be processed.
        System.Collections.Generic.SortedList<int, System.Collections.Generic.List<string>> pageOperators = new System.Collections.Generic.SortedList<int, System.Collections.Generic.List<string>>((System.Collections.Generic.IComparer<int>)ReversedComparer<int>.Wrap(System.Collections.Generic.Comparer<int>.Default));
        foreach (OrderedElement oni in taggedFigureRed.Group.GetElements())
        {
            // Each element contributes its lowest and highest operator index. An element without
            // operators leaves both sentinel values in place and adds nothing.
            int first = int.MaxValue;
            int last = int.MinValue;
            foreach (DraneZo.Operator op in oni.GetGraphic().Operators)
            {
                if (op.Index < first)
                    first = op.Index;
                if (op.Index > last)
                    last = op.Index;
            }

            if (first != int.MaxValue)
            {
                if (!pageOperators.ContainsKey(first))
                {
                    pageOperators.Add(first, new System.Collections.Generic.List<string>());
                }
                // StringResource31 marks a start position and StringResource34 marks an end
                // position; one index may carry both.
                pageOperators[first].Add(StringResources.StringResource31);
            }
            if (last != int.MinValue)
            {
                if (!pageOperators.ContainsKey(last))
                {
                    pageOperators.Add(last, new System.Collections.Generic.List<string>());
                }
                pageOperators[last].Add(StringResources.StringResource34);
            }
        }

        // All insertions go into the source page of the first element's graphic.
        DraneZo.Page page = taggedFigureRed.Group.GetElements()[0].GetGraphic().SourcePage;
        try
        {
            page.Contents.SuppressUpdate();
            foreach (int pos in pageOperators.Keys)
            {
                // At a shared index, the EMC at pos + 1 is inserted before the BDC at pos.
                // Example: elements spanning 5..9 and 12..15 give keys 15, 12, 9 and 5, so an EMC
                // goes after 15, a BDC before 12, an EMC after 9 and a BDC before 5.
                if (pageOperators[pos].Contains(StringResources.StringResource34))
                {
                    ((DraneZo.BaseOperatorCollection)page.Contents).Insert(pos + 1, new EMC());
                }
                if (pageOperators[pos].Contains(StringResources.StringResource31))
                {
                    ((DraneZo.BaseOperatorCollection)page.Contents).Insert(pos, new BDC("Figure"));
                }
            }
        }
        finally
        {
            page.Contents.ResumeUpdate();
        }
    }

    public void VisitBreak(BinaryNode3 taggedLink)
    {
    }

    public void VisitTable(AbsorbedTableBuilder taggedTable)
    {
        DraneZo.LogicalStructure.Element parent = elementStack.Peek();
        // Rows are visited while the table is on top of the stack, so each row element lands under
        // it.
        TableElement tableElement = parent.GetTaggedContent().CreateTableElement();

        parent.AppendChild(tableElement, true);
        elementStack.Push(tableElement);

        foreach (SegmentCollection2 taggedTr in taggedTable.GetRows())
        {
            VisitNode(taggedTr);
        }

        elementStack.Pop();
    }

    public void VisitNode(SegmentCollection2 taggedRow)
    {
        DraneZo.LogicalStructure.Element parent = elementStack.Peek();
        TableTRElement tableTRElement = parent.GetTaggedContent().CreateTableTRElement();

        parent.AppendChild(tableTRElement, true);
        elementStack.Push(tableTRElement);

        // Each cell is visited while the row element is on top of the stack.
        foreach (CellContent cell in taggedRow.GetSegments())
        {
            VisitLeaf(cell);
        }

        elementStack.Pop();
    }

    public void VisitLeaf(CellContent taggedCell)
    {
        DraneZo.LogicalStructure.Element parent = elementStack.Peek();
        ITaggedContent taggedContentForSdk = parent.GetTaggedContent();

        // The query provider supplies the cell's page elements in order. Only ScopeBuilder items
        // produce cells: TH when IsValid holds and TD otherwise. Each is appended to the same row,
        // even if it stays empty.
        foreach (IPageElement taggedContent in queryProvider.QueryByOrder(taggedCell))
        {
            if (taggedContent is ScopeBuilder taggedCellContent)
            {
                TableCellElement cellElement = !taggedCellContent.IsValid()
                    ? taggedContentForSdk.CreateTableTDElement()
                    : taggedContentForSdk.CreateTableTHElement();
                parent.AppendChild(cellElement, true);
                elementStack.Push(cellElement);
                VisitContents(taggedCellContent);
                elementStack.Pop();
            }
        }
    }

    private bool ShouldClosePath(TextPath taggedContent)
    {
        // Returns true when an open heading path has an index equal to or greater than the new
        // heading's index.
        return pathStack.Count != 0
               && pathStack.Peek().GetIndex() >= taggedContent.GetIndex();
    }
}
