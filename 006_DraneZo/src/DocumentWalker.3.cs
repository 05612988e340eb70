/// <summary>
/// Class is used to traverse tree of nodes and process them correspondingly. 
/// </summary>
internal abstract class DocumentWalker : NodeVisitor
{
    private const int ElementNode = 1;
    private const int TextNodeKind = 3;

    /// <summary>
    /// Calls the Allow method that fits the kind of the node, walks its child elements and text nodes if allowed,
    /// then calls the matching Visit method.
    /// </summary>
    /// <param name="node">A Node to be processed</param>
    public virtual void Walk(ElementNode2 node)
    {
        // The kind is resolved once and reused by both the Allow chain and the Visit chain, so
        // whatever an Allow override does to the node, the Visit call made afterwards is the one
        // for the same kind.
        NodeKind2 kind = NodeKindResolver.Resolve(node).Kind;
        // Holding the node as object lets each branch cast it to the concrete type its handler
        // takes; if the resolved kind names a type the node is not, the explicit cast throws
        // InvalidCastException instead of passing the node on.
        object target = node;
        // This stays false when no branch below matches, so a node whose kind appears in neither
        // chain has its children skipped and gets no Visit call either.
        bool bProcessChildren = false;

        // Branches are tested top to bottom and the first table entry equal to the kind wins. This
        // chain and the Visit chain list kinds in the same order, so a new kind belongs in both,
        // each with an Allow and a Visit method. A kind added only here has its children walked
        // but is never visited. A kind added only below is visited, but its children are skipped.
        if (NodeKindTable.Kinds.Document.Equals(kind))
            bProcessChildren = AllowDocument((Document2)target);
        else if (NodeKindTable.Kinds.Comment.Equals(kind))
            bProcessChildren = AllowComment((Comment)target);
        else if (NodeKindTable.Kinds.DocumentType.Equals(kind))
            bProcessChildren = AllowDocumentType((DocumentType)target);
        else if (NodeKindTable.Kinds.ProcessingInstruction.Equals(kind))
            bProcessChildren = AllowProcessingInstruction((ProcessingInstruction)target);
        else if (NodeKindTable.Kinds.CDataSection.Equals(kind))
            bProcessChildren = AllowCDataSection((CDataSection)target);
        else if (NodeKindTable.Kinds.EntityReference.Equals(kind))
            bProcessChildren = AllowEntityReference((EntityReference)target);
        else if (NodeKindTable.Kinds.Entity.Equals(kind))
            bProcessChildren = AllowEntity((Entity)target);
        else if (NodeKindTable.Kinds.Notation.Equals(kind))
            bProcessChildren = AllowNotation((Notation)target);
        else if (NodeKindTable.Kinds.Attribute.Equals(kind))
            bProcessChildren = AllowAttribute((Attribute2)target);
        else if (NodeKindTable.Kinds.DocumentFragment.Equals(kind))
            bProcessChildren = AllowDocumentFragment((DocumentFragment)target);
        else if (NodeKindTable.Kinds.Declaration.Equals(kind))
            bProcessChildren = AllowDeclaration((Declaration2)target);
        else if (NodeKindTable.Kinds.Anchor.Equals(kind))
            bProcessChildren = AllowAnchor((Anchor)target);
        else if (NodeKindTable.Kinds.Heading.Equals(kind))
            bProcessChildren = AllowHeading((Heading)target);
        else if (NodeKindTable.Kinds.Table.Equals(kind))
            bProcessChildren = AllowTable((Table2)target);
        else if (NodeKindTable.Kinds.TableRow.Equals(kind))
            bProcessChildren = AllowTableRow((TableRow)target);
        else if (NodeKindTable.Kinds.TableCell.Equals(kind))
            bProcessChildren = AllowTableCell((TableCell)target);
        else if (NodeKindTable.Kinds.List.Equals(kind))
            bProcessChildren = AllowList((List2)target);
        else if (NodeKindTable.Kinds.ListItem.Equals(kind))
            bProcessChildren = AllowListItem((ListItem)target);
        else if (NodeKindTable.Kinds.Link.Equals(kind))
            bProcessChildren = AllowLink((Link2)target);
        else if (NodeKindTable.Kinds.Image.Equals(kind))
            bProcessChildren = AllowImage((Image2)target);
        else if (NodeKindTable.Kinds.Emphasis.Equals(kind))
            bProcessChildren = AllowEmphasis((Emphasis)target);
        else if (NodeKindTable.Kinds.Strong.Equals(kind))
            bProcessChildren = AllowStrong((Strong)target);
        else if (NodeKindTable.Kinds.Code.Equals(kind))
            bProcessChildren = AllowCode((Code)target);
        else if (NodeKindTable.Kinds.Quote.Equals(kind))
            bProcessChildren = AllowQuote((Quote)target);
        else if (NodeKindTable.Kinds.Rule.Equals(kind))
            bProcessChildren = AllowRule((Rule)target);
        else if (NodeKindTable.Kinds.Break.Equals(kind))
            bProcessChildren = AllowBreak((Break)target);
        else if (NodeKindTable.Kinds.Section.Equals(kind))
            bProcessChildren = AllowSection((Section)target);
        else if (NodeKindTable.Kinds.Paragraph.Equals(kind))
            bProcessChildren = AllowParagraph((Paragraph)target);
        else if (NodeKindTable.Kinds.Blockquote.Equals(kind))
            bProcessChildren = AllowBlockquote((Blockquote)target);
        else if (NodeKindTable.Kinds.Footnote.Equals(kind))
            bProcessChildren = AllowFootnote((Footnote)target);
        else if (NodeKindTable.Kinds.Label.Equals(kind))
            bProcessChildren = AllowLabel((Label)target);
        else if (NodeKindTable.Kinds.Field.Equals(kind))
            bProcessChildren = AllowField((Field2)target);
        else if (NodeKindTable.Kinds.Form.Equals(kind))
            bProcessChildren = AllowForm((Form2)target);
        else if (NodeKindTable.Kinds.Button.Equals(kind))
            bProcessChildren = AllowButton((Button)target);
        else if (NodeKindTable.Kinds.Frame.Equals(kind))
            bProcessChildren = AllowFrame((Frame)target);
        else if (NodeKindTable.Kinds.Script.Equals(kind))
            bProcessChildren = AllowScript((Script)target);
        else if (NodeKindTable.Kinds.Style.Equals(kind))
            bProcessChildren = AllowStyle((Style)target);
        else if (NodeKindTable.Kinds.Media.Equals(kind))
            bProcessChildren = AllowMedia((Media)target);
        else if (NodeKindTable.Kinds.Head.Equals(kind))
            bProcessChildren = AllowHead((Head)target);
        else if (NodeKindTable.Kinds.Title.Equals(kind))
            bProcessChildren = AllowTitle((Title)target);
        else if (NodeKindTable.Kinds.Meta.Equals(kind))
            bProcessChildren = AllowMeta((Meta)target);
        else if (NodeKindTable.Kinds.Canvas.Equals(kind))
            bProcessChildren = AllowCanvas((Canvas)target);
        else if (NodeKindTable.Kinds.Template.Equals(kind))
            bProcessChildren = AllowTemplate((Template)target);
        else if (NodeKindTable.Kinds.Output.Equals(kind))
            bProcessChildren = AllowOutput((Output)target);
        else if (NodeKindTable.Kinds.Progress.Equals(kind))
            bProcessChildren = AllowProgress((Progress)target);
        else if (NodeKindTable.Kinds.Body.Equals(kind))
            bProcessChildren = AllowBody((Body)target);
        else if (NodeKindTable.Kinds.Division.Equals(kind))
            bProcessChildren = AllowDivision((Division)target);
        else if (NodeKindTable.Kinds.Span.Equals(kind))
            bProcessChildren = AllowSpan((Span)target);
        else if (NodeKindTable.Kinds.Header.Equals(kind))
            bProcessChildren = AllowHeader((Header)target);
        else if (NodeKindTable.Kinds.Footer.Equals(kind))
            bProcessChildren = AllowFooter((Footer)target);
        else if (NodeKindTable.Kinds.Navigation.Equals(kind))
            bProcessChildren = AllowNavigation((Navigation)target);
        else if (NodeKindTable.Kinds.Article.Equals(kind))
            bProcessChildren = AllowArticle((Article)target);
        else if (NodeKindTable.Kinds.Aside.Equals(kind))
            bProcessChildren = AllowAside((Aside)target);
        else if (NodeKindTable.Kinds.Figure.Equals(kind))
            bProcessChildren = AllowFigure((Figure)target);
        else if (NodeKindTable.Kinds.Caption.Equals(kind))
            bProcessChildren = AllowCaption((Caption)target);
        else if (NodeKindTable.Kinds.Summary.Equals(kind))
            bProcessChildren = AllowSummary((Summary)target);
        else if (NodeKindTable.Kinds.Details.Equals(kind))
            bProcessChildren = AllowDetails((Details)target);
        else if (NodeKindTable.Kinds.Dialog.Equals(kind))
            bProcessChildren = AllowDialog((Dialog)target);
        else if (NodeKindTable.Kinds.Picture.Equals(kind))
            bProcessChildren = AllowPicture((Picture)target);
        else if (NodeKindTable.Kinds.Source.Equals(kind))
            bProcessChildren = AllowSource((Source)target);
        else if (NodeKindTable.Kinds.Track.Equals(kind))
            bProcessChildren = AllowTrack((Track)target);
        else if (NodeKindTable.Kinds.Embed.Equals(kind))
            bProcessChildren = AllowEmbed((Embed)target);
        else if (NodeKindTable.Kinds.Object.Equals(kind))
            bProcessChildren = AllowObject((Object)target);
        else if (NodeKindTable.Kinds.Param.Equals(kind))
            bProcessChildren = AllowParam((Param)target);
        else if (NodeKindTable.Kinds.Iframe.Equals(kind))
            bProcessChildren = AllowIframe((Iframe)target);
        else if (NodeKindTable.Kinds.Svg.Equals(kind))
            bProcessChildren = AllowSvg((Svg)target);
        else if (NodeKindTable.Kinds.Math.Equals(kind))
            bProcessChildren = AllowMath((Math2)target);
        else if (NodeKindTable.Kinds.Slot.Equals(kind))
            bProcessChildren = AllowSlot((Slot2)target);
        else if (NodeKindTable.Kinds.Option.Equals(kind))
            bProcessChildren = AllowOption((Option)target);
        else if (NodeKindTable.Kinds.Select.Equals(kind))
            bProcessChildren = AllowSelect((Select2)target);
        else if (NodeKindTable.Kinds.Textarea.Equals(kind))
            bProcessChildren = AllowTextarea((Textarea)target);

        // The Allow result gates only the descent into children; the Visit call further down runs
        // whether it was true or false.
        if (bProcessChildren)
        {
            // Children are taken in sibling order starting at FirstChild, and NextSibling is read
            // only after the child's own Walk has returned, so the chain followed is the one left
            // in place by that call.
            for (ChildNode childNode = node.FirstChild; childNode != null; childNode = childNode.NextSibling)
            {
                // Only the two NodeType values held in the constants are followed; a child with
                // any other NodeType is passed over without a call.
                if (childNode.NodeType == ElementNode)
                {
                    // A child whose NodeType marks an element but which is not an ElementNode2
                    // yields null from the as cast and is skipped rather than thrown on.
                    ElementNode2 nextNode = childNode as ElementNode2;
                    if (nextNode != null)
                    {
                        // Recursing through the virtual Walk lets an override act on every element
                        // of the subtree, and stack depth grows with tree depth. Example: for a
                        // root with one element child holding one text child, the calls are
                        // AllowX(root), AllowY(child), Walk(text), VisitY(child), VisitX(root).
                        this.Walk(nextNode);
                    }
                }
                else if (childNode.NodeType == TextNodeKind)
                {
                    // Unlike the element branch, this direct cast throws InvalidCastException if a
                    // child reports the text NodeType but is not a TextNode; the static type
                    // selects the TextNode overload of Walk.
                    this.Walk((TextNode)childNode);
                }
            }
        }

        // This runs after all children, so a Visit override sees whatever its descendants' Visit
        // calls already did, which makes this a post-order pass to pair with the pre-order Allow
        // calls above.
        if (NodeKindTable.Kinds.Document.Equals(kind))
            VisitDocument((Document2)target);
        else if (NodeKindTable.Kinds.Comment.Equals(kind))
            VisitComment((Comment)target);
        else if (NodeKindTable.Kinds.DocumentType.Equals(kind))
            VisitDocumentType((DocumentType)target);
        else if (NodeKindTable.Kinds.ProcessingInstruction.Equals(kind))
            VisitProcessingInstruction((ProcessingInstruction)target);
        else if (NodeKindTable.Kinds.CDataSection.Equals(kind))
            VisitCDataSection((CDataSection)target);
        else if (NodeKindTable.Kinds.EntityReference.Equals(kind))
            VisitEntityReference((EntityReference)target);
        else if (NodeKindTable.Kinds.Entity.Equals(kind))
            VisitEntity((Entity)target);
        else if (NodeKindTable.Kinds.Notation.Equals(kind))
            VisitNotation((Notation)target);
        else if (NodeKindTable.Kinds.Attribute.Equals(kind))
            VisitAttribute((Attribute2)target);
        else if (NodeKindTable.Kinds.DocumentFragment.Equals(kind))
            VisitDocumentFragment((DocumentFragment)target);
        else if (NodeKindTable.Kinds.Declaration.Equals(kind))
            VisitDeclaration((Declaration2)target);
        else if (NodeKindTable.Kinds.Anchor.Equals(kind))
            VisitAnchor((Anchor)target);
        else if (NodeKindTable.Kinds.Heading.Equals(kind))
            VisitHeading((Heading)target);
        else if (NodeKindTable.Kinds.Table.Equals(kind))
            VisitTable((Table2)target);
        else if (NodeKindTable.Kinds.TableRow.Equals(kind))
            VisitTableRow((TableRow)target);
        else if (NodeKindTable.Kinds.TableCell.Equals(kind))
            VisitTableCell((TableCell)target);
        else if (NodeKindTable.Kinds.List.Equals(kind))
            VisitList((List2)target);
        else if (NodeKindTable.Kinds.ListItem.Equals(kind))
            VisitListItem((ListItem)target);
        else if (NodeKindTable.Kinds.Link.Equals(kind))
            VisitLink((Link2)target);
        else if (NodeKindTable.Kinds.Image.Equals(kind))
            VisitImage((Image2)target);
        else if (NodeKindTable.Kinds.Emphasis.Equals(kind))
            VisitEmphasis((Emphasis)target);
        else if (NodeKindTable.Kinds.Strong.Equals(kind))
            VisitStrong((Strong)target);
        else if (NodeKindTable.Kinds.Code.Equals(kind))
            VisitCode((Code)target);
        else if (NodeKindTable.Kinds.Quote.Equals(kind))
            VisitQuote((Quote)target);
        else if (NodeKindTable.Kinds.Rule.Equals(kind))
            VisitRule((Rule)target);
        else if (NodeKindTable.Kinds.Break.Equals(kind))
            VisitBreak((Break)target);
        else if (NodeKindTable.Kinds.Section.Equals(kind))
            VisitSection((Section)target);
        else if (NodeKindTable.Kinds.Paragraph.Equals(kind))
            VisitParagraph((Paragraph)target);
        else if (NodeKindTable.Kinds.Blockquote.Equals(kind))
            VisitBlockquote((Blockquote)target);
        else if (NodeKindTable.Kinds.Footnote.Equals(kind))
            VisitFootnote((Footnote)target);
        else if (NodeKindTable.Kinds.Label.Equals(kind))
            VisitLabel((Label)target);
        else if (NodeKindTable.Kinds.Field.Equals(kind))
            VisitField((Field2)target);
        else if (NodeKindTable.Kinds.Form.Equals(kind))
            VisitForm((Form2)target);
        else if (NodeKindTable.Kinds.Button.Equals(kind))
            VisitButton((Button)target);
        else if (NodeKindTable.Kinds.Frame.Equals(kind))
            VisitFrame((Frame)target);
        else if (NodeKindTable.Kinds.Script.Equals(kind))
            VisitScript((Script)target);
        else if (NodeKindTable.Kinds.Style.Equals(kind))
            VisitStyle((Style)target);
        else if (NodeKindTable.Kinds.Media.Equals(kind))
            VisitMedia((Media)target);
        else if (NodeKindTable.Kinds.Head.Equals(kind))
            VisitHead((Head)target);
        else if (NodeKindTable.Kinds.Title.Equals(kind))
            VisitTitle((Title)target);
        else if (NodeKindTable.Kinds.Meta.Equals(kind))
            VisitMeta((Meta)target);
        else if (NodeKindTable.Kinds.Canvas.Equals(kind))
            VisitCanvas((Canvas)target);
        else if (NodeKindTable.Kinds.Template.Equals(kind))
            VisitTemplate((Template)target);
        else if (NodeKindTable.Kinds.Output.Equals(kind))
            VisitOutput((Output)target);
        else if (NodeKindTable.Kinds.Progress.Equals(kind))
            VisitProgress((Progress)target);
        else if (NodeKindTable.Kinds.Body.Equals(kind))
            VisitBody((Body)target);
        else if (NodeKindTable.Kinds.Division.Equals(kind))
            VisitDivision((Division)target);
        else if (NodeKindTable.Kinds.Span.Equals(kind))
            VisitSpan((Span)target);
        else if (NodeKindTable.Kinds.Header.Equals(kind))
            VisitHeader((Header)target);
        else if (NodeKindTable.Kinds.Footer.Equals(kind))
            VisitFooter((Footer)target);
        else if (NodeKindTable.Kinds.Navigation.Equals(kind))
            VisitNavigation((Navigation)target);
        else if (NodeKindTable.Kinds.Article.Equals(kind))
            VisitArticle((Article)target);
        else if (NodeKindTable.Kinds.Aside.Equals(kind))
            VisitAside((Aside)target);
        else if (NodeKindTable.Kinds.Figure.Equals(kind))
            VisitFigure((Figure)target);
        else if (NodeKindTable.Kinds.Caption.Equals(kind))
            VisitCaption((Caption)target);
        else if (NodeKindTable.Kinds.Summary.Equals(kind))
            VisitSummary((Summary)target);
        else if (NodeKindTable.Kinds.Details.Equals(kind))
            VisitDetails((Details)target);
        else if (NodeKindTable.Kinds.Dialog.Equals(kind))
            VisitDialog((Dialog)target);
        else if (NodeKindTable.Kinds.Picture.Equals(kind))
            VisitPicture((Picture)target);
        else if (NodeKindTable.Kinds.Source.Equals(kind))
            VisitSource((Source)target);
        else if (NodeKindTable.Kinds.Track.Equals(kind))
            VisitTrack((Track)target);
        else if (NodeKindTable.Kinds.Embed.Equals(kind))
            VisitEmbed((Embed)target);
        else if (NodeKindTable.Kinds.Object.Equals(kind))
            VisitObject((Object)target);
        else if (NodeKindTable.Kinds.Param.Equals(kind))
            VisitParam((Param)target);
        else if (NodeKindTable.Kinds.Iframe.Equals(kind))
            VisitIframe((Iframe)target);
        else if (NodeKindTable.Kinds.Svg.Equals(kind))
            VisitSvg((Svg)target);
        else if (NodeKindTable.Kinds.Math.Equals(kind))
            VisitMath((Math2)target);
        else if (NodeKindTable.Kinds.Slot.Equals(kind))
            VisitSlot((Slot2)target);
        else if (NodeKindTable.Kinds.Option.Equals(kind))
            VisitOption((Option)target);
        else if (NodeKindTable.Kinds.Select.Equals(kind))
            VisitSelect((Select2)target);
        else if (NodeKindTable.Kinds.Textarea.Equals(kind))
            VisitTextarea((Textarea)target);
    }

