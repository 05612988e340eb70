/// <summary>
/// Declaration kinds Var, Let and Const; Var is zero and is the default.
/// </summary>
internal enum VariableKind
{
	Var,
	Let,
	Const
}
