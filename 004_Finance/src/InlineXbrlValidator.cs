/*
 * Validates an inline XBRL document in two layers. The first is element rules walked over the DOM
 * tree: which names may nest where, and which attributes and children are required. The second is
 * model rules over the parsed facts, footnotes, continuations, relationships, contexts and
 * linkbases. RunAllChecks is the single entry point and fixes the order: CollectIds and
 * ValidateContinuations fill the shared idMap, which ValidateRelationships later resolves
 * references against. Each problem goes to the base class's AddError, and DOM-level errors point
 * at the whole document while fact and relationship errors carry the object concerned.
 */
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Inline;
using Aspose.Finance.Xbrl.Validator;
using System;
using System.Collections.Generic;

/// <summary>
/// Findings are collected through the inherited AddError rather than thrown, so one run can report
/// many problems across all checks.
/// </summary>
internal sealed class InlineXbrlValidator : XbrlDocumentAdapter
{
    /// <summary>
    /// Same document handed to the base constructor; every DOM walk starts from its ChildElements
    /// and every model check reads its collections.
    /// </summary>
    private InlineXbrlDocument document;

    /// <summary>
    /// Maps each id seen so far to its owner: a fact or footnote from CollectIds, or a continuation
    /// from ValidateContinuations. The first owner of an id wins, and later holders are reported as
    /// duplicates and never stored, so ValidateRelationships resolves a reference to that first
    /// owner.
    /// </summary>
    private Dictionary<string, object> idMap = new Dictionary<string, object>();

    internal InlineXbrlValidator(InlineXbrlDocument inlineDocument) : base(inlineDocument)
    {
        this.document = inlineDocument;
    }

    /// <summary>
    /// CollectIds must run first so idMap holds fact and footnote ids. ValidateContinuations then
    /// adds continuation ids and checks them against those, and ValidateRelationships reads the
    /// completed map. Since idMap is never cleared, a second call on the same instance would find
    /// every id already present and report each as duplicated.
    /// </summary>
    internal void RunAllChecks()
    {
        this.CollectIds();
        this.ValidateContinuations();
        this.ValidateFootnoteLanguages();
        this.ValidateHeaders();
        this.ValidateFacts();
        this.ValidateRelationships();
        this.ValidateContexts();
        this.ValidateLinkbases();
    }

