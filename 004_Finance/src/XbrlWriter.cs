using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Utils;
using Aspose.Finance.Xbrl.Dom;

using Tuple = Aspose.Finance.Xbrl.Tuple;

/// <summary>
/// Writes every XbrlInstance of the document to the stream as indented UTF-8 XML. The stream is
/// flushed but never closed, so the caller keeps ownership of it.
/// </summary>
internal sealed class XbrlWriter
{
	private XbrlDocument _doc;
	private Stream _stream;
	private XmlTextWriter _writer;
	private Dictionary<string, string> _namespaces_Reversed;

	internal XbrlWriter(XbrlDocument doc, Stream stream)
	{
		_doc = doc;
		_stream = stream;
	}

	internal void WriteDocument()
	{
		// A document with no instances produces no output at all, not even the XML declaration.
		if (_doc.XbrlInstances.Count > 0)
		{
			this._makeWriter();

			// Passing true writes standalone="yes" into the XML declaration.
			this._writer.WriteStartDocument(true);

			foreach (XbrlInstance xbrl in _doc.XbrlInstances)
				this._write_XbrlInstance(xbrl);

			this._writer.WriteEndDocument();
			this._writer.Flush();
		}
	}

	private void _makeWriter()
	{
		this._writer = new XmlTextWriter(_stream, System.Text.Encoding.UTF8);
		this._writer.Formatting = Formatting.Indented;
	}

	private void _write_XbrlInstance(XbrlInstance inst)
	{
		// Prefixes must be built before the map is reversed. The reversed map (namespace URI to
		// prefix) is rebuilt for each instance, so prefixes from one instance never serve the
		// next.
		inst.BuildNamespacePrefixes();
		this._namespaces_Reversed = inst.ReverseNamespaceMap();

		this._writer.WriteStartElement(XbrlConstant.XbrlInstanceElementName);

		this._write_XbrlInstance_Attributes(inst);
		// XBRL requires schemaRef, linkbaseRef, roleRef and arcroleRef to come first, in that
		// order, before contexts, units, facts and footnote links. Moving these calls would break
		// schema validity.
		this._write_XbrlInstance_SchemaRefs(inst.SchemaRefs);
		this._write_XbrlInstance_LinkbaseRefs(inst.LinkbaseRefCollection);
		this._write_XbrlInstance_RoleReferences(inst.RoleReferences);
		this._write_XbrlInstance_ArcroleReferences(inst.ArcroleReferences);
		this._write_XbrlInstance_Contexts(inst.Contexts);
		this._write_XbrlInstance_Units(inst.Units);
		this._write_XbrlInstance_Facts(inst.Facts);
		this._write_XbrlInstance_FootnoteLinks(inst.FootnoteLinks);

		this._writer.WriteEndElement();
	}

	private void _write_XbrlInstance_Attributes(XbrlInstance inst)
	{
		// Namespace declarations go on the root element, so every prefix used below is in scope.
		// The key equal to XbrlNames2.NamespacePrefix is written under XmlNamespaceName. Every
		// other key gets XmlnsName prepended, so key "x" becomes XmlnsName + "x".
		foreach (string key in inst.NamespaceMap().Keys)
		{
			if (key.Equals(XbrlNames2.NamespacePrefix))
			{
				this._writer.WriteAttributeString(XbrlConstant.XmlNamespaceName, inst.NamespaceMap()[key]);

				continue;
			}

			this._writer.WriteAttributeString(XbrlConstant.XmlnsName + key, null, inst.NamespaceMap()[key]);
		}

		if (!string.IsNullOrEmpty(inst.SchemaLocation))
			this._writer.WriteAttributeString(XbrlConstant.SchemaLocationQName, null, inst.SchemaLocation);
	}

	private void _write_XbrlInstance_SchemaRefs(SchemaRefCollection schemaRefs)
	{
		foreach (SchemaRef schemaRef in schemaRefs)
		{
			// Flagged schema references are left out of the output.
			if (schemaRef.IsFlagged())
				continue;

			this._write_XbrlInstance_SchemaRef(schemaRef);
		}
	}

	private void _write_XbrlInstance_SchemaRef(SchemaRef schemaRef)
	{
		this._writer.WriteStartElement(XbrlConstant.SchemaRefElementName, null);
		this._write_SimpleLink(schemaRef);
		this._writer.WriteEndElement();
	}

