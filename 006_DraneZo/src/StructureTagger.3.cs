/*
 * Builds a tagged logical structure tree while visiting page content, and inserts BDC/EMC
 * marked-content operators into page or form contents so that structure elements can refer to
 * them. elementStack holds the current parent, and each visitor appends to the element on top and
 * pushes its own element while visiting children. levelStack holds the open header levels, each
 * paired with the section element pushed after it. Operators are inserted inside
 * SuppressUpdate/ResumeUpdate pairs.
 */
using DraneZo;
using DraneZo.LogicalStructure;
using System.Collections.Generic;

internal sealed class StructureTagger : ContentVisitorBase, IRuleVisitor
{
	private readonly IFeatureProvider featureProvider;

	/// <summary>
	/// The current parent chain; the root is pushed first so that Peek always has an element to
	/// return.
	/// </summary>
	private readonly Stack<Element> elementStack;

	/// <summary>
	/// Header levels of the open sections, kept in step with the grouping elements on elementStack:
	/// each push or pop here matches one there.
	/// </summary>
	private readonly Stack<PageInfo3> levelStack;

	internal StructureTagger(StructureElement root, IFeatureProvider provider)
	{
		featureProvider = provider;
		elementStack = new Stack<Element>();
		elementStack.Push(root);
		levelStack = new Stack<PageInfo3>();
	}

	/// <summary>
	/// The header predicate on the node chooses between opening a new section and adding a plain
	/// paragraph.
	/// </summary>
	public void Visit(CompositeNode2 node)
	{
		if (node.__n8233df3ccaf1fc0f1dc7b639())
		{
			VisitHeader(node);
		}
		else
		{
			VisitParagraph(node);
		}
	}

	private void VisitHeader(CompositeNode2 node)
	{
		// Closes open sections whose level number is at least the new header's. With levels 1 and
		// 2 open, a new level-2 header pops the 2 and stops at 1, so the new section becomes a
		// sibling of the old one.
		while (ShouldPopLevel(node.__n77f6557ec3e1ba9b62c9444e()))
		{
			levelStack.Pop();
			elementStack.Pop();
		}
		levelStack.Push(node.__n77f6557ec3e1ba9b62c9444e());
		Element element = elementStack.Peek();
		DraneZo.Tagged.ITaggedContent taggedContent = element.hgxb();
		// A grouping element directly under the document element becomes a Part, and any deeper
		// one becomes a Sect.
		GroupingElement groupingElement = ((element is DocumentElement) ? taggedContent.CreatePartElement() : taggedContent.CreateSectElement());
		element.AppendChild(groupingElement, true);
		// The grouping element stays pushed after this method returns, so following paragraphs
		// land inside the section until a later header pops it.
		elementStack.Push(groupingElement);
		HeaderElement headerElement = taggedContent.CreateHeaderElement(node.__n77f6557ec3e1ba9b62c9444e().__ncabfa5cc1ec9d9149a43ac3b());
		elementStack.Push(headerElement);
		VisitContent(node);
		elementStack.Pop();
		// The header is attached only if its content produced children, so an empty header leaves
		// just the grouping element.
		if (headerElement.ChildElements.Count > 0)
		{
			groupingElement.AppendChild(headerElement, true);
		}
	}

	private void VisitParagraph(CompositeNode2 node)
	{
		Element element = elementStack.Peek();
		ParagraphElement paragraphElement = element.hgxb().CreateParagraphElement();
		elementStack.Push(paragraphElement);
		VisitContent(node);
		elementStack.Pop();
		// Empty paragraphs are dropped, because children are collected first and the paragraph is
		// attached only afterwards.
		if (paragraphElement.ChildElements.Count > 0)
		{
			element.AppendChild(paragraphElement, true);
		}
	}

	/// <summary>
	/// Visits the leading annotations, then only the first child that has linked nodes, whose chain
	/// Visit(ChildNode3) walks to its end, and then the trailing annotations.
	/// </summary>
	private void VisitContent(CompositeNode2 node)
	{
		foreach (Annotation2 row in node.fbcq())
		{
			row.Attach(this);
		}
		ChildNode3 headRow = null;
		for (int i = 0; i < node.fbcr().Count; i++)
		{
			ChildNode3 candidate = node.fbcr()[i];
			if (candidate.cbxk().Count > 0)
			{
				headRow = candidate;
				break;
			}
		}
		if (headRow != null)
		{
			Visit(headRow);
		}
		foreach (Annotation2 footRow in node.fbcs())
		{
			footRow.Attach(this);
		}
	}

