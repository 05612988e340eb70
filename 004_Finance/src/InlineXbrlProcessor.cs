/*
 * Fills an inline XBRL document object from its own element tree in two stages. ProcessDocument
 * walks each top-level xbrl element. It first records the namespace URI that
 * XbrlNames2.IsLabelRole accepts among its xmlns attributes, then collects facts, footnotes,
 * continuations, header resources and schema references into the document's collections. Only
 * after every element has been read does ResolveReferences link each nonFraction, fraction and
 * nonNumeric fact to its context, unit and schema concept, so a fact may refer to items declared
 * anywhere in the markup. Any context or unit ID that does not resolve is cleared on the fact.
 */
using System;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Inline;

internal sealed class InlineXbrlProcessor
{
    private InlineXbrlDocument m_doc;
    /// <summary>
    /// ReadFacts recognises elements only in this namespace. While it is null, no element matches,
    /// and ReadFacts just recurses through the tree.
    /// </summary>
    private string m_xbrlNSURI;
    private string m_versionPrefix;

    /// <summary>Initializes a new instance of the InlineXbrlProcessor class.</summary>
    /// <param name="doc">XML document that represents base for search</param>
    internal InlineXbrlProcessor(InlineXbrlDocument doc)
    {
        this.m_doc = doc;
    }

    internal void ProcessDocument()
    {
        foreach (Element element in this.m_doc.ChildElements)
        {
            // Only direct children named xbrl are processed. Namespaces are read before facts
            // because ReadFacts filters on m_xbrlNSURI.
            if (element.LocalName.Equals("xbrl"))
            {
                this.ReadNamespaces(element);
                this.ReadFacts(element);
            }
        }
        // Resolution runs once, after all xbrl elements have been read, so contexts and units from
        // any header can be found.
        this.ResolveReferences();
    }

    private void ResolveReferences()
    {
        foreach (InlineFact fact in this.m_doc.Facts)
        {
            // Tuples are not resolved here. The three fact kinds share the same context and
            // concept steps, and only nonFraction and fraction also resolve a unit.
            if (fact is InlineNonfraction)
            {
                InlineNonfraction local1 = fact as InlineNonfraction;
                if (!string.IsNullOrEmpty(local1.GetContextRefId()))
                {
                    // When the ID matches no context, ContextRef is left null and the stored ID is
                    // cleared, so later code sees neither.
                    local1.ContextRef = this.m_doc.GetContextById(local1.GetContextRefId());
                    if (local1.ContextRef == null)
                        local1.SetContextRefId((string) null);
                }
                if (!string.IsNullOrEmpty(local1.GetUnitRefId()))
                {
                    Unit unitById = this.m_doc.GetUnitById(local1.GetUnitRefId());
                    // On this path UnitRef is assigned only when the lookup succeeds, so any
                    // UnitRef already set is kept when it fails. The fraction branch instead
                    // overwrites it with null.
                    if (unitById == null)
                    {
                        local1.SetUnitRefId((string) null);
                    }
                    else
                    {
                        local1.UnitRef = unitById;
                    }
                }
                if (local1.Name != null && !string.IsNullOrEmpty(local1.Name.LocalName))
                {
                    // The concept is looked up by local name only, so the prefix of the fact name
                    // does not affect the result. The schema type is then looked up by the
                    // concept's type name, but only when both the concept and its schema reference
                    // exist.
                    local1.SetSchemaConcept(this.m_doc.GetConceptByName(local1.Name.LocalName));
                    if (local1.SchemaConcept != null)
                    {
                        SchemaRef schemaRef = local1.SchemaConcept.GetSchemaRef();
                        if (schemaRef != null)
                            local1.SetSchemaType(schemaRef.GetSchemaType(local1.SchemaConcept.GetSchemaTypeName()));
                    }
                }
            }
            else if (fact is InlineFraction)
            {
                InlineFraction local3 = fact as InlineFraction;
                if (!string.IsNullOrEmpty(local3.GetContextRefId()))
                {
                    local3.ContextRef = this.m_doc.GetContextById(local3.GetContextRefId());
                    if (local3.ContextRef == null)
                        local3.SetContextRefId((string) null);
                }
                if (!string.IsNullOrEmpty(local3.GetUnitRefId()))
                {
                    // For fractions the lookup result is assigned directly, so a failed lookup
                    // sets UnitRef to null and also clears the ID.
                    local3.UnitRef = this.m_doc.GetUnitById(local3.GetUnitRefId());
                    if (local3.UnitRef == null)
                        local3.SetUnitRefId((string) null);
                }
                if (local3.Name != null && !string.IsNullOrEmpty(local3.Name.LocalName))
                {
                    local3.SetSchemaConcept(this.m_doc.GetConceptByName(local3.Name.LocalName));
                    if (local3.SchemaConcept != null)
                    {
                        SchemaRef schemaRef = local3.SchemaConcept.GetSchemaRef();
                        if (schemaRef != null)
                            local3.SetSchemaType(schemaRef.GetSchemaType(local3.SchemaConcept.GetSchemaTypeName()));
                    }
                }
            }
            else if (fact is InlineNonnumeric)
            {
                InlineNonnumeric local4 = fact as InlineNonnumeric;
                if (!string.IsNullOrEmpty(local4.GetContextRefId()))
                {
                    local4.ContextRef = this.m_doc.GetContextById(local4.GetContextRefId());
                    if (local4.ContextRef == null)
                        local4.SetContextRefId((string) null);
                }
                if (local4.Name != null && !string.IsNullOrEmpty(local4.Name.LocalName))
                {
                    local4.SetSchemaConcept(this.m_doc.GetConceptByName(local4.Name.LocalName));
                    if (local4.SchemaConcept != null)
                    {
                        SchemaRef schemaRef = local4.SchemaConcept.GetSchemaRef();
                        if (schemaRef != null)
                            local4.SetSchemaType(schemaRef.GetSchemaType(local4.SchemaConcept.GetSchemaTypeName()));
                    }
                }
            }
        }
    }

