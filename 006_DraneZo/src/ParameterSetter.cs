/*
 * Abstract base that sets a struct key alone, with one name-object parameter, or with an array of
 * such parameters.
 */
using System.Collections.Generic;

internal abstract class ParameterSetter<T0> : MetadataBase where T0 : struct
{
    public abstract void Set(T0 key);
    public abstract void Set(T0 key, KeyValuePair<string, object> parameter);
    public abstract void Set(T0 key, KeyValuePair<string, object>[] parameters);
}
