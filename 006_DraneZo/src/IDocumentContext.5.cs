/*
 * Returns a pqi and a jqa and reports readiness; it is marked bhs.Script, where the other
 * COM-visible contracts use bhs.All.
 */
using System.Runtime.InteropServices;

[ComVisible(true), fjm(bhs.Script)]
interface IDocumentContext
{
    pqi GetContext();
    
    jqa GetSource();
    
    bool IsReady();
}
