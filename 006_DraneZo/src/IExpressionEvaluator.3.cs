/// <summary>
/// Evaluates an expression string from a given position, producing either an object or a double.
/// Overloads add a strict flag, a flag that allows null, a fallback default, a conversion flag or
/// an argument array. RegisterNames hands the evaluator a list of names.
/// </summary>
internal interface IExpressionEvaluator
{
	object EvaluateObject(string expression, int position, bool strict, bool allowNull);

	double EvaluateNumber(string expression, int position, bool strict);

	object EvaluateWithDefault(string expression, int position, object defaultValue);

	double EvaluateDouble(string expression, int position, double defaultValue);

	double EvaluateDoubleFlag(string expression, int position, double defaultValue, bool strict);

	object EvaluateObjectFlag(string expression, int position, object defaultValue, bool strict);

	object EvaluateFull(string expression, int position, bool strict, bool allowNull, bool convert);

	double EvaluateNumberFull(string expression, int position, bool strict, bool allowNull);

	object EvaluateArguments(string expression, int position, object[] arguments);

	void RegisterNames(ObjectList<string> names);
}
