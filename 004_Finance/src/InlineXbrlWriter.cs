/*
 * Serializes an InlineXbrlDocument to the given stream as indented UTF-8 XML in one pass.
 * WriteDocument creates the XmlTextWriter and then descends through a fixed nesting: a root
 * element that carries the namespace declarations, an empty head, and a body. The body's inner
 * element holds the inline header, which contains the hidden section (facts, then footnotes), the
 * references and the resources (contexts, units, relationships). Every helper writes through the
 * shared writer field and closes the elements it opened. Element and attribute names are all read
 * from StringTable2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Inline;

/// <summary>
/// Represents inline XBRL document writer.
/// </summary>
internal sealed class InlineXbrlWriter
{
    private InlineXbrlDocument document;
    private Stream writerStream;
    /// <summary>
    /// Initialize creates a new writer on every WriteDocument call, and all the Write helpers use
    /// it; it is null until the first call.
    /// </summary>
    private XmlTextWriter writer;

    /// <summary>
    /// Initialize instance of InlineXbrlWriter object.
    /// </summary>
    /// <param name="document"></param>
    /// <param name="writerStream"></param>
    internal InlineXbrlWriter(InlineXbrlDocument document, Stream writerStream)
    {
        // Only stores the arguments; nothing is written and neither argument is checked until
        // WriteDocument runs.
        this.document = document;
        this.writerStream = writerStream;
    }

    /// <summary>
    /// Write the whole document to the stream.
    /// </summary>
    internal void WriteDocument()
    {
        // This must come first, because every later helper writes through the writer field that
        // this call assigns.
        Initialize();

        // Passing true makes the XML declaration carry standalone="yes".
        writer.WriteStartDocument(true);

        writer.WriteStartElement(StringTable2.GetString(1901498381));

        // Namespace attributes can only be added while the root start tag is still open. This call
        // must therefore precede WriteHead and WriteBody, which add child elements.
        WriteAttributes();
        WriteHead();
        WriteBody();

        writer.WriteEndElement();

        writer.WriteEndDocument();
        // Flush pushes buffered output to the stream without closing the writer, so the stream
        // stays open and remains the caller's to close.
        writer.Flush();
    }

    /// <summary>
    /// Initialize XmlTextWriter.
    /// </summary>
    private void Initialize()
    {
        // A new writer is built on the same stream on each call, and it writes at the stream's
        // current position.
        writer = new XmlTextWriter(writerStream, System.Text.Encoding.UTF8);
        writer.Formatting = Formatting.Indented;
    }

    /// <summary>
    /// Writes namespaces of the document.
    /// </summary>
    private void WriteAttributes()
    {
        // Each dictionary entry becomes one attribute of the root element, in the dictionary's
        // enumeration order.
        Dictionary<string, string> namespaces = document.GetNamespaceDeclarations();
        foreach (string s in namespaces.Keys)
        {
            // The key equal to XbrlNames2.NamespacePrefix is written under one fixed attribute
            // name. Every other key is appended to a fixed prefix string to form the attribute
            // name, and no namespace URI is passed.
            if (s.Equals(XbrlNames2.NamespacePrefix))
            {
                writer.WriteAttributeString(StringTable2.GetString(1901549226), namespaces[s]);
            }
            else
            {
                writer.WriteAttributeString(StringTable2.GetString(1901463473) + s, null, namespaces[s]);
            }
        }
    }

    /// <summary>
    /// Writes head of the document.
    /// </summary>
    private void WriteHead()
    {
        writer.WriteStartElement(StringTable2.GetString(1901502455));

        // Write empty now
        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes body of the document.
    /// </summary>
    private void WriteBody()
    {
        writer.WriteStartElement(StringTable2.GetString(1901502422));

        // The inner body element gets one attribute with a fixed value before the header is nested
        // inside it.
        writer.WriteStartElement(StringTable2.GetString(1901553551));
        writer.WriteAttributeString(StringTable2.GetString(1901527883), StringTable2.GetString(1901502403));

        WriteHeader();

        // Closes the inner element first and then the body, the reverse of the order in which they
        // were opened.
        writer.WriteEndElement();

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes the inline header with hidden facts, references and resources.
    /// </summary>
    private void WriteHeader()
    {
        writer.WriteStartElement(StringTable2.GetString(1901462484), null);

        // The header's children always appear in this order: hidden content, then references, then
        // resources.
        WriteHidden();
        WriteReferences();
        WriteResources();

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes hidden facts and footnotes of the document.
    /// </summary>
    private void WriteHidden()
    {
        writer.WriteStartElement(StringTable2.GetString(1901462468), null);

        // Every top-level fact of the document goes inside the hidden section, followed by every
        // footnote.
        WriteFacts(document.Facts);
        WriteFootnotes();

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes facts of the document.
    /// </summary>
    /// <param name="facts"></param>
    private void WriteFacts(List<InlineFact> facts)
    {
        // Dispatches each fact on its runtime type to the matching overload; a fact of none of the
        // four types writes nothing. Tuples call back into this method for their own facts, so the
        // nesting depth follows the tuple structure.
        foreach (InlineFact fact in facts)
        {
            if (fact is InlineNonfraction)
            {
                WriteFact(fact as InlineNonfraction);
            }
            else if (fact is InlineFraction)
            {
                WriteFact(fact as InlineFraction);
            }
            else if (fact is InlineNonnumeric)
            {
                WriteFact(fact as InlineNonnumeric);
            }
            else if (fact is InlineTuple)
            {
                WriteFact(fact as InlineTuple);
            }
        }
    }

    /// <summary>
    /// Writes nonfraction element.
    /// </summary>
    /// <param name="fact">Nonfraction fact.</param>
    private void WriteFact(InlineNonfraction fact)
    {
        // An attribute is written only when its source is set. Empty strings, a null Name or
        // Format, a zero Scale and an Order of zero or below are all left out.
        writer.WriteStartElement(StringTable2.GetString(1901462516), null);

        if (!string.IsNullOrEmpty(fact.Id)){
			writer.WriteAttributeString(StringTable2.GetString(1901571084), fact.Id);
		}

        if (fact.Name != null)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901547051), fact.Name.ToString());
        }

        if (!string.IsNullOrEmpty(fact.GetContextRefId())) {
			writer.WriteAttributeString(StringTable2.GetString(1901502356), fact.GetContextRefId());
		}

        if (!string.IsNullOrEmpty(fact.GetUnitRefId())) {
			writer.WriteAttributeString(StringTable2.GetString(1901502343), fact.GetUnitRefId());
		}

        // When precision is set, the infinite flag writes one fixed token instead of a number;
        // otherwise the value goes through XbrlNames2.ToInvariantString. Decimals below follow the
        // same rule with the same token.
        if (fact.IsPrecisionSet()) {
            if (fact.InfinitePrecision) {
				writer.WriteAttributeString(StringTable2.GetString(1901502389), StringTable2.GetString(1901536228));
			} else {
				writer.WriteAttributeString(StringTable2.GetString(1901502389), XbrlNames2.ToInvariantString(fact.Precision));
			}
		}

        if (fact.IsDecimalsSet()) {
            if (fact.InfiniteDecimals) {
				writer.WriteAttributeString(StringTable2.GetString(1901502373), StringTable2.GetString(1901536228));
			} else {
				writer.WriteAttributeString(StringTable2.GetString(1901502373), XbrlNames2.ToInvariantString(fact.Decimals));
			}
		}

        if (fact.Format != null)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502290), fact.Format.ToString());
        }

        // Zero scale values are never written.
        if (fact.Scale != 0)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502273), XbrlNames2.ToInvariantString(fact.Scale));
        }

        // Only positive orders are written, so both 0 and any negative Order produce no attribute.
        if (fact.Order > 0)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571190), XbrlNames2.ToInvariantString(fact.Order));
        }

        if (!string.IsNullOrEmpty(fact.TargetId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502285), fact.TargetId);
        }

        if (!string.IsNullOrEmpty(fact.TupleRefId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502328), fact.TupleRefId);
        }

        // Text content has to follow every attribute, because the writer cannot add attributes
        // once content has started. A null or empty Value leaves the element empty.
        if (!string.IsNullOrEmpty(fact.Value))
        {
            writer.WriteString(fact.Value);
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes fraction element.
    /// </summary>
    /// <param name="fact">The Fraction fact.</param>
    private void WriteFact(InlineFraction fact)
    {
        // Unlike the nonfraction overload, this writes no precision, decimals, format or scale
        // attributes for fractions.
        writer.WriteStartElement(StringTable2.GetString(1901462507), null);

        if (!string.IsNullOrEmpty(fact.Id)) {
			writer.WriteAttributeString(StringTable2.GetString(1901571084), fact.Id);
		}

        if (fact.Name != null)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901547051), fact.Name.ToString());
        }

        if (!string.IsNullOrEmpty(fact.GetContextRefId()))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502356), fact.GetContextRefId());
        }

        if (!string.IsNullOrEmpty(fact.GetUnitRefId()))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502343), fact.GetUnitRefId());
        }

        if (fact.Order > 0)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571190), XbrlNames2.ToInvariantString(fact.Order));
        }

        if (!string.IsNullOrEmpty(fact.TargetId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502285), fact.TargetId);
        }

        if (!string.IsNullOrEmpty(fact.TupleRefId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502328), fact.TupleRefId);
        }

        if (!string.IsNullOrEmpty(fact.Value))
        {
            writer.WriteString(fact.Value);
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes nonNumeric element.
    /// </summary>
    /// <param name="fact"></param>
    private void WriteFact(InlineNonnumeric fact)
    {
        // Nonnumeric facts carry no unit reference, precision, decimals or scale; Format is
        // written when it is not null.
        writer.WriteStartElement(StringTable2.GetString(1901462429), null);

        if (!string.IsNullOrEmpty(fact.Id)) {
			writer.WriteAttributeString(StringTable2.GetString(1901571084), fact.Id);
		}

        if (fact.Name != null)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901547051), fact.Name.ToString());
        }

        if (!string.IsNullOrEmpty(fact.GetContextRefId())) {
			writer.WriteAttributeString(StringTable2.GetString(1901502356), fact.GetContextRefId());
		}

        if (fact.Format != null)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502290), fact.Format.ToString());
        }

        if (fact.Order > 0)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571190), XbrlNames2.ToInvariantString(fact.Order));
        }

        if (!string.IsNullOrEmpty(fact.TargetId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502285), fact.TargetId);
        }

        if (!string.IsNullOrEmpty(fact.TupleRefId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502328), fact.TupleRefId);
        }

        if (!string.IsNullOrEmpty(fact.Value))
        {
            writer.WriteString(fact.Value);
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes tuple element.
    /// </summary>
    /// <param name="fact"></param>
    private void WriteFact(InlineTuple fact)
    {
        // A tuple has no text value. Its TupleId attribute is written alongside the common
        // attributes, and its child facts are nested inside the element.
        writer.WriteStartElement(StringTable2.GetString(1901462449), null);

        if (!string.IsNullOrEmpty(fact.Id)) {
			writer.WriteAttributeString(StringTable2.GetString(1901571084), fact.Id);
		}

        if (fact.Name != null)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901547051), fact.Name.ToString());
        }

        if (!string.IsNullOrEmpty(fact.TupleId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502217), fact.TupleId);
        }

        if (fact.Order > 0)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571190), XbrlNames2.ToInvariantString(fact.Order));
        }

        if (!string.IsNullOrEmpty(fact.TargetId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502285), fact.TargetId);
        }

        if (!string.IsNullOrEmpty(fact.TupleRefId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502328), fact.TupleRefId);
        }

        // The recursion writes the children after all of the tuple's attributes, as the writer
        // requires, and before its end tag.
        WriteFacts(fact.Facts);

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes footnotes of the document.
    /// </summary>
    private void WriteFootnotes()
    {
        foreach (InlineFootnote footnote in document.Footnotes)
        {
            WriteFootnote(footnote);
        }
    }

    /// <summary>
    /// Writes footnote.
    /// </summary>
    /// <param name="footnote"></param>
    private void WriteFootnote(InlineFootnote footnote)
    {
        // Each of the four footnote attributes is optional and comes before the footnote text,
        // which is written only when not empty.
        writer.WriteStartElement(StringTable2.GetString(1901462462), null);

        if (!string.IsNullOrEmpty(footnote.Id))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571084), footnote.Id);
        }

        if (!string.IsNullOrEmpty(footnote.Title))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571155), footnote.Title);
        }

        if (!string.IsNullOrEmpty(footnote.Language))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502244), footnote.Language);
        }

        if (!string.IsNullOrEmpty(footnote.FootnoteRole))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502161), footnote.FootnoteRole);
        }

        if (!string.IsNullOrEmpty(footnote.Text))
        {
            writer.WriteString(footnote.Text);
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes references of the document.
    /// </summary>
    private void WriteReferences()
    {
        // The whole references element is skipped when References is null. If References exists
        // but holds no links, an empty element is still written.
        if (document.References != null)
        {
            writer.WriteStartElement(StringTable2.GetString(1901462352), null);

            // Schema references are always written before linkbase references.
            foreach (SchemaRef schemaRef in document.References.SchemaRefs)
            {
                WriteSchemaRef(schemaRef);
            }
            foreach (LinkbaseRef linkbaseRef in document.References.LinkbaseRefs)
            {
                WriteLinkbaseRef(linkbaseRef);
            }

            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes linkbaseRef.
    /// </summary>
    /// <param name="linkbaseRef"></param>
    private void WriteLinkbaseRef(LinkbaseRef linkbaseRef)
    {
        writer.WriteStartElement(StringTable2.GetString(1901463370), null);
        WriteSimpleLink(linkbaseRef);
        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes schemaRef.
    /// </summary>
    /// <param name="schemaRef"></param>
    private void WriteSchemaRef(SchemaRef schemaRef)
    {
        writer.WriteStartElement(StringTable2.GetString(1901463383), null);
        WriteSimpleLink(schemaRef);
        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes link attributes.
    /// </summary>
    /// <param name="link"></param>
    private void WriteSimpleLink(SimpleLink link)
    {
        // Every link gets this first attribute with one fixed value.
        writer.WriteAttributeString(StringTable2.GetString(1901463352), null, StringTable2.GetString(1901502103));
        // The second attribute is always present. It takes the label when one exists, else Href,
        // else an empty string; for example, an empty label and an Href of "a.xsd" writes "a.xsd".
        if (!string.IsNullOrEmpty(link.GetLabel()))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901463339), null, link.GetLabel());
        }
        else if (string.IsNullOrEmpty(link.Href))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901463339), null, string.Empty);
        }
        else
        {
            writer.WriteAttributeString(StringTable2.GetString(1901463339), null, link.Href);
        }
        // The remaining five attributes are optional and appear only when non-empty.
        if (!string.IsNullOrEmpty(link.Arcrole))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901463258), null, link.Arcrole);
        }
        if (!string.IsNullOrEmpty(link.Role))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901463246), null, link.Role);
        }
        if (!string.IsNullOrEmpty(link.Title))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901463265), null, link.Title);
        }
        if (!string.IsNullOrEmpty(link.Show))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901463187), null, link.Show);
        }
        if (!string.IsNullOrEmpty(link.Actuate))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901463170), null, link.Actuate);
        }
    }

    /// <summary>
    /// Writes resources of the document.
    /// </summary>
    private void WriteResources()
    {
        // The resources element is written even when the document has no contexts, units or
        // relationships, in which case it is empty.
        writer.WriteStartElement(StringTable2.GetString(1901462340), null);

        // Contexts come before units, and units come before relationships.
        foreach (Context context in document.Contexts)
        {
            WriteContext(context);
        }

        foreach (Unit unit in document.Units)
        {
            WriteUnit(unit);
        }

        foreach (InlineRelationship relationship in document.Relationships)
        {
            WriteRelationship(relationship);
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes context.
    /// </summary>
    /// <param name="context"></param>
    private void WriteContext(Context context)
    {
        writer.WriteStartElement(StringTable2.GetString(1901462393), null);
        if (!string.IsNullOrEmpty(context.Id))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571084), context.Id);
        }

        if (context.Entity != null)
        {
            WriteContextEntity(context.Entity);
        }

        if (context.Period != null)
        {
            WriteContextPeriod(context.Period);
        }

        // WriteRaw copies the scenario node's OuterXml verbatim, so the writer neither escapes it
        // nor checks it against the surrounding namespaces. The cast needs GetScenarioElement to
        // return an XmlNode; any other object throws InvalidCastException.
        if (context.Scenario != null && context.Scenario.GetScenarioElement() != null)
        {
            writer.WriteRaw(((XmlNode)context.Scenario.GetScenarioElement()).OuterXml);
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes context entity.
    /// </summary>
    /// <param name="entity"></param>
    private void WriteContextEntity(ContextEntity entity)
    {
        writer.WriteStartElement(StringTable2.GetString(1901462381), null);

        // The identifier child appears only when Identifier is non-empty, and its scheme attribute
        // is optional.
        if (!string.IsNullOrEmpty(entity.Identifier))
        {
            writer.WriteStartElement(StringTable2.GetString(1901462302), null);

            if (!string.IsNullOrEmpty(entity.IdentifierScheme))
                writer.WriteAttributeString(StringTable2.GetString(1901543883), entity.IdentifierScheme);
            if (!string.IsNullOrEmpty(entity.Identifier))
                writer.WriteString(entity.Identifier);

            writer.WriteEndElement();
        }

        // If the entity has a source node, it is copied raw after the identifier, again without
        // escaping.
        if (entity.GetSourceNode() != null)
        {
            writer.WriteRaw(((XmlNode)entity.GetSourceNode()).OuterXml);
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes context's period.
    /// </summary>
    /// <param name="period"></param>
    private void WriteContextPeriod(ContextPeriod period)
    {
        // One child shape is written per period type: a start and end date pair, a single instant
        // date, or an empty forever element. Any other type leaves the period element empty.
        writer.WriteStartElement(StringTable2.GetString(1901462327));

        if (period.PeriodType == ContextPeriodType.Duration)
        {
            writer.WriteStartElement(StringTable2.GetString(1901462312), null);
            // Dates are formatted by ToString with the XbrlNames2.ReservedToken format, and the
            // same format is used for every date in this method.
            writer.WriteString(period.PeriodStartDate.ToString(XbrlNames2.ReservedToken));
            writer.WriteEndElement();

            writer.WriteStartElement(StringTable2.GetString(1901462238), null);
            writer.WriteString(period.PeriodEndDate.ToString(XbrlNames2.ReservedToken));
            writer.WriteEndElement();
        }
        else if (period.PeriodType == ContextPeriodType.Instant)
        {
            writer.WriteStartElement(StringTable2.GetString(1901462258), null);
            writer.WriteString(period.InstantDate.ToString(XbrlNames2.ReservedToken));
            writer.WriteEndElement();
        }
        else if (period.PeriodType == ContextPeriodType.Forever)
        {
            writer.WriteStartElement(StringTable2.GetString(1901462246), null);
            writer.WriteEndElement();
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes unit.
    /// </summary>
    /// <param name="unit"></param>
    private void WriteUnit(Unit unit)
    {
        writer.WriteStartElement(StringTable2.GetString(1901462170), null);

        if (!string.IsNullOrEmpty(unit.Id))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571084), unit.Id);
        }

        // A simple unit lists one measure element per qualified name directly inside the unit. A
        // divide unit wraps a numerator group and a denominator group that use the same measure
        // element name. Any other type writes only the id.
        if (unit.Type == UnitType.Simple)
        {
            foreach (QualifiedName measure in unit.MeasureQualifiedNames)
            {
                writer.WriteStartElement(StringTable2.GetString(1901462157), null);
                writer.WriteString(measure.ToString());
                writer.WriteEndElement();
            }
        }
        else if (unit.Type == UnitType.Divide)
        {
            // Wrapper for the division; its two children are the numerator group and then the
            // denominator group.
            writer.WriteStartElement(StringTable2.GetString(1901462177), null);

            // Numerator
            writer.WriteStartElement(StringTable2.GetString(1901462098), null);
            foreach (QualifiedName numerator in unit.UnitNumeratorQualifiedNames)
            {
                writer.WriteStartElement(StringTable2.GetString(1901462157), null);
                writer.WriteString(numerator.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            // Denominator
            writer.WriteStartElement(StringTable2.GetString(1901462092), null);
            foreach (QualifiedName denominator in unit.UnitDenominatorQualifiedNames)
            {
                writer.WriteStartElement(StringTable2.GetString(1901462157), null);
                writer.WriteString(denominator.ToString());
                writer.WriteEndElement();
            }

            // Closes the denominator group; the next two calls close the division wrapper and then
            // the unit itself.
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes relationship.
    /// </summary>
    /// <param name="relationship"></param>
    private void WriteRelationship(InlineRelationship relationship)
    {
        // Each relationship is one empty element whose attributes are all optional; Order again
        // appears only when positive.
        writer.WriteStartElement(StringTable2.GetString(1901462120), null);

        if (!string.IsNullOrEmpty(relationship.Arcrole))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571237), relationship.Arcrole);
        }

        if (!string.IsNullOrEmpty(relationship.FromRefsId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901502011), relationship.FromRefsId);
        }

        if (!string.IsNullOrEmpty(relationship.LinkRole))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901501992), relationship.LinkRole);
        }

        if (!string.IsNullOrEmpty(relationship.ToRefsId))
        {
            writer.WriteAttributeString(StringTable2.GetString(1901501913), relationship.ToRefsId);
        }

        if (relationship.Order > 0)
        {
            writer.WriteAttributeString(StringTable2.GetString(1901571190), XbrlNames2.ToInvariantString(relationship.Order));
        }

        writer.WriteEndElement();
    }
}
