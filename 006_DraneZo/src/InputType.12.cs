/*
 * COM-visible HTML-style form input kinds with explicit values from 0x0001 to 0x0016, each one
 * higher than the one before. Because none is zero, default(InputType) matches no named member, so
 * any code that reads an unset value must handle zero separately.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKind(ApiLevel.Basic)]
internal enum InputType
{
    Hidden          = 0x0001,

    Text            = 0x0002,
    Search          = 0x0003,
    Telephone       = 0x0004,
    Url             = 0x0005,
    Email           = 0x0006,
    Password        = 0x0007,

    Date            = 0x0008,
    Month           = 0x0009,
    Week            = 0x000A,
    Time            = 0x000B,
    LocalDateTime   = 0x000C,

    Number          = 0x000D,
    Range           = 0x000E,

    Color           = 0x000F,

    Checkbox        = 0x0010,
    Radio           = 0x0011,

    File            = 0x0012,

    Submit          = 0x0013,
    Image           = 0x0014,
    Reset           = 0x0015,
    Button          = 0x0016
}
