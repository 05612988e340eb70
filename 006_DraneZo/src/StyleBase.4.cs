/*
 * Abstract applier of styles to a struct target: with no property, one key-value property, or an
 * array of them.
 */
using System.Collections.Generic;

internal abstract class StyleBase<T> : TextMetricsBase where T : struct
{
    public abstract void ApplyStyle(T target);

    public abstract void ApplyStyle(T target, KeyValuePair<string, object> property);

    public abstract void ApplyStyle(T target, KeyValuePair<string, object>[] properties);
}
