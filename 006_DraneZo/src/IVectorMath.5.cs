/// <summary>
/// Add returns a new script value, while Blend returns nothing and takes three values.
/// </summary>
internal interface IVectorMath
{
ScriptValue Add(ScriptValue gimbals, ScriptValue worldCos);
void Blend(ScriptValue theta, ScriptValue gimbals, ScriptValue worldCos);
} // END interface
