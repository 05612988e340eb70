/*
 * Builds a document tree from tokens it pulls off a tokenizer. Each token is handed to the current
 * insertion-mode object, which calls back into the public helpers here to create, place and pop
 * nodes. These callbacks share a stack of open elements, a list of active formatting entries in
 * which null entries act as markers, a stack of template modes, the current and saved insertion
 * modes, and the head, form and context elements. ParseDocument and ParseFragment reset that
 * state, then call ProcessToken in a loop until StopProcessing clears isProcessing.
 */
using System;
using System.Collections.Generic;

internal sealed partial class HtmlTreeBuilder : syn
{
    /// <summary>
    /// The verdict a classifier returns for one open element during ScanOpenElements: keep walking,
    /// stop with true, or stop with false.
    /// </summary>
    private enum ScopeMatch
    {
        Continue = 0,
        Found = 1,
        Boundary = 2
    }

    /// <summary>
    /// Every boundary test compares names by reference, so a name only matches the shared efm
    /// instance from uiu.uiz, never an equal but distinct object. scopeBoundaryTest and
    /// tableScopeBoundaryTest test the same three names.
    /// </summary>
    public HtmlTreeBuilder(sdm a) : base(a)
    {
        scopeBoundaryTest = name => IsAnyOf(name, uiu.uiz.evyi, uiu.uiz.ewbj, uiu.uiz.ewck);
        formattingBoundaryTest = name => ReferenceEquals(uiu.uiz.ewbw, name);
        buttonScopeBoundaryTest = name => IsAnyOf(name, uiu.uiz.evzh, uiu.uiz.evzi);
        tableScopeBoundaryTest = name => IsAnyOf(name, uiu.uiz.evyi, uiu.uiz.ewbj, uiu.uiz.ewck);
        impliedEndTagTest = name => IsAnyOf(name, uiu.uiz.ewbn, uiu.uiz.ewbo, uiu.uiz.ewbp);
        tableBodyScopeTest = name => IsAnyOf(name, uiu.uiz.ewbr, uiu.uiz.ewbs);
        selectScopeTest = name => IsAnyOf(name, uiu.uiz.evyu, uiu.uiz.evyv, uiu.uiz.evyw, uiu.uiz.evyx, uiu.uiz.evyy, uiu.uiz.evyz);
    }

