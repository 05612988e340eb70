using Aspose.Finance.Xbrl.Dom.Inline;
using Aspose.Finance.Xbrl.Dom.Relationships;
using System.Linq;
using Aspose.Finance.Xbrl.Dom;

namespace Aspose.Finance.Xbrl.Validator
{
   /// <summary>
   /// Error codes
   /// </summary>
   public enum ValidationErrorCode
   {
      /// <summary>
      /// SchemaRef has no "simple" type
      /// </summary>
      SchemaRefNoTypeSimple,

      /// <summary>
      /// SchemaRef has no href
      /// </summary>
      SchemaRefNoHref,

      /// <summary>
      /// The context has no "id"
      /// </summary>
      ContextNoId,

      /// <summary>
      /// The context has no "entity" element
      /// </summary>
      ContextNoEntity,

      /// <summary>
      /// The context entity has no "identifier" element
      /// </summary>
      ContextEntityNoIdentifier,

      /// <summary>
      /// The context "period" element has no "startDate"
      /// </summary>
      ContextPeriodNoStartTime,

      /// <summary>
      /// The context "period" element has no "endDate"
      /// </summary>
      ContextPeriodNoEndTime,

      /// <summary>
      /// The "startDate" in "context" is after the "endDate".
      /// </summary>
      ContextPeriodStartAfterEnd,

      /// <summary>
      /// The context "period" has no "instant" time.
      /// </summary>
      ContextInstantNoTime,

      /// <summary>
      /// The namespace of an element in the "scenario" element within a context must not be "http://www.xbrl.org/2003/instance".
      /// </summary>
      ContextScenarioXbrlNamespace,

      /// <summary>
      /// The substitionGroup of the local name of the element in the "scenario" element within a context must not be "context".
      /// </summary>
      ContextScenarioXbrlSubstitutionGroup,

      /// <summary>
      /// The "secenario" element within the context has no child element.
      /// </summary>
      ContextScenarioEmpty,

      /// <summary>
      /// The namespace of an element in the "secment" element within a context must not be "http://www.xbrl.org/2003/instance".
      /// </summary>
      ContextSegmentXbrlNamespace,

      /// <summary>
      /// The substitionGroup of the local name of the element in the "segment" element within a context must not be "context".
      /// </summary>
      ContextSegmentXbrlSubstitutionGroup,

      /// <summary>
      /// The "secent" element within the context has no child element.
      /// </summary>
      ContextSegmentEmpty,

      /// <summary>
      /// The item has no context.
      /// </summary>
      ItemNoContext,

      /// <summary>
      /// The item has conflict period type with its context.
      /// </summary>
      ItemPeroidTypeConflictWithContext,

      /// <summary>
      /// The item is numeric and has no "unit".
      /// </summary>
      ItemNumericNoUnit,

      /// <summary>
      /// The numeric item whose types is monetaryItemType should has single measure unit.
      /// </summary>
      MonetaryItemNoSingleUnitMeasure,

      /// <summary>
      /// The numeric item whose types is monetaryItemType should has measure unit ISO-4217.
      /// </summary>
      MonetaryItemNoISO4217,

      /// <summary>
      /// The numeric item whose types is sharesItemType should has single measure unit.
      /// </summary>
      ShareItemNoSingleUnitMeasure,

      /// <summary>
      /// The numeric item whose types is sharesItemType should has measure unit shares.
      /// </summary>
      ShareItemNoShareUnitMeasure,

      /// <summary>
      /// The item is nill, it must have no "precision" or "decimals" attribute.
      /// </summary>
      NillItemWithPrecisionOrDecimals,

      /// <summary>
      /// The item with substitutionGroup = xbrli:fractionItem must have no "decimals" or "precision" attribute.
      /// </summary>
      FractionItemWithPrecisionOrDecimals,

      /// <summary>
      /// The item has both "precision" and "decimals" attributes.
      /// </summary>
      NumericItemWithBothPrecisionAndDecimals,

      /// <summary>
      /// The Item has no "decimals" nor "precision" attributes.
      /// </summary>
      NumericItemWithoutPrecisionOrDecimals,

