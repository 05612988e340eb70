internal sealed partial class ItemSequence<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable where T : LayoutEntity
{
    /// <summary>
    /// Both enumerators come straight from the wrapped list, so enumeration sees whatever that list
    /// holds at the time, and changing the list while enumerating makes List&lt;T&gt;'s enumerator
    /// throw InvalidOperationException.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return items.GetEnumerator();
    }

    System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
    {
        return items.GetEnumerator();
    }

    /// <summary>
    /// Keeps the caller's list itself, with no copy and no null check; later changes to that list
    /// show through every member here.
    /// </summary>
    internal ItemSequence(System.Collections.Generic.List<T> items)
    {
        this.items = items;
    }

    /// <summary>
    /// An empty sequence yields default(T) instead of throwing, so callers must check the result.
    /// </summary>
    public T GetFirst()
    {
        if (items.Count > 0)
        {
            return items[0];
        }
        return default(T);
    }

    /// <summary>
    /// Same rule as GetFirst: with 3 items this returns items[2], with none it returns default(T).
    /// </summary>
    public T GetLast()
    {
        if (items.Count > 0)
        {
            return items[items.Count - 1];
        }
        return default(T);
    }

    /// <summary>
    /// Read-only; an index at or past Count gives default(T) instead of an exception, e.g. index 3
    /// on 3 items.
    /// </summary>
    public T this[int index]
    {
        get
        {
            if (index < items.Count)
            {
                return items[index];
            }
            return default(T);
        }
    }

    public int GetCount()
    {
        return items.Count;
    }
}
internal interface IFileOpener
{
    DocumentFormat Open(StreamReaderWrapper source);
    DocumentFormat Open(StreamReaderWrapper source, string name);
}
/// <summary>
/// Both overloads take an input stream and an annotation list and return a stream; the second one
/// has no SourceInfo.
/// </summary>
internal interface IAnnotationRenderer
{
    System.IO.Stream AddAnnotations(System.IO.Stream input, System.Collections.Generic.List<GalnoRas.Annotation.Domain.AnnotationInfo> annotations, SourceInfo sourceInfo);
    System.IO.Stream AddAnnotations(System.IO.Stream input, System.Collections.Generic.List<GalnoRas.Annotation.Domain.AnnotationInfo> annotations);
}
/// <summary>
/// Each of the five levels has an Is...Enabled flag and plain, exception and format overloads;
/// format arguments are an object[] rather than params, so callers pass an array.
/// </summary>
public interface ILogger
{
    bool IsDebugEnabled { get; }
    bool IsInfoEnabled { get; }
    bool IsWarnEnabled { get; }
    bool IsErrorEnabled { get; }
    bool IsFatalEnabled { get; }
    void Debug(object message);
    void Debug(object message, System.Exception exception);
    void DebugFormat(string format, object[] args);
    void DebugFormat(System.IFormatProvider provider, string format, object[] args);
    void Info(object message);
    void Info(object message, System.Exception exception);
    void InfoFormat(string format, object[] args);
    void InfoFormat(System.IFormatProvider provider, string format, object[] args);
    void Warn(object message);
    void Warn(object message, System.Exception exception);
    void WarnFormat(string format, object[] args);
    void WarnFormat(System.IFormatProvider provider, string format, object[] args);
    void Error(object message);
    void Error(object message, System.Exception exception);
    void ErrorFormat(string format, object[] args);
    void ErrorFormat(System.IFormatProvider provider, string format, object[] args);
    void Fatal(object message);
    void Fatal(object message, System.Exception exception);
    void FatalFormat(string format, object[] args);
    void FatalFormat(System.IFormatProvider provider, string format, object[] args);
}
internal interface IStreamTransformer
{
    System.IO.Stream Transform(System.IO.Stream input);
}
internal interface IStringFormatter
{
    string FormatText(string text);
    string FormatText(string text, System.Globalization.CultureInfo culture);
}
internal interface IFileResolver
{
    FileEntryBase Resolve(string path);
}
