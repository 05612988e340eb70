/*
 * Enumerates member kinds by implicit numbering, from None at 0 through Property at 6.
 */
using DraneZo;

internal enum MemberKind
{
    None,
    Get,
    Set,
    Init,
    Constructor,
    Method,
    Property,
}
