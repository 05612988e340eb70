/// <summary>
/// Formats an Int32 into a String, with an optional extra bool argument.
/// </summary>
internal interface IFormatter
{
    global::System.String Format(global::System.Int32 p0);

    global::System.String Format(global::System.Int32 p0, bool p1);
}
