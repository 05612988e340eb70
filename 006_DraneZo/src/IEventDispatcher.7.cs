/*
 * Dispatches named events for one or many properties with a bubbling flag, and toggles events by
 * name.
 */
using System.Collections.Generic;

internal interface IEventDispatcher
{
	void Dispatch(string eventName, PropertyInfo2 property, bool bubbles);

	void DispatchAll(string eventName, List<PropertyInfo2> properties, bool bubbles, CssValue value);

	void SetEnabled(string eventName, bool enabled);
}
