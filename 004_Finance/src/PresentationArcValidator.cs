/*
 * Checks one presentation arc against the document it belongs to, which may be either an instance
 * document or an inline document, and records each problem through the base adapter's AddError. An
 * error is reported when the arc's from locators or its to locators are missing. If the arc's role
 * equals XbrlNames2.XbrlToken15 and it carries a preferred label, every from/to pair whose
 * concepts both resolve is checked. An error is reported when the target concept has no label with
 * the preferred role.
 */
using System;
using System.Collections.Generic;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Inline;
using Aspose.Finance.Xbrl.Validator;


internal sealed class PresentationArcValidator : XbrlDocumentAdapter
{
    private PresentationArc presentationArc;

    public PresentationArcValidator(XbrlInstance xbrlDoc, PresentationArc presentationArc) : base(xbrlDoc)
    {
        this.presentationArc = presentationArc;
    }
    
    public PresentationArcValidator(InlineXbrlDocument xbrlDoc, PresentationArc presentationArc) : base(xbrlDoc)
    {
        this.presentationArc = presentationArc;
    }
    
    internal void ValidateArcs()
    {
        List<LocatorElement> fromLocs = presentationArc.GetFromLocs();
        // A null or empty locator list is reported, but validation carries on, so one arc can
        // produce several errors.
        if (fromLocs == null || fromLocs.Count == 0)
        {
            String str = "presentation arc: from=" + presentationArc.From + " to= " + presentationArc.To + " element was not found";
            AddError (new ArcValidationError(ValidationErrorCode.PresentationArcFromNotFound, str, presentationArc));
        }
        List<LocatorElement> toLocs = presentationArc.GetToLocs();
        if (toLocs == null || toLocs.Count == 0)
        {
            String str = "presentation arc: from=" + presentationArc.From + " to= " + presentationArc.To + " element was not found";
            AddError(new ArcValidationError(ValidationErrorCode.PresentationArcToNotFound, str, presentationArc));
        }
        // When there is no preferred label, the string stays null and the label check below is
        // skipped.
        Uri preferedLabel = presentationArc.PreferredLabel;
        string preferedLabelString = null;
        if(preferedLabel!=null)
        {
            preferedLabelString = preferedLabel.ToString();
        }
        // The label check needs both lists to be non-null; an empty list simply makes the loops do
        // nothing.
        if (fromLocs != null && toLocs != null && presentationArc.Arcrole.Equals(XbrlNames2.XbrlToken15) && !string.IsNullOrEmpty(preferedLabelString))
        {
            foreach (LocatorElement fromLocItem in fromLocs)
            {
                foreach (LocatorElement toLocItem in toLocs)
                {
                    // A pair whose from or to concept does not resolve is skipped without an
                    // error. The error is added once per failing pair, so two from locators and
                    // three to locators can give up to six identical reports.
                    Concept fromConcept = FindConceptByLoc(fromLocItem);
                    Concept toConcept = FindConceptByLoc(toLocItem);
                    if (fromConcept != null && toConcept != null)
                    {
                        List<Label> foundLabels = GetLabelsByRole(toConcept, preferedLabelString);
                        if (foundLabels == null || foundLabels.Count == 0)
                        {
                            String str = "presentation arc: from=" + presentationArc.From + " to= " + presentationArc.To + StringTable2.fmp(1901452727) + preferedLabelString + StringTable2.fmp(1901581401);
                            AddError (new ArcValidationError(ValidationErrorCode.PresentationArcPreferredLabelNotFound, str, presentationArc));
                        }
                    }
                }
            }
        }
    }
}
