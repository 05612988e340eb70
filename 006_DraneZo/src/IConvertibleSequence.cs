/// <summary>
/// Joins fnt and IExpressionEvaluator, and adds a generic cast getter and an emptiness check.
/// </summary>
internal interface IConvertibleSequence : fnt, IExpressionEvaluator
{
	object GetCast<T>();

	bool IsEmpty();
}
