/// <summary>
/// Holds a shared static array of eight decoded strings, built when the class's static fields are
/// first initialized.
/// </summary>
internal class StringTable9
{
    public static string[] Entries = new string[]
    {
        StringDecoder2.GetString(1580706460),
        StringDecoder2.GetString(1579451691),
        StringDecoder2.GetString(1579451709),
        StringDecoder2.GetString(1579451702),
        StringDecoder2.GetString(1579451851),
        StringDecoder2.GetString(1579451870),
        StringDecoder2.GetString(1579451859),
        StringDecoder2.GetString(1579451875)
    };
}