	public void Visit(ParagraphContent paragraph)
	{
		Element element = elementStack.Peek();
		ParagraphElement paragraphElement = element.hgxb().CreateParagraphElement();
		elementStack.Push(paragraphElement);
		foreach (Annotation2 block in paragraph.fdcd())
		{
			block.Attach(this);
		}
		elementStack.Pop();
		if (paragraphElement.ChildElements.Count > 0)
		{
			element.AppendChild(paragraphElement, true);
		}
	}

	public void Visit(ChildNode3 node)
	{
		if (node.cbxk().Count == 0)
		{
			return;
		}
		for (ILinkedNode current = node.cbxk()[0]; current != null; current = current.__n84f68ebde76891510eb00ffd())
		{
			current.Attach(this);
		}
	}

	public void Visit(TextRun2 run)
	{
		if (!run.HasParent())
		{
			TagText(run);
		}
		else
		{
			TagLink(run);
		}
	}

	private void TagText(TextRun2 run)
	{
		if (run.GetFragments().Count == 0)
		{
			return;
		}
		// Consecutive plain runs share one marked-content sequence. flag opens it when the top
		// element is not yet an MCR, and flag2 closes it when the next node is not another plain
		// run. For runs A, B and C followed by a link, A opens the sequence, B does nothing and C
		// closes it.
		bool flag = !(elementStack.Peek() is MCRElement);
		bool flag2 = !(run.__n84f68ebde76891510eb00ffd() is TextRun2 nextRun) || nextRun.HasParent();
		if (!flag && !flag2)
		{
			return;
		}
		DraneZo.Text.TextFragment fragment = run.GetFragments()[0];
		// Text on a page edits the page contents, and text in a form edits the form's contents.
		DraneZo.OperatorCollection operatorCollection = ((fragment.Page != null) ? fragment.Page.Contents : fragment.Form.Contents);
		try
		{
			// Updates are suppressed while operators are inserted and resumed in finally, also
			// when an exception is thrown.
			operatorCollection.SuppressUpdate();
			if (flag)
			{
				Element element = elementStack.Peek();
				// Segment collections are indexed from 1 here, so [1] is the first segment and
				// [Count] the last.
				TextElement2 segmentInfo = fragment.Segments[1].hkjb();
				// The marked-content tag is the parent's structure tag when the parent is a
				// StructureElement, and a fixed looked-up name otherwise.
				DraneZo.Operators.BDC bDC = new DraneZo.Operators.BDC((!(element is StructureElement structureElement)) ? StringTable5.Lookup(-844735391) : structureElement.GetTagValue().__n66c50a9713a01a8922d97bdf());
				segmentInfo.dlgm.hbwo(FindTextBegin(segmentInfo.dlgi, operatorCollection), bDC);
				// The returned MCR element is pushed, so later runs in the same sequence see it on
				// top and do not open another.
				MCRElement element2 = element.Tag(bDC);
				elementStack.Push(element2);
			}
			if (flag2)
			{
				DraneZo.Text.TextFragment textFragment = run.GetFragments()[run.GetFragments().Count - 1];
				TextElement2 segmentInfo2 = textFragment.Segments[textFragment.Segments.Count].hkjb();
				segmentInfo2.dlgm.hbwp(FindTextEnd(segmentInfo2.dlgj, operatorCollection), new DraneZo.Operators.EMC());
				// Pops the MCR element, which was pushed either by this call or by an earlier run.
				elementStack.Pop();
			}
		}
		finally
		{
			operatorCollection.ResumeUpdate();
		}
	}

	/// <summary>
	/// Gives the insert position for BDC. That is the recorded position when it sits on or after a
	/// BT, otherwise the nearest BT at or before the operator, otherwise 1.
	/// </summary>
	private static int FindTextBegin(CachedForm.OperatorPosition position, DraneZo.BaseOperatorCollection operators)
	{
		if (position.hbyu is DraneZo.Operators.BT && position.hbyx() >= position.hbyu.Index)
		{
			return position.hbyx();
		}
		for (int num = position.hbyu.Index; num >= 1; num--)
		{
			if (operators[num] is DraneZo.Operators.BT)
			{
				return num;
			}
		}
		return 1;
	}

	/// <summary>
	/// Mirrors FindTextBegin for EMC: the recorded position past an ET, otherwise the nearest ET at
	/// or after the operator, otherwise Count.
	/// </summary>
	private static int FindTextEnd(CachedForm.OperatorPosition position, DraneZo.BaseOperatorCollection operators)
	{
		if (position.hbyu is DraneZo.Operators.ET && position.hbyx() >= position.hbyu.Index)
		{
			return position.hbyx();
		}
		for (int i = position.hbyu.Index; i <= operators.Count; i++)
		{
			if (operators[i] is DraneZo.Operators.ET)
			{
				return i;
			}
		}
		return operators.Count;
	}