	private void _write_XbrlInstance_LinkbaseRefs(LinkbaseRefCollection linkbaseRefs)
	{
		foreach (LinkbaseRef linkbaseRef in linkbaseRefs)
			this._write_XbrlInstance_LinkbaseRef(linkbaseRef);
	}

	private void _write_XbrlInstance_LinkbaseRef(LinkbaseRef linkbaseRef)
	{
		this._writer.WriteStartElement(XbrlConstant.LinkbaseRefElementName, null);
		this._write_SimpleLink(linkbaseRef);
		this._writer.WriteEndElement();
	}

	private void _write_XbrlInstance_RoleReferences(List<RoleReference> roleRefs)
	{
		foreach (RoleReference roleRef in roleRefs)
			this._write_XbrlInstance_RoleReference(roleRef);
	}

	private void _write_XbrlInstance_RoleReference(RoleReference roleRef)
	{
		this._writer.WriteStartElement(XbrlConstant.RoleRefElementName, null);
		if (roleRef.RoleUri != null)
			this._writer.WriteAttributeString(LinkConstant.RoleURIAttributeName, roleRef.RoleUri.ToString());
		this._write_SimpleLink(roleRef);
		this._writer.WriteEndElement();
	}

	private void _write_XbrlInstance_ArcroleReferences(List<ArcroleReference> arcroleRefs)
	{
		foreach (ArcroleReference arcroleRef in arcroleRefs)
			this._write_XbrlInstance_ArcroleReference(arcroleRef);
	}

	private void _write_XbrlInstance_ArcroleReference(ArcroleReference arcroleRef)
	{
		this._writer.WriteStartElement(XbrlConstant.ArcroleRefElementName, null);
		if (arcroleRef.ArcroleUri != null)
			this._writer.WriteAttributeString(LinkConstant.ArcroleURIAttributeName, arcroleRef.ArcroleUri.ToString());
		this._write_SimpleLink(arcroleRef);
		this._writer.WriteEndElement();
	}

	/// <summary>
	/// The type is always simple. The href attribute is always written: GetLabel() wins over Href,
	/// and it is empty when both are null or empty.
	/// </summary>
	private void _write_SimpleLink(SimpleLink link)
	{
		this._writer.WriteAttributeString(LinkConstant.TypeAttributeName, null, LinkConstant.TypeSimpleValue);

		if (!string.IsNullOrEmpty(link.GetLabel()))
			this._writer.WriteAttributeString(LinkConstant.HrefAttributeName, null, link.GetLabel());
		else if (string.IsNullOrEmpty(link.Href))
			this._writer.WriteAttributeString(LinkConstant.HrefAttributeName, null, string.Empty);
		else
			this._writer.WriteAttributeString(LinkConstant.HrefAttributeName, null, link.Href);

		if (!string.IsNullOrEmpty(link.Arcrole))
			this._writer.WriteAttributeString(LinkConstant.ArcroleAttributeName, null, link.Arcrole);
		if (!string.IsNullOrEmpty(link.Role))
			this._writer.WriteAttributeString(LinkConstant.RoleAttributeName, null, link.Role);
		if (!string.IsNullOrEmpty(link.Title))
			this._writer.WriteAttributeString(LinkConstant.TitleAttributeName, null, link.Title);
		if (!string.IsNullOrEmpty(link.Show))
			this._writer.WriteAttributeString(LinkConstant.ShowAttributeName, null, link.Show);
		if (!string.IsNullOrEmpty(link.Actuate))
			this._writer.WriteAttributeString(LinkConstant.ActuateAttributeName, null, link.Actuate);
	}

	private void _write_XbrlInstance_Facts(List<Fact> facts)
	{
		foreach (Fact fact in facts)
		{
			// Facts that are neither Item nor Tuple are silently skipped.
			if (fact is Item)
				this._write_Fact_Item(fact as Item);
			else if (fact is Tuple)
				this._write_Fact_Tuple(fact as Tuple);
		}
	}

