/*
 * Declares a disposable facade that binds a document from a file path, a stream or a document
 * object, and can be closed.
 */
using System;
using System.IO;

namespace DraneZo.Facades
{
    public interface IFacade : IDisposable
    {
        void BindPdf(string srcFile);

        void BindPdf(Stream srcStream);

        void BindPdf(Document srcDoc);

        void Close();
    }
}