    /// <summary>
    /// The base ignores text, so text content has no effect unless a subclass overrides this
    /// overload; text nodes get no Allow or Visit pair, and they reach this method from the child
    /// loop of Walk or from a direct call.
    /// </summary>
    public virtual void Walk(TextNode node)
    {
    }

    /// <summary>
    /// Every Allow method in the base returns true, so a walker that overrides none of them
    /// descends into every element and text child it reaches from the starting node.
    /// </summary>
    protected virtual bool AllowDeclaration(Declaration2 node)
    {
        return true;
    }

    /// <summary>
    /// This runs once for each Declaration node after its children have been walked; the base body
    /// is empty, so only an override has any effect.
    /// </summary>
    protected virtual void VisitDeclaration(Declaration2 node)
    {
    }

    /// <summary>
    /// Returning false for an anchor skips its children, yet VisitAnchor is still called for the
    /// anchor itself.
    /// </summary>
    protected virtual bool AllowAnchor(Anchor node)
    {
        return true;
    }

    /// <summary>
    /// This is called from the second chain only after every child that AllowAnchor let through has
    /// been walked.
    /// </summary>
    protected virtual void VisitAnchor(Anchor node)
    {
    }

    /// <summary>
    /// An override here sees the heading before any of its children are walked, which is the only
    /// pre-order hook Walk offers for this kind.
    /// </summary>
    protected virtual bool AllowHeading(Heading node)
    {
        return true;
    }