      /// <summary>
      /// The non-numeric item should has no "decimals" nor "precision" attribute.
      /// </summary>
      NonNumericItemWithPrecisionOrDecimals,

      /// <summary>
      /// The href, role, arcrole and "from" attribute of a footnote arc must have simultaneous existence.
      /// No matched fontnote.
      /// </summary>
      FootnoteArcFromNotFound,

      /// <summary>
      /// The href, role, arcrole and "from" attribute of a footnote arc must have simultaneous existence.
      /// No matched fontnote.
      /// </summary>
      FootnoteArcToNotFound,

      /// <summary>
      /// Beginning from the content of the arc's from locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's from locator must not be empty and
      /// show the element must not be empty and show the xbrli:item/xbrll:id[1].
      /// This item is not within definion Linkbase.
      /// </summary>
      DefinitionArcFromNotFound,

      /// <summary>
      /// The "to" attribute of the arc must not be determined by a unique and same type locator or resource element.
      /// Not found.
      /// Beginning from the content of the arc's to locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's from locator must not be empty and
      /// must show an element that is not an xbrll:concept element with a substitionGroup other than xbrli:item or xbrli:tuple.
      /// </summary>
      DefinitionArcToNotFound,

      /// <summary>
      /// Beginning from the content of the arc's desitination locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's desitination locator must not be empty and
      /// must show an element that is not an xbrll:concept element with a substitionGroup other than xbrli:item or xbrli:tuple.
      /// </summary>
      EssenceAliasDefinitionArcDifferentType,

      /// <summary>
      /// Beginning from the content of the arc's to locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's from locator must not be empty and
      /// must show an element whose xbrll:concept element has a periodType attribute that is not different from the periodType
      /// attribute of the xbrll:concept element shown by the source of the essence-alias arc
      /// (beginning from the content of the arc's from locator's href attribute follwowed by the fragment separator.
      /// </summary>
      EssenceAliasDefinitionArcDifferentPeriodType,

      /// <summary>
      /// Beginning from the content of the arc's to locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's from locator must not be empty and must show an element whose xbrll:concept
      /// element has a balance attribute that is not different from the balance attribute of the xbrll:concept element shown by the source
      /// of the essence-alias arc
      /// (beginning from the content of the arc's from locator's href attribute follwowed by the fragment separator.
      /// </summary>
      EssenceAliasDefinitionArcDifferentBalance,

      /// <summary>
      /// Beginning from the content of the arc's from locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's from locator must not be empty and
      /// must show an element that is not an xbrll:concept element with a substitionGroup other than xbrli:item or xbrli:tuple.
      /// </summary>
      CalculationArcFromNotFound,

      /// <summary>
      /// Beginning from the content of the arc's from locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's from locator must not be empty and
      /// must show an element that is not an xbrll:concept element with a substitionGroup other than xbrli:item or xbrli:tuple.
      /// </summary>
      CalculationArcToNotFound,

      /// <summary>
      /// The calculation arc must have non-zero "weight" attribute.
      /// </summary>
      CalculationArcZeroWeight,

      /// <summary>
      /// Beginning from the content of the arc's from locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's from locator must not be empty and must show an element whose xbrll:concept
      /// element's type attribute is other than "numeric" or a type derived from the type "numeric" in the XML schema language.
      /// </summary>
      CalculationArcSummationItemNonNumeric,

      /// <summary>
      /// Beginning from the content of the arc's from locator's href attribute's value followed by a fragment separator (#), the element
      /// value of the href attribute the arc's from locator must not be empty and must show an element whose xbrll:concept element's type
      /// attribute is "monetary" or a type derived from the type "monetary" in the XML schema language.
      /// </summary>
      CalculationArcIllegalBalancecWeight,

      /// <summary>
      /// The href, role and "from" attribute of a label arc must have simultaneous existence.
      /// No matched label.
      /// </summary>
      LabelArcFromNotFound,

