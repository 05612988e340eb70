/// <summary>
/// Three declaration kinds with explicit values 0, 1 and 2, so default(DeclarationKind) is Var.
/// </summary>
internal enum DeclarationKind : int
{
    Var = 0,
    Let = 1,
    Const = 2,
}
