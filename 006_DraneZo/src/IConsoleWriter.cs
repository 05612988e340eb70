/*
 * Script-bound console contract whose log call receives all of its arguments as one object array.
 */
using System;

using DraneZo;

[LegacyAttribute]
[BindingAttribute("Console")]
internal interface IConsoleWriter
{
    [BindingAttribute("log")]
    void Log(object[] values);
}
