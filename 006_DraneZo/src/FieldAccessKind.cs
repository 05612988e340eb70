/// <summary>
/// Three-way tag for a field access: plain data, getter or setter. Data is zero.
/// </summary>
internal enum FieldAccessKind
{
	Data,
	Get,
	Set
}
