/*
 * Three line spacing choices; No is zero and therefore the default value.
 */
using System;

enum LineSpacing
{
    No = 0,
    Single = 1,
    Double = 2
}
