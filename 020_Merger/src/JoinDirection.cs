/// <summary>
/// Two-valued enumeration: JoinByRowsFirst is 0 and thus the default, JoinByColumnFirst is 1.
/// </summary>
internal enum JoinDirection
{
	JoinByRowsFirst,
	JoinByColumnFirst
}
