/*
 * Renders struct values, optionally with one or several string-keyed entries; concrete subclasses
 * implement all three overloads.
 */
using System.Collections.Generic;

internal abstract class ValueRenderer<T> : ReportBase where T : struct
{
	public abstract void Render(T value);

	public abstract void Render(T value, KeyValuePair<string, object> entry);

	public abstract void Render(T value, KeyValuePair<string, object>[] entries);
}
