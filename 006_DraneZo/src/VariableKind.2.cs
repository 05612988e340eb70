/// <summary>
/// Declaration kinds var, let and const, numbered 0 to 2.
/// </summary>
internal enum VariableKind
{
    Var = 0,
    Let = 1,
    Const = 2,
}
