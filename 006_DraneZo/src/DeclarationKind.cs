/// <summary>
/// Declaration kinds Var, Let and Const numbered 0 to 2, so a default value is Var.
/// </summary>
internal enum DeclarationKind
{
    Var,
    Let,
    Const
}
