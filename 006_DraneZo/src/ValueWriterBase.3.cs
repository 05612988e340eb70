/// <summary>
/// Abstract NamedResource that adds struct values, alone or with one string-object pair or an array
/// of them.
/// </summary>
internal abstract class ValueWriterBase<T0> : NamedResource where T0 : struct
{
	public abstract void Add(T0 p0);

	public abstract void Add(T0 p0, System.Collections.Generic.KeyValuePair<string, object> p1);

	public abstract void Add(T0 p0, System.Collections.Generic.KeyValuePair<string, object>[] p1);
}
