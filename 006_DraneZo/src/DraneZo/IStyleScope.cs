/*
 * Disposable scope that is opened and closed around reads of style declarations, optionally chosen
 * by selector.
 */
using System;

namespace DraneZo
{
    internal interface IStyleScope : System.IDisposable
    {
        void Open();
        ICssStyleDeclaration GetDeclaration();
        ICssStyleDeclaration GetDeclaration(string selector);
        void Close();
    }
}
