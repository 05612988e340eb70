/// <summary>
/// Abstract writer over avp for a value type T0, with three AddValue overloads: the value alone,
/// with one string-object pair, or with an array of such pairs.
/// </summary>
internal abstract class PropertyWriter<T0> : avp where T0 : struct
{
    public abstract void AddValue(T0 p0);

    public abstract void AddValue(T0 p0, System.Collections.Generic.KeyValuePair<string, object> p1);

    public abstract void AddValue(T0 p0, System.Collections.Generic.KeyValuePair<string, object>[] p1);
}