	private void _write_Fact_Item(Item item)
	{
		// The item name is written as its prefixed string with no namespace argument. It depends
		// on the prefix declared on the root element. Tuples instead pass LocalName and Namespace
		// and let the writer resolve the prefix.
		this._writer.WriteStartElement(item.Name.ToString());

		if (!string.IsNullOrEmpty(item.Id))
			this._writer.WriteAttributeString(XbrlConstant.IdAttributeName, item.Id);
		if (!string.IsNullOrEmpty(item.GetContextRefId()))
			this._writer.WriteAttributeString(XbrlConstant.ContextRefAttributeName, item.GetContextRefId());
		if (!string.IsNullOrEmpty(item.GetUnitRefId()))
			this._writer.WriteAttributeString(XbrlConstant.UnitRefAttributeName, item.GetUnitRefId());
		// Precision and decimals are each written only when set. Infinity becomes InfValue.
		// Numbers go through an invariant-culture conversion, so a comma-decimal locale cannot
		// alter them.
		if (item.HasPrecision())
		{
			if (item.InfinitePrecision)
				this._writer.WriteAttributeString(XbrlConstant.PrecisionQName, XbrlConstant.InfValue);
			else
				this._writer.WriteAttributeString(XbrlConstant.PrecisionQName, XbrlNames2.ToInvariantString(item.Precision));
		}
		if (item.HasDecimals())
		{
			if (item.InfiniteDecimals)
				this._writer.WriteAttributeString(XbrlConstant.DecimalsQName, XbrlConstant.InfValue);
			else
				this._writer.WriteAttributeString(XbrlConstant.DecimalsQName, XbrlNames2.ToInvariantString(item.Decimals));
		}
		if (item.NilSpecified)
			this._writer.WriteAttributeString(XbrlConstant.NilSpecifiedQName, null, ConstantValue.True);

		// A null or empty value leaves the element without text, so it is written as an empty
		// element.
		if (!string.IsNullOrEmpty(item.Value))
			this._writer.WriteString(item.Value);

		this._writer.WriteEndElement();
	}

	private void _write_Fact_Tuple(Tuple tuple)
	{
		this._writer.WriteStartElement(tuple.Name.LocalName, tuple.Name.Namespace);

		if (!string.IsNullOrEmpty(tuple.Id))
			this._writer.WriteAttributeString(XbrlConstant.IdAttributeName, tuple.Id);

		// Nested facts reuse the same dispatcher, so tuples may nest to any depth.
		this._write_XbrlInstance_Facts(tuple.Facts);

		this._writer.WriteEndElement();
	}

	private void _write_XbrlInstance_Contexts(List<Context> contexts)
	{
		foreach (Context context in contexts)
			this._write_XbrlInstance_Context(context);
	}

	private void _write_XbrlInstance_Context(Context context)
	{
		this._writer.WriteStartElement(XbrlConstant.ContextElementName);

		if (!string.IsNullOrEmpty(context.Id))
			this._writer.WriteAttributeString(XbrlConstant.IdAttributeName, context.Id);
		if (context.Entity != null)
			this._write_Context_Entity(context.Entity);
		if (context.Period != null)
			this._write_Context_Period(context.Period);
		// A scenario without members is skipped entirely, so no empty scenario element is written.
		// This makes the count check inside _write_Context_Scenario always true when called from
		// here.
		if (context.Scenario != null && context.Scenario.DimensionMemberList.Count > 0)
			this._write_Context_Scenario(context.Scenario);

		this._writer.WriteEndElement();
	}

	private void _write_Context_Scenario(ContextSenario context_scenario)
	{
		this._writer.WriteStartElement(XbrlConstant.ScenarioElementName);

		if (context_scenario.DimensionMemberList.Count > 0)
		{
			foreach (DimensionMember member in context_scenario.DimensionMemberList)
			{
				if (member.IsExplicit)
					this._write_DimensionMember_Explicit(member);
				else
					this._write_DimensionMember_Typed(member);
			}
		}

		this._writer.WriteEndElement();
	}

