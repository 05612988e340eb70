/// <summary>
/// Script host contract that gives the window dispatcher and document, finds and reads members by
/// name or descriptor, sets values, calls methods with arguments, escapes and unescapes text, and
/// creates typed handlers.
/// </summary>
internal interface IScriptHost
{
    Dispatcher GetWindow();

    void SetValue(string name, object value);

    IScriptMember FindMember(string name, IScriptOptions options);

    void CallMethod(object target, object method, object[] arguments);

    object GetMember(IScriptMember member, IScriptOptions options);

    object GetMember(string name, IScriptOptions options);

    IScriptDocument GetDocument();

    IScriptDocument GetElement(string id);

    string Escape(string text);

    string Unescape(string text);

    IHandler<T> Create<T>();
}
