/// <summary>
/// Cloneable, disposable event sink that reports validity and read-only status and returns derived
/// IStateSource values.
/// </summary>
internal interface IStateSource : global::IEventSink, System.ICloneable, System.IDisposable
{
    bool IsValid();
    bool IsReadOnly();
    global::IStateSource Duplicate();
    global::IStateSource Slice();
    global::IStateSource Trim();
    global::IStateSource Normalize();
}
