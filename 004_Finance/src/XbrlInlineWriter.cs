/*
 * Turns the XBRL instances of an XbrlDocument into one InlineXbrlDocument and saves it to a
 * stream. WriteDocument first calls MergeInstances, which folds each instance's namespaces,
 * contexts, units, references, facts and footnote links into a new inline document. Through
 * PrepareNamespaces, the merge also sets the four prefix fields. Only then is the element tree
 * built: a root element carrying the merged namespace declarations, a head, and a body whose
 * inline header holds the facts and footnotes, the references and the resources. Every element
 * factory call reads the prefix fields, so the merge must come before any writing, and the
 * finished tree is saved last.
 */
using System.IO;
using System.Collections.Generic;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Inline;

internal sealed class XbrlInlineWriter
{
    /// <summary>
    /// Source whose XbrlInstances are merged; WriteScenario reads it again to look up namespace
    /// prefixes.
    /// </summary>
    XbrlDocument document;
    /// <summary>
    /// Target stream, touched only by the Save call at the end of WriteDocument.
    /// </summary>
    Stream output;
    /// <summary>
    /// Created anew by each WriteDocument call and null before the first one, so MergeInstances and
    /// every Write method depend on WriteDocument having set it.
    /// </summary>
    InlineXbrlDocument inlineDocument;

    /// <summary>
    /// The four prefixes are filled by PrepareNamespaces, either from the instances' namespace maps
    /// or with fixed defaults. They are passed to each element factory so that elements match the
    /// declarations written on the root.
    /// </summary>
    string instancePrefix;
    string linkbasePrefix;
    string xlinkPrefix;
    string inlinePrefix;

    /// <summary>
    /// Only stores the arguments; nothing is read or written until WriteDocument runs.
    /// </summary>
    internal XbrlInlineWriter(XbrlDocument xbrlDocument, Stream stream) {
        document = xbrlDocument;
        output = stream;
    }

    internal void WriteDocument() {
        inlineDocument = new InlineXbrlDocument();
        // Must run first: it fills the namespace declarations and the prefix fields that every
        // step below reads.
        MergeInstances();

        Element html = inlineDocument.CreateHtmlElement(StringTable2.fmp(1901498381), null);
        // Declares each merged namespace on the root. The entry whose key equals
        // XbrlNames2.NamespacePrefix gets the bare XbrlToken27 as its attribute name. Every other
        // prefix is appended to XbrlToken27 after the separator string, so a map holding that
        // entry plus two others yields three attributes.
        foreach (string prefix in inlineDocument.GetNamespaceDeclarations().Keys) {
            if (prefix.Equals(XbrlNames2.NamespacePrefix))
                html.Attributes.lzp(new Attr(XbrlNames2.XbrlToken27, inlineDocument.GetNamespaceDeclarations()[prefix]));
            else html.Attributes.lzp(new Attr(XbrlNames2.XbrlToken27 + StringTable2.fmp(1901543926) + prefix, inlineDocument.GetNamespaceDeclarations()[prefix]));
        }
        inlineDocument.AppendChild(html);

        WriteHead(html);
        WriteBody(html);

        // The tree is written to the stream only after head and body are fully built.
        inlineDocument.Save(output);
    }

    /// <summary>
    /// Adds a head element with a single child whose text is a fixed string; nothing here depends
    /// on the merged data.
    /// </summary>
    internal void WriteHead(Element html) {
        Element head = inlineDocument.CreateHtmlElement(StringTable2.fmp(1901498422), null);
        html.AppendChild(head);

        Element title = inlineDocument.CreateHtmlElement(StringTable2.fmp(1901571155), null);
        title.AppendText(StringTable2.fmp(1901498403));
        head.AppendChild(title);
    }

    /// <summary>
    /// The body holds one container element with a fixed attribute, and the whole inline header
    /// goes inside that container.
    /// </summary>
    void WriteBody(Element html) {
        Element body = inlineDocument.CreateHtmlElement(StringTable2.fmp(1901502422), null);
        html.AppendChild(body);

        Element container = inlineDocument.CreateHtmlElement(StringTable2.fmp(1901553551), null);
        container.Attributes.lzp(new Attr(StringTable2.fmp(1901527883), StringTable2.fmp(1901502403)));
        body.AppendChild(container);

        WriteInlineHeader(container);
    }