    /// <summary>
    /// An override here runs after the heading's whole subtree is done, so any state gathered by
    /// the overrides for its children is already in place.
    /// </summary>
    protected virtual void VisitHeading(Heading node)
    {
    }

    /// <summary>
    /// Returning false prunes the table's children from the walk, while the table itself still
    /// reaches VisitTable.
    /// </summary>
    protected virtual bool AllowTable(Table2 node)
    {
        return true;
    }

    /// <summary>
    /// This is reached only when the resolved kind equals the Table entry, and the node has been
    /// cast from object to Table2 on the way in.
    /// </summary>
    protected virtual void VisitTable(Table2 node)
    {
    }

    /// <summary>
    /// As with every Allow method, the result decides descent only and does not decide whether
    /// VisitTableRow is called.
    /// </summary>
    protected virtual bool AllowTableRow(TableRow node)
    {
        return true;
    }

    protected virtual void VisitTableRow(TableRow node)
    {
    }

    /// <summary>
    /// A false result keeps Walk from recursing into the cell's children, so any text nodes
    /// directly under the cell never reach Walk(TextNode).
    /// </summary>
    protected virtual bool AllowTableCell(TableCell node)
    {
        return true;
    }

    /// <summary>
    /// Because Visit follows the children, an override can finish per-cell work that the child
    /// calls built up.
    /// </summary>
    protected virtual void VisitTableCell(TableCell node)
    {
    }

