/*
 * Declares COM-visible access to a font's names, size, style and data stream, along with width and
 * height scaling of float values.
 */
using System.IO; using System.Runtime.InteropServices; using System;
[ComVisible(true), obd(ooi.InterfaceIsIInspectable)] internal interface IFontFile { string GetFamilyName(); string GetStyleName(); string GetPostScriptName(); System.IO.Stream OpenStream(); float GetSize(); efo GetStyle(); float ScaleWidth(float value); float ScaleHeight(float value); }
