/*
 * Three declaration kinds, with Var as the zero default.
 */
#nullable disable
#pragma warning disable CS1591
internal enum VariableKind
{
  Var,
  Let,
  Const,
}
