/*
 * Declares get and set pairs for four links: first and last hold ajw values, while previous and
 * next hold yue values.
 */
using System.Runtime.InteropServices; using System;
[ComVisible(true), obd(ooi.InterfaceIsIInspectable)] internal interface IDocumentLinks { ajw GetFirst(); void SetFirst(ajw first); ajw GetLast(); void SetLast(ajw last); yue GetPrevious(); void SetPrevious(yue previous); yue GetNextLink(); void SetNextLink(yue next); }