      /// <summary>
      /// The "to" attribute of the arc must not be determined by a unique and same type locator or resource element.
      /// No matched label.
      /// </summary>
      LabelArcToNotFound,

      /// <summary>
      /// Beginning from the content of the arc's from locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's from locator must not be empty and must be an element with a
      /// substitionGroup other than xbrli:item or xbrli:tuple.
      /// </summary>
      PresentationArcFromNotFound,

      /// <summary>
      /// Beginning from the content of the arc's to locator's href attribute's value followed by a fragment separator (#),
      /// the element value of the href attribute the arc's from locator must not be empty and must show
      /// either an element of xbrl type xbrli:item (an object that is not derived from xbrli:tuple in the context
      /// of xbrl instance) or of xbrl type xbrli:tuple (an object whose type is derived from xbrli:tuple in the
      /// context of xbrl instance).
      /// </summary>
      PresentationArcToNotFound,

      /// <summary>
      /// The prefAttribute has no correct "preferreLabel" attribute.
      /// The preferredLabel attribute value must not be "http://www.xbrl.org/2003/role/terseLabel",
      /// "http://www.xbrl.org/2003/role/verboseLabel" nor "http://www.xbrl.org/2003/role/netLabel"
      /// when the element identified by the arc's from attribute has an xbrli:periodType of "instant"
      /// and the element identified by the arc's to attribute has an xbrli:periodType of "duration".
      /// </summary>
      PresentationArcPreferredLabelNotFound,

      /// <summary>
      /// The href, role and "from" attribute of a reference arc must have simultaneous existence.
      /// No matched arc.
      /// </summary>
      ReferenceArcFromNotFound,

      /// <summary>
      /// The "to" attribute of the arc must not be determined by a unique and same type locator
      /// or referecnce element.
      /// No matched reference.
      /// </summary>
      ReferenceArcToNotFound,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 14.3.4
      /// Facts in the Inline XBRL document set require a context for their appropriate processing as XBRL facts.
      /// </summary>
      InlineFactMissContext,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 14.3.4
      /// Facts in the Inline XBRL document set require a  unit for their appropriate processing as XBRL facts
      /// </summary>
      InlineFactMissUnit,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.3.4
      /// Each element created for an Inline XBRL document set must have unique XML ID, and each ID must comply with the XML naming rules [XML].
      /// </summary>
      InlineDuplicatedId,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.5.2.1.3
      /// A relationship element must exhibit at least one fact reference (“to” and/or “from” attribute).
      /// </summary>
      InlineRelationshipMissFromRef,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.5.2.1.3
      /// A relationship element must exhibit at least one fact reference (“to” and/or “from” attribute).
      /// </summary>
      InlineRelationshipMissToRef,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.5.2.1.4
      /// fromRefs--A white space-delimited list of relationship fromRef values. Each of the fromRef set of
      /// values MUST identify at least one Inline XBRL element of the same document, these referenced elements
      /// MUST be of the appropriate type based on the relationship group the fromRefs refer to.
      /// </summary>
      InlineRelationshipIllegalFromRef,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.5.2.1.4
      /// toRefs--A white space-delimited list of relationship toRef values. Each of the toRef
      /// set of values MUST identify at least one Inline XBRL element of the same document, these referenced
      /// elements MUST be of the appropriate type based on the relationship group the toRefs refer to.
      /// </summary>
      InlineRelationshipIllegalToRef,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.3.3.2
      /// A continuedAt processor checks whether the continuing element has a continuedAt child that has an id
      /// and this child element is combined with the continuation element with that identifier.
      /// If the corresponding element does not already have a continuedAt child then the relationship between the two
      /// elements is stored in the continuedAt set of trees map keyed on the element identifier of the containing element.
      /// </summary>
      InlineContinuationNotMatch,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.3.5
      /// If the base language of a footnote shown by an ix:footnote element is different from the
      /// document language in which the element is placed, then the ix:footnote element should have
      /// an xml:lang attribute that specifies the language of the footnote.
      /// Footnotes that are only included in the same Inline XBRL document in which they are referenced
      /// do not require the xml:lang attribute to show the language as long as the content of the
      /// ix:footnote element that may be present in that document is not empty.
      /// Footnote that are forwarded by an ix:relationship element included in a different document, and/or that
      /// are included in the output of a tool that adds footnote text to facts based of analysis of footnote
      /// references, must be provided with the correct language in their xml:lang attribute, so that tools can
      /// properly show the footnote content based on the display preferences of the content.
      /// </summary>
      InlineFootnoteNotlang,