    /// <summary>
    /// An override can record state here for VisitList on the same node, since that Visit call
    /// comes later in the same Walk call, after the children.
    /// </summary>
    protected virtual bool AllowList(List2 node)
    {
        return true;
    }

    protected virtual void VisitList(List2 node)
    {
    }

    /// <summary>
    /// Returning false stops only this item's subtree; its siblings are still walked by the
    /// parent's loop.
    /// </summary>
    protected virtual bool AllowListItem(ListItem node)
    {
        return true;
    }

    protected virtual void VisitListItem(ListItem node)
    {
    }

    /// <summary>
    /// For a link, true lets both element and text children be walked before VisitLink runs.
    /// </summary>
    protected virtual bool AllowLink(Link2 node)
    {
        return true;
    }

    protected virtual void VisitLink(Link2 node)
    {
    }

    /// <summary>
    /// This is checked before any child of the image is touched; false skips straight to
    /// VisitImage.
    /// </summary>
    protected virtual bool AllowImage(Image2 node)
    {
        return true;
    }

    protected virtual void VisitImage(Image2 node)
    {
    }

    /// <summary>
    /// Overriding this to return false hides everything beneath the emphasis node from the rest of
    /// the walk.
    /// </summary>
    protected virtual bool AllowEmphasis(Emphasis node)
    {
        return true;
    }

