/// <summary>
/// Three kinds valued 0 to 2, where First is the default.
/// </summary>
internal enum FieldKind2
{
	First,
	Second,
	Third
}
