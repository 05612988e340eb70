/*
 * Three kinds valued zero, one and two in declaration order.
 */
using System.Runtime.CompilerServices;

    internal enum ItemKind
    {
        Kind0 = 0,
        Kind1,
        Kind2
    }
