using System.Collections.Generic;

/// <summary>
/// T is constrained to value types, so Write never receives a null T.
/// </summary>
internal abstract class ValueWriter<T> : NamedResource where T : struct
{
    public abstract void Write(T value);

    public abstract void WriteEntry(
      T value,
      KeyValuePair<string, object> entry);

    public abstract void WriteEntries(
      T value,
      KeyValuePair<string, object>[] entries);
}
