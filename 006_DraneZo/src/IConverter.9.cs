/*
 * Async renderer that converts a list of AttrValue into a list of ElementStore, with a typed
 * lookup by string key.
 */
using System.Collections.Generic;

internal interface IConverter : IAsyncRenderer
{
	List<ElementStore> Convert(List<AttrValue> p0);

	TValue GetValue<TValue>(string p0) where TValue : ory;
}
