/// <summary>
/// Declaration kinds var, let and const, numbered zero to two.
/// </summary>
internal enum VariableKind
{
	Var = 0,
	Let = 1,
	Const = 2
}
