/*
 * Checks one XBRL context and records a ContextValidationError through the base adapter's AddError
 * for each problem it finds, without stopping at the first. The XmlNode entry point checks id,
 * entity, period, scenario and segment, while the DomElement entry point checks only period,
 * scenario and segment. Each scenario or segment root is walked recursively, and every descendant
 * is checked for two things: being in the namespace XbrlNames2.XbrlToken01, and naming a concept
 * that has a substitution group. All checks read the single context given at construction.
 */
using System;
using System.Xml;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Validator;
using DomElement = Aspose.Finance.Xbrl.Dom.Element;

/// <summary>
/// Each instance is bound to one context, so a new validator is needed for every context checked.
/// </summary>
internal sealed class ContextValidator : XbrlDocumentAdapter
{
	/// <summary>
	/// Set only by the constructors and read by every check, including to build message text from
	/// context.Id.
	/// </summary>
	private Context context;
	/// <summary>
	/// Builds the validator over an XBRL instance, which the base adapter uses for AddError and
	/// FindConcept.
	/// </summary>
	public ContextValidator(XbrlInstance instance, Context context)
		: base(instance)
	{
		this.context = context;
	}
	/// <summary>
	/// Builds the validator over an inline XBRL document instead of an instance, and keeps the same
	/// context handling.
	/// </summary>
	public ContextValidator(Aspose.Finance.Xbrl.Inline.InlineXbrlDocument document, Context context)
		: base(document)
	{
		this.context = context;
	}
	/// <summary>
	/// The checks are independent and all of them run, so a single context can produce errors from
	/// several of them in this order.
	/// </summary>
	internal void ValidateWithXmlNodes()
	{
		ValidateId();
		ValidateEntity();
		ValidatePeriod();
		ValidateScenarioNodes();
		ValidateSegmentNodes();
	}
	/// <summary>
	/// Skips the id and entity checks, and its scenario and segment checks find something only when
	/// those roots are DomElement objects.
	/// </summary>
	internal void ValidateWithDomElements()
	{
		ValidatePeriod();
		ValidateScenarioElements();
		ValidateSegmentElements();
	}
	/// <summary>
	/// A null id and an empty id are treated the same, and the id text, which is null or empty
	/// here, is still concatenated into the message.
	/// </summary>
	private void ValidateId()
	{
		if (string.IsNullOrEmpty(context.Id))
		{
			string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470950);
			ValidationError error = new ContextValidationError(ValidationErrorCode.ContextNoId, message, context);
			base.AddError(error);
		}
	}
	/// <summary>
	/// A missing entity and an entity without an identifier give different error codes, and at most
	/// one of the two is reported.
	/// </summary>
	private void ValidateEntity()
	{
		if (context.Entity != null)
		{
			if (string.IsNullOrEmpty(context.Entity.Identifier))
			{
				ValidationError error = new ContextValidationError(ValidationErrorCode.ContextEntityNoIdentifier, StringTable2.fmp(1901470870), context);
				base.AddError(error);
			}
		}
		else
		{
			ValidationError error2 = new ContextValidationError(ValidationErrorCode.ContextNoEntity, StringTable2.fmp(1901470806), context);
			base.AddError(error2);
		}
	}
	private void ValidatePeriod()
	{
		// A context with no period passes silently, with no error added.
		if (context.Period == null)
		{
			return;
		}
		// The else-if chain reports only the first duration problem found, so a period missing
		// both dates yields just the missing-start error.
		if (context.Period.PeriodType == ContextPeriodType.Duration)
		{
			if (context.Period.PeriodStartDate == DateTime.MinValue)
			{
				string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470721);
				ValidationError error = new ContextValidationError(ValidationErrorCode.ContextPeriodNoStartTime, message, context);
				base.AddError(error);
			}
			else if (context.Period.PeriodEndDate == DateTime.MinValue)
			{
				string message2 = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470678);
				ValidationError error2 = new ContextValidationError(ValidationErrorCode.ContextPeriodNoEndTime, message2, context);
				base.AddError(error2);
			}
			else if (context.Period.PeriodEndDate < context.Period.PeriodStartDate)
			{
				string message3 = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470701);
				ValidationError error3 = new ContextValidationError(ValidationErrorCode.ContextPeriodStartAfterEnd, message3, context);
				base.AddError(error3);
			}
		}
		else if (context.Period.PeriodType == ContextPeriodType.Instant && context.Period.InstantDate == DateTime.MinValue)
		{
			string message4 = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470638);
			ValidationError error4 = new ContextValidationError(ValidationErrorCode.ContextInstantNoTime, message4, context);
			base.AddError(error4);
		}
	}
	/// <summary>
	/// Runs only when both the scenario and the object returned by lyg() are non-null.
	/// </summary>
	private void ValidateScenarioNodes()
	{
		if (context.Scenario != null && context.Scenario.lyg() != null)
		{
			// If that object is not an XmlNode, the cast yields null and the scenario is skipped
			// without an error.
			XmlNode scenarioNode = context.Scenario.lyg() as XmlNode;
			if (scenarioNode != null)
			{
				// XmlNode.ChildNodes counts text and comment nodes as well as elements, so a
				// scenario whose only content is text is not reported as empty.
				if (scenarioNode.ChildNodes.Count == 0)
				{
					string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470566);
					ValidationError error = new ContextValidationError(ValidationErrorCode.ContextScenarioEmpty, message, context);
					base.AddError(error);
				}
				else
				{
					foreach (XmlNode child in scenarioNode.ChildNodes)
					{
						ValidateScenarioChild(child);
					}
				}
			}
		}
	}
	/// <summary>
	/// Both checks run on every node, so one node can add two errors, and the recursion then
	/// reports each offending descendant separately.
	/// </summary>
	private void ValidateScenarioChild(XmlNode node)
	{
		// Matching is an exact, case-sensitive comparison of the namespace URI.
		if (node.NamespaceURI.Equals(XbrlNames2.XbrlToken01))
		{
			string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470468) + node.Name + StringTable2.fmp(1901581401);
			ValidationError error = new ContextValidationError(ValidationErrorCode.ContextScenarioXbrlNamespace, message, context);
			base.AddError(error);
		}
		// The lookup uses only the local name, so a node in any namespace can match a concept with
		// that name.
		Concept concept = base.FindConcept(node.LocalName);
		if (concept != null && concept.SubstitutionGroup != ConceptSubstitutionGroup.None)
		{
			string message2 = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470420) + node.Name + StringTable2.fmp(1901470456);
			ValidationError error2 = new ContextValidationError(ValidationErrorCode.ContextScenarioXbrlSubstitutionGroup, message2, context);
			base.AddError(error2);
		}
		// Recursion depth follows the nesting depth of the XML below the scenario.
		foreach (XmlNode child in node.ChildNodes)
		{
			ValidateScenarioChild(child);
		}
	}
	/// <summary>
	/// Uses the object returned by Entity.lxz() as the segment root, and runs only when both the
	/// entity and that object are non-null.
	/// </summary>
	private void ValidateSegmentNodes()
	{
		if (context.Entity != null && context.Entity.lxz() != null)
		{
			XmlNode segmentNode = context.Entity.lxz() as XmlNode;
			if (segmentNode != null)
			{
				if (segmentNode.ChildNodes.Count == 0)
				{
					string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470374);
					ValidationError error = new ContextValidationError(ValidationErrorCode.ContextSegmentEmpty, message, context);
					base.AddError(error);
				}
				else
				{
					foreach (XmlNode child in segmentNode.ChildNodes)
					{
						ValidateSegmentChild(child);
					}
				}
			}
		}
	}
	/// <summary>
	/// Mirrors ValidateScenarioChild but uses the segment error codes and messages, and it also
	/// recurses through the whole subtree.
	/// </summary>
	private void ValidateSegmentChild(XmlNode node)
	{
		if (node.NamespaceURI.Equals(XbrlNames2.XbrlToken01))
		{
			string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470277) + node.Name + StringTable2.fmp(1901581401);
			ValidationError error = new ContextValidationError(ValidationErrorCode.ContextSegmentXbrlNamespace, message, context);
			base.AddError(error);
		}
		Concept concept = base.FindConcept(node.LocalName);
		if (concept != null && concept.SubstitutionGroup != ConceptSubstitutionGroup.None)
		{
			string message2 = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470226) + node.Name + StringTable2.fmp(1901470456);
			ValidationError error2 = new ContextValidationError(ValidationErrorCode.ContextSegmentXbrlSubstitutionGroup, message2, context);
			base.AddError(error2);
		}
		foreach (XmlNode child in node.ChildNodes)
		{
			ValidateSegmentChild(child);
		}
	}
	/// <summary>
	/// Mirrors ValidateScenarioNodes for roots that are DomElement objects, and an object of any
	/// other type is skipped.
	/// </summary>
	private void ValidateScenarioElements()
	{
		if (context.Scenario != null && context.Scenario.lyg() != null)
		{
			DomElement scenarioElement = context.Scenario.lyg() as DomElement;
			if (scenarioElement != null)
			{
				// Emptiness here is judged by the ChildElements array rather than by
				// XmlNode.ChildNodes.
				if (scenarioElement.ChildElements.Length == 0)
				{
					string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470566);
					ValidationError error = new ContextValidationError(ValidationErrorCode.ContextScenarioEmpty, message, context);
					base.AddError(error);
				}
				else
				{
					DomElement[] childElements = scenarioElement.ChildElements;
					foreach (DomElement child in childElements)
					{
						ValidateScenarioChild(child);
					}
				}
			}
		}
	}
	/// <summary>
	/// The message uses NodeName where the XmlNode overload uses Name, while the concept lookup
	/// still uses LocalName.
	/// </summary>
	private void ValidateScenarioChild(DomElement element)
	{
		if (element.NamespaceURI.Equals(XbrlNames2.XbrlToken01))
		{
			string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470468) + element.NodeName + StringTable2.fmp(1901581401);
			ValidationError error = new ContextValidationError(ValidationErrorCode.ContextScenarioXbrlNamespace, message, context);
			base.AddError(error);
		}
		// Adds a substitution-group error only when a concept is found and its group is something
		// other than None.
		Concept concept = base.FindConcept(element.LocalName);
		if (concept != null && concept.SubstitutionGroup != ConceptSubstitutionGroup.None)
		{
			string message2 = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470420) + element.NodeName + StringTable2.fmp(1901470456);
			ValidationError error2 = new ContextValidationError(ValidationErrorCode.ContextScenarioXbrlSubstitutionGroup, message2, context);
			base.AddError(error2);
		}
		DomElement[] childElements = element.ChildElements;
		foreach (DomElement child in childElements)
		{
			ValidateScenarioChild(child);
		}
	}
	/// <summary>
	/// Mirrors ValidateSegmentNodes for DomElement roots, and reuses the same empty-segment message
	/// and error code.
	/// </summary>
	private void ValidateSegmentElements()
	{
		if (context.Entity != null && context.Entity.lxz() != null)
		{
			DomElement segmentElement = context.Entity.lxz() as DomElement;
			if (segmentElement != null)
			{
				if (segmentElement.ChildElements.Length == 0)
				{
					string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470374);
					ValidationError error = new ContextValidationError(ValidationErrorCode.ContextSegmentEmpty, message, context);
					base.AddError(error);
				}
				else
				{
					DomElement[] childElements = segmentElement.ChildElements;
					foreach (DomElement child in childElements)
					{
						ValidateSegmentChild(child);
					}
				}
			}
		}
	}
	/// <summary>
	/// Applies the same two segment checks as the XmlNode overload and then walks ChildElements
	/// depth-first.
	/// </summary>
	private void ValidateSegmentChild(DomElement element)
	{
		if (element.NamespaceURI.Equals(XbrlNames2.XbrlToken01))
		{
			string message = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470277) + element.NodeName + StringTable2.fmp(1901581401);
			ValidationError error = new ContextValidationError(ValidationErrorCode.ContextSegmentXbrlNamespace, message, context);
			base.AddError(error);
		}
		Concept concept = base.FindConcept(element.LocalName);
		if (concept != null && concept.SubstitutionGroup != ConceptSubstitutionGroup.None)
		{
			string message2 = StringTable2.fmp(1901470969) + context.Id + StringTable2.fmp(1901470226) + element.NodeName + StringTable2.fmp(1901470456);
			ValidationError error2 = new ContextValidationError(ValidationErrorCode.ContextSegmentXbrlSubstitutionGroup, message2, context);
			base.AddError(error2);
		}
		// Each child is fully checked, along with its own subtree, before the next sibling is
		// visited.
		DomElement[] childElements = element.ChildElements;
		foreach (DomElement child in childElements)
		{
			ValidateSegmentChild(child);
		}
	}
}
