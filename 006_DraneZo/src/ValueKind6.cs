/// <summary>
/// Twelve value kinds numbered zero to eleven, with Null first and Unknown last.
/// </summary>
internal enum ValueKind6
{
	Null = 0,
	Boolean = 1,
	Integer = 2,
	Real = 3,
	Text = 4,
	Name = 5,
	Array = 6,
	Dictionary = 7,
	Stream = 8,
	Reference = 9,
	Operator = 10,
	Unknown = 11,
}