    /// <summary>
    /// This is a linear search by reference. An empty candidate list always gives false, and a null
    /// name matches only if a null is among the candidates.
    /// </summary>
    private static bool IsAnyOf(efm name, params efm[] names)
    {
        foreach (efm candidate in names)
        {
            if (ReferenceEquals(candidate, name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each call replaces the open stack, template modes, formatting list, insertion mode and
    /// tokenizer. The loop ends only when an insertion mode calls StopProcessing, and the result is
    /// the builder's document eomj.
    /// </summary>
    public override afn ParseDocument(smg a)
    {
        OpenElements = new nfq();
        TemplateInsertionModes = new aww();
        ActiveFormattingElements = new utw();
        InsertionMode = nfr.djym;
        Tokenizer = new icl(a, eoms());
        isProcessing = true;
        // When the active document's content type equals either of two constants, a token built
        // from the name evzf is processed first. The tokenizer is then switched to PlainText, so
        // all remaining input is read as text.
        if (uiu.ujj.ewvm.Equals(dyn.ayif(eomi.ActiveDocument.ContentType)) || uiu.ujj.ewvv.Equals(dyn.ayif(eomi.ActiveDocument.ContentType)))
        {
            ProcessToken(mdq.dewr(uiu.uiz.evzf.baaj()));
            GetTokenizer().bwcx(giu.PlainText);
        }

        while (isProcessing)
        {
            mdq token = Tokenizer.bwcp();
            ProcessToken(token);
        }

        return eomj;
    }

    /// <summary>
    /// Builds a new document that takes the current one's URI, location and content type, and swaps
    /// it into eomj, so all later insertions land there. With a context element b, a synthetic root
    /// named evyi becomes the sole open element and is returned. With b null no root is made, and
    /// the whole new document is returned.
    /// </summary>
    public override ElementNode ParseFragment(smg a, HtmlElement b)
    {
        afn document = eomj.Implementation.__n5eaae581530cb4d678a7e14e(eomj.DocumentURI, null, null);
        document.Location = eomj.Location;
        if (b != null && b.aqxy != null)
        {
            document.adre(b.aqxy.adrd());
        }

        document.ContentType = eomj.ContentType;
        eomj = document;

        OpenElements = new nfq();
        ActiveFormattingElements = new utw();
        InsertionMode = nfr.djym;
        // The flag stays set on this builder after the parse. AdjustedCurrentNode combines it with
        // contextElement.
        isFragmentParsing = true;
        contextElement = b;
        isProcessing = true;
        Tokenizer = new icl(a, eoms());
        HtmlElement root = null;
        if (b != null)
        {
            efm name = b.buzd;
            // The tokenizer's start state is chosen from the context name. Two names give Rcdata,
            // five give Rawtext and one gives ScriptData. Every other name, including the two
            // tested separately below, starts in Data.
            if (IsAnyOf(name, uiu.uiz.evyk, uiu.uiz.ewcb))
            {
                Tokenizer.bwcx(giu.Rcdata);
            }
            else if (IsAnyOf(name, uiu.uiz.ewaz, uiu.uiz.ewcu, uiu.uiz.ewcn, uiu.uiz.evyo, uiu.uiz.ewct))
            {
                Tokenizer.bwcx(giu.Rawtext);
            }
            else if (ReferenceEquals(uiu.uiz.ewci, name))
            {
                Tokenizer.bwcx(giu.ScriptData);
            }
            else if (ReferenceEquals(uiu.uiz.ewcj, name))
            {
                Tokenizer.bwcx(giu.Data);
            }
            else if (ReferenceEquals(uiu.uiz.ewcp, name))
            {
                Tokenizer.bwcx(giu.Data);
            }
            else
            {
                Tokenizer.bwcx(giu.Data);
            }

            root = eomj.adrh(b.NamespaceURI, uiu.uiz.evyi.baaj());
            eomj.aqze(root);
            OpenElements.djxz(root);
            // A jqm context pushes template mode djzd before the reset, so the reset can read it
            // if it meets an ewck entry.
            if (b is jqm)
            {
                GetTemplateInsertionModes().Push(nfr.djzd);
            }
            // Passing true makes the reset judge the synthetic root by the context element's name
            // instead.
            ResetInsertionMode(true);
            // Climbs from the context through element parents and records the nearest pjp as the
            // form element. CreateNamespacedElement can then link new elements to it. The climb
            // stops at the first parent that is not an HtmlElement.
            for (HtmlElement node = b; node != null; node = node.ParentNode as HtmlElement)
            {
                if (node is pjp)
                {
                    SetFormElement(node);
                    break;
                }
            }
        }

        while (isProcessing)
        {
            mdq token = Tokenizer.bwcp();
            ProcessToken(token);
        }

        if (b != null)
        {
            return root;
        }
        return eomj;
    }

    /// <summary>
    /// The token is stored in currentToken before dispatch, because ReportUnexpectedMode,
    /// ParseGenericText and AdoptionAgency read it back. The current mode handles the token when
    /// there is no adjusted current node or that node is in namespace ewwf. Any other namespace
    /// goes to the fixed mode djzj. The mode's return value is passed through unchanged.
    /// </summary>
    public bool ProcessToken(mdq a)
    {
        currentToken = a;
        HtmlElement node = AdjustedCurrentNode();
        if (node == null || ReferenceEquals(node.NamespaceURI, uiu.ujo.ewwf))
        {
            return InsertionMode.__n8d3fcd68ca44e8e72a8507be(a, this);
        }
        return nfr.djzj.__n8d3fcd68ca44e8e72a8507be(a, this);
    }

    /// <summary>
    /// The element gets no attributes. It is placed at the adjusted insertion target and pushed by
    /// InsertNode.
    /// </summary>
    public HtmlElement InsertElementFromName(string e)
    {
        HtmlElement element = eomj.adrg(e);
        InsertNode(element);
        return element;
    }

    /// <summary>
    /// The comment is appended when the location has no reference node (fbkh), and otherwise
    /// inserted before that node. Comments are never pushed on the open stack.
    /// </summary>
    public ElementNode InsertComment(mdq.mdy a)
    {
        iie comment = eomj.adrk(a.dext());
        comment.bxjg(a.dexr);
        vex location = GetAdjustedInsertionTarget();
        if (location.fbkh() == null)
        {
            location.fbkg().aqze(comment);
        }
        else
        {
            location.fbkg().aqzb(comment, location.fbkh());
        }
        return comment;
    }

    /// <summary>
    /// Skips insertion-location logic and foster parenting, and appends straight to b.
    /// </summary>
    public ElementNode InsertCommentInto(mdq.mdy a, ElementNode b)
    {
        iie comment = eomj.adrk(a.dext());
        comment.bxjg(a.dexr);
        b.aqze(comment);
        return comment;
    }

    /// <summary>
    /// Appends to the document node whatever is open.
    /// </summary>
    public ElementNode AppendComment(mdq.mdy a)
    {
        iie comment = eomj.adrk(a.dext());
        comment.bxjg(a.dexr);
        eomj.aqze(comment);
        return comment;
    }

    public void InsertCharacters(mdq.mdz a)
    {
        vex location = GetAdjustedInsertionTarget();
        // In the DOM numbering, node type 9 is a document node. Characters aimed there are dropped
        // with no text node made.
        if (location.fbkg().NodeType == 9)
        {
            return;
        }
        // A run of characters is appended to an existing trailing text node (type 3) rather than
        // adding a sibling, so adjacent character tokens merge into one node. This only applies
        // when appending at the end, not when the insertion point is before a reference node.
        if (location.fbkh() == null && location.fbkg().LastChild != null && location.fbkg().LastChild.NodeType == 3)
        {
            ((axx)(object)location.fbkg().LastChild).__n6f9a28f2bc252fa0ae672941(a.dexy());
            return;
        }
        // Otherwise a new text node is placed like any other node: appended, or inserted before
        // the reference node.
        jdv text = eomj.adrj(a.dexy());
        if (location.fbkh() == null)
        {
            location.fbkg().aqze(text);
            return;
        }
        location.fbkg().aqzb(text, location.fbkh());
    }

    /// <summary>
    /// Creates the element in namespace b and copies each token attribute as a name/value string
    /// pair. The element is linked to the recorded form element only when three things hold: its
    /// name is one of the ten listed, a form element is recorded, and the element is an xdn.
    /// Nothing is inserted or pushed here.
    /// </summary>
    public HtmlElement CreateNamespacedElement(mdq.mdx a, string b)
    {
        HtmlElement element = eomj.adrh(b, a.dexa());
        foreach (mdq.mdt.mdv attribute in a.dewz)
        {
            element.buzi(attribute.dexm.ToString(), attribute.dexn.ToString());
        }

        efm name = a.dexc();
        if (IsAnyOf(name, uiu.uiz.ewbw, uiu.uiz.ewcg, uiu.uiz.ewbv, uiu.uiz.ewcc, uiu.uiz.ewbu, uiu.uiz.ewbb, uiu.uiz.ewcd, uiu.uiz.ewbx, uiu.uiz.ewcb, uiu.uiz.eway))
        {
            if (GetFormElement() != null)
            {
                xdn formAssociated = element as xdn;
                if (formAssociated != null)
                {
                    formAssociated.__n96a4284e3c34f9f8b381a9a4(GetFormElement());
                }
            }
        }
        return element;
    }

    /// <summary>
    /// Creates the element by name alone, with no namespace argument. Each attribute is built as a
    /// separate node. An xgb with fref code 5 or 14 skips only that attribute, so the remaining
    /// attributes still apply. Any other code is rethrown.
    /// </summary>
    public HtmlElement CreateForeignElement(mdq.mdx a)
    {
        HtmlElement element = eomj.adrg(a.dexa());
        foreach (mdq.mdt.mdv attribute in a.dewz)
        {
            try
            {
                fan attr = eomj.adrn(attribute.dexm.ToString());
                attr.Value = attribute.dexn.ToString();
                element.buzp(attr);
            }
            catch (xgb ex)
            {
                if (ex.fref() != 5 && ex.fref() != 14)
                {
                    throw;
                }
            }
        }
        return element;
    }

    /// <summary>
    /// Goes through CreateForeignElement, so attributes get that per-attribute error handling.
    /// InsertNode then places and pushes the element.
    /// </summary>
    public HtmlElement InsertElementFromTag(mdq.mdx a)
    {
        HtmlElement element = CreateForeignElement(a);
        InsertNode(element);
        return element;
    }

    public HtmlElement InsertNamespacedElement(mdq.mdx a, string b)
    {
        HtmlElement element = CreateNamespacedElement(a, b);
        InsertNode(element);
        return element;
    }

    /// <summary>
    /// Attaching comes before the push, so the insertion target is still computed from the previous
    /// current node. Reversing the two steps would make the element its own parent.
    /// </summary>
    public HtmlElement InsertNode(HtmlElement a)
    {
        vex location = GetAdjustedInsertionTarget();
        if (location.fbkh() == null)
        {
            location.fbkg().aqze(a);
        }
        else
        {
            location.fbkg().aqzb(a, location.fbkh());
        }
        OpenElements.djxz(a);
        return a;
    }

    public void PushOpenElement(HtmlElement a)
    {
        OpenElements.djxz(a);
    }

    public HtmlElement PopOpenElement()
    {
        return OpenElements.djya();
    }

    public nfq GetOpenElements()
    {
        return OpenElements;
    }

    /// <summary>
    /// Pops one element at a time and stops after popping the first whose name is in a, so the
    /// match itself is removed. If nothing matches, the whole stack is emptied and false is
    /// returned.
    /// </summary>
    public bool PopUntilAnyOf(efm[] a)
    {
        while (OpenElements.djyc() != 0)
        {
            HtmlElement element = OpenElements.djya();
            if (Array.IndexOf(a, element.buzd) != -1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Like PopUntilAnyOf, but it matches one instance by reference. If a is not open, every
    /// element is popped.
    /// </summary>
    public bool PopUntilElement(HtmlElement a)
    {
        while (OpenElements.djyc() != 0)
        {
            if (ReferenceEquals(OpenElements.djya(), a))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike PopUntilAnyOf, it reads the top before popping, so the matching element stays on the
    /// stack. If nothing matches, the stack is left empty and the result is false.
    /// </summary>
    public bool ScanForAnyOf(efm[] a)
    {
        while (OpenElements.djyc() != 0)
        {
            HtmlElement element = OpenElements.djyb();
            if (Array.IndexOf(a, element.buzd) != -1)
            {
                return true;
            }
            OpenElements.djya();
        }
        return false;
    }

    /// <summary>
    /// Pops until the top element is in namespace ewwf and leaves that element in place. It returns
    /// false after emptying the stack.
    /// </summary>
    public bool PopForeignElements()
    {
        while (OpenElements.djyc() != 0)
        {
            if (ReferenceEquals(OpenElements.djyb().NamespaceURI, uiu.ujo.ewwf))
            {
                return true;
            }
            OpenElements.djya();
        }
        return false;
    }

    public HtmlElement CurrentNode()
    {
        return OpenElements.djyb();
    }

    /// <summary>
    /// While a fragment parse has only its synthetic root open, the context element stands in for
    /// the current node. ProcessToken then dispatches by the context's namespace.
    /// </summary>
    public HtmlElement AdjustedCurrentNode()
    {
        if (GetOpenElements().djyc() == 1 && IsFragmentCase())
        {
            return contextElement;
        }
        return CurrentNode();
    }

    public icl GetTokenizer()
    {
        return Tokenizer;
    }

    public void SetInsertionMode(nfr a)
    {
        InsertionMode = a;
    }

    /// <summary>
    /// There is a single slot, so a second save before a restore overwrites the first.
    /// </summary>
    public void SaveInsertionMode()
    {
        SavedInsertionMode = InsertionMode;
    }

    public void RestoreInsertionMode()
    {
        InsertionMode = SavedInsertionMode;
    }

    public bool GetFramesetOk()
    {
        return framesetOkFlag;
    }

    public void SetFramesetOk(bool a)
    {
        framesetOkFlag = a;
    }

    public HtmlElement GetHeadElement()
    {
        return headElement;
    }

    public void SetHeadElement(HtmlElement a)
    {
        headElement = a;
    }

    public HtmlElement GetFormElement()
    {
        return formElement;
    }

    public void SetFormElement(HtmlElement a)
    {
        formElement = a;
    }

    public nfr GetInsertionMode()
    {
        return InsertionMode;
    }

    public bool HasNamedElementInScope(efm a)
    {
        return IsInScope(name => ReferenceEquals(a, name));
    }

    /// <summary>
    /// The match is tested before the boundary, so an element that is both the target and a
    /// boundary counts as found. Example: a search for evyi with evyi open returns true, though
    /// evyi is also a boundary name.
    /// </summary>
    private bool IsInScope(KeySelector<efm, bool> match)
    {
        return ScanOpenElements(name =>
        {
            if (match(name))
            {
                return ScopeMatch.Found;
            }
            if (scopeBoundaryTest(name))
            {
                return ScopeMatch.Boundary;
            }
            return ScopeMatch.Continue;
        });
    }

    /// <summary>
    /// Same as above, with a second boundary set tested after the base set.
    /// </summary>
    private bool IsInScope(KeySelector<efm, bool> match, KeySelector<efm, bool> extraBoundary)
    {
        return ScanOpenElements(name =>
        {
            if (match(name))
            {
                return ScopeMatch.Found;
            }
            if (scopeBoundaryTest(name))
            {
                return ScopeMatch.Boundary;
            }
            if (extraBoundary(name))
            {
                return ScopeMatch.Boundary;
            }
            return ScopeMatch.Continue;
        });
    }

    public bool HasNamedElementInFormattingScope(efm a)
    {
        return IsInScope(name => ReferenceEquals(a, name), formattingBoundaryTest);
    }

    /// <summary>
    /// Each of these three searches for any name from one fixed set, bounded by
    /// tableScopeBoundaryTest through ScopeContains.
    /// </summary>
    public bool HasElementInButtonScope()
    {
        return ScopeContains(impliedEndTagTest);
    }

    public bool HasElementInSelectScope()
    {
        return ScopeContains(selectScopeTest);
    }

    public bool HasElementInTableBodyScope()
    {
        return ScopeContains(tableBodyScopeTest);
    }

    public bool ScopeContainsNamed(efm a)
    {
        return ScopeContains(name => ReferenceEquals(a, name));
    }

    /// <summary>
    /// Uses tableScopeBoundaryTest as the boundary. That test holds the same names as
    /// scopeBoundaryTest, so for a given target this gives the same answer as the one-argument
    /// IsInScope.
    /// </summary>
    private bool ScopeContains(KeySelector<efm, bool> match)
    {
        return ScanOpenElements(name =>
        {
            if (match(name))
            {
                return ScopeMatch.Found;
            }
            if (tableScopeBoundaryTest(name))
            {
                return ScopeMatch.Boundary;
            }
            return ScopeMatch.Continue;
        });
    }

    public bool HasNamedElementInButtonScope(efm a)
    {
        return IsInScope(name => ReferenceEquals(a, name), buttonScopeBoundaryTest);
    }

    /// <summary>
    /// Has no boundary, so it is true whenever an ewbx entry appears anywhere in the stack's
    /// enumeration.
    /// </summary>
    public bool HasOpenSelectInScope()
    {
        return ScanOpenElements(name => ReferenceEquals(uiu.uiz.ewbx, name) ? ScopeMatch.Found : ScopeMatch.Continue);
    }

    /// <summary>
    /// Stops at the first Found or Boundary verdict. If only Continue verdicts come back, including
    /// on an empty stack, the result is false. The walk follows the open collection's enumeration
    /// order, and that order decides which elements a boundary hides.
    /// </summary>
    private bool ScanOpenElements(KeySelector<efm, ScopeMatch> classify)
    {
        foreach (HtmlElement element in GetOpenElements())
        {
            ScopeMatch result = classify(element.buzd);
            if (result == ScopeMatch.Found)
            {
                return true;
            }
            if (result == ScopeMatch.Boundary)
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Tests only the name against a fixed set and ignores the namespace. AdoptionAgency uses it to
    /// pick the furthest block.
    /// </summary>
    public bool IsSpecialElement(HtmlElement a)
    {
        efm name = a.buzd;
        return IsAnyOf(name,
            uiu.uiz.evzc, uiu.uiz.ewcy, uiu.uiz.ewbi, uiu.uiz.evyq, uiu.uiz.evyt, uiu.uiz.evyl, uiu.uiz.ewcz, uiu.uiz.ewda,
            uiu.uiz.evzg, uiu.uiz.evyp, uiu.uiz.ewau, uiu.uiz.ewbw, uiu.uiz.ewbk, uiu.uiz.ewdb, uiu.uiz.ewbm, uiu.uiz.ewbl,
            uiu.uiz.ewdc, uiu.uiz.evzm, uiu.uiz.ewdd, uiu.uiz.ewde, uiu.uiz.evzp, uiu.uiz.evzk, uiu.uiz.evzl, uiu.uiz.ewba,
            uiu.uiz.ewcg, uiu.uiz.evzo, uiu.uiz.evzn, uiu.uiz.evzb, uiu.uiz.ewbt, uiu.uiz.ewdf, uiu.uiz.ewcm, uiu.uiz.evyu,
            uiu.uiz.evyv, uiu.uiz.evyw, uiu.uiz.evyx, uiu.uiz.evyy, uiu.uiz.evyz, uiu.uiz.evyj, uiu.uiz.evza, uiu.uiz.ewdg,
            uiu.uiz.evze, uiu.uiz.evyi, uiu.uiz.ewaz, uiu.uiz.eway, uiu.uiz.ewbv, uiu.uiz.ewcs, uiu.uiz.evzj, uiu.uiz.evym,
            uiu.uiz.ewdh, uiu.uiz.ewdi, uiu.uiz.ewdj, uiu.uiz.evyn, uiu.uiz.evys, uiu.uiz.ewcu, uiu.uiz.ewcn, uiu.uiz.ewcj,
            uiu.uiz.ewbb, uiu.uiz.evzh, uiu.uiz.evzd, uiu.uiz.ewbc, uiu.uiz.ewcp, uiu.uiz.evzf, uiu.uiz.ewci, uiu.uiz.evyr,
            uiu.uiz.ewbx, uiu.uiz.evyo, uiu.uiz.ewdk, uiu.uiz.ewbj, uiu.uiz.ewbn, uiu.uiz.ewbr, uiu.uiz.ewck, uiu.uiz.ewcb,
            uiu.uiz.ewbp, uiu.uiz.ewbs, uiu.uiz.ewbo, uiu.uiz.evyk, uiu.uiz.ewbq, uiu.uiz.evzi, uiu.uiz.ewav, uiu.uiz.ewct);
    }

    /// <summary>
    /// Counts entries equal to a by IsSameElement, from the enumerator's start up to the first
    /// marker. On the third match that entry is removed before a is added, so at most three equal
    /// entries remain. Example: with three equal entries already present, one is dropped and a
    /// makes three again.
    /// </summary>
    public void AddActiveFormatting(HtmlElement a)
    {
        int matches = 0;
        IEnumerator<HtmlElement> entries = ActiveFormattingElements.eyza();
        while (entries.MoveNext())
        {
            HtmlElement entry = entries.Current;
            if (entry == null)
            {
                break;
            }
            if (IsSameElement(a, entry))
            {
                matches++;
            }
            if (matches == 3)
            {
                ActiveFormattingElements.__nd1d79981f6aa4b48d1a66e1b(entry);
                break;
            }
        }
        ActiveFormattingElements.__n8b7e51a1aa2c307e999aefb7(a);
    }

    /// <summary>
    /// Two elements match when they share the same name instance, have equal attribute counts, and
    /// every attribute of a is found on b by name with an identical value. Attribute order is
    /// ignored, so x=1,y=2 equals y=2,x=1.
    /// </summary>
    private bool IsSameElement(HtmlElement a, HtmlElement b)
    {
        if (!ReferenceEquals(a.buzd, b.buzd))
        {
            return false;
        }
        if (a.Attributes.Length != b.Attributes.Length)
        {
            return false;
        }
        foreach (fan attribute in a.Attributes)
        {
            fan other = b.buzo(attribute.Name);
            if (other == null)
            {
                return false;
            }
            if (attribute.Value != other.Value)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns early when the list is empty or its last entry is a marker or still open. Otherwise
    /// it walks backward to just after the last marker or open entry, then walks forward. Each
    /// entry it passes is rebuilt as a clone inserted at the current position, and the clone
    /// replaces the entry in the list, up to the last index.
    /// </summary>
    public void ReconstructActiveFormatting()
    {
        if (ActiveFormattingElements.Count == 0)
        {
            return;
        }
        HtmlElement entry = ActiveFormattingElements.eyzb();
        if (entry == null || IsOnStack(entry))
        {
            return;
        }
        int index = ActiveFormattingElements.Count - 1;
        bool atFirst = false;
        do
        {
            // Example with [marker, f1, f2] and nothing open: the backward walk stops at index 0
            // on the marker, and the forward walk clones f1 at 1, then f2 at 2. With [f1, f2],
            // index 0 is reached and atFirst makes the forward walk clone f1 without first
            // advancing.
            if (index == 0)
            {
                atFirst = true;
                break;
            }
            entry = ActiveFormattingElements.__neaed9deb38c3f25539bee914(--index);
        } while (entry != null && !IsOnStack(entry));

        do
        {
            if (!atFirst)
            {
                entry = ActiveFormattingElements.__neaed9deb38c3f25539bee914(++index);
            }
            atFirst = false;
            // The clone goes through InsertElementFromName, so it is pushed on the open stack. Its
            // attributes are created by the entry's owner document (aqxy) and copied over.
            HtmlElement clone = InsertElementFromName(entry.buzd.baaj());
            foreach (fan attribute in entry.Attributes)
            {
                fan copy = entry.aqxy.adrn(attribute.Name);
                copy.Value = attribute.Value;
                clone.Attributes.ccuj(copy);
            }
            ActiveFormattingElements.__n3fee864fb28a27788eb8ad15(index, clone);
        } while (index != ActiveFormattingElements.Count - 1);
    }

    /// <summary>
    /// Removes each entry the enumerator reaches, through the position the enumerator reports. The
    /// first marker is removed too, and then the loop stops. With no marker, the whole list is
    /// cleared.
    /// </summary>
    public void ClearActiveFormattingToMarker()
    {
        ksd<HtmlElement> entries = (ksd<HtmlElement>)ActiveFormattingElements.eyza();
        while (entries.MoveNext())
        {
            HtmlElement entry = entries.Current;
            ActiveFormattingElements.__n3f4bee86ab7ac1071c7cdfd7(entries.cwgd());
            if (entry == null)
            {
                break;
            }
        }
    }

    public bool RemoveActiveFormatting(HtmlElement a)
    {
        return ActiveFormattingElements.__nd1d79981f6aa4b48d1a66e1b(a);
    }

    public bool IsInActiveFormatting(HtmlElement a)
    {
        IEnumerator<HtmlElement> entries = ActiveFormattingElements.eyza();
        while (entries.MoveNext())
        {
            if (ReferenceEquals(entries.Current, a))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only entries before the first marker are searched, so an entry behind a marker is never
    /// returned.
    /// </summary>
    public HtmlElement FindActiveFormatting(efm a)
    {
        IEnumerator<HtmlElement> entries = ActiveFormattingElements.eyza();
        while (entries.MoveNext())
        {
            HtmlElement entry = entries.Current;
            if (entry == null)
            {
                break;
            }
            if (ReferenceEquals(entry.buzd, a))
            {
                return entry;
            }
        }
        return null;
    }

    /// <summary>
    /// A marker is a null entry, and the scans in this class stop at it.
    /// </summary>
    public void InsertMarker()
    {
        ActiveFormattingElements.__n8b7e51a1aa2c307e999aefb7((HtmlElement)null);
    }

    public bool IsOnStackByName(efm a)
    {
        foreach (HtmlElement element in OpenElements)
        {
            if (ReferenceEquals(element.buzd, a))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsOnStack(HtmlElement a)
    {
        foreach (HtmlElement element in OpenElements)
        {
            if (ReferenceEquals(element, a))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The names ClearStackBackTo may pop. Any other name halts the popping.
    /// </summary>
    private static bool IsClearableElement(efm name)
    {
        return IsAnyOf(name, uiu.uiz.evzm, uiu.uiz.evzl, uiu.uiz.evzj, uiu.uiz.ewca, uiu.uiz.ewbz, uiu.uiz.evzd, uiu.uiz.ewaq, uiu.uiz.ewao);
    }

    /// <summary>
    /// With a name, pops until the current node has that name, but returns early, without popping,
    /// at any name outside the clearable set. With null, pops while the current node's name is
    /// clearable.
    /// </summary>
    public void ClearStackBackTo(efm a)
    {
        if (a != null)
        {
            while (!ReferenceEquals(CurrentNode().buzd, a))
            {
                if (!IsClearableElement(CurrentNode().buzd))
                {
                    return;
                }
                PopOpenElement();
            }
            return;
        }

        while (IsClearableElement(CurrentNode().buzd))
        {
            PopOpenElement();
        }
    }

    /// <summary>
    /// Reports through ReportUnexpectedMode if the top is not evzd after clearing. Either way it
    /// then pops through the nearest evzd.
    /// </summary>
    public void CloseTable()
    {
        ClearStackBackTo(uiu.uiz.evzd);
        if (!ReferenceEquals(CurrentNode().buzd, uiu.uiz.evzd))
        {
            ReportUnexpectedMode(InsertionMode);
        }
        PopUntilAnyOf(new efm[] { uiu.uiz.evzd });
    }

    public void ClearStackBackToDefault()
    {
        ClearStackBackTo((efm)null);
    }

    public bool AdoptionAgency(efm a)
    {
        // If the current node already has name a, it is popped and removed from the formatting
        // list, and false is returned.
        if (ReferenceEquals(CurrentNode().buzd, a))
        {
            HtmlElement current = CurrentNode();
            PopUntilElement(current);
            if (IsInActiveFormatting(current))
            {
                RemoveActiveFormatting(current);
            }
            return false;
        }

        // At most eight passes run, and each handles the formatting entry named a that is found
        // before a marker.
        int outerLoop = 0;
        while (outerLoop < 8)
        {
            outerLoop++;
            HtmlElement formattingElement = FindActiveFormatting(a);
            // With no such entry, the result comes from the current mode's handler, applied to the
            // stored currentToken.
            if (formattingElement == null)
            {
                return InsertionMode.__nc0709292f6634557bf73c4f5(currentToken, this);
            }
            // An entry that is no longer open is reported and removed, and true is returned. An
            // entry that is open but out of scope is reported and left as is, and false is
            // returned.
            if (!IsOnStack(formattingElement))
            {
                ReportUnexpectedMode(InsertionMode);
                RemoveActiveFormatting(formattingElement);
                return true;
            }
            if (!HasNamedElementInScope(formattingElement.buzd))
            {
                ReportUnexpectedMode(InsertionMode);
                return false;
            }
            // An out-of-order current node is only reported, and processing goes on.
            if (!CurrentNode().Equals(formattingElement))
            {
                ReportUnexpectedMode(InsertionMode);
            }

            // The furthest block is the first special element found while scanning stack indexes
            // from the formatting element up to the count. If there is none, the stack is popped
            // through the formatting element, which is then removed from the list.
            HtmlElement furthestBlock = null;
            int formattingIndex = OpenElements.djyi(formattingElement);
            for (int k = formattingIndex; k < OpenElements.djyc(); k++)
            {
                HtmlElement candidate = OpenElements[k];
                if (IsSpecialElement(candidate))
                {
                    furthestBlock = candidate;
                    break;
                }
            }
            if (furthestBlock == null)
            {
                PopUntilElement(formattingElement);
                RemoveActiveFormatting(formattingElement);
                return true;
            }

            // The common ancestor is the entry one index below the formatting element. The
            // bookmark saves the entry's list position so the replacement returns there.
            HtmlElement commonAncestor = OpenElements[formattingIndex - 1];
            int bookmark = ActiveFormattingElements.IndexOf(formattingElement);
            HtmlElement node = furthestBlock;
            HtmlElement lastNode = furthestBlock;
            int innerLoop = 0;
            int removedIndex = -1;
            // Each pass steps node once by djyk, from node itself while it is open, or else from
            // the index where the previous node was removed. Non-formatting nodes leave the stack.
            // A formatting node is replaced by a fresh copy that takes over its list and stack
            // slots and gets lastNode moved under it. After three passes, formatting nodes are
            // first dropped from the list, so they are removed instead.
            while (true)
            {
                innerLoop++;
                if (IsOnStack(node))
                {
                    node = OpenElements.djyk(node);
                }
                else if (removedIndex != -1)
                {
                    node = OpenElements.djyk(removedIndex);
                    removedIndex = -1;
                }
                if (ReferenceEquals(node, formattingElement))
                {
                    break;
                }
                if (innerLoop > 3 && IsInActiveFormatting(node))
                {
                    RemoveActiveFormatting(node);
                }
                if (!IsInActiveFormatting(node))
                {
                    removedIndex = GetOpenElements().djyi(node);
                    GetOpenElements().djyg(node);
                }
                else
                {
                    HtmlElement replacement = eomj.adrg(node.buzd.baaj());
                    foreach (fan attribute in node.Attributes)
                    {
                        replacement.buzi(attribute.Name, attribute.Value);
                    }
                    commonAncestor.aqze(replacement);
                    ActiveFormattingElements.__n3fee864fb28a27788eb8ad15(ActiveFormattingElements.IndexOf(node), replacement);
                    OpenElements[OpenElements.djyi(node)] = replacement;
                    node = replacement;
                    if (lastNode.ParentNode != null)
                    {
                        lastNode.ParentNode.aqzd(lastNode);
                    }
                    node.aqze(lastNode);
                    lastNode = node;
                }
            }

            // lastNode goes where GetInsertionLocation puts things for the common ancestor, so
            // foster parenting can apply.
            vex location = GetInsertionLocation(commonAncestor);
            if (location.fbkh() != null)
            {
                location.fbkg().aqzb(lastNode, location.fbkh());
            }
            else
            {
                location.fbkg().aqze(lastNode);
            }
            // A copy of the formatting element takes all of the furthest block's children, moved
            // one first child at a time while aqyo holds, and becomes the block's child. The copy
            // replaces the original at the bookmark and is placed on the stack right after the
            // furthest block.
            HtmlElement newElement = eomj.adrg(formattingElement.buzd.baaj());
            foreach (fan attribute in formattingElement.Attributes)
            {
                newElement.buzi(attribute.Name, attribute.Value);
            }
            while (furthestBlock.aqyo())
            {
                newElement.aqze(furthestBlock.FirstChild);
            }
            furthestBlock.aqze(newElement);
            RemoveActiveFormatting(formattingElement);
            ActiveFormattingElements.Insert(bookmark, newElement);
            OpenElements.djyg(formattingElement);
            OpenElements.djyj(OpenElements.djyi(furthestBlock) + 1, newElement);
        }
        // If all eight passes run, true is returned.
        return true;
    }

    public vex GetAdjustedInsertionTarget()
    {
        return GetInsertionLocation((HtmlElement)null);
    }

    /// <summary>
    /// Without foster parenting, or when the target's name is not among the five listed, the target
    /// is the parent. Otherwise the parent is chosen in this order: the content of the last ewck if
    /// it has a higher stack index than the last ewbj; the djyf entry when no ewbj is open; the
    /// table's parent, placing before the table; else the entry djyk gives for the table.
    /// </summary>
    public vex GetInsertionLocation(HtmlElement a)
    {
        HtmlElement target;
        if (a != null)
        {
            target = a;
        }
        else
        {
            target = CurrentNode();
        }

        ElementNode parent = null;
        if (IsFosterParenting() && IsAnyOf(target.buzd, uiu.uiz.ewbj, uiu.uiz.ewbn, uiu.uiz.ewbp, uiu.uiz.ewbo, uiu.uiz.ewbq))
        {
            HtmlElement lastTemplate = GetOpenElements().djyl(uiu.uiz.ewck);
            HtmlElement lastTable = GetOpenElements().djyl(uiu.uiz.ewbj);
            if (lastTemplate != null)
            {
                if (lastTable == null || GetOpenElements().djyi(lastTemplate) > GetOpenElements().djyi(lastTable))
                {
                    parent = ((jqm)lastTemplate).Content;
                    return new vex(parent);
                }
            }
            if (lastTable == null)
            {
                parent = OpenElements.djyf();
                return new vex(parent);
            }
            if (lastTable.ParentNode != null)
            {
                return new vex(lastTable.ParentNode, (ElementNode)lastTable);
            }
            parent = GetOpenElements().djyk(lastTable);
        }
        else
        {
            parent = target;
        }

        // A jqm parent is swapped for its Content, so children of that element go into its
        // content.
        jqm template = parent as jqm;
        if (template != null)
        {
            parent = template.Content;
        }
        return new vex(parent);
    }

    public void ResetTokenizer()
    {
        Tokenizer.bwdb();
    }

    /// <summary>
    /// Replaces any pending table text with a fresh jzu, and GetPendingTableText returns whichever
    /// instance is current.
    /// </summary>
    public void InitializePendingTable()
    {
        pendingTableText = new jzu();
    }

    public jzu GetPendingTableText()
    {
        return pendingTableText;
    }

    public bool IsFosterParenting()
    {
        return fosterParentingEnabled;
    }

    public void SetFosterParenting(bool a)
    {
        fosterParentingEnabled = a;
    }

    public bool IsFragmentCase()
    {
        return isFragmentParsing;
    }

    public aww GetTemplateInsertionModes()
    {
        return TemplateInsertionModes;
    }

    /// <summary>
    /// Returns null on an empty template stack, and ResetInsertionMode assigns that null as the
    /// mode when it meets ewck.
    /// </summary>
    public nfr GetCurrentTemplateMode()
    {
        if (TemplateInsertionModes.Count == 0)
        {
            return null;
        }
        return TemplateInsertionModes.Peek();
    }

    public sdm GetEnvironment()
    {
        return eomi;
    }

    /// <summary>
    /// currentToken must be an mdq.mdx, or the cast throws. The element is inserted and the
    /// tokenizer state set. The present mode is then saved before the switch to djyt, so
    /// RestoreInsertionMode can return to it.
    /// </summary>
    public void ParseGenericText(giu a)
    {
        InsertElementFromTag((mdq.mdx)currentToken);
        Tokenizer.bwcx(a);
        SaveInsertionMode();
        SetInsertionMode(nfr.djyt);
    }

    /// <summary>
    /// The match from the fixed name array fabi stays on top, and only elements above it are
    /// popped.
    /// </summary>
    public void ScanForTableBoundary()
    {
        ScanForAnyOf(uzb.uzc.fabi);
    }

    /// <summary>
    /// Walks the open stack in enumeration order and sets the mode from the first entry whose name
    /// decides it. The djyf entry counts as the last one, and when a is true it is judged by the
    /// context element's name. If the last entry decides nothing, the mode is djys.
    /// </summary>
    public void ResetInsertionMode(bool a)
    {
        bool last = false;
        HtmlElement first = OpenElements.djyf();
        foreach (HtmlElement entry in OpenElements)
        {
            HtmlElement node = entry;
            if (ReferenceEquals(node, first))
            {
                last = true;
                if (a)
                {
                    node = contextElement;
                }
            }

            efm name = node.buzd;
            if (ReferenceEquals(uiu.uiz.ewbx, name))
            {
                if (!last)
                {
                    // Climbs one stack index at a time from an ewbx that is not last. Reaching the
                    // first entry or an ewck gives djzb, and reaching an ewbj gives djzc.
                    HtmlElement ancestor = node;
                    do
                    {
                        if (ReferenceEquals(ancestor, first))
                        {
                            SetInsertionMode(nfr.djzb);
                            return;
                        }
                        ancestor = OpenElements[OpenElements.djyi(ancestor) - 1];
                        if (ReferenceEquals(ancestor.buzd, uiu.uiz.ewck))
                        {
                            SetInsertionMode(nfr.djzb);
                            return;
                        }
                    } while (!ReferenceEquals(ancestor.buzd, uiu.uiz.ewbj));
                    SetInsertionMode(nfr.djzc);
                    return;
                }
                SetInsertionMode(nfr.djzb);
                return;
            }

            // These two names decide only when they are not the last entry. As the last entry,
            // they match none of the later checks and end in djys.
            if (IsAnyOf(name, uiu.uiz.ewbr, uiu.uiz.ewbs))
            {
                if (!last)
                {
                    SetInsertionMode(nfr.djza);
                    return;
                }
            }

            if (ReferenceEquals(uiu.uiz.ewbq, name))
            {
                SetInsertionMode(nfr.djyz);
                return;
            }

            if (IsAnyOf(name, uiu.uiz.ewbn, uiu.uiz.ewbo, uiu.uiz.ewbp))
            {
                SetInsertionMode(nfr.djyy);
                return;
            }

            if (ReferenceEquals(uiu.uiz.ewbk, name))
            {
                SetInsertionMode(nfr.djyw);
                return;
            }

            if (ReferenceEquals(uiu.uiz.ewbl, name))
            {
                SetInsertionMode(nfr.djyx);
                return;
            }

            if (ReferenceEquals(uiu.uiz.ewbj, name))
            {
                SetInsertionMode(nfr.djyu);
                return;
            }

            if (ReferenceEquals(uiu.uiz.ewck, name))
            {
                SetInsertionMode(GetCurrentTemplateMode());
                return;
            }

            if (ReferenceEquals(uiu.uiz.evyj, name))
            {
                if (last)
                {
                    SetInsertionMode(nfr.djys);
                    return;
                }
                SetInsertionMode(nfr.djyp);
                return;
            }

            if (ReferenceEquals(uiu.uiz.evyp, name))
            {
                SetInsertionMode(nfr.djys);
                return;
            }

            if (ReferenceEquals(uiu.uiz.ewcm, name))
            {
                SetInsertionMode(nfr.djzf);
                return;
            }

            // Picks between two modes by whether GetHeadElement returns null.
            if (ReferenceEquals(uiu.uiz.evyi, name))
            {
                if (GetHeadElement() == null)
                {
                    SetInsertionMode(nfr.djyo);
                    return;
                }
                SetInsertionMode(nfr.djyr);
                return;
            }

            if (last)
            {
                SetInsertionMode(nfr.djys);
                return;
            }
        }
    }

    /// <summary>
    /// Both methods pop until a listed name is on top and leave that element in place.
    /// </summary>
    public void ScanForBlockEnd()
    {
        ScanForAnyOf(new efm[] { uiu.uiz.ewbn, uiu.uiz.ewbp, uiu.uiz.ewbo, uiu.uiz.ewck, uiu.uiz.evyi });
    }

    public void ScanForParagraphEnd()
    {
        ScanForAnyOf(new efm[] { uiu.uiz.ewbq, uiu.uiz.ewck, uiu.uiz.evyi });
    }

    /// <summary>
    /// Clears clearable elements off the top and reports if neither ewbr nor ewbs is then current.
    /// It then pops through the nearest of them, clears formatting entries back to the last marker,
    /// and sets mode djyz.
    /// </summary>
    public void CloseCell()
    {
        ClearStackBackToDefault();
        if (!ReferenceEquals(uiu.uiz.ewbr, CurrentNode().buzd) && !ReferenceEquals(uiu.uiz.ewbs, CurrentNode().buzd))
        {
            ReportUnexpectedMode(InsertionMode);
        }
        PopUntilAnyOf(new efm[] { uiu.uiz.ewbr, uiu.uiz.ewbs });
        ClearActiveFormattingToMarker();
        SetInsertionMode(nfr.djyz);
    }

    /// <summary>
    /// Rewrites only attribute names. Each name is replaced in its own builder, and only when
    /// fry.biol returns a different string. The token is cast to mdq.mdt, so other token kinds
    /// throw.
    /// </summary>
    public mdq LowercaseTagNames(mdq a)
    {
        foreach (mdq.mdt.mdv attribute in ((mdq.mdt)a).dewz)
        {
            string name = attribute.dexm.ToString();
            string lowered = fry.biol(name);
            if (name == lowered)
            {
                continue;
            }
            attribute.dexm.Length = 0;
            attribute.dexm.Append(lowered);
        }
        return a;
    }

    /// <summary>
    /// Returns the same token instance untouched.
    /// </summary>
    public mdq ReturnTokenUnchanged(mdq a)
    {
        return a;
    }

    /// <summary>
    /// Calls dexb only when fry.biok returns a string different from the current name, and
    /// otherwise leaves the token as it is.
    /// </summary>
    public mdq NormalizeDoctype(mdq a)
    {
        mdq.mdt tag = (mdq.mdt)a;
        string name = tag.dexa();
        string normalized = fry.biok(name);
        if (name != normalized)
        {
            tag.dexb(normalized);
        }
        return a;
    }

    public mdq PassThroughToken(mdq a)
    {
        return a;
    }

    /// <summary>
    /// The parse loop ends after the current token's processing returns. The tokenizer itself is
    /// left as it is.
    /// </summary>
    public override void StopProcessing()
    {
        isProcessing = false;
    }

    public void FinishParsing()
    {
    }

    /// <summary>
    /// The message is built from the current token's dewn value and the type name of mode a, and
    /// passed to eomt.
    /// </summary>
    public void ReportUnexpectedMode(nfr a)
    {
        eomt(string.Format(StringTable.xlq(-320287624), currentToken.dewn(), a.GetType().__n1757dbefdf6070640ca9d7c4()));
    }

    public void ExitTokenizerState()
    {
        Tokenizer.bwdc();
    }

    public void EnterDataState()
    {
        Tokenizer.bwdd();
    }

    /// <summary>
    /// Feeds the string to the tokenizer (bwde) rather than creating a text node directly.
    /// </summary>
    public override void InsertText(string a)
    {
        Tokenizer.bwde(a);
    }

    public override string ToString()
    {
        // Includes currentToken and the current mode's type name.
        return string.Format(StringTable.xlq(-320287689), currentToken, InsertionMode.GetType().__n1757dbefdf6070640ca9d7c4());
    }
}