	/// <summary>
	/// The link element is attached and tagged with its annotation even when the run has no
	/// fragments; only the marked content is skipped then. An empty annotation Contents is filled
	/// from the run.
	/// </summary>
	private void TagLink(TextRun2 run)
	{
		Element element = elementStack.Peek();
		DraneZo.Annotations.LinkAnnotation linkAnnotation = run.bbby.fgfw;
		LinkElement element2 = element.hgxb().CreateLinkElement();
		element.AppendChild(element2, true);
		element2.Tag(linkAnnotation);
		if (string.IsNullOrEmpty(linkAnnotation.Contents))
		{
			linkAnnotation.Contents = run.bbby.fgga();
		}
		if (run.GetFragments().Count == 0)
		{
			return;
		}
		DraneZo.Text.TextFragment fragment = run.GetFragments()[0];
		TextElement2 segmentInfo = fragment.Segments[1].hkjb();
		DraneZo.Text.TextFragment fragment2 = run.GetFragments()[run.GetFragments().Count - 1];
		TextElement2 segmentInfo2 = fragment2.Segments[fragment2.Segments.Count].hkjb();
		DraneZo.OperatorCollection operatorCollection = ((fragment.Page != null) ? fragment.Page.Contents : fragment.Form.Contents);
		try
		{
			operatorCollection.SuppressUpdate();
			// The whole run, from the first fragment to the last, is wrapped in one BDC/EMC pair,
			// and the stack is left unchanged.
			DraneZo.Operators.BDC bDC = new DraneZo.Operators.BDC(StringTable5.Lookup(-844735368));
			segmentInfo.dlgm.hbwo(FindTextBegin(segmentInfo.dlgi, operatorCollection), bDC);
			segmentInfo2.dlgm.hbwp(FindTextEnd(segmentInfo2.dlgj, operatorCollection), new DraneZo.Operators.EMC());
			element2.Tag(bDC);
		}
		finally
		{
			operatorCollection.ResumeUpdate();
		}
	}

	public void Visit(ImageRegion image)
	{
		Element element = elementStack.Peek();
		FigureElement figureElement = element.hgxb().CreateFigureElement();
		element.AppendChild(figureElement, true);
		DraneZo.LogicalStructure.StructureAttributes structureAttributes = figureElement.Attributes.CreateAttributes(AttributeOwnerStandard.Layout);
		DraneZo.LogicalStructure.StructureAttribute structureAttribute = new DraneZo.LogicalStructure.StructureAttribute(AttributeKey.BBox);
		structureAttribute.SetRectangleValue(image.grrt());
		structureAttributes.SetAttribute(structureAttribute);
		DraneZo.BaseOperatorCollection baseOperatorCollection = ((image.chbj != null) ? image.chbj.hhpy : image.chbk.hhpy);
		try
		{
			baseOperatorCollection.SuppressUpdate();
			DraneZo.Operators.BDC bDC = new DraneZo.Operators.BDC(StringTable5.Lookup(-844364748));
			// EMC goes in first at the higher position, so the BDC insert at the image operator's
			// index cannot move the EMC target.
			if (image.chbj != null)
			{
				baseOperatorCollection.Insert(image.chbj.Index + 1, new DraneZo.Operators.EMC());
				baseOperatorCollection.Insert(image.chbj.Index, bDC);
			}
			else
			{
				// An inline image is wrapped from its BI to its EI. If either one is not found,
				// the image operator's own position is used for that side.
				DraneZo.Operators.BI bI = null;
				DraneZo.Operators.EI eI = null;
				for (int num = image.chbk.Index - 1; num >= 1; num--)
				{
					DraneZo.Operator @operator = baseOperatorCollection[num];
					if (@operator is DraneZo.Operators.BI)
					{
						bI = (DraneZo.Operators.BI)@operator;
						break;
					}
				}
				for (int i = image.chbk.Index + 1; i <= baseOperatorCollection.Count; i++)
				{
					DraneZo.Operator operator2 = baseOperatorCollection[i];
					if (operator2 is DraneZo.Operators.EI)
					{
						eI = (DraneZo.Operators.EI)operator2;
						break;
					}
				}
				baseOperatorCollection.Insert((eI != null) ? (eI.Index + 1) : (image.chbk.Index + 1), new DraneZo.Operators.EMC());
				baseOperatorCollection.Insert((bI != null) ? bI.Index : image.chbk.Index, bDC);
			}
			figureElement.Tag(bDC);
			// The alternative text joins a looked-up prefix with the marked-content id.
			figureElement.AlternativeText = StringTable5.Lookup(-844467701) + bDC.Properties.MCID;
		}
		finally
		{
			baseOperatorCollection.ResumeUpdate();
		}
	}

