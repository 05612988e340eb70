/// <summary>
/// Formats a value as a string and reports its numbering kind.
/// </summary>
internal interface ISerializableAsString
{
string Format(object value);
FormatKind2 NumberingKind();
}