    protected virtual void VisitEmphasis(Emphasis node)
    {
    }

    /// <summary>
    /// The base returns true, so strong nodes are descended into unless a subclass says otherwise.
    /// </summary>
    protected virtual bool AllowStrong(Strong node)
    {
        return true;
    }

    protected virtual void VisitStrong(Strong node)
    {
    }

    /// <summary>
    /// Returning false here makes code nodes leaf-like for the walk: their children are skipped,
    /// and VisitCode still runs.
    /// </summary>
    protected virtual bool AllowCode(Code node)
    {
        return true;
    }

    protected virtual void VisitCode(Code node)
    {
    }

    protected virtual bool AllowQuote(Quote node)
    {
        return true;
    }

    protected virtual void VisitQuote(Quote node)
    {
    }

    /// <summary>
    /// This is consulted once per rule node, and only its children depend on the result.
    /// </summary>
    protected virtual bool AllowRule(Rule node)
    {
        return true;
    }

    protected virtual void VisitRule(Rule node)
    {
    }

    /// <summary>
    /// The base allows descent; a false result makes Walk go directly to VisitBreak.
    /// </summary>
    protected virtual bool AllowBreak(Break node)
    {
        return true;
    }

    protected virtual void VisitBreak(Break node)
    {
    }

    /// <summary>
    /// The result applies to this section's children only; nested sections are checked again by
    /// their own Walk calls.
    /// </summary>
    protected virtual bool AllowSection(Section node)
    {
        return true;
    }

