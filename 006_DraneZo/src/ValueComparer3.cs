/// <summary>
/// Compares two values by three keys in turn. Each side equal to StringOps.ahgf is first replaced
/// by its number, then StringOps.ahgh reads each key from both sides. The first key that differs
/// decides the result: the first two keys sort ascending, and the third, truncated to int, sorts
/// descending. Returns -1 or 1, or 0 when all three keys tie.
/// </summary>
internal sealed class ValueComparer3 : ArgumentDispatcher
{
	public static ValueComparer3 Instance;

	public override double CallTwoDouble(double leftNumber, object leftValue, double rightNumber, object rightValue)
	{
		object right = rightValue == StringOps.ahgf ? (object)rightNumber : rightValue;
		object left = leftValue == StringOps.ahgf ? (object)leftNumber : leftValue;

		string firstKey = StringDecoder2.GetString(1581218582);
		var leftFirst = StringOps.ahgh(left, firstKey, 4202101, true);
		var rightFirst = StringOps.ahgh(right, firstKey, 4202101, true);
		if (leftFirst < rightFirst)
			return -1d;
		if (leftFirst > rightFirst)
			return 1d;

		string secondKey = StringDecoder2.GetString(1581166661);
		var leftSecond = StringOps.ahgh(left, secondKey, 847852583, true);
		var rightSecond = StringOps.ahgh(right, secondKey, 847852583, true);
		if (leftSecond < rightSecond)
			return -1d;
		if (leftSecond > rightSecond)
			return 1d;

		string thirdKey = StringDecoder2.GetString(1580710985);
		int leftThird = (int)StringOps.ahgh(left, thirdKey, 1041537810, true);
		int rightThird = (int)StringOps.ahgh(right, thirdKey, 1041537810, true);
		if (leftThird > rightThird)
			return -1d;
		if (leftThird < rightThird)
			return 1d;
		return 0d;
	}
}
