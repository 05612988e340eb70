/// <summary>
/// Counter-like contract: Count gives an Int64, Current an object, and Advance moves by one or by
/// an Int32 step. Start and Finish take no arguments.
/// </summary>
internal interface ICounterSource
{
    global::System.Int64 Count();

    global::System.Object Current();

    void Advance();

    void Advance(global::System.Int32 p0);

    void Start();

    void Finish();

    /// <summary>
    /// Report and Notify have the same overload shape: an object with one or two strings.
    /// </summary>
    void Report(
        global::System.Object p0,
        global::System.String p1);

    void Report(
        global::System.Object p0,
        global::System.String p1,
        global::System.String p2);

    void Notify(
        global::System.Object p0,
        global::System.String p1);

    void Notify(
        global::System.Object p0,
        global::System.String p1,
        global::System.String p2);
}
