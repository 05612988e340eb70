/// <summary>
/// Joins a list of tuples, each a string, a vau and a string, into one string, optionally using a
/// given encoding.
/// </summary>
internal interface ITextJoiner
{
  string Join(System.Collections.Generic.List<System.Tuple<string, vau, string>> parts);
  string Join(System.Collections.Generic.List<System.Tuple<string, vau, string>> parts, System.Text.Encoding encoding);
}
