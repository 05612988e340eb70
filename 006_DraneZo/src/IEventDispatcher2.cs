/*
 * Extends Component2 with a family of Apply methods. Each takes the action target first and, in
 * all but ApplyAll, an IViewportInfo selector last. The variants differ only in the arguments
 * between these two: an event type string in most, followed by handler addresses, extra strings,
 * boolean flags or a single richer object.
 */
using DraneZo.Tagged;

internal interface IEventDispatcher2 : Component2
{
	/// <summary>
	/// Matches the shape of ApplyRuleFrom, ApplyComposition and ApplyRuleAlt, the members that take
	/// an EndpointAddress right after the event type.
	/// </summary>
	void ApplyRule(object actionTarget, string eventType, EndpointAddress captureHandler, IViewportInfo selector);
	void ApplyRuleWithOptions(object actionTarget, string eventType, string relatedNode, string prevValue, bool preventDefault, IViewportInfo selector);
	void ApplyRuleFrom(object actionTarget, string eventType, EndpointAddress mouseHandler, string modifiersList, IViewportInfo selector);
	/// <summary>
	/// ApplyFlag, ApplyValueFlag and ApplyLinkedFlag pair one string with a bool, and
	/// ApplyRuleWithOptions and ApplyComposition also carry a bool.
	/// </summary>
	void ApplyFlag(object actionTarget, string eventType, string key, bool preventDefault, IViewportInfo selector);
	void ApplyValue(object actionTarget, string eventType, string targetNamespace, IViewportInfo selector);
	void ApplyValueFlag(object actionTarget, string eventType, string targetAttrValue, bool cancelable, IViewportInfo selector);
	void ApplyText(object actionTarget, string eventType, string messageEvent, IViewportInfo selector);
	void ApplyTextTo(object actionTarget, string eventType, string methodArgs, IViewportInfo selector);
	/// <summary>
	/// The only member that takes a selector but no event type string.
	/// </summary>
	void ApplyDefault(object actionTarget, IViewportInfo selector);
	void ApplyNamed(object actionTarget, string eventType, string abortableReference, IViewportInfo selector);
	void ApplyScoped(object actionTarget, string eventType, string errorInformation, IViewportInfo selector);
	void ApplyComposition(object actionTarget, string eventType, EndpointAddress compositionHandler, bool implicitOriginalTarget, IViewportInfo selector);
	/// <summary>
	/// Apart from the EndpointAddress variants, only this method and ApplySpec take an extra
	/// argument that is neither a string nor a bool.
	/// </summary>
	void ApplyTyped(object actionTarget, string eventType, string pointerIdentifier, string pointerType, LabelledItem pointerEventInit, IViewportInfo selector);
	void ApplyAlias(object actionTarget, string eventType, string messageIdentifier, IViewportInfo selector);
	/// <summary>
	/// ApplyKey, ApplyOptional, ApplyRequired and ApplyFallback share the minimal shape of target,
	/// event type and selector.
	/// </summary>
	void ApplyKey(object actionTarget, string eventType, IViewportInfo selector);
	void ApplySpec(object actionTarget, string eventType, LocatedException focusEventInit, IViewportInfo selector);
	void ApplyQualified(object actionTarget, string eventType, string replacementURI, string newDocumentState, IViewportInfo selector);
	void ApplyIndexed(object actionTarget, string eventType, string devicesQuaternions, IViewportInfo selector);
	void ApplyOrdered(object actionTarget, string eventType, string cellcoordinates, IViewportInfo selector);
	void ApplyBound(object actionTarget, string eventType, string methodString, IViewportInfo selector);
	void ApplyLinked(object actionTarget, string eventType, string actionDescription, IViewportInfo selector);
	void ApplyLinkedFlag(object actionTarget, string eventType, string deviceIdentifier, bool proxyURI, IViewportInfo selector);
	void ApplyOptional(object actionTarget, string eventType, IViewportInfo selector);
	void ApplyRequired(object actionTarget, string eventType, IViewportInfo selector);
	/// <summary>
	/// Takes the target alone, with neither an event type nor a selector.
	/// </summary>
	void ApplyAll(object actionTarget);
	void ApplyRuleAlt(object actionTarget, string eventType, EndpointAddress uiHandler, IViewportInfo selector);
	void ApplyFallback(object actionTarget, string eventType, IViewportInfo selector);
}