	private void _write_Context_Entity(ContextEntity entity)
	{
		this._writer.WriteStartElement(XbrlConstant.EntityElementName);

		// With no identifier, the whole identifier element is omitted, not just its text.
		if (!string.IsNullOrEmpty(entity.Identifier))
		{
			this._writer.WriteStartElement(XbrlConstant.IdentifierQName);

			if (!string.IsNullOrEmpty(entity.IdentifierScheme))
				this._writer.WriteAttributeString(XbrlConstant.SchemeAtrributeName, entity.IdentifierScheme);
			if (!string.IsNullOrEmpty(entity.Identifier))
				this._writer.WriteString(entity.Identifier);

			this._writer.WriteEndElement();
		}

		// The segment is written only when the entity has dimension members.
		if (entity.DimensionMemberList.Count > 0)
		{
			this._writer.WriteStartElement(XbrlConstant.SegmentQName);

			foreach (DimensionMember member in entity.DimensionMemberList)
			{
				if (member.IsExplicit)
					this._write_DimensionMember_Explicit(member);
				else
					this._write_DimensionMember_Typed(member);
			}

			this._writer.WriteEndElement();
		}

		this._writer.WriteEndElement();
	}

	private void _write_DimensionMember_Explicit(DimensionMember dimMember)
	{
		// A member missing either concept is silently dropped.
		if (dimMember.DimensionConcept != null && dimMember.ExplicitMemberConcept != null)
		{
			// Each lookup uses the dictionary indexer and throws KeyNotFoundException when a
			// namespace has no prefix. BuildNamespacePrefixes must therefore have mapped the
			// dimension namespace and every concept namespace.
			string dim_prefix = this._namespaces_Reversed[XbrlNames2.XbrlToken04];

			this._writer.WriteStartElement(dim_prefix + XbrlConstant.ColonChar + XbrlConstant.ExplicitMemberElementName, null);

			Concept dimConcept = dimMember.DimensionConcept;

			string dimConcept_prefix = this._namespaces_Reversed[dimConcept.NamespaceUri];

			this._writer.WriteAttributeString(XbrlConstant.DimensionAtrributeName, dimConcept_prefix + XbrlConstant.ColonChar + dimConcept.Name);

			Concept memberConcept = dimMember.ExplicitMemberConcept;

			string memberConcept_prefix = this._namespaces_Reversed[memberConcept.NamespaceUri];

			this._writer.WriteString(memberConcept_prefix + XbrlConstant.ColonChar + memberConcept.Name);

			this._writer.WriteEndElement();
		}
	}

	private void _write_DimensionMember_Typed(DimensionMember dimMember)
	{
		if (dimMember.DimensionConcept != null && dimMember.TypedMemberElement != null)
		{
			string dim_prefix = this._namespaces_Reversed[XbrlNames2.XbrlToken04];

			this._writer.WriteStartElement(dim_prefix + XbrlConstant.ColonChar + XbrlConstant.TypedMemberElementName, null);

			Concept dimConcept = dimMember.DimensionConcept;

			string dimConcept_prefix = this._namespaces_Reversed[dimConcept.NamespaceUri];
			this._writer.WriteAttributeString(XbrlConstant.DimensionAtrributeName, dimConcept_prefix + XbrlConstant.ColonChar + dimConcept.Name);

			Element memberElement = dimMember.TypedMemberElement;
			// The typed member markup is written raw, without escaping, so it must already be
			// well-formed XML.
			this._writer.WriteRaw(memberElement.GetFormattedMarkup());

			this._writer.WriteEndElement();
		}
	}

	private void _write_Context_Period(ContextPeriod contextPeriod)
	{
		this._writer.WriteStartElement(XbrlConstant.PeriodElementName);

		// All dates use the XbrlNames2.ReservedToken format string. Any other period type leaves
		// the period element empty.
		if (contextPeriod.PeriodType == ContextPeriodType.Period)
		{
			DateTime startDate = contextPeriod.PeriodStartDate;
			this._writer.WriteStartElement(XbrlConstant.StartDateElementName);
			this._writer.WriteString(contextPeriod.PeriodStartDate.ToString(XbrlNames2.ReservedToken));
			this._writer.WriteEndElement();

			DateTime endDate = contextPeriod.PeriodEndDate;
			this._writer.WriteStartElement(XbrlConstant.EndDateElementName);
			this._writer.WriteString(contextPeriod.PeriodEndDate.ToString(XbrlNames2.ReservedToken));
			this._writer.WriteEndElement();
		}
		else if (contextPeriod.PeriodType == ContextPeriodType.Instant)
		{
			DateTime instantDate = contextPeriod.InstantDate;
			this._writer.WriteStartElement(XbrlConstant.InstantElementName);
			this._writer.WriteString(contextPeriod.InstantDate.ToString(XbrlNames2.ReservedToken));
			this._writer.WriteEndElement();
		}
		else if (contextPeriod.PeriodType == ContextPeriodType.Forever)
		{
			this._writer.WriteStartElement(XbrlConstant.ForeverElementName);
			this._writer.WriteEndElement();
		}

		this._writer.WriteEndElement();
	}

