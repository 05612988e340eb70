/// <summary>
/// Marks an entry as plain data or as a getter or setter accessor. Data is zero, so it is the
/// default value.
/// </summary>
internal enum AccessorKind
{
	Data,
	Get,
	Set
}