    /// <summary>
    /// Children are appended in a fixed order: facts and footnotes first, then references, then
    /// resources.
    /// </summary>
    void WriteInlineHeader(Element container) {
        Element header = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901502455), inlinePrefix);
        container.AppendChild(header);

        WriteHidden(header);
        WriteReferences(header);
        WriteResources(header);
    }

    /// <summary>
    /// Facts are written before footnotes, both under this same element.
    /// </summary>
    void WriteHidden(Element header) {
        Element hidden = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901542582), inlinePrefix);
        header.AppendChild(hidden);

        WriteFacts(hidden, inlineDocument.Facts);
        WriteFootnotes(hidden);
    }
    /// <summary>
    /// Dispatches on each fact's runtime type and keeps list order. A fact of any other InlineFact
    /// type is skipped without error.
    /// </summary>
    void WriteFacts(Element parent, List<InlineFact> facts) {
        foreach(InlineFact fact in facts) {
            if (fact is InlineNonfraction)
                WriteNonfraction(parent, fact as InlineNonfraction);
            else if(fact is InlineFraction)
                WriteFraction(parent, fact as InlineFraction);
            else if(fact is InlineNonnumeric)
                WriteNonnumeric(parent, fact as InlineNonnumeric);
            else if (fact is InlineTuple)
                WriteTuple(parent, fact as InlineTuple);
        }
    }

    /// <summary>
    /// Every attribute is optional and added only when its value is set, so an element can end up
    /// with no attributes and no text.
    /// </summary>
    void WriteNonfraction(Element parent, InlineNonfraction fact) {
        Element element = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901502434), inlinePrefix);
        parent.AppendChild(element);

        if (!string.IsNullOrEmpty(fact.Id))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571084), fact.Id));
        if (fact.Name != null)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901547051), fact.Name.ToString()));
        if (!string.IsNullOrEmpty(fact.GetContextRefId()))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502356), fact.GetContextRefId()));
        if (!string.IsNullOrEmpty(fact.GetUnitRefId()))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502343), fact.GetUnitRefId()));
        // Precision is written only when set. Infinite precision uses a fixed token; otherwise the
        // number goes through XbrlNames2.ToInvariantString, so 4 is written as its string form.
        if(fact.IsPrecisionSet()) {
            if(fact.InfinitePrecision)
                element.Attributes.lzp(new Attr(StringTable2.fmp(1901502389), StringTable2.fmp(1901536228)));
            else element.Attributes.lzp(new Attr(StringTable2.fmp(1901502389), XbrlNames2.ToInvariantString(fact.Precision)));
        }
        // Decimals follow the same rule as precision and use the same fixed token for the infinite
        // case. A finite value such as -3 is written through ToInvariantString.
        if(fact.IsDecimalsSet()) {
            if (fact.InfiniteDecimals)
                element.Attributes.lzp(new Attr(StringTable2.fmp(1901502373), StringTable2.fmp(1901536228)));
            else element.Attributes.lzp(new Attr(StringTable2.fmp(1901502373), XbrlNames2.ToInvariantString(fact.Decimals)));
        }
        if (fact.Format != null)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502290), fact.Format.ToString()));
        // Only a zero scale is left out; a negative scale such as -3 is written.
        if (fact.Scale != 0)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502273), XbrlNames2.ToInvariantString(fact.Scale)));
        // Order is written only when positive; 0 and negative values are dropped.
        if (fact.Order > 0)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571190), XbrlNames2.ToInvariantString(fact.Order)));
        if (!string.IsNullOrEmpty(fact.TargetId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502285), fact.TargetId));
        if (!string.IsNullOrEmpty(fact.TupleRefId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502328), fact.TupleRefId));
        // Text is set only for a non-empty Value; a null or empty Value leaves the element without
        // text.
        if (!string.IsNullOrEmpty(fact.Value))
            element.TextContent = fact.Value;
    }

    /// <summary>
    /// Writes the same identity, context, unit, order and reference attributes as a nonfraction,
    /// but no precision, decimals, format or scale.
    /// </summary>
    void WriteFraction(Element parent, InlineFraction fact) {
        Element element = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901502313), inlinePrefix);
        parent.AppendChild(element);

        if (!string.IsNullOrEmpty(fact.Id))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571084), fact.Id));
        if (fact.Name != null)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901547051), fact.Name.ToString()));
        if (!string.IsNullOrEmpty(fact.GetContextRefId()))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502356), fact.GetContextRefId()));
        if (!string.IsNullOrEmpty(fact.GetUnitRefId()))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502343), fact.GetUnitRefId()));
        if (fact.Order > 0)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571190), XbrlNames2.ToInvariantString(fact.Order)));
        if (!string.IsNullOrEmpty(fact.TargetId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502285), fact.TargetId));
        if (!string.IsNullOrEmpty(fact.TupleRefId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502328), fact.TupleRefId));
        if (!string.IsNullOrEmpty(fact.Value))
            element.TextContent = fact.Value;
    }

    /// <summary>
    /// Like the other fact writers but without unit, precision, decimals or scale; the format is
    /// still written when set.
    /// </summary>
    void WriteNonnumeric(Element parent, InlineNonnumeric fact) {
        Element element = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901502230), inlinePrefix);
        parent.AppendChild(element);

        if (!string.IsNullOrEmpty(fact.Id))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571084), fact.Id));
        if (fact.Name != null)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901547051), fact.Name.ToString()));
        if (!string.IsNullOrEmpty(fact.GetContextRefId()))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502356), fact.GetContextRefId()));
        if (fact.Format != null)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502290), fact.Format.ToString()));
        if (fact.Order > 0)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571190), XbrlNames2.ToInvariantString(fact.Order)));
        if (!string.IsNullOrEmpty(fact.TargetId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502285), fact.TargetId));
        if (!string.IsNullOrEmpty(fact.TupleRefId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502328), fact.TupleRefId));
        if (!string.IsNullOrEmpty(fact.Value))
            element.TextContent = fact.Value;
    }

    /// <summary>
    /// A tuple carries its own TupleId besides Id, and has neither context nor value. Its child
    /// facts are written inside its element by recursing into WriteFacts, so the output nesting
    /// follows the tuple tree to any depth.
    /// </summary>
    void WriteTuple(Element parent, InlineTuple tuple) {
        Element element = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901570836), inlinePrefix);
        parent.AppendChild(element);

        if (!string.IsNullOrEmpty(tuple.Id))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571084), tuple.Id));
        if (tuple.Name != null)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901547051), tuple.Name.ToString()));
        if (!string.IsNullOrEmpty(tuple.TupleId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502217), tuple.TupleId));
        if (tuple.Order > 0)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571190), XbrlNames2.ToInvariantString(tuple.Order)));
        if (!string.IsNullOrEmpty(tuple.TargetId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502285), tuple.TargetId));
        if (!string.IsNullOrEmpty(tuple.TupleRefId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502328), tuple.TupleRefId));
        WriteFacts(element, tuple.Facts);
    }

    /// <summary>
    /// Writes footnotes in list order; ConvertFootnoteLinks filled that list during the merge.
    /// </summary>
    void WriteFootnotes(Element parent) {
        foreach (InlineFootnote footnote in inlineDocument.Footnotes)
            WriteFootnote(parent, footnote);
    }

    /// <summary>
    /// Id, title, language and role become attributes only when non-empty. The title attribute uses
    /// the same name string as the title element in WriteHead.
    /// </summary>
    void WriteFootnote(Element parent, InlineFootnote footnote) {
        Element element = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901502263), inlinePrefix);
        parent.AppendChild(element);
        if (!string.IsNullOrEmpty(footnote.Id))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571084), footnote.Id));
        if (!string.IsNullOrEmpty(footnote.Title))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571155), footnote.Title));
        if (!string.IsNullOrEmpty(footnote.Language))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502244), footnote.Language));
        if (!string.IsNullOrEmpty(footnote.FootnoteRole))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502161), footnote.FootnoteRole));
        if (!string.IsNullOrEmpty(footnote.Text))
            element.TextContent = footnote.Text;
    }

    /// <summary>
    /// The references element is added only when References is non-null. All schema refs then come
    /// before all linkbase refs, whatever their order in the source instances.
    /// </summary>
    void WriteReferences(Element header) {
        if (inlineDocument.References != null) {
            Element references = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901502146), inlinePrefix);
            header.AppendChild(references);

            foreach (SchemaRef schemaRef in inlineDocument.References.SchemaRefs)
                WriteSchemaRef(references, schemaRef);
            foreach (LinkbaseRef linkbaseRef in inlineDocument.References.LinkbaseRefs)
                WriteLinkbaseRef(references, linkbaseRef);
        }
    }

    /// <summary>
    /// Created with the linkbase prefix, like schema refs; only the element name differs, and
    /// WriteSimpleLink supplies all attributes.
    /// </summary>
    void WriteLinkbaseRef(Element parent, LinkbaseRef linkbaseRef) {
        Element element = inlineDocument.CreateXbrlLinkbaseElement(StringTable2.fmp(1901502197), linkbasePrefix);
        parent.AppendChild(element);
        WriteSimpleLink(element, linkbaseRef);
    }

    /// <summary>
    /// Same shape as WriteLinkbaseRef but with a different element name.
    /// </summary>
    void WriteSchemaRef(Element parent, SchemaRef schemaRef) {
        Element element = inlineDocument.CreateXbrlLinkbaseElement(StringTable2.fmp(1901502183), linkbasePrefix);
        parent.AppendChild(element);
        WriteSimpleLink(element, schemaRef);
    }

    /// <summary>
    /// Every attribute here is put in the xlink namespace under xlinkPrefix, and the first one is
    /// always written with a fixed value.
    /// </summary>
    void WriteSimpleLink(Element element, SimpleLink link) {
        element.Attributes.lzp(new Attr(xlinkPrefix, StringTable2.fmp(1901534962), StringTable2.fmp(1901502103), XbrlNames2.XbrlToken23));
        // The second attribute is always present: the link's label wins, then its Href, then an
        // empty string when both are empty. A link with no label and Href "a.xsd" gets "a.xsd".
        if (!string.IsNullOrEmpty(link.GetLabel()))
            element.Attributes.lzp(new Attr(xlinkPrefix, StringTable2.fmp(1901502082), link.GetLabel(), XbrlNames2.XbrlToken23));
        else if (string.IsNullOrEmpty(link.Href))
            element.Attributes.lzp(new Attr(xlinkPrefix, StringTable2.fmp(1901502082), string.Empty, XbrlNames2.XbrlToken23));
        else element.Attributes.lzp(new Attr(xlinkPrefix, StringTable2.fmp(1901502082), link.Href, XbrlNames2.XbrlToken23));
        // The remaining xlink attributes are optional and are skipped when empty.
        if (!string.IsNullOrEmpty(link.Arcrole))
            element.Attributes.lzp(new Attr(xlinkPrefix, StringTable2.fmp(1901571237), link.Arcrole, XbrlNames2.XbrlToken23));
        if (!string.IsNullOrEmpty(link.Role))
            element.Attributes.lzp(new Attr(xlinkPrefix, StringTable2.fmp(1901502095), link.Role, XbrlNames2.XbrlToken23));
        if (!string.IsNullOrEmpty(link.Title))
            element.Attributes.lzp(new Attr(xlinkPrefix, StringTable2.fmp(1901571155), link.Title, XbrlNames2.XbrlToken23));
        if (!string.IsNullOrEmpty(link.Show))
            element.Attributes.lzp(new Attr(xlinkPrefix, StringTable2.fmp(1901571167), link.Show, XbrlNames2.XbrlToken23));
        if (!string.IsNullOrEmpty(link.Actuate))
            element.Attributes.lzp(new Attr(xlinkPrefix, StringTable2.fmp(1901571144), link.Actuate, XbrlNames2.XbrlToken23));
    }

    /// <summary>
    /// Writes contexts, then units, then relationships, each in the order that MergeInstances and
    /// ConvertFootnoteLinks collected them.
    /// </summary>
    void WriteResources(Element header) {
        Element resources = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901502136), inlinePrefix);
        header.AppendChild(resources);

        foreach (Context context in inlineDocument.Contexts)
            WriteContext(resources, context);
        foreach (Unit unit in inlineDocument.Units)
            WriteUnit(resources, unit);
        foreach (InlineRelationship relationship in inlineDocument.Relationships)
            WriteRelationship(resources, relationship);
    }

    /// <summary>
    /// The scenario is written only when it has at least one dimension member, so an empty scenario
    /// produces no element at all.
    /// </summary>
    void WriteContext(Element parent, Context context) {
        Element element = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901502120), instancePrefix);
        parent.AppendChild(element);

        if (!string.IsNullOrEmpty(context.Id))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571084), context.Id));
        if (context.Entity != null)
            WriteEntity(element, context.Entity);
        if (context.Period != null)
            WritePeriod(element, context.Period);
        if (context.Scenario != null && context.Scenario.DimensionMemberList.Count > 0)
            WriteScenario(element, context.Scenario);
    }

    /// <summary>
    /// The entity element is always written, but its identifier child only when Identifier is
    /// non-empty. That child is created with a null prefix, unlike the entity element.
    /// </summary>
    void WriteEntity(Element parent, ContextEntity entity) {
        Element element = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901543950), instancePrefix);
        parent.AppendChild(element);

        if(!string.IsNullOrEmpty(entity.Identifier)) {
            Element identifier = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901543978), null);
            element.AppendChild(identifier);

            if (!string.IsNullOrEmpty(entity.IdentifierScheme))
                identifier.Attributes.lzp(new Attr(StringTable2.fmp(1901543883), entity.IdentifierScheme));
            if (!string.IsNullOrEmpty(entity.Identifier))
                identifier.TextContent = entity.Identifier;
        }

        entity.GetSourceNode();
    }

    /// <summary>
    /// Dimension members are written in list order. Their prefixes come from the reverse namespace
    /// map of the first source instance, keyed by namespace URI.
    /// </summary>
    void WriteScenario(Element parent, ContextSenario scenario) {
        Element element = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901543997), instancePrefix);
        parent.AppendChild(element);

        if(scenario.DimensionMemberList.Count > 0) {
            foreach(XbrlInstance instance in document.XbrlInstances) {
                foreach(DimensionMember member in scenario.DimensionMemberList) {
                    // An explicit member needs both a dimension concept and a member concept; if
                    // either is null, the member is skipped.
                    if(member.IsExplicit) {
                        if (member.DimensionConcept != null && member.ExplicitMemberConcept != null) {
                            // Only the first instance's prefixes are used, so each dimension
                            // member is written once. The indexers throw
                            // KeyNotFoundException when that instance has no prefix for the
                            // dimension or member namespace.
                            Element explicitMember = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901543934), instance.ReverseNamespaceMap()[XbrlNames2.XbrlToken04]);
                            element.AppendChild(explicitMember);

                            Concept dimension = member.DimensionConcept;
                            string dimensionPrefix = instance.ReverseNamespaceMap()[dimension.NamespaceUri];
                            // The dimension goes into an attribute and the member into the text.
                            // Each is written as prefix, separator string and local name.
                            explicitMember.SetAttribute(StringTable2.fmp(1901543829), dimensionPrefix + StringTable2.fmp(1901543926) + dimension.Name);

                            Concept memberConcept = member.ExplicitMemberConcept;
                            string memberPrefix = instance.ReverseNamespaceMap()[memberConcept.NamespaceUri];
                            explicitMember.TextContent = memberPrefix + StringTable2.fmp(1901543926) + memberConcept.Name;
                        }
                    }
                    else {
                        // A typed member needs a dimension concept and a source element. Its
                        // dimension is written as an attribute in the same prefixed form.
                        if (member.DimensionConcept != null && member.TypedMemberElement != null) {
                            Element typedMember = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901543813), instance.ReverseNamespaceMap()[XbrlNames2.XbrlToken04]);
                            element.AppendChild(typedMember);

                            Concept dimension = member.DimensionConcept;
                            string dimensionPrefix = instance.ReverseNamespaceMap()[dimension.NamespaceUri];
                            typedMember.Attributes.lzp(new Attr(StringTable2.fmp(1901543829), dimensionPrefix + StringTable2.fmp(1901543926) + dimension.Name));
                            // The typed member's source element is appended as is.
                            typedMember.AppendChild(member.TypedMemberElement);
                        }
                    }
                }
                // Leaves after the first instance; with no instances at all, the scenario element
                // stays empty.
                break;
            }
        }
    }

    /// <summary>
    /// Dates are formatted with XbrlNames2.ReservedToken as the format string. A duration writes
    /// start then end, an instant writes one date, and forever writes an empty child. Any other
    /// period type leaves the period element empty.
    /// </summary>
    void WritePeriod(Element parent, ContextPeriod period) {
        Element element = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901543939), instancePrefix);
        parent.AppendChild(element);
        if (period.PeriodType == ContextPeriodType.Duration) {
            Element startDate = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901543845), instancePrefix);
            element.AppendChild(startDate);
            startDate.TextContent = period.PeriodStartDate.ToString(XbrlNames2.ReservedToken);

            Element endDate = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901543765), instancePrefix);
            element.AppendChild(endDate);
            endDate.TextContent = period.PeriodEndDate.ToString(XbrlNames2.ReservedToken);
        }
        else if (period.PeriodType == ContextPeriodType.Instant) {
            Element instant = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901570998), instancePrefix);
            element.AppendChild(instant);
            instant.TextContent = period.InstantDate.ToString(XbrlNames2.ReservedToken);
        }
        else if (period.PeriodType == ContextPeriodType.Forever) {
            Element forever = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901543863), instancePrefix);
            element.AppendChild(forever);
        }
    }

    /// <summary>
    /// The unit gets its id only when the id is set. Multiple writes one measure per qualified
    /// name, and Divide writes a divide element holding a numerator and a denominator, each with
    /// its own measures. Any other type leaves just the id.
    /// </summary>
    void WriteUnit(Element parent, Unit unit) {
        Element element = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901502038), instancePrefix);
        parent.AppendChild(element);

        if (!string.IsNullOrEmpty(unit.Id))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571084), unit.Id));

        if (unit.Type == UnitType.Multiple) {
            foreach(QualifiedName measureName in unit.MeasureQualifiedNames) {
                Element measure = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901502019), instancePrefix);
                element.AppendChild(measure);
                measure.TextContent = measureName.ToString();
            }
        }
        else if (unit.Type == UnitType.Divide) {
            Element divide = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901502065), instancePrefix);
            element.AppendChild(divide);

            Element numerator = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901502076), instancePrefix);
            divide.AppendChild(numerator);
            foreach (QualifiedName numeratorName in unit.UnitNumeratorQualifiedNames) {
                Element measure = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901502019), instancePrefix);
                numerator.AppendChild(measure);
                measure.TextContent = numeratorName.ToString();
            }

            Element denominator = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901501968), instancePrefix);
            divide.AppendChild(denominator);
            foreach(QualifiedName denominatorName in unit.UnitDenominatorQualifiedNames) {
                Element measure = inlineDocument.CreateXbrlInstanceElement(StringTable2.fmp(1901502019), instancePrefix);
                denominator.AppendChild(measure);
                measure.TextContent = denominatorName.ToString();
            }
        }
    }

    /// <summary>
    /// Each attribute is optional, and order is again written only when positive.
    /// </summary>
    void WriteRelationship(Element parent, InlineRelationship relationship) {
        Element element = inlineDocument.CreateInlineXbrlElement(StringTable2.fmp(1901501958), inlinePrefix);
        parent.AppendChild(element);

        if (!string.IsNullOrEmpty(relationship.Arcrole))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571237), relationship.Arcrole));
        if (!string.IsNullOrEmpty(relationship.FromRefsId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901502011), relationship.FromRefsId));
        if (!string.IsNullOrEmpty(relationship.LinkRole))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901501992), relationship.LinkRole));
        if (!string.IsNullOrEmpty(relationship.ToRefsId))
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901501913), relationship.ToRefsId));
        if (relationship.Order > 0)
            element.Attributes.lzp(new Attr(StringTable2.fmp(1901571190), XbrlNames2.ToInvariantString(relationship.Order)));
    }

    /// <summary>
    /// Merges the instances one after another into the shared inline document. Each instance builds
    /// its namespace prefixes before its map is read. Contexts, units, role and arcrole references
    /// and linkbase refs are appended in instance order, while schema refs are added one at a time.
    /// </summary>
    internal void MergeInstances() {
        foreach (XbrlInstance instance in document.XbrlInstances) {
            instance.BuildNamespacePrefixes();

            PrepareNamespaces(instance.NamespaceMap(), inlineDocument.GetNamespaceDeclarations());

            inlineDocument.Contexts.AddRange(instance.Contexts);
            inlineDocument.Units.AddRange(instance.Units);
            inlineDocument.RoleReferences.AddRange(instance.RoleReferences);
            inlineDocument.ArcroleReferences.AddRange(instance.ArcroleReferences);
            foreach (SchemaRef schemaRef in instance.SchemaRefs)
                inlineDocument.References.SchemaRefs.mjm(schemaRef);
            inlineDocument.References.LinkbaseRefs.AddRange(instance.LinkbaseRefs);

            // Facts and footnote links are converted per instance, after that instance's lists are
            // merged.
            ConvertFacts(instance.Facts, inlineDocument.Facts);
            ConvertFootnoteLinks(instance.FootnoteLinks, inlineDocument);
        }
    }

    /// <summary>
    /// Copies prefixes from source into target, keeping the first URI seen for each prefix; a
    /// prefix already in target is ignored. The NamespacePrefix entry is the exception: it is
    /// always set to XbrlToken21, whatever URI the source maps it to.
    /// </summary>
    internal void PrepareNamespaces(Dictionary<string, string> source, Dictionary<string, string> target) {
        if(source != null && source.Count > 0) {
            foreach(string prefix in source.Keys) {
                if (prefix.Equals(XbrlNames2.NamespacePrefix))
                    target[XbrlNames2.NamespacePrefix] = XbrlNames2.XbrlToken21;
                else if(!target.ContainsKey(prefix)) {
                    // A newly copied prefix whose URI matches one of the four known namespaces
                    // becomes that field's prefix. A later instance with a new prefix for the same
                    // URI therefore replaces the field.
                    if (source[prefix].Equals(XbrlNames2.LinkbaseNamespaceUri))
                        linkbasePrefix = prefix;
                    else if (source[prefix].Equals(XbrlNames2.XbrlToken23))
                        xlinkPrefix = prefix;
                    else if (source[prefix].Equals(XbrlNames2.XbrlToken01))
                        instancePrefix = prefix;
                    else if (source[prefix].Equals(XbrlNames2.XbrlToken70))
                        inlinePrefix = prefix;
                    target[prefix] = source[prefix];
                }
            }
        }

        // Any field still empty gets its fixed default prefix, which is also declared in target,
        // so every element factory later gets a prefix with a matching declaration. Fields are
        // never cleared here, so each default is applied at most once per writer.
        if(string.IsNullOrEmpty(linkbasePrefix)) {
            linkbasePrefix = XbrlNames2.XbrlToken31;
            target[linkbasePrefix] = XbrlNames2.LinkbaseNamespaceUri;
        }
        if(string.IsNullOrEmpty(xlinkPrefix)) {
            xlinkPrefix = XbrlNames2.XbrlToken32;
            target[xlinkPrefix] = XbrlNames2.XbrlToken23;
        }
        if(string.IsNullOrEmpty(instancePrefix)) {
            instancePrefix = XbrlNames2.XbrlToken33;
            target[instancePrefix] = XbrlNames2.XbrlToken01;
        }
        if(string.IsNullOrEmpty(inlinePrefix)) {
            inlinePrefix = XbrlNames2.XbrlToken34;
            target[inlinePrefix] = XbrlNames2.XbrlToken70;
        }
    }

    void ConvertFootnoteLinks(List<FootnoteLink> footnoteLinks, InlineXbrlDocument target) {
        // Tracks the footnotes already converted in this call, so a footnote reached by several
        // arcs is added only once. The set is local, so it does not span instances.
        HashSet<Footnote> addedFootnotes = new HashSet<Footnote>();
        foreach(FootnoteLink footnoteLink in footnoteLinks) {
            foreach(FootnoteArc arc in footnoteLink.FootnoteArcs) {
                List<LocatorElement> fromLocs = arc.GetFromLocs();
                List<Footnote> toFootnotes = arc.GetToFootnotes();

                List<string> fromIds = new List<string>();
                List<string> toIds = new List<string>();
                // Locators without a fragment id are dropped from the from side.
                if(fromLocs != null && fromLocs.Count > 0) {
                    foreach(LocatorElement loc in fromLocs) {
                        if(!string.IsNullOrEmpty(loc.GetFragmentId()))
                            fromIds.Add(loc.GetFragmentId());
                    }
                }

                if(toFootnotes != null && toFootnotes.Count > 0) {
                    foreach(Footnote footnote in toFootnotes) {
                        // A footnote is converted even if it has no Id, but only a footnote with
                        // an Id can become a relationship target.
                        if (addedFootnotes.Add(footnote))
                            target.Footnotes.Add(new InlineFootnote(footnote));
                        if(!string.IsNullOrEmpty(footnote.Id))
                            toIds.Add(footnote.Id);
                    }
                }

                // A relationship is built only when both sides have ids. An arc from locators with
                // fragment ids f1 and f2 to footnote fn1 yields one relationship: the from list
                // joins f1 and f2 through JoinQualifiedNames, the to list holds fn1, and link role
                // and arcrole are fixed values.
                if(fromIds.Count > 0 && toIds.Count > 0) {
                    InlineRelationship relationship = new InlineRelationship();
                    relationship.FromRefsId = XbrlNames2.JoinQualifiedNames(fromIds);
                    relationship.ToRefsId = XbrlNames2.JoinQualifiedNames(toIds);
                    relationship.LinkRole = XbrlNames2.XbrlToken68;
                    relationship.Arcrole = XbrlNames2.XbrlToken10;

                    target.Relationships.Add(relationship);
                }

            }
        }
    }

    /// <summary>
    /// Items are classified in order: IsNamedTypeE gives a fraction, otherwise DerivesFromKnownType
    /// gives a nonfraction, otherwise nonnumeric. Facts that are neither Item nor Tuple are
    /// skipped.
    /// </summary>
    void ConvertFacts(List<Fact> facts, List<InlineFact> target) {
        foreach(Fact fact in facts) {
            if(fact is Item) {
                Item item = fact as Item;
                if (item.IsNamedTypeE())
                    target.Add(new InlineFraction(item));
                else if (item.DerivesFromKnownType())
                    target.Add(new InlineNonfraction(item));
                else target.Add(new InlineNonnumeric(item));
            }
            else if(fact is Tuple) {
                Tuple tuple = fact as Tuple;
                // The tuple is added to target before its children are converted into its own
                // Facts list, which keeps both document order and nesting.
                InlineTuple inlineTuple = new InlineTuple(tuple);
                target.Add(inlineTuple);

                ConvertFacts(tuple.Facts, inlineTuple.Facts);
            }

        }
    }
}
