/*
 * Checks an XBRL instance in five passes that Validate runs in a fixed order: schema references,
 * contexts, footnote arcs, facts, and the arcs of every linkbase reachable from the schema
 * references. Schema reference problems are reported directly through AddError. The other passes
 * build a checker for each context or arc, or one walker for all facts, each given the instance,
 * and call its single validation method.
 */
using System;
using Aspose.Finance.Xbrl;

internal sealed class XbrlInstanceValidator : XbrlDocumentAdapter
{
	private XbrlInstance instance;

	internal XbrlInstanceValidator(XbrlInstance xbrlInstance)
		: base(xbrlInstance)
	{
		instance = xbrlInstance;
	}

	internal void Validate()
	{
		ValidateSchemaRefs();
		ValidateContexts();
		ValidateFootnoteArcs();
		ValidateFacts();
		ValidateLinkbaseArcs();
	}

	private void ValidateSchemaRefs()
	{
		// The two tests are independent, so one reference can add both errors. IsNullOrEmpty flags
		// a null or empty href, but a whitespace-only href passes.
		foreach (SchemaRef schemaRef in instance.SchemaRefs)
		{
			if (schemaRef.Type != XlinkType.Simple)
			{
				AddError(new Aspose.Finance.Xbrl.Validator.SchemaRefValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.SchemaRefNoTypeSimple, StringTable2.fmp(1901452563), schemaRef));
			}
			if (string.IsNullOrEmpty(schemaRef.Href))
			{
				AddError(new Aspose.Finance.Xbrl.Validator.SchemaRefValidationError(Aspose.Finance.Xbrl.Validator.ValidationErrorCode.SchemaRefNoHref, StringTable2.fmp(1901452509), schemaRef));
			}
		}
	}

	private void ValidateContexts()
	{
		foreach (Context context in instance.Contexts)
		{
			// A new ContextValidator is built for each context, so no validator instance is reused
			// across contexts.
			ContextValidator contextValidator = new ContextValidator(instance, context);
			contextValidator.ValidateWithXmlNodes();
		}
	}

	private void ValidateFootnoteArcs()
	{
		foreach (FootnoteLink footnoteLink in instance.FootnoteLinks)
		{
			// Arcs are visited link by link, in collection order.
			foreach (FootnoteArc footnoteArc in footnoteLink.FootnoteArcs)
			{
				FootnoteArcChecker footnoteArcChecker = new FootnoteArcChecker(instance, footnoteArc);
				footnoteArcChecker.ValidateArc();
			}
		}
	}

	private void ValidateFacts()
	{
		// The whole fact collection goes to one walker, and WriteFacts is the call that performs
		// this pass.
		FactCollectionWalker factWalker = new FactCollectionWalker(instance, instance.Facts);
		factWalker.WriteFacts();
	}

	private void ValidateLinkbaseArcs()
	{
		foreach (SchemaRef schemaRef in instance.SchemaRefs)
		{
			// Each linkbase reference is tested against five types in turn and handled by the
			// first match; a reference of any other type is skipped without error.
			foreach (LinkbaseRef linkbaseRef in schemaRef.LinkbaseRefCollection)
			{
				if (linkbaseRef is CalculationLinkbaseRef)
				{
					CalculationLinkbaseRef calculationLinkbaseRef = linkbaseRef as CalculationLinkbaseRef;
					foreach (CalculationLink calculationLink in calculationLinkbaseRef.Links)
					{
						foreach (CalculationArc calculationArc in calculationLink.CalculationArcs)
						{
							// Definition, label, presentation and reference arcs follow the same
							// pattern as this one: a validator of their own type for each arc,
							// given the instance and that arc.
							CalculationArcValidator calculationValidator = new CalculationArcValidator(instance, calculationArc);
							calculationValidator.ValidateCalculationArc();
						}
					}
				}
				else if (linkbaseRef is DefinitionLinkbaseRef)
				{
					DefinitionLinkbaseRef definitionLinkbaseRef = linkbaseRef as DefinitionLinkbaseRef;
					foreach (DefinitionLink definitionLink in definitionLinkbaseRef.Links)
					{
						foreach (DefinitionArc definitionArc in definitionLink.DefinitionArcs)
						{
							DefinitionArcValidator definitionValidator = new DefinitionArcValidator(instance, definitionArc);
							definitionValidator.ValidateLocators();
						}
					}
				}
				else if (linkbaseRef is LabelLinkbaseRef)
				{
					LabelLinkbaseRef labelLinkbaseRef = linkbaseRef as LabelLinkbaseRef;
					foreach (LabelLink labelLink in labelLinkbaseRef.Links)
					{
						foreach (LabelArc labelArc in labelLink.LabelArcs)
						{
							LabelArcChecker labelChecker = new LabelArcChecker(instance, labelArc);
							labelChecker.ValidateEndpoints();
						}
					}
				}
				else if (linkbaseRef is PresentationLinkbaseRef)
				{
					PresentationLinkbaseRef presentationLinkbaseRef = linkbaseRef as PresentationLinkbaseRef;
					foreach (PresentationLink presentationLink in presentationLinkbaseRef.Links)
					{
						foreach (PresentationArc presentationArc in presentationLink.PresentationArcs)
						{
							PresentationArcValidator presentationValidator = new PresentationArcValidator(instance, presentationArc);
							presentationValidator.ValidateArcs();
						}
					}
				}
				else if (linkbaseRef is ReferenceLinkbaseRef)
				{
					ReferenceLinkbaseRef referenceLinkbaseRef = linkbaseRef as ReferenceLinkbaseRef;
					foreach (ReferenceLink referenceLink in referenceLinkbaseRef.Links)
					{
						foreach (ReferenceArc referenceArc in referenceLink.ReferenceArcs)
						{
							ReferenceArcValidator referenceValidator = new ReferenceArcValidator(instance, referenceArc);
							referenceValidator.ValidateReferences();
						}
					}
				}
			}
		}
	}
}
