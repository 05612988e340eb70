/// <summary>
/// Three kinds valued 0 to 2, where Var is the default.
/// </summary>
internal enum VariableKind
{
	Var,
	Let,
	Const
}
