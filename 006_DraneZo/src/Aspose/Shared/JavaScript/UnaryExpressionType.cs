/*
 * Thirteen unary operator kinds numbered 0 to 12, with Unknown last; an unset value reads as
 * TypeOf.
 */
namespace Aspose.Shared.JavaScript
{
	internal enum UnaryExpressionType : int
	{
		TypeOf = 0,
		New = 1,
		Not = 2,
		Negate = 3,
		Positive = 4,
		PrefixPlusPlus = 5,
		PrefixMinusMinus = 6,
		PostfixPlusPlus = 7,
		PostfixMinusMinus = 8,
		Delete = 9,
		Void = 10,
		Inv = 11,
		Unknown = 12,
	}
}
