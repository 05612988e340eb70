/*
 * Abstract drawer of struct values. Subclasses must implement Draw with no property, one
 * string-keyed property or an array of them.
 */
using System.Collections.Generic;

internal abstract class BaseDrawCommand<T> : vrn where T : struct
{
    public abstract void Draw(T value);

    public abstract void Draw(T value, KeyValuePair<string, object> property);

    public abstract void Draw(T value, KeyValuePair<string, object>[] properties);
}
