/// <summary>
/// Gives a pvg range and scores two ValueSource2 values of T against each other as a double.
/// </summary>
internal interface IScorer<T>
{
	pvg<T> GetRange();

	double Compare(ValueSource2<T> first, ValueSource2<T> second);
}