	public void Visit(ImageElement2 node)
	{
		if (node.bgfq.hkvk().Count == 0)
		{
			return;
		}
		// Maps an operator index to the markers that fall there; the key order comes from the
		// comparer that aapn<int>.guzk builds.
		SortedList<int, List<string>> sortedList = new SortedList<int, List<string>>(aapn<int>.guzk(Comparer<int>.Default));
		foreach (PositionedElement artifact in node.bgfq.hkvk())
		{
			// An artifact begins at its lowest operator index and ends at its highest, so
			// operators 5 to 9 give a BDC at 5 and an EMC at 10. An artifact with no operators
			// adds no markers.
			int num = int.MaxValue;
			int num2 = int.MinValue;
			foreach (DraneZo.Operator @operator in artifact.GetElement().Operators)
			{
				if (@operator.Index < num)
				{
					num = @operator.Index;
				}
				if (@operator.Index > num2)
				{
					num2 = @operator.Index;
				}
			}
			if (num != int.MaxValue)
			{
				// Markers at one index are merged, so two artifacts that start at the same
				// operator produce a single BDC there.
				if (!sortedList.ContainsKey(num))
				{
					sortedList.Add(num, new List<string>());
				}
				sortedList[num].Add(FontNames.fekz);
			}
			if (num2 != int.MinValue)
			{
				if (!sortedList.ContainsKey(num2))
				{
					sortedList.Add(num2, new List<string>());
				}
				sortedList[num2].Add(FontNames.felc);
			}
		}
		// All insertions go into the source page of the first artifact.
		Page sourcePage = node.bgfq.hkvk()[0].GetElement().SourcePage;
		try
		{
			sourcePage.Contents.SuppressUpdate();
			foreach (int key in sortedList.Keys)
			{
				// At one index, EMC goes in at key + 1 before BDC goes in at key, so the BDC does
				// not displace the EMC target.
				if (sortedList[key].Contains(FontNames.felc))
				{
					sourcePage.Contents.Insert(key + 1, new DraneZo.Operators.EMC());
				}
				if (sortedList[key].Contains(FontNames.fekz))
				{
					sourcePage.Contents.Insert(key, new DraneZo.Operators.BDC(StringTable5.Lookup(-844173400)));
				}
			}
		}
		finally
		{
			sourcePage.Contents.ResumeUpdate();
		}
	}

	public void Visit(EmptyNode2 node)
	{
	}

	public void Visit(TableExtractor table)
	{
		// Table, row and cell elements are attached before their contents are visited, so unlike
		// paragraphs they are kept even when empty.
		Element element = elementStack.Peek();
		TableElement tableElement = element.hgxb().CreateTableElement();
		element.AppendChild(tableElement, true);
		elementStack.Push(tableElement);
		foreach (ITextNode row in table.GetRows())
		{
			Visit(row);
		}
		elementStack.Pop();
	}

	public void Visit(ITextNode row)
	{
		Element element = elementStack.Peek();
		TableTRElement tableTRElement = element.hgxb().CreateTableTRElement();
		element.AppendChild(tableTRElement, true);
		elementStack.Push(tableTRElement);
		foreach (TableCellElement2 cell in row.bnlq())
		{
			Visit(cell);
		}
		elementStack.Pop();
	}

	public void Visit(TableCellElement2 cell)
	{
		Element element = elementStack.Peek();
		DraneZo.Tagged.ITaggedContent taggedContent = element.hgxb();
		// Each composite member that the feature provider returns for the cell becomes its own TH
		// or TD, chosen by the same header predicate as Visit(CompositeNode2). Other members are
		// skipped.
		foreach (MemberNode item in featureProvider.__n6f2d5dcefd7c29c6ed863b16(cell))
		{
			if (!(item is CompositeNode2 composite))
			{
				continue;
			}
			TableCellElement tableCellElement = (composite.__n8233df3ccaf1fc0f1dc7b639() ? taggedContent.CreateTableTHElement() : taggedContent.CreateTableTDElement());
			element.AppendChild(tableCellElement, true);
			elementStack.Push(tableCellElement);
			VisitContent(composite);
			elementStack.Pop();
		}
	}

	private bool ShouldPopLevel(PageInfo3 level)
	{
		// With no open level, nothing is popped.
		if (levelStack.Count != 0)
		{
			return levelStack.Peek().__ncabfa5cc1ec9d9149a43ac3b() >= level.__ncabfa5cc1ec9d9149a43ac3b();
		}
		return false;
	}
}
