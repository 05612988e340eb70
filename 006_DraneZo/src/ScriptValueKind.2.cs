/*
 * Byte-sized tags for script value categories, from Arguments (0) through String (8).
 */
using System;

internal enum ScriptValueKind : byte {
    Arguments = 0,
    Boolean = 1,
    Date = 2,
    Error = 3,
    Function = 4,
    Number = 5,
    Object = 6,
    RegExp = 7,
    String = 8,
}
