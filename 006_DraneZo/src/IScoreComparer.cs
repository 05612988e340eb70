/// <summary>
/// Scores a pair of T0 values as a double and is contravariant in T0.
/// </summary>
internal interface IScoreComparer<in T0>
{
	double Score(T0 pr, T0 pt);
}
