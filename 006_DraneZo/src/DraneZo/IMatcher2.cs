/*
 * Matches a Value2 against a Value2 array, producing an ArgumentNode.
 */
namespace DraneZo
{
	internal interface IMatcher2
	{
		ArgumentNode Match(Value2[] p0, Value2 p1);
	}
}