    private void ReadNamespaces(Element element)
    {
            foreach (Attr attr in element.Attributes)
            {
             // Keeps only prefixed namespace declarations of the form xmlns:prefix and skips the
             // default xmlns. When several values pass IsLabelRole, the last one wins.
             if (!attr.Name.Equals("xmlns") && attr.Prefix == "xmlns" && XbrlNames2.IsLabelRole(attr.Value))
             {
              this.m_xbrlNSURI = attr.Value;
              this.m_versionPrefix = attr.LocalName;
             }
            }
    }

    private void ReadFacts(Element element)
    {
        // Elements outside the namespace, or with other names, are searched recursively, so facts
        // nested inside layout markup are found at any depth. Header, tuple, nonFraction,
        // fraction, footnote and continuation elements are not descended into. A nonNumeric
        // element is both recorded and searched, so facts inside it are collected too.
        foreach (Element element1 in element.ChildElements)
        {
            if (element1.NamespaceURI.Equals(this.m_xbrlNSURI) && element1.LocalName.Equals("header"))
                this.ReadHeader(element1);
            else if (element1.NamespaceURI.Equals(this.m_xbrlNSURI) && element1.LocalName.Equals("tuple"))
                this.m_doc.Facts.Add((InlineFact) new InlineTuple(element1));
            else if (element1.NamespaceURI.Equals(this.m_xbrlNSURI) && element1.LocalName.Equals("nonNumeric"))
            {
                this.m_doc.Facts.Add((InlineFact) new InlineNonnumeric(element1));
                this.ReadFacts(element1);
            }
            else if (element1.NamespaceURI.Equals(this.m_xbrlNSURI) && element1.LocalName.Equals("nonFraction"))
                this.m_doc.Facts.Add((InlineFact) new InlineNonfraction(element1));
            else if (element1.NamespaceURI.Equals(this.m_xbrlNSURI) && element1.LocalName.Equals("fraction"))
                this.m_doc.Facts.Add((InlineFact) new InlineFraction(element1));
            else if (element1.NamespaceURI.Equals(this.m_xbrlNSURI) && element1.LocalName.Equals("footnote"))
                this.m_doc.Footnotes.Add(new InlineFootnote(element1));
            else if (element1.NamespaceURI.Equals(this.m_xbrlNSURI) && element1.LocalName.Equals("continuation"))
                this.m_doc.Continuations.Add(new InlineContinuation(element1));
            else
                this.ReadFacts(element1);
        }
    }

