/*
 * Register of five integer fields (flags, level, offset, width and height) and a string label,
 * each with a getter and a setter.
 */
using System;
internal interface IStateRegister
{
    global::System.Int32 GetFlags();
    void SetFlags(global::System.Int32 p0);
    global::System.Int32 GetLevel();
    void SetLevel(global::System.Int32 p0);
    global::System.Int32 GetOffset();
    void SetOffset(global::System.Int32 p0);
    global::System.Int32 GetWidth();
    void SetWidth(global::System.Int32 p0);
    global::System.Int32 GetHeight();
    void SetHeight(global::System.Int32 p0);
    global::System.String GetLabel();
    void SetLabel(global::System.String p0);
}
