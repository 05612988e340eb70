/// <summary>
/// Encodes a list of tuple entries into one string, optionally with a chosen text encoding.
/// </summary>
internal interface ITextEncoder
{
	string Encode(System.Collections.Generic.List<System.Tuple<string, vid, string>> entries);

	string Encode(System.Collections.Generic.List<System.Tuple<string, vid, string>> entries, System.Text.Encoding encoding);
}
