internal enum VariableKind
{
    /// <summary>
    /// Var is zero, so a default-initialized kind reads as Var.
    /// </summary>
    Var,
    Let,
    Const
}