    protected virtual void VisitSection(Section node)
    {
    }

    /// <summary>
    /// Descent into the paragraph's children, including its text nodes, depends on this result
    /// alone.
    /// </summary>
    protected virtual bool AllowParagraph(Paragraph node)
    {
        return true;
    }

    protected virtual void VisitParagraph(Paragraph node)
    {
    }

    /// <summary>
    /// Returning false skips the blockquote's children but not VisitBlockquote.
    /// </summary>
    protected virtual bool AllowBlockquote(Blockquote node)
    {
        return true;
    }

    protected virtual void VisitBlockquote(Blockquote node)
    {
    }

    /// <summary>
    /// Each footnote is checked before its children and visited after them, the same pre/post
    /// pairing as every other kind.
    /// </summary>
    protected virtual bool AllowFootnote(Footnote node)
    {
        return true;
    }

    protected virtual void VisitFootnote(Footnote node)
    {
    }

    protected virtual bool AllowLabel(Label node)
    {
        return true;
    }

    protected virtual void VisitLabel(Label node)
    {
    }

    /// <summary>
    /// This receives the node already cast to Field2 by the first chain.
    /// </summary>
    protected virtual bool AllowField(Field2 node)
    {
        return true;
    }

    protected virtual void VisitField(Field2 node)
    {
    }

    /// <summary>
    /// A form override that returns false keeps every node under the form out of the walk, because
    /// recursion stops here.
    /// </summary>
    protected virtual bool AllowForm(Form2 node)
    {
        return true;
    }

    protected virtual void VisitForm(Form2 node)
    {
    }

    protected virtual bool AllowButton(Button node)
    {
        return true;
    }

    protected virtual void VisitButton(Button node)
    {
    }

    /// <summary>
    /// The frame's children are walked only when this returns true.
    /// </summary>
    protected virtual bool AllowFrame(Frame node)
    {
        return true;
    }

    protected virtual void VisitFrame(Frame node)
    {
    }

    /// <summary>
    /// For a walk started at a document node, this is the first hook called, and returning false
    /// ends the walk after VisitDocument.
    /// </summary>
    protected virtual bool AllowDocument(Document2 node)
    {
        return true;
    }

