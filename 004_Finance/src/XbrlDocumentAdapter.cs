/*
 * Gives validation code one surface over either an ordinary XBRL instance or an inline XBRL
 * document. Each constructor sets one of the two document fields together with IsInline, and every
 * method routes its call by that flag. GetLabelsByRole builds on this routing: it walks label
 * linkbases across the chosen document's schema refs and resolves their locators through
 * FindConceptByLoc.
 */
using System;
using System.Collections.Generic;

using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Inline;
using Aspose.Finance.Xbrl.Validator;

internal abstract class XbrlDocumentAdapter 
{
    internal XbrlInstance Instance;
    internal InlineXbrlDocument InlineDocument;
    internal bool IsInline;

    internal XbrlDocumentAdapter(XbrlInstance xbrlInstance)
    {
        this.Instance = xbrlInstance;
        this.IsInline = false;
    }

    internal XbrlDocumentAdapter(InlineXbrlDocument xbrlInstance)
    {
        this.InlineDocument = xbrlInstance;
        this.IsInline = true;
    }
   
    /// <summary>
    /// Only one of Instance and InlineDocument is set by a constructor, and IsInline picks which
    /// one every method uses, so the other stays null.
    /// </summary>
    internal void AddError(ValidationError error)
    {
        if (this.IsInline)
        {
            this.InlineDocument.AddValidationError(error);
			return;
        }
		this.Instance.AddValidationError(error);
    }

    internal Concept FindConcept(string conceptName)
    {
        Concept concept = null;
        if (this.IsInline)
        {
            concept = this.InlineDocument.GetConceptByName(conceptName);
        }
        else
        {
            concept = this.Instance.GetConceptByName(conceptName);
        }
        return concept;
    }

    internal Concept FindConceptByQualifiedName(string conceptName, string conceptNs)
    {
        Concept concept = null;
        if (this.IsInline)
        {
            concept = this.InlineDocument.GetConceptByHrefAndId(conceptName, conceptNs);
        }
        else
        {
            concept = this.Instance.FindConcept(conceptName, conceptNs);
        }
        return concept;
    }

	internal Concept FindConceptByLoc(LocatorElement loc)
	{
		Concept concept = null;
		if (this.IsInline)
		{
			concept = this.InlineDocument.GetConceptByLoc(loc);
		}
		else
		{
			concept = this.Instance.GetConceptByLoc(loc);
		}
		return concept;
	}

	/// <summary>
	/// Resolves a namespace prefix through whichever document was chosen at construction.
	/// </summary>
	internal string ResolvePath(string ns)
	{
		if (this.IsInline)
		{
			return this.InlineDocument.GetNamespaceUri(ns);
		}
		return this.Instance.ResolvePrefix(ns);
	}

	internal SchemaRefCollection GetSchemaRefs()
	{
		if (this.IsInline)
		{
			return this.InlineDocument.References.SchemaRefs;
		}
		return this.Instance.SchemaRefs;
	}

    #region Label
    /// <summary>
    /// Compares by reference through the object casts, so only the very Concept instance that a
    /// locator resolves to counts. Locators that resolve to nothing never match.
    /// </summary>
    bool MatchesAnyLoc(Concept concept, List<LocatorElement> locs)
    {
        bool match = false;
		Concept conceptTemp = null;
        foreach (LocatorElement loc in locs)
        {
			conceptTemp = this.FindConceptByLoc(loc);
			if (conceptTemp != null && (object)conceptTemp == (object)concept)
			{
				match = true;
				break;
			}
        }
        return match;
    }
    /// <summary>
    /// Keeps labels reached, by arcs with the XbrlToken11 arcrole, from a locator of concept, and
    /// only those whose role equals role. Labels reached through several arcs appear more than
    /// once, and no match gives an empty list.
    /// </summary>
    internal List<Label> GetLabelsByRole(Concept concept, string role)
    {
        // Get all the [concept] <-label-> label resources
        List<Label> labels = new List<Label>();
        foreach (SchemaRef schemaRef in this.GetSchemaRefs())
        {
            foreach (LinkbaseRef linkbaseRef in schemaRef.LinkbaseRefCollection)
            {
                if (linkbaseRef is LabelLinkbaseRef)
                {
					LabelLinkbaseRef labelLinkbaseRef = linkbaseRef as LabelLinkbaseRef;
                    foreach (LabelLink labellink in labelLinkbaseRef.Links)
                    {
                        foreach (LabelArc labelarc in labellink.LabelArcs)
                        {
							if (labelarc.Arcrole == XbrlNames2.XbrlToken11 && MatchesAnyLoc(concept, labelarc.GetFromLocs()))
                            {
                                foreach (Label label in labelarc.GetToLabels())
                                {
                                    if (label.Role.Equals(role))
                                    {
                                        labels.Add(label);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }      
        return labels;
    }
    #endregion
}
