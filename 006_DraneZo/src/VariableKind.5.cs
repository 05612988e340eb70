/// <summary>
/// Distinguishes var, let and const declarations, and Var is the default value of zero.
/// </summary>
internal enum VariableKind
{
    Var = 0,
    Let = 1,
    Const = 2,
}
