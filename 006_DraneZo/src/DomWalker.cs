/// <summary>
/// Walks a tree of DOM nodes depth-first and hands each element to a pair of overridable hooks
/// chosen by its schema kind. Walk reads the element's kind and finds the first matching branch in
/// a long equality chain. It asks that branch's CanEnter hook whether to descend, then visits the
/// children in sibling order: element children by recursing into Walk, text children through the
/// text overload. After the children, a second chain with the same branch order calls the matching
/// Leave hook. Every hook defaults to entering and doing nothing, so a subclass overrides only the
/// kinds it needs.
/// </summary>
internal abstract class DomWalker : IDomVisitor {
    /// <summary>
    /// Processes one element and its whole subtree. Take an element whose kind matches the Table
    /// branch, with one Row child that holds one Cell. The calls run CanEnterTable, CanEnterRow,
    /// CanEnterCell, any text walks inside the cell, then LeaveCell, LeaveRow and LeaveTable.
    /// Recursion adds one call frame per level of element nesting. A subclass that overrides this
    /// method replaces both the kind dispatch and the child loop for every element it receives.
    /// </summary>
    public virtual void Walk(Element2 element) {
        // The kind is read once, before any hook runs. Both the entry chain and the leave chain
        // below compare against this same captured value, so they always agree on which branch an
        // element belongs to.
        NodeKind2 kind = NodeInspector.asdl((NodeRef)element).athp;
        // Stays false when no branch matches. An element of an unlisted kind then gets no CanEnter
        // call and none of its children, text included, are visited.
        bool enterChildren = false;
        // Each branch compares with Equals against a schema constant and the chain stops at the
        // first match. If two constants ever compared equal, only the earlier branch would run.
        // The cast through object lets the compiler accept the conversion, but it is still checked
        // at run time. It throws InvalidCastException if the element's actual type does not agree
        // with the kind it reports.
        if (Schema.NodeKinds.bhxi.Equals(kind)) {
            // Only the hook's return value decides whether the children are visited; the default
            // returns true.
            enterChildren = CanEnterSection((Section)(object)element);
        } else if (Schema.NodeKinds.bibj.Equals(kind)) {
            enterChildren = CanEnterHeader((Header)(object)element);
        } else if (Schema.NodeKinds.bibk.Equals(kind)) {
            enterChildren = CanEnterFooter((Footer)(object)element);
        } else if (Schema.NodeKinds.bibl.Equals(kind)) {
            enterChildren = CanEnterSidebar((Sidebar)(object)element);
        } else if (Schema.NodeKinds.bibm.Equals(kind)) {
            enterChildren = CanEnterCaption((Caption)(object)element);
        } else if (Schema.NodeKinds.bibn.Equals(kind)) {
            enterChildren = CanEnterNote((Note)(object)element);
        } else if (Schema.NodeKinds.bibo.Equals(kind)) {
            enterChildren = CanEnterTip((Tip)(object)element);
        } else if (Schema.NodeKinds.bibp.Equals(kind)) {
            enterChildren = CanEnterForm((Form)(object)element);
        } else if (Schema.NodeKinds.bibq.Equals(kind)) {
            enterChildren = CanEnterInput((Input)(object)element);
        } else if (Schema.NodeKinds.bibr.Equals(kind)) {
            enterChildren = CanEnterButton((Button)(object)element);
        } else if (Schema.NodeKinds.bibs.Equals(kind)) {
            enterChildren = CanEnterComment((Comment)(object)element);
        } else if (Schema.NodeKinds.bibt.Equals(kind)) {
            enterChildren = CanEnterCData((CData)(object)element);
        } else if (Schema.NodeKinds.bibu.Equals(kind)) {
            enterChildren = CanEnterProcessingInstruction((ProcessingInstruction)(object)element);
        } else if (Schema.NodeKinds.bibv.Equals(kind)) {
            enterChildren = CanEnterDocumentType((DocumentType)(object)element);
        } else if (Schema.NodeKinds.bibw.Equals(kind)) {
            enterChildren = CanEnterEntity((Entity)(object)element);
        } else if (Schema.NodeKinds.bibx.Equals(kind)) {
            enterChildren = CanEnterEntityReference((EntityReference)(object)element);
        } else if (Schema.NodeKinds.biby.Equals(kind)) {
            enterChildren = CanEnterNotation((Notation)(object)element);
        } else if (Schema.NodeKinds.bibz.Equals(kind)) {
            enterChildren = CanEnterAttribute((Attribute)(object)element);
        } else if (Schema.NodeKinds.bica.Equals(kind)) {
            enterChildren = CanEnterDeclaration((Declaration)(object)element);
        } else if (Schema.NodeKinds.bicb.Equals(kind)) {
            enterChildren = CanEnterFragment((Fragment)(object)element);
        } else if (Schema.NodeKinds.bicc.Equals(kind)) {
            // The Document hook is chosen purely by kind, like every other branch. Nothing here
            // treats the element as a root or special-cases its position in the tree.
            enterChildren = CanEnterDocument((Document2)(object)element);
        } else if (Schema.NodeKinds.bicd.Equals(kind)) {
            enterChildren = CanEnterParagraph((Paragraph)(object)element);
        } else if (Schema.NodeKinds.bice.Equals(kind)) {
            enterChildren = CanEnterHeading((Heading)(object)element);
        } else if (Schema.NodeKinds.bicf.Equals(kind)) {
            // For this branch, a false return from CanEnterTable prunes every row and cell below
            // the table in one step.
            enterChildren = CanEnterTable((Table)(object)element);
        } else if (Schema.NodeKinds.bicg.Equals(kind)) {
            enterChildren = CanEnterRow((Row)(object)element);
        } else if (Schema.NodeKinds.bich.Equals(kind)) {
            enterChildren = CanEnterCell((Cell)(object)element);
        } else if (Schema.NodeKinds.bici.Equals(kind)) {
            enterChildren = CanEnterList((List2)(object)element);
        } else if (Schema.NodeKinds.bicj.Equals(kind)) {
            enterChildren = CanEnterListItem((ListItem2)(object)element);
        } else if (Schema.NodeKinds.bick.Equals(kind)) {
            enterChildren = CanEnterLink((Link2)(object)element);
        } else if (Schema.NodeKinds.bicl.Equals(kind)) {
            enterChildren = CanEnterImage((Image2)(object)element);
        } else if (Schema.NodeKinds.bicm.Equals(kind)) {
            enterChildren = CanEnterEmphasis((Emphasis)(object)element);
        } else if (Schema.NodeKinds.bicn.Equals(kind)) {
            enterChildren = CanEnterStrong((Strong)(object)element);
        } else if (Schema.NodeKinds.bico.Equals(kind)) {
            enterChildren = CanEnterCode((Code)(object)element);
        } else if (Schema.NodeKinds.bicp.Equals(kind)) {
            enterChildren = CanEnterQuote((Quote)(object)element);
        } else if (Schema.NodeKinds.bicq.Equals(kind)) {
            enterChildren = CanEnterBlock((Block)(object)element);
        } else if (Schema.NodeKinds.bicr.Equals(kind)) {
            enterChildren = CanEnterSelect((Select2)(object)element);
        } else if (Schema.NodeKinds.bics.Equals(kind)) {
            enterChildren = CanEnterOption((Option)(object)element);
        } else if (Schema.NodeKinds.bict.Equals(kind)) {
            enterChildren = CanEnterLabel((Label)(object)element);
        } else if (Schema.NodeKinds.biai.Equals(kind)) {
            enterChildren = CanEnterStyle((Style)(object)element);
        } else if (Schema.NodeKinds.bicu.Equals(kind)) {
            enterChildren = CanEnterAnchor((Anchor2)(object)element);
        } else if (Schema.NodeKinds.bicv.Equals(kind)) {
            enterChildren = CanEnterMedia((Media)(object)element);
        } else if (Schema.NodeKinds.bicw.Equals(kind)) {
            // This branch casts to BufferHandle and passes it to the Meta hook pair. The leave
            // chain repeats the same cast, so the type and hook must be changed in both places
            // together.
            enterChildren = CanEnterMeta((BufferHandle)(object)element);
        } else if (Schema.NodeKinds.bicx.Equals(kind)) {
            enterChildren = CanEnterHead((Head)(object)element);
        } else if (Schema.NodeKinds.bicy.Equals(kind)) {
            enterChildren = CanEnterTitle((Title)(object)element);
        } else if (Schema.NodeKinds.bicz.Equals(kind)) {
            enterChildren = CanEnterBody((Body)(object)element);
        } else if (Schema.NodeKinds.bida.Equals(kind)) {
            enterChildren = CanEnterSpan((Span)(object)element);
        } else if (Schema.NodeKinds.bidb.Equals(kind)) {
            enterChildren = CanEnterDivision((Division)(object)element);
        } else if (Schema.NodeKinds.bidc.Equals(kind)) {
            enterChildren = CanEnterPreformatted((Preformatted)(object)element);
        } else if (Schema.NodeKinds.bidd.Equals(kind)) {
            enterChildren = CanEnterAddress((Address)(object)element);
        } else if (Schema.NodeKinds.bide.Equals(kind)) {
            enterChildren = CanEnterAbbreviation((Abbreviation)(object)element);
        } else if (Schema.NodeKinds.bidf.Equals(kind)) {
            enterChildren = CanEnterCitation((Citation)(object)element);
        } else if (Schema.NodeKinds.bhzz.Equals(kind)) {
            enterChildren = CanEnterDefinition((Definition)(object)element);
        } else if (Schema.NodeKinds.bidg.Equals(kind)) {
            enterChildren = CanEnterSubscript((Subscript)(object)element);
        } else if (Schema.NodeKinds.bidh.Equals(kind)) {
            enterChildren = CanEnterSuperscript((Superscript)(object)element);
        } else if (Schema.NodeKinds.bhwf.Equals(kind)) {
            enterChildren = CanEnterUnderline((Underline)(object)element);
        } else if (Schema.NodeKinds.bian.Equals(kind)) {
            enterChildren = CanEnterStrike((Strike)(object)element);
        } else if (Schema.NodeKinds.bidi.Equals(kind)) {
            enterChildren = CanEnterMark((Mark)(object)element);
        } else if (Schema.NodeKinds.bidj.Equals(kind)) {
            enterChildren = CanEnterRuby((Ruby)(object)element);
        } else if (Schema.NodeKinds.bidk.Equals(kind)) {
            enterChildren = CanEnterTime((Time)(object)element);
        } else if (Schema.NodeKinds.bidl.Equals(kind)) {
            enterChildren = CanEnterData((Data)(object)element);
        } else if (Schema.NodeKinds.bhwb.Equals(kind)) {
            enterChildren = CanEnterMeter((Meter)(object)element);
        } else if (Schema.NodeKinds.bidm.Equals(kind)) {
            enterChildren = CanEnterCanvas((Canvas)(object)element);
        } else if (Schema.NodeKinds.bidn.Equals(kind)) {
            enterChildren = CanEnterEmbed((Embed)(object)element);
        } else if (Schema.NodeKinds.bido.Equals(kind)) {
            // The chain ends with no else branch, which is what leaves enterChildren false for
            // every other kind.
            enterChildren = CanEnterObject((Object)(object)element);
        }
        // A false answer skips the whole subtree under this element. Control still falls through
        // to the leave chain, so the Leave hook runs even when its CanEnter hook declined.
        if (enterChildren) {
            // Children are visited in document order, starting at FirstChild and following
            // NextSibling until null. NextSibling is read only after the current child's walk
            // returns. A hook that detaches or relinks that child therefore changes which node is
            // visited next.
            for (DomNode child = element.FirstChild; child != null; child = child.NextSibling) {
                // Type code 1 marks element children, and only these recurse into the element
                // overload.
                if (child.NodeType == 1) {
                    // The as-cast yields null instead of throwing, so a node that reports code 1
                    // but is not an Element2 is skipped silently.
                    Element2 childElement = (object)child as Element2;
                    if (childElement != null) {
                        // This call is virtual, so a subclass override of Walk also handles every
                        // nested element, not just the one passed in from outside.
                        Walk(childElement);
                    }
                } else if (child.NodeType == 3) {
                    // Type code 3 goes to the text overload through a hard cast, which throws if
                    // the node is not a TextNode. Nodes with any other type code are passed over
                    // without any hook call.
                    Walk((TextNode)(object)child);
                }
            }
        }
        // The leave chain tests the same kinds in the same order as the entry chain. Each branch
        // returns right after its hook, so at most one Leave hook runs per element. It runs after
        // all children, so an element's Leave comes after every Leave call in its subtree.
        if (Schema.NodeKinds.bhxi.Equals(kind)) {
            LeaveSection((Section)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibj.Equals(kind)) {
            LeaveHeader((Header)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibk.Equals(kind)) {
            LeaveFooter((Footer)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibl.Equals(kind)) {
            LeaveSidebar((Sidebar)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibm.Equals(kind)) {
            LeaveCaption((Caption)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibn.Equals(kind)) {
            LeaveNote((Note)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibo.Equals(kind)) {
            LeaveTip((Tip)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibp.Equals(kind)) {
            LeaveForm((Form)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibq.Equals(kind)) {
            LeaveInput((Input)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibr.Equals(kind)) {
            LeaveButton((Button)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibs.Equals(kind)) {
            LeaveComment((Comment)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibt.Equals(kind)) {
            LeaveCData((CData)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibu.Equals(kind)) {
            LeaveProcessingInstruction((ProcessingInstruction)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibv.Equals(kind)) {
            LeaveDocumentType((DocumentType)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibw.Equals(kind)) {
            LeaveEntity((Entity)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibx.Equals(kind)) {
            LeaveEntityReference((EntityReference)(object)element);
            return;
        }
        if (Schema.NodeKinds.biby.Equals(kind)) {
            LeaveNotation((Notation)(object)element);
            return;
        }
        if (Schema.NodeKinds.bibz.Equals(kind)) {
            LeaveAttribute((Attribute)(object)element);
            return;
        }
        if (Schema.NodeKinds.bica.Equals(kind)) {
            LeaveDeclaration((Declaration)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicb.Equals(kind)) {
            LeaveFragment((Fragment)(object)element);
            return;
        }
        // LeaveDocument runs only after everything beneath the document element has been walked.
        if (Schema.NodeKinds.bicc.Equals(kind)) {
            LeaveDocument((Document2)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicd.Equals(kind)) {
            LeaveParagraph((Paragraph)(object)element);
            return;
        }
        if (Schema.NodeKinds.bice.Equals(kind)) {
            LeaveHeading((Heading)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicf.Equals(kind)) {
            LeaveTable((Table)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicg.Equals(kind)) {
            LeaveRow((Row)(object)element);
            return;
        }
        if (Schema.NodeKinds.bich.Equals(kind)) {
            LeaveCell((Cell)(object)element);
            return;
        }
        if (Schema.NodeKinds.bici.Equals(kind)) {
            LeaveList((List2)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicj.Equals(kind)) {
            LeaveListItem((ListItem2)(object)element);
            return;
        }
        if (Schema.NodeKinds.bick.Equals(kind)) {
            LeaveLink((Link2)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicl.Equals(kind)) {
            LeaveImage((Image2)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicm.Equals(kind)) {
            LeaveEmphasis((Emphasis)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicn.Equals(kind)) {
            LeaveStrong((Strong)(object)element);
            return;
        }
        if (Schema.NodeKinds.bico.Equals(kind)) {
            LeaveCode((Code)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicp.Equals(kind)) {
            LeaveQuote((Quote)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicq.Equals(kind)) {
            LeaveBlock((Block)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicr.Equals(kind)) {
            LeaveSelect((Select2)(object)element);
            return;
        }
        if (Schema.NodeKinds.bics.Equals(kind)) {
            LeaveOption((Option)(object)element);
            return;
        }
        if (Schema.NodeKinds.bict.Equals(kind)) {
            LeaveLabel((Label)(object)element);
            return;
        }
        if (Schema.NodeKinds.biai.Equals(kind)) {
            LeaveStyle((Style)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicu.Equals(kind)) {
            LeaveAnchor((Anchor2)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicv.Equals(kind)) {
            LeaveMedia((Media)(object)element);
            return;
        }
        // This must stay paired with the BufferHandle branch in the entry chain so the Meta hooks
        // open and close for the same elements.
        if (Schema.NodeKinds.bicw.Equals(kind)) {
            LeaveMeta((BufferHandle)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicx.Equals(kind)) {
            LeaveHead((Head)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicy.Equals(kind)) {
            LeaveTitle((Title)(object)element);
            return;
        }
        if (Schema.NodeKinds.bicz.Equals(kind)) {
            LeaveBody((Body)(object)element);
            return;
        }
        if (Schema.NodeKinds.bida.Equals(kind)) {
            LeaveSpan((Span)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidb.Equals(kind)) {
            LeaveDivision((Division)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidc.Equals(kind)) {
            LeavePreformatted((Preformatted)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidd.Equals(kind)) {
            LeaveAddress((Address)(object)element);
            return;
        }
        if (Schema.NodeKinds.bide.Equals(kind)) {
            LeaveAbbreviation((Abbreviation)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidf.Equals(kind)) {
            LeaveCitation((Citation)(object)element);
            return;
        }
        if (Schema.NodeKinds.bhzz.Equals(kind)) {
            LeaveDefinition((Definition)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidg.Equals(kind)) {
            LeaveSubscript((Subscript)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidh.Equals(kind)) {
            LeaveSuperscript((Superscript)(object)element);
            return;
        }
        if (Schema.NodeKinds.bhwf.Equals(kind)) {
            LeaveUnderline((Underline)(object)element);
            return;
        }
        if (Schema.NodeKinds.bian.Equals(kind)) {
            LeaveStrike((Strike)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidi.Equals(kind)) {
            LeaveMark((Mark)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidj.Equals(kind)) {
            LeaveRuby((Ruby)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidk.Equals(kind)) {
            LeaveTime((Time)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidl.Equals(kind)) {
            LeaveData((Data)(object)element);
            return;
        }
        if (Schema.NodeKinds.bhwb.Equals(kind)) {
            LeaveMeter((Meter)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidm.Equals(kind)) {
            LeaveCanvas((Canvas)(object)element);
            return;
        }
        if (Schema.NodeKinds.bidn.Equals(kind)) {
            LeaveEmbed((Embed)(object)element);
            return;
        }
        // The last branch needs no return because the method ends here. An unmatched kind reaches
        // this point with no Leave call at all.
        if (Schema.NodeKinds.bido.Equals(kind)) {
            LeaveObject((Object)(object)element);
        }
    }
    /// <summary>
    /// Receives each text child of an entered element. The default ignores text, so a subclass must
    /// override this to read text content. Text nodes get no CanEnter or Leave pair and are never
    /// descended into.
    /// </summary>
    public virtual void Walk(TextNode text) {
    }
    /// <summary>
    /// The default lets the walk descend into a comment's children. Overriding it to return false
    /// prunes that subtree, but LeaveComment still runs.
    /// </summary>
    protected virtual bool CanEnterComment(Comment node) {
        return true;
    }
    /// <summary>
    /// Runs after the comment's children have been walked, or straight after CanEnterComment when
    /// that returned false. The default does nothing.
    /// </summary>
    protected virtual void LeaveComment(Comment node) {
    }
    /// <summary>
    /// Same contract as the other CanEnter hooks: true descends, false skips the children but keeps
    /// the matching Leave call.
    /// </summary>
    protected virtual bool CanEnterCData(CData node) {
        return true;
    }
    protected virtual void LeaveCData(CData node) {
    }
    protected virtual bool CanEnterProcessingInstruction(ProcessingInstruction node) {
        return true;
    }
    protected virtual void LeaveProcessingInstruction(ProcessingInstruction node) {
    }
    protected virtual bool CanEnterDocumentType(DocumentType node) {
        return true;
    }
    protected virtual void LeaveDocumentType(DocumentType node) {
    }
    protected virtual bool CanEnterEntity(Entity node) {
        return true;
    }
    protected virtual void LeaveEntity(Entity node) {
    }
    protected virtual bool CanEnterEntityReference(EntityReference node) {
        return true;
    }
    protected virtual void LeaveEntityReference(EntityReference node) {
    }
    protected virtual bool CanEnterNotation(Notation node) {
        return true;
    }
    protected virtual void LeaveNotation(Notation node) {
    }
    protected virtual bool CanEnterAttribute(Attribute node) {
        return true;
    }
    protected virtual void LeaveAttribute(Attribute node) {
    }
    protected virtual bool CanEnterDeclaration(Declaration node) {
        return true;
    }
    protected virtual void LeaveDeclaration(Declaration node) {
    }
    protected virtual bool CanEnterFragment(Fragment node) {
        return true;
    }
    protected virtual void LeaveFragment(Fragment node) {
    }
    /// <summary>
    /// Returning false here prunes the entire subtree below the document element. LeaveDocument is
    /// still called afterwards.
    /// </summary>
    protected virtual bool CanEnterDocument(Document2 node) {
        return true;
    }
    protected virtual void LeaveDocument(Document2 node) {
    }
    /// <summary>
    /// The paragraph's text children reach Walk(TextNode) only when this returns true.
    /// </summary>
    protected virtual bool CanEnterParagraph(Paragraph node) {
        return true;
    }
    protected virtual void LeaveParagraph(Paragraph node) {
    }
    protected virtual bool CanEnterHeading(Heading node) {
        return true;
    }
    protected virtual void LeaveHeading(Heading node) {
    }
    /// <summary>
    /// Returning false skips every row and cell below the table. LeaveTable still follows.
    /// </summary>
    protected virtual bool CanEnterTable(Table node) {
        return true;
    }
    /// <summary>
    /// Runs only after every Row and Cell hook under the table has finished, so any state a
    /// subclass builds up in those hooks is complete here.
    /// </summary>
    protected virtual void LeaveTable(Table node) {
    }
    protected virtual bool CanEnterRow(Row node) {
        return true;
    }
    protected virtual void LeaveRow(Row node) {
    }
    /// <summary>
    /// Deciding false here hides the cell's content from the text overload but leaves the sibling
    /// cells in the row unaffected.
    /// </summary>
    protected virtual bool CanEnterCell(Cell node) {
        return true;
    }
    protected virtual void LeaveCell(Cell node) {
    }
    protected virtual bool CanEnterList(List2 node) {
        return true;
    }
    protected virtual void LeaveList(List2 node) {
    }
    protected virtual bool CanEnterListItem(ListItem2 node) {
        return true;
    }
    protected virtual void LeaveListItem(ListItem2 node) {
    }
    protected virtual bool CanEnterLink(Link2 node) {
        return true;
    }
    protected virtual void LeaveLink(Link2 node) {
    }
    protected virtual bool CanEnterImage(Image2 node) {
        return true;
    }
    protected virtual void LeaveImage(Image2 node) {
    }
    protected virtual bool CanEnterEmphasis(Emphasis node) {
        return true;
    }
    protected virtual void LeaveEmphasis(Emphasis node) {
    }
    protected virtual bool CanEnterStrong(Strong node) {
        return true;
    }
    protected virtual void LeaveStrong(Strong node) {
    }
    protected virtual bool CanEnterCode(Code node) {
        return true;
    }
    protected virtual void LeaveCode(Code node) {
    }
    protected virtual bool CanEnterQuote(Quote node) {
        return true;
    }
    protected virtual void LeaveQuote(Quote node) {
    }
    protected virtual bool CanEnterBlock(Block node) {
        return true;
    }
    protected virtual void LeaveBlock(Block node) {
    }
    /// <summary>
    /// Section is the first branch in both chains, but the first-match order only matters if kinds
    /// compare equal; the default enters.
    /// </summary>
    protected virtual bool CanEnterSection(Section node) {
        return true;
    }
    protected virtual void LeaveSection(Section node) {
    }
    /// <summary>
    /// Header, Footer and Sidebar hooks follow the same pattern: the entry hook gates descent and
    /// the paired Leave hook always runs once the kind matched.
    /// </summary>
    protected virtual bool CanEnterHeader(Header node) {
        return true;
    }
    protected virtual void LeaveHeader(Header node) {
    }
    protected virtual bool CanEnterFooter(Footer node) {
        return true;
    }
    protected virtual void LeaveFooter(Footer node) {
    }
    protected virtual bool CanEnterSidebar(Sidebar node) {
        return true;
    }
    protected virtual void LeaveSidebar(Sidebar node) {
    }
    protected virtual bool CanEnterFigure(Figure node) {
        return true;
    }
    protected virtual void LeaveFigure(Figure node) {
    }
    protected virtual bool CanEnterCaption(Caption node) {
        return true;
    }
    protected virtual void LeaveCaption(Caption node) {
    }
    protected virtual bool CanEnterNote(Note node) {
        return true;
    }
    protected virtual void LeaveNote(Note node) {
    }
    protected virtual bool CanEnterWarning(Warning node) {
        return true;
    }
    protected virtual void LeaveWarning(Warning node) {
    }
    protected virtual bool CanEnterTip(Tip node) {
        return true;
    }
    protected virtual void LeaveTip(Tip node) {
    }
    /// <summary>
    /// A false return skips the form's inputs, buttons and other nested elements in one step, since
    /// their hooks are reached only through recursion.
    /// </summary>
    protected virtual bool CanEnterForm(Form node) {
        return true;
    }
    protected virtual void LeaveForm(Form node) {
    }
    protected virtual bool CanEnterInput(Input node) {
        return true;
    }
    protected virtual void LeaveInput(Input node) {
    }
    protected virtual bool CanEnterButton(Button node) {
        return true;
    }
    protected virtual void LeaveButton(Button node) {
    }
    protected virtual bool CanEnterSelect(Select2 node) {
        return true;
    }
    protected virtual void LeaveSelect(Select2 node) {
    }
    protected virtual bool CanEnterOption(Option node) {
        return true;
    }
    protected virtual void LeaveOption(Option node) {
    }
    protected virtual bool CanEnterLabel(Label node) {
        return true;
    }
    protected virtual void LeaveLabel(Label node) {
    }
    protected virtual bool CanEnterField(Field node) {
        return true;
    }
    protected virtual void LeaveField(Field node) {
    }
    protected virtual bool CanEnterFrame(Frame2 node) {
        return true;
    }
    protected virtual void LeaveFrame(Frame2 node) {
    }
    protected virtual bool CanEnterScript(Script node) {
        return true;
    }
    protected virtual void LeaveScript(Script node) {
    }
    /// <summary>
    /// Style elements are entered by default, so any text inside them reaches the text overload.
    /// Returning false keeps that text out.
    /// </summary>
    protected virtual bool CanEnterStyle(Style node) {
        return true;
    }
    protected virtual void LeaveStyle(Style node) {
    }
    protected virtual bool CanEnterMedia(Media node) {
        return true;
    }
    protected virtual void LeaveMedia(Media node) {
    }
    protected virtual bool CanEnterAnchor(Anchor2 node) {
        return true;
    }
    protected virtual void LeaveAnchor(Anchor2 node) {
    }
    /// <summary>
    /// Receives the element cast to BufferHandle by the BufferHandle branch in Walk.
    /// </summary>
    protected virtual bool CanEnterMeta(BufferHandle node) {
        return true;
    }
    protected virtual void LeaveMeta(BufferHandle node) {
    }
    protected virtual bool CanEnterHead(Head node) {
        return true;
    }
    protected virtual void LeaveHead(Head node) {
    }
    protected virtual bool CanEnterTitle(Title node) {
        return true;
    }
    protected virtual void LeaveTitle(Title node) {
    }
    /// <summary>
    /// The body's children are walked only when this returns true. Returning false skips all of
    /// them while LeaveBody still runs.
    /// </summary>
    protected virtual bool CanEnterBody(Body node) {
        return true;
    }
    /// <summary>
    /// Runs after every descendant of the body has been walked.
    /// </summary>
    protected virtual void LeaveBody(Body node) {
    }
    protected virtual bool CanEnterSpan(Span node) {
        return true;
    }
    protected virtual void LeaveSpan(Span node) {
    }
    protected virtual bool CanEnterDivision(Division node) {
        return true;
    }
    protected virtual void LeaveDivision(Division node) {
    }
    protected virtual bool CanEnterPreformatted(Preformatted node) {
        return true;
    }
    protected virtual void LeavePreformatted(Preformatted node) {
    }
    protected virtual bool CanEnterAddress(Address node) {
        return true;
    }
    protected virtual void LeaveAddress(Address node) {
    }
    protected virtual bool CanEnterAbbreviation(Abbreviation node) {
        return true;
    }
    protected virtual void LeaveAbbreviation(Abbreviation node) {
    }
    protected virtual bool CanEnterCitation(Citation node) {
        return true;
    }
    protected virtual void LeaveCitation(Citation node) {
    }
    protected virtual bool CanEnterDefinition(Definition node) {
        return true;
    }
    protected virtual void LeaveDefinition(Definition node) {
    }
    protected virtual bool CanEnterSubscript(Subscript node) {
        return true;
    }
    protected virtual void LeaveSubscript(Subscript node) {
    }
    protected virtual bool CanEnterSuperscript(Superscript node) {
        return true;
    }
    protected virtual void LeaveSuperscript(Superscript node) {
    }
    protected virtual bool CanEnterUnderline(Underline node) {
        return true;
    }
    protected virtual void LeaveUnderline(Underline node) {
    }
    protected virtual bool CanEnterStrike(Strike node) {
        return true;
    }
    protected virtual void LeaveStrike(Strike node) {
    }
    /// <summary>
    /// Inline hooks such as this one nest inside paragraph or heading hooks. Their Leave call comes
    /// before the enclosing element's Leave.
    /// </summary>
    protected virtual bool CanEnterMark(Mark node) {
        return true;
    }
    protected virtual void LeaveMark(Mark node) {
    }
    protected virtual bool CanEnterRuby(Ruby node) {
        return true;
    }
    protected virtual void LeaveRuby(Ruby node) {
    }
    protected virtual bool CanEnterParam(Param node) {
        return true;
    }
    protected virtual void LeaveParam(Param node) {
    }
    protected virtual bool CanEnterTime(Time node) {
        return true;
    }
    protected virtual void LeaveTime(Time node) {
    }
    protected virtual bool CanEnterData(Data node) {
        return true;
    }
    protected virtual void LeaveData(Data node) {
    }
    protected virtual bool CanEnterProgress(Progress node) {
        return true;
    }
    protected virtual void LeaveProgress(Progress node) {
    }
    protected virtual bool CanEnterMeter(Meter node) {
        return true;
    }
    protected virtual void LeaveMeter(Meter node) {
    }
    protected virtual bool CanEnterCanvas(Canvas node) {
        return true;
    }
    protected virtual void LeaveCanvas(Canvas node) {
    }
    protected virtual bool CanEnterEmbed(Embed node) {
        return true;
    }
    protected virtual void LeaveEmbed(Embed node) {
    }
    /// <summary>
    /// Last hook consulted in the entry chain; default true lets nested content of the element be
    /// walked.
    /// </summary>
    protected virtual bool CanEnterObject(Object node) {
        return true;
    }
    /// <summary>
    /// Called from the final branch of the leave chain; the default does nothing, so without an
    /// override the walk ends here silently for these elements.
    /// </summary>
    protected virtual void LeaveObject(Object node) {
    }
}
