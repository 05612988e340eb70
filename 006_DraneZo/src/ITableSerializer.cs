/// <summary>
/// Serializes rows of string, ColumnKind and string tuples to one string, optionally using a given
/// Encoding.
/// </summary>
internal interface ITableSerializer

{
	string Serialize(System.Collections.Generic.List<System.Tuple<string, ColumnKind, string>> rows);

	string Serialize(System.Collections.Generic.List<System.Tuple<string, ColumnKind, string>> rows, System.Text.Encoding encoding);

}
