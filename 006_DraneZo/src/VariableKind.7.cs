/// <summary>
/// Var, Let and Const kinds numbered 0 to 2, so the default value is Var.
/// </summary>
internal enum VariableKind : int
{
    Var = 0,
    Let = 1,
    Const = 2,
}
