/// <summary>
/// Abstract drawer keyed by a value-type mode T, with Draw taking that mode and optionally one
/// string-keyed aggregate pair or an array of them.
/// </summary>
internal abstract class BaseDrawer<T> : ContentBase
    where T : struct
{
    public abstract void Draw(T execMode);

    public abstract void Draw(T execMode, System.Collections.Generic.KeyValuePair<string, object> aggregate);

    public abstract void Draw(T execMode, System.Collections.Generic.KeyValuePair<string, object>[] aggregates);
}
