/// <summary>
/// Holds a named string value with its column data type and a required flag.
/// </summary>
internal sealed class ResourceEntry
{
	internal string Name;
	internal string Value;
	internal ColumnDataType DataType;
	internal bool IsRequired;
}
