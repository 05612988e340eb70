/// <summary>
/// Builds a disposable session by taking the delegate that TypeRegistry7 returns for the int type
/// argument and calling it with the documents, output stream and print session.
/// </summary>
internal static class SessionFactory {
    public static System.IDisposable CreateSession(System.Collections.Generic.List<DomDocument> documents, System.IO.Stream output, IPrintSession session) {
        System.Func<System.Collections.Generic.List<DomDocument>, System.IO.Stream, IPrintSession, System.IDisposable> factory = TypeRegistry7<System.Func<System.Collections.Generic.List<DomDocument>, System.IO.Stream, IPrintSession, System.IDisposable>>.Get<int>();
        return factory(documents, output, session);
    }
}