    /// <summary>
    /// Only direct children of the document with the first looked-up name are examined. For each,
    /// ValidateChildren validates recognised descendants and returns how many header-named elements
    /// it met. A count of zero adds one error per such child, so two of them without any header
    /// give two errors.
    /// </summary>
    private void ValidateHeaders()
    {
        foreach (Element childElement in this.document.ChildElements)
        {
            if (childElement.LocalName.Equals(StringTable2.fmp(1901498381)))
            {
                if (this.ValidateChildren(childElement) != 0)
                {
                    continue;
                }
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineHeaderIllegalMiss, StringTable2.fmp(1901470062), this.document));
            }
        }
    }

    /// <summary>
    /// Dispatches each child by local name to its element check, and recurses only into names
    /// matching none of the branches, adding their header counts. A recognised element is not
    /// descended into here, so header-named elements below one are neither counted nor validated by
    /// this walk. E.g. for wrapper &gt; div &gt; header, the div is recursed, the header is counted
    /// once, and the header's own children are left to ValidateHeaderElement.
    /// </summary>
    private int ValidateChildren(Element element)
    {
        int headerCount = 0;
        foreach (Element childElement in element.ChildElements)
        {
            if (childElement.LocalName.Equals(StringTable2.fmp(1901502313)))
            {
                this.ValidateFractionElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901469890)) || childElement.LocalName.Equals(StringTable2.fmp(1901469940)))
            {
                // Both fraction-term names share one check.
                this.ValidateFractionTerm(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901502455)))
            {
                headerCount++;
                this.ValidateHeaderElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901542582)))
            {
                this.ValidateHiddenElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901502434)))
            {
                this.ValidateNonFractionElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901502230)))
            {
                this.ValidateNonNumericElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901570836)))
            {
                this.ValidateTupleElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901501892)))
            {
                this.ValidateContinuationElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901471294)))
            {
                this.ValidateExcludeElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901502146)))
            {
                this.ValidateReferencesElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901501958)))
            {
                this.ValidateRelationshipElement(childElement);
            }
            else if (childElement.LocalName.Equals(StringTable2.fmp(1901502136)))
            {
                this.ValidateResourcesElement(childElement);
            }
            else
            {
                headerCount = headerCount + this.ValidateChildren(childElement);
            }
        }
        return headerCount;
    }

    private void ValidateHiddenElement(Element element)
    {
        // Requires the direct parent, not just any ancestor, to carry the header name. Elements
        // reach here through a parent's ChildElements, so ParentElement is set.
        if (element.ParentElement.LocalName != StringTable2.fmp(1901502455))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineHiddenIllegalChild, StringTable2.fmp(1901469924), this.document));
        }
    }

    private void ValidateRelationshipElement(Element element)
    {
        // Same direct-parent rule, but the required parent is the name that ValidateChildren
        // routes to ValidateResourcesElement.
        if (element.ParentElement.LocalName != StringTable2.fmp(1901502136))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineRelationshipIllegalChild, StringTable2.fmp(1901469866), this.document));
        }
        // Compares attribute values, not names: each attribute whose value equals the looked-up
        // string adds its own error, so two such attributes give two errors.
        foreach (Attr attribute in element.Attributes)
        {
            if (!(attribute.Value == StringTable2.fmp(1901570785)))
            {
                continue;
            }
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineRelationshipIllegalAttr, StringTable2.fmp(1901469723), this.document));
        }
    }

    private void ValidateResourcesElement(Element element)
    {
        if (element.ParentElement.LocalName != StringTable2.fmp(1901502455))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineResourcesIllegalChild, StringTable2.fmp(1901473670), this.document));
        }
    }

    private void ValidateReferencesElement(Element element)
    {
        if (element.ParentElement.LocalName != StringTable2.fmp(1901502455))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineReferenceIllegalChild, StringTable2.fmp(1901473649), this.document));
        }
        // Same value test as in ValidateRelationshipElement, with one error per matching
        // attribute.
        foreach (Attr attribute in element.Attributes)
        {
            if (!(attribute.Value == StringTable2.fmp(1901570785)))
            {
                continue;
            }
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineReferenceIllegalAttr, StringTable2.fmp(1901473595), this.document));
        }
    }

    private void ValidateExcludeElement(Element element)
    {
        // Passes if any one of the three ancestor names is found at any depth through
        // FindAncestor; only when all three lookups return null is a single error added.
        if (this.FindAncestor(element, StringTable2.fmp(1901501892)) == null && this.FindAncestor(element, StringTable2.fmp(1901502263)) == null && this.FindAncestor(element, StringTable2.fmp(1901502230)) == null)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineExcludeIllegalAncestor, StringTable2.fmp(1901473444), this.document));
        }
    }

    private void ValidateContinuationElement(Element element)
    {
        // The reverse test: an ancestor at any depth with the name routed to ValidateHiddenElement
        // makes the element fail.
        if (this.FindAncestor(element, StringTable2.fmp(1901542582)) != null)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineContinuationIllegalAncestor, StringTable2.fmp(1901473343), this.document));
        }
    }

    /// <summary>
    /// Checks one fraction element: its tuple reference, three required attributes, child names,
    /// term children and, depending on one attribute value, nesting under another fraction.
    /// </summary>
    private void ValidateFractionElement(Element element)
    {
        // The two term names plus the fraction name itself, so a fraction may directly contain
        // another fraction.
        List<string> allowedChildren = new List<string>()
        {
            StringTable2.fmp(1901469940),
            StringTable2.fmp(1901469890),
            StringTable2.fmp(1901502313)
        };
        // Consumed as children are seen; whatever remains afterwards is the set of missing terms.
        List<string> requiredTerms = new List<string>()
        {
            StringTable2.fmp(1901469940),
            StringTable2.fmp(1901469890)
        };
        // Each name found among the attributes is removed; any entry left over yields one error,
        // however many are missing.
        List<string> requiredAttributes = new List<string>()
        {
            StringTable2.fmp(1901502356),
            StringTable2.fmp(1901547051),
            StringTable2.fmp(1901502343)
        };
        // Rebuilt from every tuple fact on each call, so the work grows with fractions times
        // facts; tuples whose TupleId is null or empty are left out.
        List<string> tupleIds = new List<string>();
        foreach (InlineFact fact in this.document.Facts)
        {
            if (!(fact is InlineTuple inlineTuple) || string.IsNullOrEmpty(inlineTuple.TupleId))
            {
                continue;
            }
            tupleIds.Add(inlineTuple.TupleId);
        }
        // An absent or empty tuple reference is allowed; a non-empty one must equal the TupleId of
        // some tuple fact in the document.
        if (!string.IsNullOrEmpty(element.GetAttribute(StringTable2.fmp(1901502328))) && !tupleIds.Contains(element.GetAttribute(StringTable2.fmp(1901502328))))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineFractionIllegalTupleRef, StringTable2.fmp(1901473171), this.document));
        }
        foreach (Attr attribute in element.Attributes)
        {
            if (!requiredAttributes.Contains(attribute.Name))
            {
                continue;
            }
            requiredAttributes.Remove(attribute.Name);
        }
        if (requiredAttributes.Count > 0)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineFractionIllegalAttrbuites, StringTable2.fmp(1901472969), this.document));
        }
        // Each child is checked twice. A name outside allowedChildren adds an error naming it, and
        // a term name is struck from requiredTerms on first sight; a repeated term finds nothing
        // left to remove and is ignored.
        foreach (Element childElement in element.ChildElements)
        {
            if (!allowedChildren.Contains(childElement.LocalName))
            {
                string message = string.Concat(StringTable2.fmp(1901472929), childElement.LocalName, StringTable2.fmp(1901581401));
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineFractionIllegalChildElement, message, this.document));
            }
            if (!requiredTerms.Contains(childElement.LocalName))
            {
                continue;
            }
            requiredTerms.Remove(childElement.LocalName);
        }
        // Any value unequal to the looked-up one, a null result included, takes this branch, where
        // both terms are required and one error covers one or two missing. E.g. children with only
        // one term leave Count at 1 and raise an error here, whereas the other branch lets Count 1
        // pass.
        if (!(element.GetAttribute(StringTable2.fmp(1901463222)) == StringTable2.fmp(1901583065)))
        {
            if (requiredTerms.Count <= 0)
            {
                return;
            }
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineFractionIllegalChildElement, StringTable2.fmp(1901472674), this.document));
            return;
        }
        // With the value matched, only both terms missing is an error, and nesting inside another
        // fraction at any depth adds a further error.
        if (requiredTerms.Count == 2)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineFractionIllegalChildElement, StringTable2.fmp(1901472778), this.document));
        }
        if (this.FindAncestor(element, StringTable2.fmp(1901502313)) == null)
        {
            return;
        }
        base.AddError(new InlineValidationError(ValidationErrorCode.InlineFractionIllegalAncestor, StringTable2.fmp(1901472765), this.document));
    }

    private void ValidateFractionTerm(Element element)
    {
        // Both tests use the same looked-up string. Text containing it is an error only when the
        // first attribute is absent, and the second attribute, when present, must equal it
        // exactly.
        if (element.GetAttribute(StringTable2.fmp(1901502290)) == null && element.TextContent.Contains(StringTable2.fmp(1901582745)))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineFractionTermNegative, StringTable2.fmp(1901472543), this.document));
        }
        if (element.GetAttribute(StringTable2.fmp(1901477139)) != null && element.GetAttribute(StringTable2.fmp(1901477139)) != StringTable2.fmp(1901582745))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineDenominatorOrNumeratorSignIllegal, StringTable2.fmp(1901472511), this.document));
        }
    }

    private void ValidateHeaderElement(Element element)
    {
        // If an ancestor with the looked-up name exists, its attribute must contain a given
        // substring, and a missing attribute fails. Without such an ancestor nothing is checked.
        Element ancestor = this.FindAncestor(element, StringTable2.fmp(1901553551));
        if (ancestor != null)
        {
            string attribute = ancestor.GetAttribute(StringTable2.fmp(1901527883));
            if (attribute == null || !attribute.Contains(StringTable2.fmp(1901472446)))
            {
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineHeaderDisplayNone, StringTable2.fmp(1901472339), this.document));
            }
        }
        if (this.FindAncestor(element, StringTable2.fmp(1901498422)) != null)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineHeaderIllegalAncestor, StringTable2.fmp(1901472310), this.document));
        }
        int hiddenCount = 0;
        int resourcesCount = 0;
        // Counts direct children only: at most one hidden-routed child is allowed and exactly one
        // resources-routed child is required. E.g. two resources children give only the
        // more-than-one error, and none gives only the missing error.
        foreach (Element childElement in element.ChildElements)
        {
            if (childElement.LocalName.Equals(StringTable2.fmp(1901542582)))
            {
                hiddenCount++;
            }
            if (!childElement.LocalName.Equals(StringTable2.fmp(1901502136)))
            {
                continue;
            }
            resourcesCount++;
        }
        if (hiddenCount > 1)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineHeaderIllegalChildElement, StringTable2.fmp(1901472228), this.document));
        }
        if (resourcesCount > 1)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineHeaderIllegalChildElement, StringTable2.fmp(1901472084), this.document));
        }
        if (resourcesCount == 0)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineHeaderIllegalChildElement, StringTable2.fmp(1901472009), this.document));
        }
    }

    private void ValidateNonNumericElement(Element element)
    {
        // One error covers either or both attributes missing, unlike ValidateNonFractionElement,
        // which reports each required attribute separately.
        if (element.GetAttribute(StringTable2.fmp(1901502356)) == null || element.GetAttribute(StringTable2.fmp(1901547051)) == null)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonNumericIllegalProperties, StringTable2.fmp(1901471998), this.document));
        }
    }

    private void ValidateNonFractionElement(Element element)
    {
        // The three branches are exclusive. A matching attribute value only forbids an ancestor of
        // the same name; otherwise child elements, or failing those the text content, are checked.
        if (element.GetAttribute(StringTable2.fmp(1901463222)) == StringTable2.fmp(1901583065))
        {
            if (this.FindAncestor(element, StringTable2.fmp(1901502434)) != null)
            {
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonFractionIllegalAncestor, StringTable2.fmp(1901471912), this.document));
            }
        }
        else if (element.ChildElements.Length > 0)
        {
            // Children must be exactly one element of the same name; any other shape gives one
            // error before the per-child loop.
            if (element.ChildElements.Length != 1 || element.ChildElements[0].LocalName != StringTable2.fmp(1901502434))
            {
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonFractionIllegalChildElement, StringTable2.fmp(1901471767), this.document));
            }
            Element[] childElements = element.ChildElements;
            // Runs even after the shape error, so a mismatched nested child can add a second
            // error. Values are compared with string ==, so both attributes being absent counts as
            // equal.
            for (int i = 0; i < (int)childElements.Length; i++)
            {
                Element childElement = childElements[i];
                // The precedence here is subtle: the non-short-circuit & groups the first two
                // attribute comparisons, && binds tighter than the outer ||, and the error is
                // raised only when the child has the matching name and at least one of the three
                // comparisons is false.
                if (!(childElement.LocalName == StringTable2.fmp(1901502434)) || (childElement.GetAttribute(StringTable2.fmp(1901502290)) == element.GetAttribute(StringTable2.fmp(1901502290)) & childElement.GetAttribute(StringTable2.fmp(1901502273)) == element.GetAttribute(StringTable2.fmp(1901502273))) && (childElement.GetAttribute(StringTable2.fmp(1901451203)) == element.GetAttribute(StringTable2.fmp(1901451203))))
                {
                    continue;
                }
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonFractionIllegalProperties, StringTable2.fmp(1901451248), this.document));
            }
        }
        else if (string.IsNullOrEmpty(element.TextContent))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonFractionIllegalChildElement, StringTable2.fmp(1901451091), this.document));
        }
        // These sign tests mirror ValidateFractionTerm and run whichever branch above was taken.
        if (element.GetAttribute(StringTable2.fmp(1901502290)) == null && element.TextContent.Contains(StringTable2.fmp(1901582745)))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonFractionTermNegative, StringTable2.fmp(1901450973), this.document));
        }
        if (element.GetAttribute(StringTable2.fmp(1901477139)) != null && element.GetAttribute(StringTable2.fmp(1901477139)) != StringTable2.fmp(1901582745))
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonFractionIllegalProperties, StringTable2.fmp(1901472511), this.document));
        }
        // Each of the three attributes is checked on its own, so an element missing all three gets
        // three errors.
        if (element.GetAttribute(StringTable2.fmp(1901502356)) == null)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonFractionIllegalAttribute, StringTable2.fmp(1901450893), this.document));
        }
        if (element.GetAttribute(StringTable2.fmp(1901547051)) == null)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonFractionIllegalAttribute, StringTable2.fmp(1901450828), this.document));
        }
        if (element.GetAttribute(StringTable2.fmp(1901502343)) == null)
        {
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineNonFractionIllegalAttribute, StringTable2.fmp(1901450761), this.document));
        }
    }

    private void ValidateTupleElement(Element element)
    {
        // The four names ValidateChildren routes to the fraction, non-fraction, non-numeric and
        // tuple checks, so nested tuples also count.
        List<string> factElementNames = new List<string>()
        {
            StringTable2.fmp(1901502313),
            StringTable2.fmp(1901502434),
            StringTable2.fmp(1901502230),
            StringTable2.fmp(1901570836)
        };
        int factChildCount = 0;
        // Children are counted only when the first attribute differs from the looked-up value and
        // the second is present; then at least one direct child must have one of the listed names.
        if (element.GetAttribute(StringTable2.fmp(1901463222)) != StringTable2.fmp(1901583065) && element.GetAttribute(StringTable2.fmp(1901502217)) != null)
        {
            Element[] childElements = element.ChildElements;
            for (int i = 0; i < (int)childElements.Length; i++)
            {
                Element childElement = childElements[i];
                if (!factElementNames.Contains(childElement.LocalName))
                {
                    continue;
                }
                factChildCount++;
            }
            if (factChildCount == 0)
            {
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineTupleIllegalChildElement, StringTable2.fmp(1901450695), this.document));
            }
        }
        // Regardless of the branch above, the attribute that fractions and non-numerics also
        // require must be present.
        if (element.GetAttribute(StringTable2.fmp(1901547051)) != null)
        {
            return;
        }
        base.AddError(new InlineValidationError(ValidationErrorCode.InlineTupleIllegalProperties, StringTable2.fmp(1901450564), this.document));
    }

    /// <summary>
    /// Returns the nearest proper ancestor whose local name equals localName, or null; the starting
    /// element is never matched. The recursive result is either a match or null, so the loop ends
    /// after at most one pass. E.g. for a &gt; b &gt; c, asking c for a checks b, recurses from b,
    /// finds a and returns it.
    /// </summary>
    private Element FindAncestor(Element element, string localName)
    {
        Element parentElement = element.ParentElement;
        if (parentElement != null)
        {
            while (!localName.Equals(parentElement.LocalName))
            {
                parentElement = this.FindAncestor(parentElement, localName);
                if (parentElement == null)
                {
                    break;
                }
                if (!localName.Equals(parentElement.LocalName))
                {
                    continue;
                }
                break;
            }
        }
        return parentElement;
    }

    /// <summary>
    /// Every continuation needs an id unique across facts, footnotes and other continuations. Each
    /// target may be named by one source only and must be an existing continuation, and each
    /// continuation with its own continuedAt must itself be targeted.
    /// </summary>
    private void ValidateContinuations()
    {
        Dictionary<string, object> continuationsById = new Dictionary<string, object>();
        // Seeded with the continuedAt targets of footnotes and non-numeric facts, so a
        // continuation pointing at an id one of them already targets is flagged in the first pass.
        List<string> continuedAtIds = new List<string>();
        foreach (InlineFootnote footnote in this.document.Footnotes)
        {
            if (string.IsNullOrEmpty(footnote.ContinuedAt))
            {
                continue;
            }
            continuedAtIds.Add(footnote.ContinuedAt);
        }
        foreach (InlineFact fact in this.document.Facts)
        {
            if (!(fact is InlineNonnumeric inlineNonnumeric) || string.IsNullOrEmpty(inlineNonnumeric.ContinuedAt))
            {
                continue;
            }
            continuedAtIds.Add(inlineNonnumeric.ContinuedAt);
        }
        foreach (InlineContinuation continuation in this.document.Continuations)
        {
            // A continuation without an id is reported and its continuedAt is not recorded, though
            // the second pass still checks where it points.
            if (string.IsNullOrEmpty(continuation.Id))
            {
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineContinuationNoId, StringTable2.fmp(1901450401), this.document));
            }
            else
            {
                // An id already owned by a fact, footnote or earlier continuation is reported and
                // kept out of continuationsById, so anything pointing at it later fails the target
                // check.
                if (!this.idMap.ContainsKey(continuation.Id))
                {
                    this.idMap[continuation.Id] = continuation;
                    continuationsById[continuation.Id] = continuation;
                }
                else
                {
                    string message = string.Concat(StringTable2.fmp(1901450525), continuation.Id, StringTable2.fmp(1901581401));
                    base.AddError(new InlineValidationError(ValidationErrorCode.InlineDuplicatedId, message, this.document));
                }
                if (string.IsNullOrEmpty(continuation.ContinuedAt))
                {
                    continue;
                }
                // continuedAtIds also enforces uniqueness: a second source naming the same target
                // raises an error and the target is not added again.
                if (continuedAtIds.Contains(continuation.ContinuedAt))
                {
                    string duplicateMessage = string.Concat(StringTable2.fmp(1901450537), continuation.ContinuedAt, StringTable2.fmp(1901450433));
                    base.AddError(new InlineValidationError(ValidationErrorCode.InlineContinuationNotMatch, duplicateMessage, this.document));
                }
                else
                {
                    continuedAtIds.Add(continuation.ContinuedAt);
                }
            }
        }
        // Second pass, run once all continuation ids are known so forward references resolve. E.g.
        // a fact continuedAt c1, c1 continuedAt c2, c2 with none: continuedAtIds is {c1, c2}; c1's
        // target c2 exists, c1 is targeted, c2 is skipped, and no error results.
        foreach (InlineContinuation continuation in this.document.Continuations)
        {
            if (string.IsNullOrEmpty(continuation.ContinuedAt))
            {
                continue;
            }
            if (!continuationsById.ContainsKey(continuation.ContinuedAt))
            {
                string targetMessage = string.Concat(StringTable2.fmp(1901450365), continuation.ContinuedAt, StringTable2.fmp(1901450208));
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineContinuationNotMatch, targetMessage, this.document));
            }
            // The targeted check is reached only for continuations with their own continuedAt, so
            // the last continuation of a chain is not checked here.
            if (string.IsNullOrEmpty(continuation.Id) || continuedAtIds.Contains(continuation.Id))
            {
                continue;
            }
            string sourceMessage = string.Concat(StringTable2.fmp(1901450132), continuation.Id, StringTable2.fmp(1901450024));
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineContinuationNotMatch, sourceMessage, this.document));
        }
    }

    /// <summary>
    /// Each footnote with a null or empty Language adds one error whose message includes the
    /// footnote's Id.
    /// </summary>
    private void ValidateFootnoteLanguages()
    {
        foreach (InlineFootnote footnote in this.document.Footnotes)
        {
            if (!string.IsNullOrEmpty(footnote.Language))
            {
                continue;
            }
            string message = string.Concat(StringTable2.fmp(1901449949), footnote.Id, StringTable2.fmp(1901449976));
            base.AddError(new InlineValidationError(ValidationErrorCode.InlineDuplicatedId, message, this.document));
        }
    }

    /// <summary>
    /// Registers fact ids, then footnote ids, skipping null or empty ones. Facts go first, so when
    /// a fact and a footnote share an id the fact is kept and the footnote is reported.
    /// </summary>
    private void CollectIds()
    {
        foreach (InlineFact fact in this.document.Facts)
        {
            if (!string.IsNullOrEmpty(fact.Id))
            {
                if (this.idMap.ContainsKey(fact.Id))
                {
                    string message = string.Concat(StringTable2.fmp(1901450525), fact.Id, StringTable2.fmp(1901581401));
                    base.AddError(new InlineValidationError(ValidationErrorCode.InlineDuplicatedId, message, this.document));
                }
                else
                {
                    this.idMap[fact.Id] = fact;
                }
            }
        }
        foreach (InlineFootnote footnote in this.document.Footnotes)
        {
            if (string.IsNullOrEmpty(footnote.Id))
            {
                continue;
            }
            if (this.idMap.ContainsKey(footnote.Id))
            {
                string footnoteMessage = string.Concat(StringTable2.fmp(1901450525), footnote.Id, StringTable2.fmp(1901581401));
                base.AddError(new InlineValidationError(ValidationErrorCode.InlineDuplicatedId, footnoteMessage, this.document));
            }
            else
            {
                this.idMap[footnote.Id] = footnote;
            }
        }
    }

    /// <summary>
    /// Non-fractions and fractions need a concept, context and unit; non-numerics need a concept
    /// and context. Other fact kinds, tuples included, are not checked here.
    /// </summary>
    private void ValidateFacts()
    {
        // Missing concepts are gathered and reported together at the end rather than one error per
        // fact.
        List<InlineFact> factsWithoutConcept = new List<InlineFact>();
        foreach (InlineFact fact in this.document.Facts)
        {
            if (fact is InlineNonfraction)
            {
                InlineNonfraction inlineNonfraction = fact as InlineNonfraction;
                if (inlineNonfraction.SchemaConcept == null)
                {
                    factsWithoutConcept.Add(inlineNonfraction);
                }
                if (inlineNonfraction.ContextRef == null)
                {
                    string contextMessage = string.Concat(StringTable2.fmp(1901449887), inlineNonfraction.Name, StringTable2.fmp(1901449917));
                    base.AddError(new InlineFactValidationError(ValidationErrorCode.InlineFactMissContext, contextMessage, inlineNonfraction));
                }
                // This continue only skips the unit error, since nothing else follows in the
                // branch.
                if (inlineNonfraction.UnitRef != null)
                {
                    continue;
                }
                string unitMessage = string.Concat(StringTable2.fmp(1901449887), inlineNonfraction.Name, StringTable2.fmp(1901449817));
                base.AddError(new InlineFactValidationError(ValidationErrorCode.InlineFactMissUnit, unitMessage, inlineNonfraction));
            }
            else if (fact is InlineFraction)
            {
                InlineFraction inlineFraction = fact as InlineFraction;
                if (inlineFraction.SchemaConcept == null)
                {
                    factsWithoutConcept.Add(inlineFraction);
                }
                if (inlineFraction.ContextRef == null)
                {
                    string contextMessage = string.Concat(StringTable2.fmp(1901449840), inlineFraction.Name, StringTable2.fmp(1901449917));
                    base.AddError(new InlineFactValidationError(ValidationErrorCode.InlineFactMissContext, contextMessage, inlineFraction));
                }
                if (inlineFraction.UnitRef != null)
                {
                    continue;
                }
                string unitMessage = string.Concat(StringTable2.fmp(1901449840), inlineFraction.Name, StringTable2.fmp(1901449817));
                base.AddError(new InlineFactValidationError(ValidationErrorCode.InlineFactMissUnit, unitMessage, inlineFraction));
            }
            else if (fact is InlineNonnumeric)
            {
                InlineNonnumeric inlineNonnumeric = fact as InlineNonnumeric;
                if (inlineNonnumeric.SchemaConcept == null)
                {
                    factsWithoutConcept.Add(inlineNonnumeric);
                }
                if (inlineNonnumeric.ContextRef != null)
                {
                    continue;
                }
                string contextMessage = string.Concat(StringTable2.fmp(1901449837), inlineNonnumeric.Name, StringTable2.fmp(1901449917));
                base.AddError(new InlineFactValidationError(ValidationErrorCode.InlineFactMissContext, contextMessage, inlineNonnumeric));
            }
        }
        // Joins the names with a looked-up separator into one message attached to the first such
        // fact, under the same code as a missing context. E.g. facts A and B without a concept
        // give one error listing A, separator, B.
        if (factsWithoutConcept.Count > 0)
        {
            string names = string.Empty;
            int index = 0;
            foreach (InlineFact inlineFact in factsWithoutConcept)
            {
                if (index == 0)
                {
                    names = string.Concat(names, inlineFact.Name);
                }
                else
                {
                    names = string.Concat(names, StringTable2.fmp(1901561801), inlineFact.Name);
                }
                index++;
            }
            string message = string.Concat(StringTable2.fmp(1901449736), names, StringTable2.fmp(1901449789));
            base.AddError(new InlineFactValidationError(ValidationErrorCode.InlineFactMissContext, message, factsWithoutConcept[0]));
        }
    }

    /// <summary>
    /// The from-side and to-side lists of each relationship are checked independently, and each
    /// side may add several errors.
    /// </summary>
    private void ValidateRelationships()
    {
        foreach (InlineRelationship relationship in this.document.Relationships)
        {
            if (string.IsNullOrEmpty(relationship.FromRefsId))
            {
                string missingFromMessage = string.Concat(StringTable2.fmp(1901449694), relationship.Arcrole, StringTable2.fmp(1901449723));
                base.AddError(new InlineRelationshipError(ValidationErrorCode.InlineRelationshipMissFromRef, missingFromMessage, relationship));
            }
            else
            {
                // Splits on the space character only: doubled spaces give empty tokens that are
                // skipped, while tabs or newlines stay inside a token. E.g. f1, two spaces, f2
                // splits into f1, an empty token and f2.
                string[] fromIds = relationship.FromRefsId.Split(new char[] { ' ' });
                for (int i = 0; i < (int)fromIds.Length; i++)
                {
                    string fromId = fromIds[i];
                    if (!string.IsNullOrEmpty(fromId))
                    {
                        // An unknown id and an id owned by anything other than the four fact
                        // kinds, such as a footnote or continuation, yield the same code and
                        // message.
                        if (!this.idMap.ContainsKey(fromId))
                        {
                            string[] parts = new string[] { StringTable2.fmp(1901449694), relationship.Arcrole, StringTable2.fmp(1901449619), fromId, StringTable2.fmp(1901449614) };
                            string unknownFromMessage = string.Concat(parts);
                            base.AddError(new InlineRelationshipError(ValidationErrorCode.InlineRelationshipIllegalFromRef, unknownFromMessage, relationship));
                        }
                        else
                        {
                            object target = this.idMap[fromId];
                            if (!(target is InlineFraction) && !(target is InlineNonfraction) && !(target is InlineNonnumeric) && !(target is InlineTuple))
                            {
                                string[] parts = new string[] { StringTable2.fmp(1901449694), relationship.Arcrole, StringTable2.fmp(1901449619), fromId, StringTable2.fmp(1901449614) };
                                string illegalFromMessage = string.Concat(parts);
                                base.AddError(new InlineRelationshipError(ValidationErrorCode.InlineRelationshipIllegalFromRef, illegalFromMessage, relationship));
                            }
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(relationship.ToRefsId))
            {
                string missingToMessage = string.Concat(StringTable2.fmp(1901449694), relationship.Arcrole, StringTable2.fmp(1901449577));
                base.AddError(new InlineRelationshipError(ValidationErrorCode.InlineRelationshipMissToRef, missingToMessage, relationship));
            }
            else
            {
                string[] toIds = relationship.ToRefsId.Split(new char[] { ' ' });
                for (int j = 0; j < (int)toIds.Length; j++)
                {
                    string toId = toIds[j];
                    if (string.IsNullOrEmpty(toId))
                    {
                        continue;
                    }
                    if (!this.idMap.ContainsKey(toId))
                    {
                        string[] parts = new string[] { StringTable2.fmp(1901449694), relationship.Arcrole, StringTable2.fmp(1901449503), toId, StringTable2.fmp(1901449528) };
                        string unknownToMessage = string.Concat(parts);
                        base.AddError(new InlineRelationshipError(ValidationErrorCode.InlineRelationshipIllegalToRef, unknownToMessage, relationship));
                    }
                    else
                    {
                        object target = this.idMap[toId];
                        // The to-side also accepts footnotes; continuation ids are found in idMap
                        // through ValidateContinuations but still fail this type test.
                        if (!(target is InlineFraction) && !(target is InlineNonfraction) && !(target is InlineNonnumeric) && !(target is InlineTuple) && !(target is InlineFootnote))
                        {
                            string[] parts = new string[] { StringTable2.fmp(1901449694), relationship.Arcrole, StringTable2.fmp(1901449503), toId, StringTable2.fmp(1901449528) };
                            string illegalToMessage = string.Concat(parts);
                            base.AddError(new InlineRelationshipError(ValidationErrorCode.InlineRelationshipIllegalToRef, illegalToMessage, relationship));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A fresh ContextValidator is built for each context from the document and that context.
    /// </summary>
    private void ValidateContexts()
    {
        foreach (Context context in this.document.Contexts)
        {
            ContextValidator contextValidator = new ContextValidator(this.document, context);
            contextValidator.ValidateWithDomElements();
        }
    }

    /// <summary>
    /// Nothing is checked when the document has no References. Each linkbase reference is
    /// dispatched by runtime type to a per-arc validator built from the document and the arc, and
    /// types other than the five listed are skipped.
    /// </summary>
    private void ValidateLinkbases()
    {
        if (this.document.References == null)
        {
            return;
        }
        foreach (SchemaRef schemaRef in this.document.References.SchemaRefs)
        {
            foreach (LinkbaseRef linkbaseRef in schemaRef.LinkbaseRefCollection)
            {
                if (linkbaseRef is CalculationLinkbaseRef)
                {
                    foreach (CalculationLink calculationLink in (linkbaseRef as CalculationLinkbaseRef).Links)
                    {
                        foreach (CalculationArc calculationArc in calculationLink.CalculationArcs)
                        {
                            CalculationArcValidator calculationArcValidator = new CalculationArcValidator(this.document, calculationArc);
                            calculationArcValidator.ValidateCalculationArc();
                        }
                    }
                }
                else if (linkbaseRef is DefinitionLinkbaseRef)
                {
                    foreach (DefinitionLink definitionLink in (linkbaseRef as DefinitionLinkbaseRef).Links)
                    {
                        foreach (DefinitionArc definitionArc in definitionLink.DefinitionArcs)
                        {
                            DefinitionArcValidator definitionArcValidator = new DefinitionArcValidator(this.document, definitionArc);
                            definitionArcValidator.ValidateLocators();
                        }
                    }
                }
                else if (linkbaseRef is LabelLinkbaseRef)
                {
                    foreach (LabelLink labelLink in (linkbaseRef as LabelLinkbaseRef).Links)
                    {
                        foreach (LabelArc labelArc in labelLink.LabelArcs)
                        {
                            LabelArcChecker labelArcChecker = new LabelArcChecker(this.document, labelArc);
                            labelArcChecker.ValidateEndpoints();
                        }
                    }
                }
                else if (linkbaseRef is PresentationLinkbaseRef)
                {
                    foreach (PresentationLink presentationLink in (linkbaseRef as PresentationLinkbaseRef).Links)
                    {
                        foreach (PresentationArc presentationArc in presentationLink.PresentationArcs)
                        {
                            PresentationArcValidator presentationArcValidator = new PresentationArcValidator(this.document, presentationArc);
                            presentationArcValidator.ValidateArcs();
                        }
                    }
                }
                else
                {
                    if (!(linkbaseRef is ReferenceLinkbaseRef))
                    {
                        continue;
                    }
                    foreach (ReferenceLink referenceLink in (linkbaseRef as ReferenceLinkbaseRef).Links)
                    {
                        foreach (ReferenceArc referenceArc in referenceLink.ReferenceArcs)
                        {
                            ReferenceArcValidator referenceArcValidator = new ReferenceArcValidator(this.document, referenceArc);
                            referenceArcValidator.ValidateReferences();
                        }
                    }
                }
            }
        }
    }
}
