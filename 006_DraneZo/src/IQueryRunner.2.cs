/*
 * Declares a disposable, COM-visible runner that executes against an HttpSession.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible((CompatibilityLevel)3)]
internal interface IQueryRunner : IDisposable
{
    ISecondSlot Execute(HttpSession p0);
}
