/*
 * Declares sixteen assignment operator kinds, from plain assignment to the logical and nullish
 * forms, numbered from zero in declaration order.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal enum AssignmentOperator
{
    /// <summary>
    /// Assign has the value zero, so a default field of this enum reads as plain assignment.
    /// </summary>
    Assign,
    PlusAssign,
    MinusAssign,
    TimesAssign,
    DivideAssign,
    ModuloAssign,
    BitwiseAndAssign,
    BitwiseOrAssign,
    BitwiseXorAssign,
    LeftShiftAssign,
    RightShiftAssign,
    UnsignedRightShiftAssign,
    ExponentiationAssign,
    NullishAssign,
    AndAssign,
    OrAssign
}
