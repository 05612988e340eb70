/// <summary>
/// Writes a list of otp entries using lqp and ykf arguments.
/// </summary>
internal interface IEntryWriter
{
    void WriteEntries(lqp p0, ykf p1, System.Collections.Generic.List<otp> p2);
}
