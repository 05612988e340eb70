/*
 * Contract for writing named numeric attributes, either singly or as a list with a CssValue
 * fallback, and for writing boolean flags.
 */
using System.Collections.Generic;

internal interface IAttributeWriter
{
	void WriteAttribute(string name, INumericValue value, bool important);

	void WriteAttributeList(string name, List<INumericValue> values, bool important, CssValue fallback);

	void WriteFlag(string name, bool value);
}
