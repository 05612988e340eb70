/// <summary>
/// Member kinds, with None as the zero default, followed by accessor, constructor, method and
/// property kinds.
/// </summary>
internal enum MemberKind
{
	None,
	Get,
	Set,
	Init,
	Constructor,
	Method,
	Property
}