      /// <summary>
      /// The fraction in InlineFraction only allow four child elements. See 12.10.1.1
      /// </summary>
      InlineFractionIllegalChildElement,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.1.1.1 Element Content Requirements
      /// if the element has no ix:footnotes child element then the broader annotation content of the element as defined in paragraph 12.10.1.1.1.3
      /// MUST exclude the ix:numerator and ix:denominator elements and reflect the numeric content of this fact in context of the annotation.
      /// </summary>
      InlineFractionIllegalAttrbuites,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.1.1.1 Element Content Requirements
      /// if the element has no ix:footnotes child element then the broader annotation content of the element as defined in paragraph 12.10.1.1.1.3
      /// MUST exclude the ix:numerator and ix:denominator elements and reflect the numeric content of this fact in context of the annotation.
      /// </summary>
      InlineFractionIllegalAncestor,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.1.1.3
      /// When Inline XBRL documents processor encounter facts represented in the ix:nonFraction element they must default
      /// to showing the negative value of the fact with a minus sign unless style and scale attributes are present.
      /// </summary>
      InlineFractionTermNegative,

      /// <summary>
      /// The content of the denominator and numerator must reflect the presence of the minus sign itself.
      /// Negative content inside the ix:denominator element is disallowed by the XBRL Inline specification.
      /// The content of ix:numerator and ix:denominator elements MUST not reflect a negative value determined by the scale attribute
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.1.1.1 Element Content Requirements
      /// The ix:numerator and ix:denominator elements must not form textual content that indicates the value of the elements
      /// is negative through the use of sign symbols.
      /// </summary>
      InlineDenominatorOrNumeratorSignIllegal,

      /// <summary>
      /// If the fact is presented outside of the document tag, then the y-axis must have a respective
      /// attribute in any ancestor element directly or indirectly containing the ix:header element, that
      /// causes the content in any element ancestor to be invisible
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.3.6.1
      /// Using the ix:header element to show a fact is useful when moving information out of the reading order of the
      /// document for presentation layout or placement reasons.
      /// A fact shown by the ix:header element must, however, still be anchored within the document it applies to and
      /// must therefore still be contained within an HTML/XHTML document element.
      /// Any element the ix:header element is nested within must have an attribute that causes the content (including that ix:header presented fact)
      /// to be invisible.
      /// </summary>
      InlineHeaderIllegalAncestor,

      /// <summary>
      /// If the fact is presented outside of the document tag, then the y-axis must have display CSS property with value "none".
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.3.6.1
      /// Using the ix:header element to show a fact is useful when moving information out of the reading order of the
      /// document for presentation layout or placement reasons. A fact shown by the ix:header element must, however,
      /// still be anchored within the document it applies to and must therefore still be contained within an HTML/XHTML
      /// document element. Any element the ix:header element is nested within must have an attribute that causes
      /// the content (including that ix:header presented fact) to be invisible.
      /// </summary>
      InlineHeaderDisplayNone,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.3.6.1
      /// The ix:header element should only directly contain the ix:hidden element which in turn should contain all the Inline XBRL elements for inclusion.
      /// ix:header can support ix:references and ix: resources in addition to the ix:hidden element. No other elements should appear within ix:header.
      /// </summary>
      InlineHeaderIllegalChildElement,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.1.1.1.3
      /// A nonFraction element must not be a child element of the ix:numerator or ix:denominator elements.
      /// </summary>
      InlineNonFractionIllegalAncestor,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.1.1.4
      /// To indicate the format with which to show the content of a nonNumeric element,
      /// an Inline XBRL document uses the format attribute.
      /// If the format attribute value cannot be validated to the defined QNames of valid format transformations
      /// then this is an Inline XBRL error that should be logged by a processor and ignored.
      /// </summary>
      InlineNonFractionIllegalAttribute,

