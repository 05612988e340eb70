/*
 * Describes a script element through COM: its type string, source node, text, line number and
 * async flag.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Internal)]
internal interface IScriptElement
{
    string GetType();
    ElementNode GetSource();
    string GetText();
    ushort GetLineNumber();
    bool IsAsync();
}
