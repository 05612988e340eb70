/*
 * Twenty-four int-backed unit values, numbered 0 for None through 23 for Kilohertz; inserting or
 * reordering a member shifts every later number.
 */
using System.Linq.Expressions;
using System.Security.Cryptography;

internal enum CssUnit: int
{
    None,
    Percent,
    Em,
    Ex,
    Px,
    Gd,
    REM,
    Vw,
    Vh,
    Vm,
    Ch,
    Mm,
    Cm,
    In,
    Pt,
    Pc,
    Deg,
    GRAD,
    Rad,
    TURN,
    Milliseconds,
    Seconds,
    Hertz,
    Kilohertz
}
