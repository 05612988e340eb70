internal enum VariableKind : int {
    Var = 0,
    Let = 1,
    Const = 2,
}