    /// <summary>
    /// When the walk starts at the document, this is the last hook to run, because the Visit call
    /// for the starting node comes after its whole subtree.
    /// </summary>
    protected virtual void VisitDocument(Document2 node)
    {
    }

    /// <summary>
    /// Comments are looked up early in both chains, but their children are still subject to this
    /// result like any other kind.
    /// </summary>
    protected virtual bool AllowComment(Comment node)
    {
        return true;
    }

    protected virtual void VisitComment(Comment node)
    {
    }

    protected virtual bool AllowDocumentType(DocumentType node)
    {
        return true;
    }

    protected virtual void VisitDocumentType(DocumentType node)
    {
    }

    /// <summary>
    /// The result controls only whether Walk loops over this node's children.
    /// </summary>
    protected virtual bool AllowProcessingInstruction(ProcessingInstruction node)
    {
        return true;
    }

    protected virtual void VisitProcessingInstruction(ProcessingInstruction node)
    {
    }

    protected virtual bool AllowOutput(Output node)
    {
        return true;
    }

    protected virtual void VisitOutput(Output node)
    {
    }

    /// <summary>
    /// A CDATA section's text children, if any, reach Walk(TextNode) only when this returns true.
    /// </summary>
    protected virtual bool AllowCDataSection(CDataSection node)
    {
        return true;
    }

    protected virtual void VisitCDataSection(CDataSection node)
    {
    }

    protected virtual bool AllowEntityReference(EntityReference node)
    {
        return true;
    }

    protected virtual void VisitEntityReference(EntityReference node)
    {
    }

    protected virtual bool AllowProgress(Progress node)
    {
        return true;
    }

    protected virtual void VisitProgress(Progress node)
    {
    }

    protected virtual bool AllowEntity(Entity node)
    {
        return true;
    }

    protected virtual void VisitEntity(Entity node)
    {
    }

    protected virtual bool AllowNotation(Notation node)
    {
        return true;
    }

    protected virtual void VisitNotation(Notation node)
    {
    }

    /// <summary>
    /// Attributes get the same Allow and Visit pair as other kinds whenever the resolver reports
    /// the Attribute kind for a node passed to Walk.
    /// </summary>
    protected virtual bool AllowAttribute(Attribute2 node)
    {
        return true;
    }

    protected virtual void VisitAttribute(Attribute2 node)
    {
    }

    /// <summary>
    /// Returning false for a fragment skips its children, so only VisitDocumentFragment runs for
    /// it.
    /// </summary>
    protected virtual bool AllowDocumentFragment(DocumentFragment node)
    {
        return true;
    }

    protected virtual void VisitDocumentFragment(DocumentFragment node)
    {
    }

    /// <summary>
    /// An override returning false keeps the script's children, including text, from being walked.
    /// </summary>
    protected virtual bool AllowScript(Script node)
    {
        return true;
    }

    protected virtual void VisitScript(Script node)
    {
    }

    /// <summary>
    /// Style nodes are treated the same way: false skips the children, and VisitStyle still runs.
    /// </summary>
    protected virtual bool AllowStyle(Style node)
    {
        return true;
    }

    protected virtual void VisitStyle(Style node)
    {
    }

    protected virtual bool AllowMedia(Media node)
    {
        return true;
    }

    protected virtual void VisitMedia(Media node)
    {
    }

    protected virtual bool AllowMeta(Meta node)
    {
        return true;
    }

    protected virtual void VisitMeta(Meta node)
    {
    }

    protected virtual bool AllowTitle(Title node)
    {
        return true;
    }

    protected virtual void VisitTitle(Title node)
    {
    }

    /// <summary>
    /// The head's children are walked only when this returns true; the body is a separate kind with
    /// its own hooks.
    /// </summary>
    protected virtual bool AllowHead(Head node)
    {
        return true;
    }

    protected virtual void VisitHead(Head node)
    {
    }

    /// <summary>
    /// Returning false here skips everything below the body node, which is where most content nodes
    /// would be reached from.
    /// </summary>
    protected virtual bool AllowBody(Body node)
    {
        return true;
    }

    protected virtual void VisitBody(Body node)
    {
    }

    /// <summary>
    /// The base allows descent into the span's children in sibling order.
    /// </summary>
    protected virtual bool AllowSpan(Span node)
    {
        return true;
    }

    protected virtual void VisitSpan(Span node)
    {
    }

    /// <summary>
    /// For a division, the result applies only to its own children; each nested division is checked
    /// again by its own Walk call.
    /// </summary>
    protected virtual bool AllowDivision(Division node)
    {
        return true;
    }

