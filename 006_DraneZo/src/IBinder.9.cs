/// <summary>
/// Two Bind overloads that return a bon; the second takes an extra khz argument.
/// </summary>
internal interface IBinder
{
    global::bon Bind(
        global::ITextSource p0,
        global::System.Boolean p1);

    global::bon Bind(
        global::ITextSource p0,
        global::System.Boolean p1,
        global::khz p2);
}