    private void ReadHeader(Element element)
    {
        foreach (Element child in element.ChildElements)
        {
            // Children matched in this first pass go to SchemaRefLoader before anything else is
            // read. References.SchemaRefs is therefore filled by the time ReadResources passes it
            // to RoleReference, ArcroleReference and Context.
            if (child.LocalName.Equals(StringTable2.fmp(1901502146)))
            {
                SchemaRefLoader loader = new SchemaRefLoader(this.m_doc, this.m_doc.References, child);
                loader.LoadLinkbases();
            }
        }
        foreach (Element child in element.ChildElements)
        {
            // The second pass sends one kind of child to ReadHiddenFacts and another kind to
            // ReadResources; all other children are ignored.
            if (child.LocalName.Equals(StringTable2.fmp(1901542582)))
                this.ReadHiddenFacts(child);
            else if (child.LocalName.Equals(StringTable2.fmp(1901502136)))
                this.ReadResources(child);
        }
    }

    private void ReadResources(Element element)
    {
        // Each child is added, by local name, to the relationships, role references, arcrole
        // references, contexts or units. Unmatched children are skipped, and nested elements are
        // not searched.
        foreach (Element child in element.ChildElements)
        {
            if (child.LocalName.Equals(StringTable2.fmp(1901501958)))
                this.m_doc.Relationships.Add(new InlineRelationship(child));
            else if (child.LocalName.Equals(StringTable2.fmp(1901501945)))
                this.m_doc.RoleReferences.Add(new RoleReference(child, this.m_doc.References.SchemaRefs));
            else if (child.LocalName.Equals(StringTable2.fmp(1901501927)))
                this.m_doc.ArcroleReferences.Add(new ArcroleReference(child, this.m_doc.References.SchemaRefs));
            else if (child.LocalName.Equals(StringTable2.fmp(1901502120)))
                this.m_doc.Contexts.Add(new Context(this.m_doc.References.SchemaRefs, child));
            else if (child.LocalName.Equals(StringTable2.fmp(1901502038)))
                this.m_doc.Units.Add(new Unit(child, this.m_doc));
        }
    }

    private void ReadHiddenFacts(Element element)
    {
        // Facts here are marked Hidden and then added to the same collections as visible facts.
        // Matching uses the local name alone, without the namespace test that ReadFacts applies.
        // Nested elements are not searched, and continuations are not collected in this section.
        foreach (Element child in element.ChildElements)
        {
            if (child.LocalName.Equals("tuple"))
            {
                InlineTuple tuple = new InlineTuple(child);
                tuple.Hidden = true;
                this.m_doc.Facts.Add((InlineFact) tuple);
            }
            else if (child.LocalName.Equals("nonNumeric"))
            {
                InlineNonnumeric nonNumeric = new InlineNonnumeric(child);
                nonNumeric.Hidden = true;
                this.m_doc.Facts.Add((InlineFact) nonNumeric);
            }
            else if (child.LocalName.Equals("nonFraction"))
            {
                InlineNonfraction nonFraction = new InlineNonfraction(child);
                nonFraction.Hidden = true;
                this.m_doc.Facts.Add((InlineFact) nonFraction);
            }
            else if (child.LocalName.Equals("fraction"))
            {
                InlineFraction fraction = new InlineFraction(child);
                fraction.Hidden = true;
                this.m_doc.Facts.Add((InlineFact) fraction);
            }
            else if (child.LocalName.Equals("footnote"))
            {
                InlineFootnote footnote = new InlineFootnote(child);
                footnote.Hidden = true;
                this.m_doc.Footnotes.Add(footnote);
            }
        }
    }
}
