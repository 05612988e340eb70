/*
 * Twelve assignment operator kinds numbered 0 to 11; an unset value reads as plain Assign.
 */
namespace Aspose.Shared.JavaScript
{
	internal enum AssignmentOperator : int
	{
		Assign = 0,
		Multiply = 1,
		Divide = 2,
		Modulo = 3,
		Add = 4,
		Substract = 5,
		ShiftLeft = 6,
		ShiftRight = 7,
		UnsignedRightShift = 8,
		And = 9,
		Or = 10,
		XOr = 11,
	}
}
