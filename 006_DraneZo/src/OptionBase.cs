/*
 * Abstract applier of options to a struct target: with no option, one key-value option, or an
 * array of them.
 */
using System.Collections.Generic;

internal abstract class OptionBase<T> : TextMetricsBase where T : struct
{
    public abstract void ApplyOption(T target);

    public abstract void ApplyOption(T target, KeyValuePair<string, object> option);

    public abstract void ApplyOption(T target, KeyValuePair<string, object>[] options);
}
