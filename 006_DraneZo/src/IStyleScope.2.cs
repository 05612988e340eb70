/*
 * A disposable scope with Begin and End calls that gives style declarations, optionally by name;
 * being IDisposable, it can be used in a using statement.
 */
using System;

internal interface IStyleScope : IDisposable
{
    void Begin();
    ICssStyleDeclaration2 GetStyle();
    ICssStyleDeclaration2 GetStyle(string name);
    void End();
}
