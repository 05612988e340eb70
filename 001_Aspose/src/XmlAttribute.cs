/*
 * Stores one key and value string pair given to its constructor.
 */
#pragma warning disable 1591 // remove XML header warning
internal sealed class XmlAttribute
{
	internal string Key;

	internal string Value;

	public XmlAttribute(string c, string e)
	{
		Key = c;
		Value = e;
	}
}
#pragma warning restore 1591 // restore XML header warning
