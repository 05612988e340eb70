/// <summary>
/// helper class to encapsulate the key and value of a dictionary entry
/// </summary>
internal sealed class NameValuePair
{
    /// <summary>
    /// Name of key in dictionary
    /// </summary>
    internal readonly string Key;
    /// <summary>
    /// Value of dictionary entry
    /// </summary>
    internal readonly string Value;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="key"></param>
    /// <param name="val"></param>
    internal NameValuePair(string key, string val)
    {
        Key = key;
        Value = val;
    }
}