      /// <summary>
      /// The nonFraction element should only have zero or multiple inline:dateFormTransformation as its child element.
      /// </summary>
      InlineNonFractionIllegalChildElement,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.1.1.4.1
      /// Data transformation rules contain a literal string that is intended to be produced as output
      /// instead of a fact value. This fact value does not affect the XBRL model and will not appear in an XBRL formula.
      /// Literal strings are most often used in tax and finance reporting scenarios and may contain commas, spaces,
      /// letters or leading zeros.
      /// </summary>
      InlineNonFractionIllegalProperties,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.1.1.3
      /// When Inline XBRL documents processor encounter facts represented in the ix:nonFraction
      /// element they must default to showing the negative value of the fact with a minus sign
      /// unless style and scale attributes are present.
      /// </summary>
      InlineNonFractionTermNegative,

      /// <summary>
      /// ix:nonNumeric factua text must not be modified with sign symbols
      /// ix:nonNumeric factual text must not be modified with scaling information
      /// replacing patterns into the factual text.
      /// ix:nonNumeric factual text must not be modified with percentage signs if
      /// a format attribute was not also specified.
      /// </summary>
      InlineNonNumericIllegalProperties,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.2.1.2
      /// Element Content Requirements - Direct child element ix:tuple. Element ix:tuple may only directly
      /// contain child element ix:nonNumeric.
      /// </summary>
      InlineTupleIllegalChildElement,

      /// <summary>
      /// ix:footnote is an "Inline-Only Resource Element"
      /// </summary>
      InlineTupleIllegalProperties,

      /// <summary>
      /// Inline Continuation must have the "id" attribute.
      /// </summary>
      InlineContinuationNoId,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.4.5.3 Use with Inline XBRL Tuples
      /// ix:continuation elements cannot extend fragments of a tuple and the element ix:continuation cannot contain an attribute tupleRef.
      /// </summary>
      InlineContinuationIllegalAncestor,

      /// <summary>
      /// The element "ix:exclude" is only allowed inside "ix:hidden".
      /// </summary>
      InlineExcludeIllegalAncestor,

      /// <summary>
      /// The element "ix:reference" must not includes any child elements.
      /// </summary>
      InlineReferenceIllegalChild,

      /// <summary>
      /// The element "ix:reference" invalid attributes.
      /// </summary>
      InlineReferenceIllegalAttr,

      /// <summary>
      /// The element "ix:relationship" must not includes any child elements.
      /// </summary>
      InlineRelationshipIllegalChild,

      /// <summary>
      /// The element "ix:resources" must have valid child element.
      /// </summary>
      InlineResourcesIllegalChild,

      /// <summary>
      /// The element "ix:hidden" must not include not valid child element.
      /// </summary>
      InlineHiddenIllegalChild,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.3.6.1
      /// An ix:fraction element may specify a tupleRef attribute but this must not imply that the indicated tuple is complete.
      /// The ix:fraction element only indicates an association with a tuple if it is placed inside an ix:header element tag.
      /// A complete tuple is one in which the concept and all child facts have contexts, and if numeric values, also units.
      /// </summary>
      InlineFractionIllegalTupleRef,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.10.3.6.1
      /// If a fact is shown by an ix:fraction or ix:nonFraction element outside the reading order of the
      /// document using one or more ix:header elements, then copies of that fact must be contained within each
      /// ix:header element that is used to reference the fact.
      /// </summary>
      InlineHeaderIllegalMiss,

      /// <summary>
      /// xbrl Inline XBRL (Draft 2011-04-05) 12.7.1.3
      /// Note that Extended Links in ix:references elements should be ignored for the purposes of constructing the
      /// dependentFactDocuments map.
      /// </summary>
      InlineRelationshipIllegalAttr,
   }
}
