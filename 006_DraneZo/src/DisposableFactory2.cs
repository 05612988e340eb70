/// <summary>
/// Gets a session-to-disposable factory from TypeRegistry7 using the int type argument and returns
/// the scope it creates for the session.
/// </summary>
internal static class DisposableFactory2 {
    public static System.IDisposable CreateScope(IPrintSession session) {
        System.Func<IPrintSession, System.IDisposable> factory = TypeRegistry7<System.Func<IPrintSession, System.IDisposable>>.Get<int>();
        return factory.Invoke(session);
    }
}
