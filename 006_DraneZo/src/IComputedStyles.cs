/*
 * Declares a COM-visible interface that returns an sqg for a vyh element, optionally with a
 * pseudo-element name.
 */
using System.Runtime.InteropServices; using System;
[ComVisible(true), obd(ooi.InterfaceIsIInspectable), cvq, qvm] internal interface IComputedStyles : cnt { [qpj("getComputedStyle")] sqg GetComputedStyle(vyh element); [qpj("getComputedStyle")] sqg GetComputedStyle(vyh element, string pseudoElement); }
