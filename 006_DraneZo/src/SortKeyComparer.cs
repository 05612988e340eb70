/// <summary>
/// Orders chart nodes by PrimaryKey ascending, then by SecondaryKey descending, returning -1, 1 or
/// 0 as a double. For example, primary keys 2 and 2 with secondary keys 5 and 3 give -1, so the
/// higher secondary sorts first.
/// </summary>
internal sealed class SortKeyComparer : ArgumentDispatcher {
	public static SortKeyComparer Instance;

	public override double CallTwoDouble(double leftNumber, object leftValue, double rightNumber, object rightValue) {
		ChartNode right = rightValue == StringOps.Undefined ? (ChartNode)(object)rightNumber : (ChartNode)rightValue;
		ChartNode left = leftValue == StringOps.Undefined ? (ChartNode)(object)leftNumber : (ChartNode)leftValue;
		if (left.PrimaryKey < right.PrimaryKey)
			return -1d;
		if (left.PrimaryKey > right.PrimaryKey)
			return 1d;
		if (left.PrimaryKey == right.PrimaryKey) {
			if (left.SecondaryKey > right.SecondaryKey)
				return -1d;
			if (left.SecondaryKey < right.SecondaryKey)
				return 1d;
		}
		return 0d;
	}
}
