/*
 * Declares COM-visible get and set of a uyx path, plus read-only nvf path data.
 */
using System.Runtime.InteropServices; using System;
[ComVisible(true), obd(ooi.InterfaceIsIInspectable)] internal interface IPathHolder { uyx GetPath(); void SetPath(uyx path); nvf GetPathData(); }