	private void _write_XbrlInstance_Units(List<Unit> units)
	{
		foreach (Unit unit in units)
			this._write_XbrlInstance_Unit(unit);
	}

	private void _write_XbrlInstance_Unit(Unit unit)
	{
		this._writer.WriteStartElement(XbrlConstant.UnitElementName);

		if (!string.IsNullOrEmpty(unit.Id))
			this._writer.WriteAttributeString(XbrlConstant.IdAttributeName, unit.Id);

		// A Measure unit lists its measures directly. A Divide unit wraps them in numerator and
		// denominator elements. Any other type yields a unit with only its id.
		if (unit.Type == UnitType.Measure)
		{
			foreach (QualifiedName measureName in unit.MeasureQualifiedNames)
			{
				this._writer.WriteStartElement(XbrlConstant.MeasureElementName);
				this._writer.WriteString(measureName.ToString());
				this._writer.WriteEndElement();
			}
		}
		else if (unit.Type == UnitType.Divide)
		{
			this._writer.WriteStartElement(XbrlConstant.DivideElementName);

			this._writer.WriteStartElement(XbrlConstant.ElementNumeratorName);
			foreach (QualifiedName divideMeasureName in unit.UnitNumeratorQualifiedNames)
			{
				this._writer.WriteStartElement(XbrlConstant.MeasureElementName);
				this._writer.WriteString(divideMeasureName.ToString());
				this._writer.WriteEndElement();
			}
			this._writer.WriteEndElement();

			this._writer.WriteStartElement(XbrlConstant.ElementDenominatorName);
			foreach (QualifiedName divideMeasureName in unit.UnitDenominatorQualifiedNames)
			{
				this._writer.WriteStartElement(XbrlConstant.MeasureElementName);
				this._writer.WriteString(divideMeasureName.ToString());
				this._writer.WriteEndElement();
			}
			this._writer.WriteEndElement();

			this._writer.WriteEndElement();
		}

		this._writer.WriteEndElement();
	}

	private void _write_XbrlInstance_FootnoteLinks(List<FootnoteLink> footnoteLinks)
	{
		foreach (FootnoteLink footnoteLink in footnoteLinks)
			this._write_XbrlInstance_FootnoteLink(footnoteLink);
	}

	private void _write_XbrlInstance_FootnoteLink(FootnoteLink footnoteLink)
	{
		this._writer.WriteStartElement(XbrlConstant.FootnoteLinkElementName);

		// The role is always the default footnote link role, whatever the model holds.
		this._writer.WriteAttributeString(LinkConstant.TypeAttributeName, null, LinkConstant.ExtendedTypeValue);
		this._writer.WriteAttributeString(LinkConstant.RoleAttributeName, null, LinkConstant.FootnoteLinkDefaultRole);

		if (!string.IsNullOrEmpty(footnoteLink.Id))
			this._writer.WriteAttributeString(XbrlConstant.IdAttributeName, footnoteLink.Id);
		if (!string.IsNullOrEmpty(footnoteLink.Title))
			this._writer.WriteAttributeString(LinkConstant.TitleAttributeName, null, footnoteLink.Title);

		// Locators, then footnotes, then arcs. Attributes of the link itself must all be written
		// before this point, because the writer cannot add attributes once child content has
		// started.
		foreach (LocatorElement locator in footnoteLink.Locators)
			this._write_Locator(locator);

		foreach (Footnote footnote in footnoteLink.Footnotes)
			this._write_Footnote(footnote);

		foreach (FootnoteArc arc in footnoteLink.FootnoteArcs)
			this._write_FootnoteArc(arc);

		this._writer.WriteEndElement();
	}

