/*
 * Processes a list of ird items with a jzt argument, takes single zon items through Submit, and
 * offers Flush and Reset.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal interface IBatchProcessor
{
    void Process(List<ird> p0, jzt p1);
    void Submit(zon p0);
    void Flush();
    void Reset();
}