    protected virtual void VisitDivision(Division node)
    {
    }

    protected virtual bool AllowHeader(Header node)
    {
        return true;
    }

    protected virtual void VisitHeader(Header node)
    {
    }

    protected virtual bool AllowFooter(Footer node)
    {
        return true;
    }

    protected virtual void VisitFooter(Footer node)
    {
    }

    protected virtual bool AllowNavigation(Navigation node)
    {
        return true;
    }

    protected virtual void VisitNavigation(Navigation node)
    {
    }

    protected virtual bool AllowArticle(Article node)
    {
        return true;
    }

    protected virtual void VisitArticle(Article node)
    {
    }

    protected virtual bool AllowAside(Aside node)
    {
        return true;
    }

    protected virtual void VisitAside(Aside node)
    {
    }

    /// <summary>
    /// Returning false skips the figure's children; VisitFigure still follows.
    /// </summary>
    protected virtual bool AllowFigure(Figure node)
    {
        return true;
    }

    protected virtual void VisitFigure(Figure node)
    {
    }

    protected virtual bool AllowCaption(Caption node)
    {
        return true;
    }

    protected virtual void VisitCaption(Caption node)
    {
    }

    protected virtual bool AllowSummary(Summary node)
    {
        return true;
    }

    protected virtual void VisitSummary(Summary node)
    {
    }

    /// <summary>
    /// The details node's children are walked before VisitDetails only when this returns true.
    /// </summary>
    protected virtual bool AllowDetails(Details node)
    {
        return true;
    }

    protected virtual void VisitDetails(Details node)
    {
    }

    protected virtual bool AllowDialog(Dialog node)
    {
        return true;
    }

    protected virtual void VisitDialog(Dialog node)
    {
    }

    protected virtual bool AllowPicture(Picture node)
    {
        return true;
    }

    protected virtual void VisitPicture(Picture node)
    {
    }

    protected virtual bool AllowSource(Source node)
    {
        return true;
    }

    protected virtual void VisitSource(Source node)
    {
    }

    protected virtual bool AllowTrack(Track node)
    {
        return true;
    }

    protected virtual void VisitTrack(Track node)
    {
    }

    /// <summary>
    /// This node is checked before any descent into it; the base permits descent.
    /// </summary>
    protected virtual bool AllowEmbed(Embed node)
    {
        return true;
    }

    protected virtual void VisitEmbed(Embed node)
    {
    }

    protected virtual bool AllowObject(Object node)
    {
        return true;
    }

    protected virtual void VisitObject(Object node)
    {
    }

    protected virtual bool AllowParam(Param node)
    {
        return true;
    }

    protected virtual void VisitParam(Param node)
    {
    }

    protected virtual bool AllowIframe(Iframe node)
    {
        return true;
    }

    protected virtual void VisitIframe(Iframe node)
    {
    }

    /// <summary>
    /// A false result makes Walk go from this check straight to VisitCanvas.
    /// </summary>
    protected virtual bool AllowCanvas(Canvas node)
    {
        return true;
    }

    protected virtual void VisitCanvas(Canvas node)
    {
    }

    protected virtual bool AllowSvg(Svg node)
    {
        return true;
    }

    protected virtual void VisitSvg(Svg node)
    {
    }

    protected virtual bool AllowMath(Math2 node)
    {
        return true;
    }

    protected virtual void VisitMath(Math2 node)
    {
    }

    /// <summary>
    /// Returning false keeps the template's children out of the walk.
    /// </summary>
    protected virtual bool AllowTemplate(Template node)
    {
        return true;
    }

    protected virtual void VisitTemplate(Template node)
    {
    }

    /// <summary>
    /// This receives the node cast to Slot2; the result gates descent only.
    /// </summary>
    protected virtual bool AllowSlot(Slot2 node)
    {
        return true;
    }

    protected virtual void VisitSlot(Slot2 node)
    {
    }

    protected virtual bool AllowOption(Option node)
    {
        return true;
    }

    protected virtual void VisitOption(Option node)
    {
    }

    /// <summary>
    /// The options under a select are walked only when this returns true.
    /// </summary>
    protected virtual bool AllowSelect(Select2 node)
    {
        return true;
    }

    protected virtual void VisitSelect(Select2 node)
    {
    }

    /// <summary>
    /// The Textarea entry is the last test in both chains, so a kind added after it needs a
    /// matching entry at the end of the Visit chain too.
    /// </summary>
    protected virtual bool AllowTextarea(Textarea node)
    {
        return true;
    }

    /// <summary>
    /// As the last Visit branch, this runs only when every earlier table entry failed to match the
    /// resolved kind.
    /// </summary>
    protected virtual void VisitTextarea(Textarea node)
    {
    }
}
