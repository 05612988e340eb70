/// <summary>
/// Combines two values into a new value, or writes the result into a given target.
/// </summary>
interface IValueOperator
{
	Value Apply(Value left, Value right);

	void ApplyTo(Value left, Value right, Value target);
}
