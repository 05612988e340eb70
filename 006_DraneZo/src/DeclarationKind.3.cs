/*
 * Three declaration kinds: Var, Let and Const; Var is first, so it is the enum's default value.
 */
using System.Runtime;

internal enum DeclarationKind
{
    Var,
    Let,
    Const
}
