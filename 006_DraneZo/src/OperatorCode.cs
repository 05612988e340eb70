/// <summary>
/// Eighteen operator codes, Code0 to Code17, valued 0 to 17 in declared order.
/// </summary>
internal enum OperatorCode
{
	Code0,

	Code1,

	Code2,

	Code3,

	Code4,

	Code5,

	Code6,

	Code7,

	Code8,

	Code9,

	Code10,

	Code11,

	Code12,

	Code13,

	Code14,

	Code15,

	Code16,

	Code17
}
