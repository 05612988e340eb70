/// <summary>
/// Adds two script values, either returning the result or writing it into a target.
/// </summary>
internal interface IVectorOps2
{
	ScriptValue Add(ScriptValue left, ScriptValue right);

	void AddInto(ScriptValue left, ScriptValue right, ScriptValue target);
}