	private void _write_Locator(LocatorElement locator)
	{
		this._writer.WriteStartElement(LinkConstant.LabelLocatorElementName, null);

		this._writer.WriteAttributeString(LinkConstant.TypeAttributeName, null, LinkConstant.LocatorTypeValue);

		// As with simple links, href is always present and is empty when Href is null or empty.
		if (string.IsNullOrEmpty(locator.Href))
			this._writer.WriteAttributeString(LinkConstant.HrefAttributeName, null, string.Empty);
		else
			this._writer.WriteAttributeString(LinkConstant.HrefAttributeName, null, locator.Href);
		if (!string.IsNullOrEmpty(locator.Label))
			this._writer.WriteAttributeString(LinkConstant.LabelAttributeName, null, locator.Label);
		if (!string.IsNullOrEmpty(locator.Role))
			this._writer.WriteAttributeString(LinkConstant.RoleAttributeName, null, locator.Role);
		if (!string.IsNullOrEmpty(locator.Title))
			this._writer.WriteAttributeString(LinkConstant.TitleAttributeName, null, locator.Title);

		this._writer.WriteEndElement();
	}

	private void _write_Footnote(Footnote footnote)
	{
		this._writer.WriteStartElement(XbrlConstant.FootnoteElementName, null);

		// Every attribute, including lang, must be written before the text. After WriteString, an
		// attribute can no longer be added to this element.
		this._write_Resource(footnote);

		if (!string.IsNullOrEmpty(footnote.Language))
			this._writer.WriteAttributeString(LinkConstant.LangQName, null, footnote.Language);
		// Null or empty text produces an empty footnote element.
		this._writer.WriteString(footnote.Text);

		this._writer.WriteEndElement();
	}

	private void _write_FootnoteArc(FootnoteArc arc)
	{
		this._writer.WriteStartElement(LinkConstant.ArcElementName, null);

		this._write_Arc(arc);

		this._writer.WriteEndElement();
	}

	private void _write_Resource(Resource resource)
	{
		this._writer.WriteAttributeString(LinkConstant.TypeAttributeName, null, LinkConstant.ResourceTypeValue);
		if (!string.IsNullOrEmpty(resource.Label))
			this._writer.WriteAttributeString(LinkConstant.LabelAttributeName, null, resource.Label);
		if (!string.IsNullOrEmpty(resource.Role))
			this._writer.WriteAttributeString(LinkConstant.RoleAttributeName, null, resource.Role);
		if (!string.IsNullOrEmpty(resource.Title))
			this._writer.WriteAttributeString(LinkConstant.TitleAttributeName, null, resource.Title);
		if (!string.IsNullOrEmpty(resource.Id))
			this._writer.WriteAttributeString(XbrlConstant.IdAttributeName, resource.Id);
	}

	private void _write_Arc(Arc arc)
	{
		this._writer.WriteAttributeString(LinkConstant.TypeAttributeName, null, LinkConstant.ArcTypeValue);
		if (!string.IsNullOrEmpty(arc.From))
			this._writer.WriteAttributeString(LinkConstant.FromAttributeName, null, arc.From);
		if (!string.IsNullOrEmpty(arc.To))
			this._writer.WriteAttributeString(LinkConstant.ToAttributeName, null, arc.To);
		if (!string.IsNullOrEmpty(arc.Arcrole))
			this._writer.WriteAttributeString(LinkConstant.ArcroleAttributeName, null, arc.Arcrole);
		if (!string.IsNullOrEmpty(arc.Title))
			this._writer.WriteAttributeString(LinkConstant.TitleAttributeName, null, arc.Title);
		if (!string.IsNullOrEmpty(arc.Show))
			this._writer.WriteAttributeString(LinkConstant.ShowAttributeName, null, arc.Show);
		if (!string.IsNullOrEmpty(arc.Actuate))
			this._writer.WriteAttributeString(LinkConstant.ActuateAttributeName, null, arc.Actuate);

		// The XLink/XBRL defaults are left out: order 1, use optional, priority 0. Omitting them
		// keeps the output minimal without changing its meaning.
		if (arc.Order != 1m)
			this._writer.WriteAttributeString(LinkConstant.OrderAttributeName, XbrlNames2.ToInvariantString(arc.Order));

		if (arc.Use != ArcUse.Optional)
			this._writer.WriteAttributeString(LinkConstant.UseAttributeName, ArcUseConverter.FormatArcUse(arc.Use));
		if (arc.Priority != 0)
			this._writer.WriteAttributeString(LinkConstant.PriorityAttributeName, XbrlNames2.ToInvariantString(arc.Priority));
	}
}
