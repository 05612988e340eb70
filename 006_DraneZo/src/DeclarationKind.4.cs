/// <summary>
/// Names the three declaration keywords Var, Let and Const.
/// </summary>
internal enum DeclarationKind
{
	Var,
	Let,
	Const
}
